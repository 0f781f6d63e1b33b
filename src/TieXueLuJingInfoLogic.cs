/*
 * Battle info window for the TieXueLuJing scene, built on WangZheXiaGuInfo. When asked for server
 * info it queries the wait time and battle info, and shows the "luyin" object only on
 * BattleMapCode. Each Update, once a side is known, it looks for that side's monster and turns on
 * the guide hint the first time the leader comes within range. TimeToStart re-queries battle info
 * while CurrentState is 0 and hides the prepare panel.
 */
using AldaRix.Drawing;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using UnityEngine;
public class TieXueLuJingInfoLogic : WangZheXiaGuInfo
{
	/// <summary>
	/// Latches true after the hint is first shown, so the distance check stops running for the rest
	/// of this window's life.
	/// </summary>
	private bool isShowGuid;
	/// <summary>
	/// Multiplied by 100 in Update, so the default 10 gives an InCircle radius of 1000.
	/// </summary>
	private int radio = 10;

	public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
	{
		return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_TieXueLuJingInfo;
	}

	public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
	{
		return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
	}

	public override void RequestServerInfo()
	{
		SendMessage(AldaRix.GameEngine.Network.TCPGameServerCmds.CMD_SPR_IRONBLOOD_QUERY_WAIT_LOST_TIME, Global.Data.RoleID.ToString());
		SendMessage(AldaRix.GameEngine.Network.TCPGameServerCmds.CMD_SPR_IRONBLOOD_QUERY_BATTLE_INFO, Global.Data.RoleID.ToString());
		GameObject gameObject = GameObject.Find("luyin");
		if (gameObject)
		{
			gameObject.SetActive(Global.Data.roleData.MapCode == BattleMapCode);
		}
	}

	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		// Nothing is checked while BattleSide is still Side_Count.
		if (!this.isShowGuid && BattleSide != BH_Battle_Side.Side_Count)
		{
			int battleHallGoldMonster = 0;
			if (BattleSide == BH_Battle_Side.Side_Fire)
			{
				battleHallGoldMonster = 800010;
			}
			else if (BattleSide == BH_Battle_Side.Side_Ice)
			{
				battleHallGoldMonster = 800011;
			}
			if (battleHallGoldMonster > 0)
			{
				GSprite gSprite = ObjectsManager.FindSpriteByMonsterID(battleHallGoldMonster);
				// The monster may not be loaded yet; returning here retries on the next frame.
				if (gSprite == null)
				{
					return;
				}
				Point coordinate = Global.Data.GameScene.Leader.Coordinate;
				if (MovingUtils.InCircle(new Point(coordinate.X, Global.Data.GameScene.Leader.Coordinate.Y), new Point(gSprite.Coordinate.X, gSprite.Coordinate.Y), this.radio * 100))
				{
					this.isShowGuid = true;
					this.m_GuideHintText.SetActive(true);
				}
			}
		}
	}

	public override void TimeToStart()
	{
		if (this.CurrentState == 0)
		{
			this.SendMessage(AldaRix.GameEngine.Network.TCPGameServerCmds.CMD_SPR_IRONBLOOD_QUERY_BATTLE_INFO, Global.Data.RoleID.ToString());
		}
		this.m_PreparePanel.SetActive(false);
	}
}
