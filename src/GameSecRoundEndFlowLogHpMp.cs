/*
 * Collects per-battle statistics on the player's HP and MP changes, potion use, deaths and
 * revives, and on enemy starting HP and damage taken, then sends them when the battle ends.
 * StartLog(true) clears the shared SafeTool event buffers and the DataStatistics totals, writes
 * identifying fields into buffers 2 and 3, and raises SafeLogIsActive. While that flag is set, the
 * SafeLog* methods add to buffer 2. StartLog(false) writes end values and times, reports the
 * DataStatistics totals, serializes both buffers, sends each non-empty one, and lowers the flag. A
 * start must come first, or the other calls record nothing.
 */
using System;
using Server.Data;

public class GameSecRoundEndFlowLogHpMp
{
	/// <summary>
	/// Set when a fight starts and cleared after the end report is sent; every logging method and
	/// the end branch check it, so a second end call without a new start sends nothing.
	/// </summary>
	public static bool SafeLogIsActive;
	/// <summary>
	/// Marks a counted death that no revive has matched yet, so repeated death or revive calls
	/// count only once per cycle.
	/// </summary>
	private static bool RoleIsDie;

	public GameSecRoundEndFlowLogHpMp()
	{
	}

	/// <summary>
	/// Passing true begins a fight log and passing false finishes and sends it; a false call while
	/// no log is active is ignored.
	/// </summary>
	public static void StartLog(bool isFight)
	{
		if (isFight)
		{
			SafeLogIsActive = true;
			// Totals and buffers are cleared before the new start values are written, so data from
			// an earlier battle cannot carry into this one.
			AldaRix.GameEngine.Network.DataStatistics.ClearData();
			RoleIsDie = false;
			SafeTool.ClearLogEvent();
			SafeTool.SetEvent(2, "int|PlayerInitHP", AldaRix.GameEngine.Logic.Global.Data.roleData.LifeV);
			SafeTool.SetEvent(2, "int|PlayerInitMP", AldaRix.GameEngine.Logic.Global.Data.roleData.MagicV);
			// Start time in seconds since startup; the end branch subtracts it to get the round
			// length.
			AldaRix.GameEngine.Network.DataStatistics.g_startTime = global::UnityEngine.Time.realtimeSinceStartup;
			// These run after ClearLogEvent so the identity fields survive into the sent records;
			// both copy CopyFightID as it stands at fight start.
			InitRoundEndFlowData();
			InitRoundEndCountData();
		}
		else if (SafeLogIsActive)
		{
			string text = null;
			SafeTool.SetEvent(2, "int|PlayerEndHP", AldaRix.GameEngine.Logic.Global.Data.roleData.LifeV);
			SafeTool.SetEvent(2, "int|PlayerEndMP", AldaRix.GameEngine.Logic.Global.Data.roleData.MagicV);
			SafeTool.SetEvent(2, "datetime|dtEventTime", AldaRix.GameEngine.Logic.Global.GetCorrectDateTime().ToString("yyyy-MM-dd HH:mm:ss"));
			SafeTool.SetEvent(2, "datetime|ClientEndTime", AldaRix.GameEngine.Logic.Global.GetCorrectDateTime().ToString("yyyy-MM-dd HH:mm:ss"));
			SafeTool.SetEvent(3, "datetime|dtEventTime", AldaRix.GameEngine.Logic.Global.GetCorrectDateTime().ToString("yyyy-MM-dd HH:mm:ss"));
			float realtimeSinceStartup = global::UnityEngine.Time.realtimeSinceStartup;
			// Convert.ToInt32 rounds the elapsed seconds to a whole number before the multiply by
			// 1000, so the result is in milliseconds but moves in steps of 1000. For example, 12.6
			// s rounds to 13 and gives 13000.
			AldaRix.GameEngine.Network.DataStatistics.g_allTime = Convert.ToInt32(realtimeSinceStartup - AldaRix.GameEngine.Network.DataStatistics.g_startTime) * 1000;
			SafeTool.SetEvent(2, "int|RoundTimeUse", AldaRix.GameEngine.Network.DataStatistics.g_allTime);
			AldaRix.GameEngine.Network.DataStatistics.ReportData_1();
			// Passes the round totals gathered in DataStatistics together with the role's current
			// money values and drop lists; the non-int money fields are converted to int first.
			AldaRix.GameEngine.Network.DataStatistics.ReportData_2(AldaRix.GameEngine.Network.DataStatistics.g_RoundEndType, AldaRix.GameEngine.Network.DataStatistics.g_allTime, AldaRix.GameEngine.Network.DataStatistics.g_RoundRate, AldaRix.GameEngine.Network.DataStatistics.g_WanMoTa, AldaRix.GameEngine.Network.DataStatistics.g_GetExpDrop, AldaRix.GameEngine.Network.DataStatistics.g_GetMoney2, AldaRix.GameEngine.Network.DataStatistics.g_GetZhanGong, AldaRix.GameEngine.Network.DataStatistics.g_GetShengWang, AldaRix.GameEngine.Network.DataStatistics.g_GetYongZheBi, Convert.ToInt32(AldaRix.GameEngine.Logic.Global.Data.roleData.Money1), AldaRix.GameEngine.Logic.Global.Data.roleData.UserMoney, AldaRix.GameEngine.Logic.Global.Data.roleData.Gold, AldaRix.GameEngine.Logic.Global.Data.roleData.BangGong, AldaRix.GameEngine.Logic.Global.Data.roleData.TempCamp, Convert.ToInt32(AldaRix.GameEngine.Logic.Global.Data.roleData.BraveMoney), Convert.ToInt32(AldaRix.GameEngine.Logic.Global.Data.roleData.HunJingMoney), AldaRix.GameEngine.Network.DataStatistics.g_RoundRank, AldaRix.GameEngine.Network.DataStatistics.ListDropItemType1, AldaRix.GameEngine.Network.DataStatistics.ListDropItemUuid1, AldaRix.GameEngine.Network.DataStatistics.ListDropItemType2, AldaRix.GameEngine.Network.DataStatistics.ListDropItemTypeCount);
			// Each buffer is serialized and sent separately under its own log type; a null or
			// empty string means nothing is sent for that buffer.
			text = SafeTool.ToString(2);
			if (!string.IsNullOrEmpty(text))
			{
				AldaRix.GameEngine.Network.GameInstance.Game.SpriteCopyBattleEndLog(SafeLogNetType.SecRoundEndFlow, text);
			}
			text = SafeTool.ToString(3);
			if (!string.IsNullOrEmpty(text))
			{
				AldaRix.GameEngine.Network.GameInstance.Game.SpriteCopyBattleEndLog(SafeLogNetType.SecRoundEndCount, text);
			}
			// After sending, the rank and fight ID are reset for the next battle. The flag is
			// lowered last so the logging methods stop writing into a log that has already been
			// sent.
			SkillBuffLog.ClearTimeDict();
			AldaRix.GameEngine.Network.DataStatistics.g_RoundRank = 0;
			AldaRix.GameEngine.Logic.Global.Data.CopyFightID = null;
			SafeLogIsActive = false;
		}
	}

	/// <summary>
	/// Writes the identity fields into buffer 2 and registers the fight-statistics keys through
	/// SetFieldNameNull without a value; Result starts at 0.
	/// </summary>
	private static void InitRoundEndFlowData()
	{
		SafeTool.SetEvent(2, "string|GameSvrId", AldaRix.GameEngine.Logic.Global.Data.GameServerID.ToString());
		SafeTool.SetEvent(2, "string|GameAppID", Msdk.WGPlatformUnity.AppId.ToString());
		SafeTool.SetEvent(2, "string|OpenID", Msdk.WGPlatformUnity.openId);
		SafeTool.SetEvent(2, "int|PlatID", PlatSDKMgr.MSDKPlatId());
		SafeTool.SetEvent(2, "int|AreaID", (int)PlatSDKMgr.MsdkPlatform);
		SafeTool.SetEvent(2, "int|ZoneID", AldaRix.GameEngine.Logic.Global.Data.roleData.ZoneID);
		SafeTool.SetEvent(2, "string|BattleID", AldaRix.GameEngine.Logic.Global.Data.CopyFightID);
		SafeTool.SetEvent(2, "string|ClientVersion", PlatSDKMgr.Version);
		SafeTool.SetEvent(2, "string|UserIP", global::UnityEngine.Network.player.ipAddress);
		SafeTool.SetEvent(2, "int|Result", 0);
		SafeTool.SetFieldNameNull(2, "int|PlayerDamageMax");
		SafeTool.SetFieldNameNull(2, "int|PlayerDamageMin");
		SafeTool.SetFieldNameNull(2, "int|PlayerDpsTotal");
		SafeTool.SetFieldNameNull(2, "int|PlayerAtkTag");
		SafeTool.SetFieldNameNull(2, "int|PlayerAtkCount");
		SafeTool.SetFieldNameNull(2, "int|PlayerAtkTotal");
		SafeTool.SetFieldNameNull(2, "int|PlayerSkillHitCount1");
		SafeTool.SetFieldNameNull(2, "int|PlayerSkillTag1");
		SafeTool.SetFieldNameNull(2, "int|PlayerSkillHitCount2");
		SafeTool.SetFieldNameNull(2, "int|PlayerSkillTag2");
		SafeTool.SetFieldNameNull(2, "int|PlayerSkillHitCount3");
		SafeTool.SetFieldNameNull(2, "int|PlayerSkillTag3");
		SafeTool.SetFieldNameNull(2, "int|PlayerSkillHitCount4");
		SafeTool.SetFieldNameNull(2, "int|PlayerSkillTag4");
		SafeTool.SetFieldNameNull(2, "int|PlayerSkillHitCount5");
		SafeTool.SetFieldNameNull(2, "int|PlayerSkillTag5");
		SafeTool.SetFieldNameNull(2, "int|PlayerSkillHitCount6");
		SafeTool.SetFieldNameNull(2, "int|PlayerSkillTag6");
		SafeTool.SetFieldNameNull(2, "int|PlayerSkillHitCount7");
		SafeTool.SetFieldNameNull(2, "int|PlayerSkillTag7");
		SafeTool.SetFieldNameNull(2, "int|PlayerSkillHitCount8");
		SafeTool.SetFieldNameNull(2, "int|PlayerSkillTag8");
	}

	/// <summary>
	/// Writes the same identity fields into buffer 3, plus three skill count keys registered
	/// without a value.
	/// </summary>
	private static void InitRoundEndCountData()
	{
		SafeTool.SetEvent(3, "string|GameSvrId", AldaRix.GameEngine.Logic.Global.Data.GameServerID.ToString());
		SafeTool.SetEvent(3, "string|GameAppID", Msdk.WGPlatformUnity.AppId.ToString());
		SafeTool.SetEvent(3, "string|OpenID", Msdk.WGPlatformUnity.openId);
		SafeTool.SetEvent(3, "int|PlatID", PlatSDKMgr.MSDKPlatId());
		SafeTool.SetEvent(3, "int|AreaID", (int)PlatSDKMgr.MsdkPlatform);
		SafeTool.SetEvent(3, "int|ZoneID", AldaRix.GameEngine.Logic.Global.Data.roleData.ZoneID);
		SafeTool.SetEvent(3, "string|BattleID", AldaRix.GameEngine.Logic.Global.Data.CopyFightID);
		SafeTool.SetFieldNameNull(3, "int|Skill9CountMax");
		SafeTool.SetFieldNameNull(3, "int|Skill10CountMax");
		SafeTool.SetFieldNameNull(3, "int|Skill11CountMax");
	}

	/// <summary>
	/// A rise in HP is logged as a heal of the difference, a fall as damage, and equal values log
	/// nothing. For example, going from 800 to 650 adds one to PlayerDamageHPCount and passes 150
	/// to the damage max, min and total keys.
	/// </summary>
	public static void SafeLogRoleHP(int oldLifeV, int newLifeV)
	{
		if (SafeLogIsActive)
		{
			if (oldLifeV < newLifeV)
			{
				int num = newLifeV - oldLifeV;
				SafeTool.AddEvent(2, "int|PlayerHealHPCount", 1);
				SafeTool.SetMaxVal(2, "int|PlayerHealHPMax", num);
				SafeTool.SetMinVal(2, "int|PlayerHealHPMin", num);
				SafeTool.AddEvent(2, "int|PlayerHealHPTotal", num);
			}
			else if (oldLifeV > newLifeV)
			{
				int num2 = oldLifeV - newLifeV;
				SafeTool.AddEvent(2, "int|PlayerDamageHPCount", 1);
				SafeTool.SetMaxVal(2, "int|PlayerDamageHPMax", num2);
				SafeTool.SetMinVal(2, "int|PlayerDamageHPMin", num2);
				SafeTool.AddEvent(2, "int|PlayerDamageHPTotal", num2);
			}
		}
	}

	/// <summary>
	/// Same split as SafeLogRoleHP, applied to MP and written to the MP heal and damage keys.
	/// </summary>
	public static void SafeLogRoleMP(int oldMagicV, int newMagicV)
	{
		if (SafeLogIsActive)
		{
			if (oldMagicV < newMagicV)
			{
				int num = newMagicV - oldMagicV;
				SafeTool.AddEvent(2, "int|PlayerHealMPCount", 1);
				SafeTool.SetMaxVal(2, "int|PlayerHealMPMax", num);
				SafeTool.SetMinVal(2, "int|PlayerHealMPMin", num);
				SafeTool.AddEvent(2, "int|PlayerHealMPTotal", num);
			}
			else if (oldMagicV > newMagicV)
			{
				int num2 = oldMagicV - newMagicV;
				SafeTool.AddEvent(2, "int|PlayerDamageMPCount", 1);
				SafeTool.SetMaxVal(2, "int|PlayerDamageMPMax", num2);
				SafeTool.SetMinVal(2, "int|PlayerDamageMPMin", num2);
				SafeTool.AddEvent(2, "int|PlayerDamageMPTotal", num2);
			}
		}
	}

	/// <summary>
	/// An item counts as an HP potion if the life check passes, otherwise as an MP potion if the
	/// magic check passes. An item that passes both checks counts only as HP.
	/// </summary>
	public static void SafeLogUseGood(int goodsID)
	{
		if (SafeLogIsActive)
		{
			if (GoodsManager.GetGoodIsAddLife(goodsID))
			{
				SafeTool.AddEvent(2, "int|PlayerUseHpBotCount", 1);
			}
			else if (GoodsManager.GetGoodIsAddMagic(goodsID))
			{
				SafeTool.AddEvent(2, "int|PlayerUseMpBotCount", 1);
			}
		}
	}

	/// <summary>
	/// Counts a death only when none is pending, then keeps it pending until SafeLogRoleRelife
	/// clears it.
	/// </summary>
	public static void SafeLogRoleDead()
	{
		if (SafeLogIsActive && !RoleIsDie)
		{
			SafeTool.AddEvent(2, "int|PlayerDeadCount", 1);
			RoleIsDie = true;
		}
	}

	/// <summary>
	/// A revive counts only after a counted death, so a revive with no prior death in this log adds
	/// nothing.
	/// </summary>
	public static void SafeLogRoleRelife()
	{
		if (SafeLogIsActive && RoleIsDie)
		{
			SafeTool.AddEvent(2, "int|PlayerReliveCount", 1);
			RoleIsDie = false;
		}
	}

	/// <summary>
	/// Null monster data is skipped. Type 401 goes to the Boss keys and every other type to the
	/// Monster keys, each passing the starting HP to max, min and total.
	/// </summary>
	public static void SafeLogEnemyInitHp(MonsterData data)
	{
		if (SafeLogIsActive && data != null)
		{
			long num = (long)data.LifeV;
			switch (data.MonsterType)
			{
			case 401:
				SafeTool.SetMaxVal(2, "int|BossInitHPMax", num);
				SafeTool.SetMinVal(2, "int|BossInitHPMin", num);
				SafeTool.AddEvent(2, "int|BossInitHPTotal", num);
				break;
			default:
				SafeTool.SetMaxVal(2, "int|MonsterInitHPMax", num);
				SafeTool.SetMinVal(2, "int|MonsterInitHPMin", num);
				SafeTool.AddEvent(2, "int|MonsterInitHPTotal", num);
				break;
			}
		}
	}

	/// <summary>
	/// Only a drop in HP is logged. The difference is truncated to int, so going from 100.0 to 57.6
	/// logs 42. The type 401 split matches SafeLogEnemyInitHp.
	/// </summary>
	public static void SafeLogEnemyDamage(double oldLifeV, double newLifeV, MonsterData data)
	{
		if (SafeLogIsActive && oldLifeV > newLifeV)
		{
			int num = (int)(oldLifeV - newLifeV);
			switch (data.MonsterType)
			{
			case 401:
				SafeTool.SetMaxVal(2, "int|BossDamageMax", num);
				SafeTool.SetMinVal(2, "int|BossDamageMin", num);
				SafeTool.AddEvent(2, "int|BossDamageTotal", num);
				break;
			default:
				SafeTool.SetMaxVal(2, "int|MonsterDamageMax", num);
				SafeTool.SetMinVal(2, "int|MonsterDamageMin", num);
				SafeTool.AddEvent(2, "int|MonsterDamageTotal", num);
				break;
			}
		}
	}
}
