/*
 * Client-side state and network handlers for the TieXueLuJing sign-up queue and battle. Request
 * methods send CMD_SPR_IRONBLOOD_* messages built from the role id. Respond methods parse e.fields
 * or deserialize e.bytesData, update the static sign-up flag, last time, sign-up time and latest
 * result, then push data into whichever related windows are open, opening some of them first.
 * Every write to IsSignUp also notifies JoiningDataManager, so the related fields are written
 * before it. GetXmlDataByFightNum picks the IronBloodVO config row whose fight-power range covers
 * a given value.
 */
using AldaRix.Common;
using Server.Data;
using Share.Protocol;
using System;
using UnityEngine;
public class TieXueLuJingManager
{
	/// <summary>
	/// Holds the most recent box opened by these handlers; each new box replaces the reference.
	/// </summary>
	public static MsgBoxUILogic msgBoxUI;

	private static bool mIsSignUp;

	private static int mLastTime;

	private static IronBloodResultData mRecentResultData;

	private static long mSignUpTime;

	/// <summary>
	/// The setter is private and calls CheckJoinTXLJ on every assignment, even when the value does
	/// not change.
	/// </summary>
	public static bool IsSignUp
	{
		get
		{
			return TieXueLuJingManager.mIsSignUp;
		}
		private set
		{
			TieXueLuJingManager.mIsSignUp = value;
			JoiningDataManager.CheckJoinTXLJ(value);
		}
	}

	public static int LastTime
	{
		get
		{
			return TieXueLuJingManager.mLastTime;
		}
	}

	public static IronBloodResultData RecentResultData
	{
		get
		{
			return TieXueLuJingManager.mRecentResultData;
		}
	}

	public static long SignUpTime
	{
		get
		{
			return TieXueLuJingManager.mSignUpTime;
		}
	}

	/// <summary>
	/// fields[0] is parsed as the BingHuo_Error code; a non-numeric value throws, and a code with
	/// no case does nothing. fields[1] is read only by some cases: as the sign-up time on success,
	/// or as the value formatted into the message text.
	/// </summary>
	public static void RespondError(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
	{
		BingHuo_Error iD = (BingHuo_Error)int.Parse(e.fields[0]);
		switch (iD)
		{
		case BingHuo_Error.Error_SingUp_Succeed:
		{
			// The time is stored before IsSignUp is set, so the joined-state listener sees the new
			// time.
			TieXueLuJingManager.mSignUpTime = long.Parse(e.fields[1]);
			TieXueLuJingManager.IsSignUp = true;
			// On a successful sign-up the sign-up window is closed and the activity window is
			// opened in its place.
			TieXueLuJingUILogic tieXueLuJingUILogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_TieXueLuJing) as TieXueLuJingUILogic;
			if (tieXueLuJingUILogic != null && tieXueLuJingUILogic.isOpen())
			{
				tieXueLuJingUILogic.Close();
			}
			DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic, false, false, true, true, null);
			break;
		}
		case BingHuo_Error.Error_SingUp_UnSingUpSucceed:
		{
			TieXueLuJingManager.IsSignUp = false;
			TieXueLuJingUILogic tieXueLuJingUILogic2 = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_TieXueLuJing) as TieXueLuJingUILogic;
			if (tieXueLuJingUILogic2 != null && tieXueLuJingUILogic2.isOpen())
			{
				tieXueLuJingUILogic2.SetUIJoinType(false);
			}
			break;
		}
		case BingHuo_Error.Error_SingUp_MatchSucceed:
			// A match ends the queue, so the flag is cleared before the hint is shown.
			TieXueLuJingManager.IsSignUp = false;
			AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_PIPEICHENGGONGZHENGZAI5044"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			break;
		case BingHuo_Error.Error_SingUp_Condition:
			// A failed sign-up condition also clears the flag, so the local state does not stay
			// signed up.
			TieXueLuJingManager.IsSignUp = false;
			AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_BAOMINGSHIBAI5045"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			break;
		// The flag is not touched here; only the open window's join button is set to the joined
		// state.
		case BingHuo_Error.Error_SingUp_AlreadySingUp:
		{
			AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_YIJINGBAOMINGQINGNAI5046"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			TieXueLuJingUILogic tieXueLuJingUILogic4 = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_TieXueLuJing) as TieXueLuJingUILogic;
			if (tieXueLuJingUILogic4 != null && tieXueLuJingUILogic4.isOpen())
			{
				tieXueLuJingUILogic4.SetUIJoinType(true);
			}
			break;
		}
		case BingHuo_Error.Error_SingUp_MustBeTeamLeader:
			AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_ZHIYOUDUICHANGYOUQUAN5047"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			break;
		case BingHuo_Error.Error_SingUp_UnSingUp_TeamLeader:
			AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_ZHIYOUDUICHANGYOUQUAN5048"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			break;
		// In a team only a one-button notice is shown. Alone, the confirm button re-sends the
		// sign-up with 1 and 1 after the role id. The cancel button withdraws with 0 and 0, but
		// only while IsSignUp is still true.
		case BingHuo_Error.Error_SingUp_NoTimes:
		{
			if (TeamManager.IsInTeam(AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID))
			{
				TieXueLuJingManager.msgBoxUI = DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_JINRIYIDAZUIDA5049"), null, false);
			}
			else
			{
				string content = TMLocalization.Get("STR_JINRIYIDAZUIDA5049");
				UIEventListener.VoidDelegate voidDelegate = delegate(GameObject g)
				{
					string sarg = TMTools.GetStringWithSplitStr(":", new object[]
					{
						AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID,
						1,
						1
					});
					AldaRix.GameEngine.GameUIFrameLogic.GetInstance().SendMessage(AldaRix.GameEngine.Network.TCPGameServerCmds.CMD_SPR_IRONBLOOD_SINGUP, sarg);
				};
				UIEventListener.VoidDelegate voidDelegate2 = delegate(GameObject g)
				{
					if (TieXueLuJingManager.IsSignUp)
					{
						string sarg = TMTools.GetStringWithSplitStr(":", new object[]
						{
							AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID,
							0,
							0
						});
						AldaRix.GameEngine.GameUIFrameLogic.GetInstance().SendMessage(AldaRix.GameEngine.Network.TCPGameServerCmds.CMD_SPR_IRONBLOOD_SINGUP, sarg);
					}
				};
				TieXueLuJingManager.msgBoxUI = DalbeNo.MessageBox(content, voidDelegate, voidDelegate2, string.Empty, string.Empty, true, -1, null, null, true);
				TieXueLuJingManager.msgBoxUI.SetParam(new int[]
				{
					-1,
					0
				});
			}
			break;
		}
		// Same flow as Error_SingUp_NoTimes, except fields[1] is formatted into the message text.
		case BingHuo_Error.Error_SingUp_OtherPlayer_NoTimes:
		{
			if (TeamManager.IsInTeam(AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID))
			{
				TieXueLuJingManager.msgBoxUI = DalbeNo.MessageBoxStyle1(string.Format(TMLocalization.Get("STR_YIDAZUIDASHOUYI5050"), e.fields[1]), null, false);
			}
			else
			{
				string content2 = string.Format(TMLocalization.Get("STR_YIDAZUIDASHOUYI5050"), e.fields[1]);
				UIEventListener.VoidDelegate voidDelegate3 = delegate(GameObject g)
				{
					string sarg = TMTools.GetStringWithSplitStr(":", new object[]
					{
						AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID,
						1,
						1
					});
					AldaRix.GameEngine.GameUIFrameLogic.GetInstance().SendMessage(AldaRix.GameEngine.Network.TCPGameServerCmds.CMD_SPR_IRONBLOOD_SINGUP, sarg);
				};
				UIEventListener.VoidDelegate voidDelegate4 = delegate(GameObject g)
				{
					if (TieXueLuJingManager.IsSignUp)
					{
						string sarg = TMTools.GetStringWithSplitStr(":", new object[]
						{
							AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID,
							0,
							0
						});
						AldaRix.GameEngine.GameUIFrameLogic.GetInstance().SendMessage(AldaRix.GameEngine.Network.TCPGameServerCmds.CMD_SPR_IRONBLOOD_SINGUP, sarg);
					}
				};
				TieXueLuJingManager.msgBoxUI = DalbeNo.MessageBox(content2, voidDelegate3, voidDelegate4, string.Empty, string.Empty, true, -1, null, null, true);
				TieXueLuJingManager.msgBoxUI.SetParam(new int[]
				{
					-1,
					0
				});
			}
			break;
		}
		case BingHuo_Error.Error_SingUp_TeamMemberLevelLimite:
			TieXueLuJingManager.msgBoxUI = DalbeNo.MessageBoxStyle1(string.Format(TMLocalization.Get("STR_WANJIADENGJIBUFU5051"), e.fields[1]), null, false);
			break;
		// Resets the open window's join button to the not-joined state before showing the hint.
		case BingHuo_Error.Error_SingUp_NoReachTime:
		{
			TieXueLuJingUILogic tieXueLuJingUILogic5 = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_TieXueLuJing) as TieXueLuJingUILogic;
			if (tieXueLuJingUILogic5 != null && tieXueLuJingUILogic5.isOpen())
			{
				tieXueLuJingUILogic5.SetUIJoinType(false);
			}
			AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_HUODONGSHANGWEIKAIQI5052"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
			break;
		}
		}
	}

	/// <summary>
	/// Asks the player to sign up again after a team change. On confirm, a CurTeamTarget of 22 goes
	/// through TeamUIManager.TeamEnterHandler(22); any other target calls RequestJoin(true)
	/// directly. Cancel has no handler.
	/// </summary>
	public static void RespondTieXueTeamChange(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
	{
		string content = TMLocalization.Get("STR_DUIWUGAIBIANQINGZHONG5126");
		UIEventListener.VoidDelegate voidDelegate = delegate(GameObject g)
		{
			if (TeamUIManager.CurTeamTarget == 22)
			{
				TeamUIManager.TeamEnterHandler(22);
			}
			else
			{
				TieXueLuJingManager.RequestJoin(true);
			}
		};
		TieXueLuJingManager.msgBoxUI = DalbeNo.MessageBox(content, voidDelegate, null, TMLocalization.Get("STR_BAOMING5055"), TMLocalization.Get("STR_Common_Cancel"), true, -1, null, null, true);
		TieXueLuJingManager.msgBoxUI.SetParam(new int[]
		{
			-1,
			0
		});
	}

	/// <summary>
	/// The arguments are the role id, 1 to join or 0 to leave, and a third value that is 0 in both
	/// branches. So RequestJoin(true) sends a 0 where the NoTimes confirm buttons send a 1.
	/// </summary>
	public static void RequestJoin(bool isJoin)
	{
		string sarg = TMTools.GetStringWithSplitStr(":", new object[]
		{
			AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID,
			(!isJoin) ? 0 : 1,
			(!isJoin) ? 0 : 0
		});
		AldaRix.GameEngine.GameUIFrameLogic.GetInstance().SendMessage(AldaRix.GameEngine.Network.TCPGameServerCmds.CMD_SPR_IRONBLOOD_SINGUP, sarg);
	}

	public static void RequestServerInfo()
	{
		// Returns without sending while Global.Data.PlayGame is false.
		if (!AldaRix.GameEngine.Logic.Global.Data.PlayGame)
		{
			return;
		}
		string sarg = TMTools.GetStringWithSplitStr(":", new object[]
		{
			AldaRix.GameEngine.Logic.Global.Data.roleData.RoleID
		});
		AldaRix.GameEngine.GameUIFrameLogic.GetInstance().SendMessage(AldaRix.GameEngine.Network.TCPGameServerCmds.CMD_SPR_IRONBLOOD_QUERY_POINT_INFO, sarg);
	}

	/// <summary>
	/// fields[4] is the last time and fields[6] the sign-up time. fields[5] is the sign-up flag.
	/// fields[0], [1], [3] as ints and [2] as a string are passed only to the sign-up window.
	/// Parsing errors throw before any UI is touched.
	/// </summary>
	public static void RespondServerInfo(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
	{
		TieXueLuJingManager.mLastTime = int.Parse(e.fields[4]);
		// The sign-up time is stored before IsSignUp, as in RespondError, so the joined-state
		// listener already sees the new time.
		TieXueLuJingManager.mSignUpTime = long.Parse(e.fields[6]);
		// Only the exact string "1" counts as signed up; any other value clears the flag.
		TieXueLuJingManager.IsSignUp = string.Equals(e.fields[5], "1");
		TieXueLuJingUILogic tieXueLuJingUILogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_TieXueLuJing) as TieXueLuJingUILogic;
		// The sign-up window is refreshed only when it is open and the current scene is not
		// DragonBattle.
		if (tieXueLuJingUILogic != null && tieXueLuJingUILogic.isOpen() && AldaRix.GameEngine.Logic.Global.GetMapSceneUIClass(-1) != AldaRix.GameFramework.Logic.SceneUIClasses.DragonBattle)
		{
			tieXueLuJingUILogic.SetUIInfo(int.Parse(e.fields[0]), int.Parse(e.fields[1]), e.fields[2], int.Parse(e.fields[3]), TieXueLuJingManager.mLastTime, TieXueLuJingManager.IsSignUp);
		}
		ActityBaseUILogic actityBaseUILogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
		if (actityBaseUILogic != null && actityBaseUILogic.isOpen())
		{
			// The activity list entry gets 0 followed by mLastTime.
			string text = TMTools.GetStringWithSplitStr(":", new object[]
			{
				0,
				TieXueLuJingManager.mLastTime
			});
			actityBaseUILogic.UpdateTheItem(AldaRix.GameEngine.Logic.ActivityTeamType.TieXueLuJing, text);
		}
	}

	/// <summary>
	/// Runs only when the info window is open and the current scene is TieXueLuJing. fields[0] is
	/// the side, fields[1] and [2] are not read (-1 is passed instead), fields[3] and [4] are
	/// doubles, and fields[5] to [9] are ints. fields[10] and [11] are read regardless, so at least
	/// 12 fields are needed.
	/// </summary>
	public static void RespondBattleInfo(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
	{
		TieXueLuJingInfoLogic tieXueLuJingInfoLogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_TieXueLuJingInfo) as TieXueLuJingInfoLogic;
		if (tieXueLuJingInfoLogic != null && tieXueLuJingInfoLogic.isOpen() && AldaRix.GameEngine.Logic.Global.GetMapSceneUIClass(-1) == AldaRix.GameFramework.Logic.SceneUIClasses.TieXueLuJing)
		{
			BH_Battle_Side side = (BH_Battle_Side)int.Parse(e.fields[0]);
			int num = 0;
			int num2 = 0;
			// A length above 13 means index 13 exists; with 12 or 13 fields both extra values stay
			// 0.
			if (e.fields.Length > 13)
			{
				num = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(e.fields[12]);
				num2 = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(e.fields[13]);
			}
			tieXueLuJingInfoLogic.SetData(side, -1, -1, double.Parse(e.fields[3]), double.Parse(e.fields[4]), int.Parse(e.fields[5]), int.Parse(e.fields[6]), int.Parse(e.fields[7]), int.Parse(e.fields[8]), int.Parse(e.fields[9]), num, num2);
			// A value of 1 in fields[10] switches the window into scene state 1, with fields[11]
			// as its argument.
			if (int.Parse(e.fields[10]) == 1)
			{
				tieXueLuJingInfoLogic.SceneInit(1, int.Parse(e.fields[11]));
			}
		}
	}

	/// <summary>
	/// The payload is deserialized as WarBroadcastData, and a null result is dropped.
	/// Type_KillCount only updates the main UI streak counter. Any other type first makes sure the
	/// GodLike window is open. Then one of four listed types is queued and played.
	/// </summary>
	public static void RespondBraodCast(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
	{
		WarBroadcastData warBroadcastData = DataHelperEx.BytesToObject<WarBroadcastData>(e.bytesData, 0, e.bytesData.Length);
		if (warBroadcastData == null)
		{
			return;
		}
		Battle_BroadCast_Type type = (Battle_BroadCast_Type)warBroadcastData.type;
		if (type == Battle_BroadCast_Type.Type_KillCount)
		{
			int killNum = warBroadcastData.killNum;
			MainUILogic mainUILogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_MainUILogic;
			if (mainUILogic != null && mainUILogic.isOpen())
			{
				mainUILogic.SetContinueKillCount(killNum);
			}
		}
		else
		{
			GodLikeUILogic godLikeUILogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_GodLike) as GodLikeUILogic;
			// If the window is missing or closed, it is opened and fetched again. If the instance
			// is still null, the broadcast is dropped.
			if (godLikeUILogic == null || !godLikeUILogic.isOpen())
			{
				DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_GodLike, true, false, true, true, null);
				godLikeUILogic = (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_GodLike) as GodLikeUILogic);
				if (godLikeUILogic == null)
				{
					return;
				}
			}
			// Each listed type queues a copy of the broadcast and calls TweenFinish. A type not
			// listed here may still have opened the window but queues nothing.
			switch (type)
			{
			case Battle_BroadCast_Type.Type_ContinueKill:
			{
				GodLikeData godLikeData = new GodLikeData();
				godLikeData.Copy(warBroadcastData);
				godLikeUILogic.dataQueue.Enqueue(godLikeData);
				godLikeUILogic.TweenFinish();
				return;
			}
			case Battle_BroadCast_Type.Type_EndTargetContinueKill:
			{
				GodLikeData godLikeData2 = new GodLikeData();
				godLikeData2.Copy(warBroadcastData);
				godLikeUILogic.dataQueue.Enqueue(godLikeData2);
				godLikeUILogic.TweenFinish();
				return;
			}
			case Battle_BroadCast_Type.Type_GuangMu:
			{
				GodLikeData godLikeData3 = new GodLikeData();
				godLikeData3.Copy(warBroadcastData);
				godLikeUILogic.dataQueue.Enqueue(godLikeData3);
				godLikeUILogic.TweenFinish();
				return;
			}
			case Battle_BroadCast_Type.Type_FirstKill:
			{
				GodLikeData godLikeData4 = new GodLikeData();
				godLikeData4.Copy(warBroadcastData);
				godLikeUILogic.dataQueue.Enqueue(godLikeData4);
				godLikeUILogic.TweenFinish();
				return;
			}
			}
		}
	}

	/// <summary>
	/// Does nothing unless an info window instance already exists. A closed one is opened and
	/// fetched again before fields[0] is applied as the time to begin.
	/// </summary>
	public static void RespondBattleStartTime(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
	{
		TieXueLuJingInfoLogic tieXueLuJingInfoLogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_TieXueLuJingInfo) as TieXueLuJingInfoLogic;
		if (tieXueLuJingInfoLogic != null)
		{
			if (!tieXueLuJingInfoLogic.isOpen())
			{
				DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_TieXueLuJingInfo, true, false, true, true, null);
			}
			tieXueLuJingInfoLogic = (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_TieXueLuJingInfo) as TieXueLuJingInfoLogic);
			int timeToBegin = int.Parse(e.fields[0]);
			tieXueLuJingInfoLogic.SetTimeToBegin(timeToBegin);
		}
	}

	/// <summary>
	/// Results are ignored outside the TieXueLuJing scene. The deserialized data, which may be
	/// null, is kept in mRecentResultData for readers of RecentResultData.
	/// </summary>
	public static void RespondBattleResult(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
	{
		AldaRix.GameFramework.Logic.SceneUIClasses mapSceneUIClass = AldaRix.GameEngine.Logic.Global.GetMapSceneUIClass(-1);
		if (mapSceneUIClass != AldaRix.GameFramework.Logic.SceneUIClasses.TieXueLuJing)
		{
			return;
		}
		TieXueLuJingManager.mRecentResultData = DataHelperEx.BytesToObject<IronBloodResultData>(e.bytesData, 0, e.bytesData.Length);
		TieXueLuJingInfoLogic tieXueLuJingInfoLogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_TieXueLuJingInfo) as TieXueLuJingInfoLogic;
		if (tieXueLuJingInfoLogic != null && tieXueLuJingInfoLogic.isOpen())
		{
			// Scene state 2 is passed with argument 0 when a result arrives.
			tieXueLuJingInfoLogic.SceneInit(2, 0);
		}
		// The settlement window opens once, after this delay, through UIHelper.DelayInvokeOnlyOnce
		// rather than right away.
		float delay = 3f;
		EventHandler handler = delegate(object s, EventArgs e1)
		{
			DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_TieXueJieSuanUI, true, true, true, true, null);
		};
		UIHelper.DelayInvokeOnlyOnce(delay, handler);
	}

	/// <summary>
	/// Scans every config entry and skips null rows and rows with NewPlayerTask set. ZhanLiLimit is
	/// read as "min,max" with inclusive bounds, and a max of -1 means no upper limit. The first
	/// match in enumeration order is returned, or null if none covers fightNum. Example: "1000,-1"
	/// with fightNum 5000 gives 1000 ≤ 5000 ≤ 2147483647, which matches.
	/// </summary>
	public static IronBloodVO GetXmlDataByFightNum(int fightNum)
	{
		DictionaryView<int, IronBloodVO>.Enumerator enumrator = IronBloodVO.GetEnumrator();
		while (enumrator.MoveNext())
		{
			IronBloodVO value = enumrator.Current.Value;
			if (value != null)
			{
				if (!value.NewPlayerTask)
				{
					string[] array = value.ZhanLiLimit.Split(new char[]
					{
						','
					});
					// Convert.ToInt32 throws on a non-numeric part, and a limit with no comma
					// fails when array[1] is read.
					int num = Convert.ToInt32(array[0]);
					int num2 = Convert.ToInt32(array[1]);
					num2 = ((num2 != -1) ? num2 : 2147483647);
					if (fightNum >= num && fightNum <= num2)
					{
						return value;
					}
				}
			}
		}
		return null;
	}
}
