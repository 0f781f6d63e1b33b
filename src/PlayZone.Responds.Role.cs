/*
 * Turns server replies and pushes for the player's own character into updates of the shared client
 * state (Global.Data.roleData and related globals), then refreshes whichever windows show that
 * state. Each handler receives the colon-separated fields of one command in e.fields; only
 * GETATTRIB2 reads a serialized object from e.bytesData instead. Most handlers first check the
 * field count with AssertNetworkException and return without changing anything when it fails.
 * Currency handlers share ParseSelfValueChange, which drops messages about other roles. Handlers
 * that may concern another role resolve it through Global.FindRoleDataByID and refresh the
 * leader's UI only when the role is the player's own.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using Server.Tools;

/// <summary>
/// 播放区域: 角色自身数据(货币, 经验, 属性, 状态, 死亡复活, VIP)的服务器指令
/// </summary>
public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    #region 货币

    /// <summary>
    /// 货币变化的共同格式: roleID:新的数量. 是自己时返回true和新数量
    /// </summary>
    private bool ParseSelfValueChange(MUSocketConnectEventArgs e, out long value)
    {
        value = 0;
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return false;
        }
        // Only the first two fields are read; any extra fields are ignored.
        int roleID = Global.SafeConvertToInt32(e.fields[0]);
        if (null == Global.Data.roleData || roleID != Global.Data.roleData.RoleID)
        {
            return false;
        }
        value = Global.SafeConvertToInt64(e.fields[1]);
        return true;
    }

    /// <summary>
    /// 金币(铜钱)
    /// </summary>
    private void MONEYCHANGERespond(MUSocketConnectEventArgs e)
    {
        long value;
        if (ParseSelfValueChange(e, out value))
        {
            // The new total replaces the stored amount rather than being added to it, so a
            // repeated message leaves the same value. Every currency handler then calls
            // RefreshHuoBi(-1) so the currency displays match the new number.
            Global.Data.roleData.Money1 = value;
            UIGlobal.RefreshHuoBi(-1);
        }
    }

    /// <summary>
    /// 元宝(钻石)
    /// </summary>
    private void USERMONEYCHANGERespond(MUSocketConnectEventArgs e)
    {
        long value;
        if (ParseSelfValueChange(e, out value))
        {
            // The (int) cast keeps only the low 32 bits of the parsed long, so an amount outside
            // int range does not arrive unchanged; the same holds for every handler below that
            // casts value to int.
            Global.Data.roleData.UserMoney = (int)value;
            UIGlobal.RefreshHuoBi(-1);
        }
    }

    /// <summary>
    /// 银两
    /// </summary>
    private void USERYINLIANGCHANGERespond(MUSocketConnectEventArgs e)
    {
        long value;
        if (ParseSelfValueChange(e, out value))
        {
            Global.Data.roleData.YinLiang = value;
            UIGlobal.RefreshHuoBi(-1);
        }
    }

    /// <summary>
    /// 绑定元宝
    /// </summary>
    private void USERGOLDCHANGERespond(MUSocketConnectEventArgs e)
    {
        long value;
        if (ParseSelfValueChange(e, out value))
        {
            Global.Data.roleData.Gold = (int)value;
            UIGlobal.RefreshHuoBi(-1);
        }
    }

    /// <summary>
    /// 战场积分
    /// </summary>
    private void USERBATTLEMONEYCHANGE(MUSocketConnectEventArgs e)
    {
        long value;
        if (ParseSelfValueChange(e, out value))
        {
            Global.Data.roleData.BattleMoney = value;
            UIGlobal.RefreshHuoBi(-1);
        }
    }

    /// <summary>
    /// 战魂
    /// </summary>
    private void USEZHANHUNCHANGERespond(MUSocketConnectEventArgs e)
    {
        long value;
        if (ParseSelfValueChange(e, out value))
        {
            Global.Data.roleData.ZhanHunMoney = value;
            UIGlobal.RefreshHuoBi(-1);
        }
    }

    /// <summary>
    /// 精灵币
    /// </summary>
    private void USESPRITEMONEYCHANGERespond(MUSocketConnectEventArgs e)
    {
        long value;
        if (ParseSelfValueChange(e, out value))
        {
            Global.Data.roleData.SpriteMoney = value;
            UIGlobal.RefreshHuoBi(-1);
        }
    }

    /// <summary>
    /// 勇者币
    /// </summary>
    private void USEBRAVEMONEYCHANGERespond(MUSocketConnectEventArgs e)
    {
        long value;
        if (ParseSelfValueChange(e, out value))
        {
            Global.Data.roleData.BraveMoney = value;
            UIGlobal.RefreshHuoBi(-1);
        }
    }

    /// <summary>
    /// 勇者战场的积分也记在勇者币上
    /// </summary>
    private void USEBRAVEBATTLEMONEYCHANGERespond(MUSocketConnectEventArgs e)
    {
        // Forwards the whole message, so the brave-battle score is parsed and stored exactly like
        // the brave currency, into BraveMoney.
        USEBRAVEMONEYCHANGERespond(e);
    }

    /// <summary>
    /// 魂晶
    /// </summary>
    private void HUNJINGMONEY_CHANGERespond(MUSocketConnectEventArgs e)
    {
        long value;
        if (ParseSelfValueChange(e, out value))
        {
            Global.Data.roleData.HunJingMoney = value;
            UIGlobal.RefreshHuoBi(-1);
        }
    }

    /// <summary>
    /// 战盟贡献
    /// </summary>
    private void BANGGONGCHANGERespond(MUSocketConnectEventArgs e)
    {
        long value;
        if (ParseSelfValueChange(e, out value))
        {
            Global.Data.roleData.BangGong = (int)value;
            UIGlobal.RefreshHuoBi(-1);
        }
    }

    /// <summary>
    /// 精灵灵晶
    /// </summary>
    private void CMD_SPR_FAIRYMONEYCHANGE_Respond(MUSocketConnectEventArgs e)
    {
        long value;
        if (ParseSelfValueChange(e, out value))
        {
            Global.Data.roleData.FairyLingJingMoney = (int)value;
            UIGlobal.RefreshHuoBi(-1);
        }
    }

    /// <summary>
    /// 精灵积分
    /// </summary>
    private void CMD_SPR_FAIRYSCORECHANGE_Respond(MUSocketConnectEventArgs e)
    {
        long value;
        if (ParseSelfValueChange(e, out value))
        {
            Global.Data.roleData.FairyScore = (int)value;
            UIGlobal.RefreshHuoBi(-1);
        }
    }

    /// <summary>
    /// 元素粉末: 存在通用参数里
    /// </summary>
    private void CMD_SPR_ELEMENT_POWDER_MONEY_CHANGE_Respond(MUSocketConnectEventArgs e)
    {
        long value;
        if (ParseSelfValueChange(e, out value))
        {
            Global.Data.roleData.ElementPowderMoney = value;
            UIGlobal.RefreshHuoBi(-1);
        }
    }

    /// <summary>
    /// 取出仓库里存的银两: 结果:仓库剩余
    /// </summary>
    private void GET_STORE_YINLIANGRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Here the first field is a result code, not a role ID, so ParseSelfValueChange cannot be
        // used. A negative code is shown as an error and the stored balance is kept.
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            ShowResultError(result);
            return;
        }
        // On success the second field is the amount left in storage after the withdrawal, stored
        // as the new StoreYinLiang.
        Global.Data.roleData.StoreYinLiang = Global.SafeConvertToInt64(e.fields[1]);
    }

    /// <summary>
    /// 取出仓库里存的金币: 结果:仓库剩余
    /// </summary>
    private void GET_STORE_MONEYRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            ShowResultError(result);
            return;
        }
        // Same result-then-remainder layout as the silver withdrawal above, written to StoreMoney
        // instead.
        Global.Data.roleData.StoreMoney = Global.SafeConvertToInt64(e.fields[1]);
    }

    /// <summary>
    /// 充值积分: roleID:积分
    /// </summary>
    private void GETCHONGZHIJIFENRespond(MUSocketConnectEventArgs e)
    {
        long value;
        if (ParseSelfValueChange(e, out value))
        {
            // Unlike the currency handlers, no currency display refresh follows this store.
            Global.Data.roleData.ChongZhiJiFen = (int)value;
        }
    }

    /// <summary>
    /// 银两减半时段的变化(防沉迷): roleID:是否减半
    /// </summary>
    private void CHGHALFYINLIANGPERIODRespond(MUSocketConnectEventArgs e)
    {
        long value;
        // The value is not stored anywhere; it only decides whether the reminder window opens, and
        // the currency displays are refreshed either way.
        if (ParseSelfValueChange(e, out value))
        {
            // 收益减半时打开防沉迷界面提醒玩家
            if (value > 0)
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FangChenMi, true, false, true, true, null);
            }
            UIGlobal.RefreshHuoBi(-1);
        }
    }

    #endregion

    #region 经验 等级 属性

    /// <summary>
    /// 经验变化: roleID:等级:经验. 等级提高时刷新经验条和功能图标
    /// </summary>
    private void EXPCHANGERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleID = Global.SafeConvertToInt32(e.fields[0]);
        // Unlike ParseSelfValueChange, this check reads Global.Data.roleData without a null test
        // first.
        if (roleID != Global.Data.roleData.RoleID)
        {
            return;
        }
        int level = Global.SafeConvertToInt32(e.fields[1]);
        long experience = Global.SafeConvertToInt64(e.fields[2]);
        // The old level is captured before it is overwritten, because both comparisons below need
        // it.
        int oldLevel = Global.Data.roleData.Level;
        Global.Data.roleData.Level = level;
        Global.Data.roleData.Experience = experience;
        // UiLevel is recomputed only on a change in either direction. From level 49 to 50 it is
        // recomputed and the level-up steps below run; from 50 to 50 with more experience only the
        // experience bar and the open role window refresh.
        if (level != oldLevel)
        {
            // 界面上的等级(角色界面, 设置)
            Global.Data.roleData.UiLevel = Global.SetLevel(level);
        }
        RefreshLeaderExprienceBar();
        RoleUILogic roleUI = GetOpenUI<RoleUILogic>(E_UIWindows_Type.E_UIWindows_RoleUI);
        if (null != roleUI)
        {
            roleUI.RefreshUI();
        }
        // The feature icons, the level-up gift prompt and the mini task list refresh only when the
        // level rises, never when it drops or stays the same.
        if (level > oldLevel)
        {
            GongnengYugaoMgr.UpdateIcons(false);
            ShowUpLevelGiftWizard();
            if (null != GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic)
            {
                GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.RefreshTasks(-1, -1);
            }
        }
    }

    /// <summary>
    /// 主角的二级属性和战斗力; 战斗力变了时显示它的升降
    /// </summary>
    private void GETATTRIB2Respond(MUSocketConnectEventArgs e)
    {
        // The whole payload is deserialized from the raw bytes; a null result drops the message
        // before any state changes.
        EquipPropsData data = DataHelperEx.BytesToObject<EquipPropsData>(e.bytesData, 0, e.bytesData.Length);
        if (null == data)
        {
            return;
        }
        Global.Data.CurrentPropData = data;
        // The previous combat force is kept so the popup can animate from the old value to the new
        // one.
        int oldZhanLi = Global.Data.roleData.CombatForce;
        Global.Data.roleData.CombatForce = data.CombatForce;
        if (oldZhanLi != data.CombatForce)
        {
            ZhanDouLiUpLogic zhanLi = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ZhanLiTiSheng) as ZhanDouLiUpLogic;
            // When the popup exists but is closed it is opened first. The second check runs after
            // that, so if opening makes it report isOpen at once, the change is shown in the same
            // pass. When no popup instance exists, neither step runs.
            if (null != zhanLi && !zhanLi.isOpen())
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ZhanLiTiSheng, true, false, true, true, null);
            }
            if (null != zhanLi && zhanLi.isOpen())
            {
                zhanLi.ZhanLiChangeTo(data.CombatForce, oldZhanLi);
            }
        }
        RoleUILogic roleUI = GetOpenUI<RoleUILogic>(E_UIWindows_Type.E_UIWindows_RoleUI);
        if (null != roleUI)
        {
            roleUI.RefreshUI();
        }
    }

    /// <summary>
    /// 角色的通用整数参数: roleID:参数索引:值
    /// </summary>
    private void ROLEPARAMSCHANGERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleID = Global.SafeConvertToInt32(e.fields[0]);
        // The ID may name the player or another visible role; the player's own data is used
        // directly and any other role is looked up in the known role list.
        RoleData roleData = roleID == Global.Data.roleData.RoleID ? Global.Data.roleData : Global.FindRoleDataByID(roleID);
        if (null == roleData)
        {
            return;
        }
        if (null == roleData.RoleCommonUseIntPamams)
        {
            // The parameter table is created on first use, so a role whose data came without it
            // can still receive parameters.
            roleData.RoleCommonUseIntPamams = new Dictionary<int, int>();
        }
        // The indexer adds a new key or overwrites an existing one, so a repeated index keeps the
        // latest value. For fields "1001:5:7" entry 5 becomes 7.
        roleData.RoleCommonUseIntPamams[Global.SafeConvertToInt32(e.fields[1])] = Global.SafeConvertToInt32(e.fields[2]);
        // Only the player's own parameters affect the currency display, so other roles skip the
        // refresh.
        if (roleData == Global.Data.roleData)
        {
            UIGlobal.RefreshHuoBi(-1);
        }
    }

    /// <summary>
    /// 内力(悟性): roleID:值
    /// </summary>
    private void UPDATEINTERPOWERRespond(MUSocketConnectEventArgs e)
    {
        long value;
        if (ParseSelfValueChange(e, out value))
        {
            Global.Data.roleData.InterPower = (int)value;
            // The wizard is checked after every change of this value, not only on increases.
            ShowLingLiFullWizard();
        }
    }

    /// <summary>
    /// 加点的结果: 结果:剩余点数 (三种加点和洗点共用); 打开着的角色界面显示结果
    /// </summary>
    private void EXECUTEPROPADDPOINTRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The code is read as a plain integer; negative values are failures, but any value may be
        // passed on.
        int result = Global.SafeConvertToInt32(e.fields[0]);
        RoleUILogic roleUI = GetOpenUI<RoleUILogic>(E_UIWindows_Type.E_UIWindows_RoleUI);
        // An open role window receives every result, including failures, and handles them itself.
        // Without that window only failures surface, through ShowResultError, and success is
        // silent.
        if (null != roleUI)
        {
            roleUI.NotifyResult(result);
        }
        else if (result < 0)
        {
            ShowResultError(result);
        }
        // 成功时服务器随后推送新的属性(GETATTRIB2)
    }

    /// <summary>
    /// 洗点的结果
    /// </summary>
    private void QUERYCLEANPROPADDPOINTRespond(MUSocketConnectEventArgs e)
    {
        // Cleaning points reuses the add-point result handling, so the same rules about the open
        // role window apply.
        EXECUTEPROPADDPOINTRespond(e);
    }

    /// <summary>
    /// 自动加点的设置: 结果:是否自动加点
    /// </summary>
    private void SETAUTOASSIGNPROPERTYPOINTRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // A result of 0 counts as success here, because only negative codes are rejected.
        if (Global.SafeConvertToInt32(e.fields[0]) >= 0)
        {
            Global.Data.roleData.AutoAssignPropertyPoint = Global.SafeConvertToInt32(e.fields[1]);
        }
    }

    /// <summary>
    /// 转生: 结果:角色ID:转生次数 (1 成功); 打开着的转生界面显示结果
    /// </summary>
    private void EXECUTECHANGELIFERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        ZhuanShengUILogic zhuanSheng = GetOpenUI<ZhuanShengUILogic>(E_UIWindows_Type.E_UIWindows_ZhuanShengUI);
        // A failure with no open rebirth window is shown as an error. With the window open, the
        // failure is passed on to it below instead.
        if (result < 0 && null == zhuanSheng)
        {
            ShowResultError(result);
            return;
        }
        // State changes only on a positive result. A result of 0 stores nothing, but the open
        // window is still notified.
        if (result > 0)
        {
            Global.Data.roleData.ChangeLifeCount = Global.SafeConvertToInt32(e.fields[2]);
            RefreshLeaderExprienceBar();
            GongnengYugaoMgr.UpdateIcons(false);
        }
        if (null != zhuanSheng)
        {
            // The window receives the raw result together with the second and third fields, so it
            // can show both success and failure.
            zhuanSheng.NotifyResult(result, Global.SafeConvertToInt32(e.fields[1]), Global.SafeConvertToInt32(e.fields[2]));
        }
    }

    /// <summary>
    /// 转职业: 结果:新职业
    /// </summary>
    private void EXECUTECHANGEOCCUPATIONRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int result = Global.SafeConvertToInt32(e.fields[0]);
        // On failure the occupation stays unchanged. On success only the new occupation is stored
        // and no window is refreshed here.
        if (result < 0)
        {
            ShowResultError(result);
            return;
        }
        Global.Data.roleData.Occupation = Global.SafeConvertToInt32(e.fields[1]);
    }

    /// <summary>
    /// 魂器兑换: 结果
    /// </summary>
    private void EXECUTEHUNQIEXCHANGERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Only failures produce visible feedback; a non-negative result is ignored.
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            ShowResultError(result);
        }
    }

    /// <summary>
    /// 圣灵(SD)属性的当前值和上限: roleID:当前:上限
    /// </summary>
    private void CMDSDPropertyResponse(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleID = Global.SafeConvertToInt32(e.fields[0]);
        RoleData roleData = roleID == Global.Data.roleData.RoleID ? Global.Data.roleData : Global.FindRoleDataByID(roleID);
        if (null == roleData)
        {
            return;
        }
        // The current value and its maximum are stored together, so a bar built from them never
        // mixes old and new figures.
        roleData.SDPropertyVal = Global.SafeConvertToInt32(e.fields[1]);
        roleData.SDPropertyMaxVal = Global.SafeConvertToInt32(e.fields[2]);
        // The player's own change refreshes the leader's portrait; another role's change updates
        // that role's displayed bars instead.
        if (roleData == Global.Data.roleData)
        {
            NotifyLeaderRoleFace(roleID);
        }
        else
        {
            UpdateOtherRoleHMP(roleID);
        }
    }

    /// <summary>
    /// 角色的心情(签名)改了: roleID:内容
    /// </summary>
    private void CMDCHANGEATITUDERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The text is stored only for the player's own role; changes for other roles are ignored.
        if (Global.SafeConvertToInt32(e.fields[0]) == Global.Data.roleData.RoleID)
        {
            Global.Data.roleData.strFeeling = e.fields[1];
        }
    }

    /// <summary>
    /// 改名的结果: 结果:新名字
    /// </summary>
    private void CMD_CHANGE_ROLE_NAME_Respond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // A negative code shows the error and returns before the rename window is closed, so the
        // player can try again.
        int result = Global.SafeConvertToInt32(e.fields[0]);
        if (result < 0)
        {
            ShowResultError(result);
            return;
        }
        // The name field is optional; when it is missing or empty the stored name stays, but the
        // rename window still closes below.
        if (e.fields.Length >= 2 && !string.IsNullOrEmpty(e.fields[1]))
        {
            Global.Data.roleData.RoleName = e.fields[1];
            if (null != scene && null != scene.Leader)
            {
                // 地图上主角头顶的名字
                scene.Leader.VSName = e.fields[1];
            }
            RoleUILogic roleUI = GetOpenUI<RoleUILogic>(E_UIWindows_Type.E_UIWindows_RoleUI);
            if (null != roleUI)
            {
                roleUI.RefreshRoleNameLabel();
            }
        }
        // This runs on every non-negative result, whether or not a new name was supplied.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChangeNameUI, false, false);
    }

    #endregion

    #region 状态 PK 死亡 复活

    /// <summary>
    /// PK模式: roleID:模式
    /// </summary>
    private void CHGPKMODERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleID = Global.SafeConvertToInt32(e.fields[0]);
        int pkMode = Global.SafeConvertToInt32(e.fields[1]);
        RoleData roleData = roleID == Global.Data.roleData.RoleID ? Global.Data.roleData : Global.FindRoleDataByID(roleID);
        if (null == roleData)
        {
            return;
        }
        // The mode is stored on the role data for any role; only the player's own change is copied
        // to the leader sprite and announced to the scene.
        roleData.PKMode = pkMode;
        if (roleData == Global.Data.roleData && null != scene)
        {
            if (null != scene.Leader)
            {
                scene.Leader.PKMode = pkMode;
            }
            // OnChangePKMode runs even when there is no leader sprite, as long as a scene exists.
            scene.OnChangePKMode();
        }
    }

    /// <summary>
    /// PK值和PK点: roleID:PK值:PK点
    /// </summary>
    private void CHGPKVALRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleID = Global.SafeConvertToInt32(e.fields[0]);
        RoleData roleData = roleID == Global.Data.roleData.RoleID ? Global.Data.roleData : Global.FindRoleDataByID(roleID);
        if (null == roleData)
        {
            return;
        }
        // PK value and PK point are stored together for the player or any known role. No window is
        // refreshed here.
        roleData.PKValue = Global.SafeConvertToInt32(e.fields[1]);
        roleData.PKPoint = Global.SafeConvertToInt32(e.fields[2]);
    }

    /// <summary>
    /// 连斩数: roleID:连斩
    /// </summary>
    private void CHGLIANZHANRespond(MUSocketConnectEventArgs e)
    {
        // Kill-streak counts for other roles are dropped by ParseSelfValueChange, and the count is
        // not stored in role data.
        long value;
        if (!ParseSelfValueChange(e, out value))
        {
            return;
        }
        MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
        // When the main window is closed the count is lost and not shown later.
        if (null != mainUI && mainUI.isOpen())
        {
            mainUI.SetContinueKillCount((int)value);
        }
    }

    /// <summary>
    /// 角色的状态(BUFF状态位)变化: roleID:状态
    /// </summary>
    private void ROLESTATUSCMDRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleID = Global.SafeConvertToInt32(e.fields[0]);
        int status = Global.SafeConvertToInt32(e.fields[1]);
        RoleData roleData = roleID == Global.Data.roleData.RoleID ? Global.Data.roleData : Global.FindRoleDataByID(roleID);
        // The status bits are stored only when the role is known. The scene is told in any case,
        // so it can update a sprite that has no role data on record.
        if (null != roleData)
        {
            roleData.BuffStatus = status;
        }
        if (null != scene)
        {
            scene.ServerRoleStatusChanged(roleID, status);
        }
    }

    /// <summary>
    /// 死亡: roleID:复活类型:倒计时秒:VIP免费复活次数:复活道具数:钻石数:已用次数:服务器时间
    /// </summary>
    private void DEADRespond(MUSocketConnectEventArgs e)
    {
        // Only the role ID is required; the revive details after it are optional and get defaults
        // below.
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleID = Global.SafeConvertToInt32(e.fields[0]);
        if (roleID != Global.Data.roleData.RoleID)
        {
            return;
        }
        // Life is set to zero before the portrait refresh, so the portrait shows the death at
        // once.
        Global.Data.roleData.LifeV = 0;
        NotifyLeaderRoleFace(roleID);
        SceneUIClasses sceneUIClass = Global.GetMapSceneUIClass();
        // In these arena and challenge scenes a separate revive screen is used, and the revive
        // fields that follow are ignored.
        if (sceneUIClass == SceneUIClasses.JingJiChang || sceneUIClass == SceneUIClasses.Challenge || sceneUIClass == SceneUIClasses.Challenge_KF)
        {
            RelifeLogic.ShowJingJiChangRelife();
            return;
        }
        // Missing trailing fields fall back to defaults. For fields "1001:1:10" the call receives
        // 1, 10, 0, -1, -1, -1 and -1.
        RelifeLogic.ShowRelife(
            GetIntField(e, 1, 0),
            GetIntField(e, 2, 0),
            GetIntField(e, 3, 0),
            GetIntField(e, 4, -1),
            GetIntField(e, 5, -1),
            GetIntField(e, 6, -1),
            e.fields.Length > 7 ? Global.SafeConvertToInt64(e.fields[7]) : -1);
    }

    /// <summary>
    /// Returns the field at index as an int, or defaultValue when the message is too short to have
    /// it, so shortened messages never index past the array.
    /// </summary>
    private static int GetIntField(MUSocketConnectEventArgs e, int index, int defaultValue)
    {
        return e.fields.Length > index ? Global.SafeConvertToInt32(e.fields[index]) : defaultValue;
    }

    /// <summary>
    /// 复活: roleID:x:y:朝向
    /// </summary>
    private void REALIVERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleID = Global.SafeConvertToInt32(e.fields[0]);
        int x = Global.SafeConvertToInt32(e.fields[1]);
        int y = Global.SafeConvertToInt32(e.fields[2]);
        int direction = Global.SafeConvertToInt32(e.fields[3]);
        // The scene repositions any revived role at x, y with the given direction, whether it is
        // the player or another role.
        if (null != scene)
        {
            scene.ServerRealive(roleID, x, y, direction);
        }
        // The extra cleanup runs only for the player's own revival. It clears the death flag,
        // closes the revive screen and refreshes the portrait after the scene has placed the
        // sprite.
        if (roleID == Global.Data.roleData.RoleID)
        {
            Global.Data.isShowDead = false;
            RelifeLogic.CloseRelife();
            NotifyLeaderRoleFace(roleID);
        }
    }

    /// <summary>
    /// 自动喝药的设置: 生命低于:魔法低于
    /// </summary>
    private void MODAUTODRINKRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Without auto-fight data the thresholds are dropped and not kept for later.
        if (null != Global.Data.AutoFightData)
        {
            Global.Data.AutoFightData.LifeLessThanX = Global.SafeConvertToInt32(e.fields[0]);
            Global.Data.AutoFightData.MagicLessThanX = Global.SafeConvertToInt32(e.fields[1]);
        }
    }

    /// <summary>
    /// 技能的冷却被清除: 技能ID(-1为全部)
    /// </summary>
    private void REMOVE_COOLDOWNRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int skillID = Global.SafeConvertToInt32(e.fields[0]);
        MainUILogic mainUI = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (null != mainUI && mainUI.isOpen())
        {
            // The skill ID, including -1 for all skills, is passed through unchanged, with a
            // remaining cooldown of 0.
            mainUI.SetSkillCoolDown(skillID, 0);
        }
    }

    /// <summary>
    /// 打坐(冥想)的时间: 已打坐秒:可得经验的秒
    /// </summary>
    private void GETMEDITATETIMEINFORespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Both values are stored first, so each window below reads the same numbers and a window
        // opened later can read the globals.
        Global.Data.MeditateSecs1 = Global.SafeConvertToInt32(e.fields[0]);
        Global.Data.MeditateSecs2 = Global.SafeConvertToInt32(e.fields[1]);
        if (null != LiXianShouYiUILogic.Instance)
        {
            LiXianShouYiUILogic.Instance.UpdateMingXiangInfo(Global.Data.MeditateSecs1, Global.Data.MeditateSecs2);
        }
        if (null != MingXiangAwardBarUILogic.Instance)
        {
            MingXiangAwardBarUILogic.Instance.SetAwardInfo(Global.Data.MeditateSecs1, Global.Data.MeditateSecs2);
        }
    }

    /// <summary>
    /// 修行的时间: 秒数
    /// </summary>
    private void XIUXINGRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The last field is read, whatever the field count, so any leading fields are skipped.
        Global.Data.XiuXingSecs = Global.SafeConvertToInt32(e.fields[e.fields.Length - 1]);
    }

    /// <summary>
    /// 服务器校时: 服务器当前时间(ticks)
    /// </summary>
    private void SYNC_TIME_BY_ServerRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The server time is parsed with Convert.ToInt64 rather than the SafeConvert helpers used
        // elsewhere.
        long serverTime = Convert.ToInt64(e.fields[e.fields.Length - 1]);
        long now = AldaRix.GameEngine.Network.Tools.MyDateTime.Now().Ticks;
        // The offset is local ticks minus server ticks. With local 1000 and server 900 it is 100,
        // meaning the local clock is ahead by that many ticks.
        AldaRix.GameEngine.Network.Tools.TimeManager.LocalTimeSubServerTime = now - serverTime;
    }

    /// <summary>
    /// 登录会话失效: 回到登录界面
    /// </summary>
    private void LOGIN_SESSION_INVALIDResponse(MUSocketConnectEventArgs e)
    {
        // No field is read; any message of this type sends the client back to login.
        ReturnLogin();
    }

    /// <summary>
    /// 其他角色换了外观模型: roleID, 重新加载他的精灵
    /// </summary>
    private void NOTIFYROLEVIEWMODELRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Without a scene there is no sprite to reload, so the message is dropped.
        if (null != scene)
        {
            scene.ReloadSprite(Global.SafeConvertToInt32(e.fields[0]));
        }
    }

    /// <summary>
    /// 新区开服时间: 开服第几天
    /// </summary>
    private void NewZoneTimeRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Only the first field is used; any later fields are ignored.
        Global.Data.roleData.KaifuDaysNum = Global.SafeConvertToInt32(e.fields[0]);
    }

    /// <summary>
    /// 主界面图标的状态(红点等): 图标:状态
    /// </summary>
    private void REFRESH_ICON_STATERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Any state above zero turns the tip on; zero or a negative state turns it off.
        ActivityTipManager.SetActivityTipItemActive(Global.SafeConvertToInt32(e.fields[0]), Global.SafeConvertToInt32(e.fields[1]) > 0);
    }

    /// <summary>
    /// 服务器设置的系统开关: 开关参数字符串, 存进系统参数后刷新功能图标
    /// </summary>
    private void SETSYSTEMOPENPARAMSRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // The fields are checked for count only; the refresh runs with the argument true, unlike
        // the UpdateIcons(false) calls elsewhere.
        GongnengYugaoMgr.RefreshAllIcons(true);
    }

    #endregion

    #region VIP

    /// <summary>
    /// VIP信息: VIP等级:每日数据
    /// </summary>
    private void GETVIPINFORespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        // Only the level is stored; any daily data in later fields is not read here.
        Global.Data.roleData.VIPLevel = Global.SafeConvertToInt32(e.fields[0]);
    }

    /// <summary>
    /// 领取VIP等级奖励: 结果
    /// </summary>
    private void GETVIPLEVELAWARDRespond(MUSocketConnectEventArgs e)
    {
        // The result handling is shared through ProcessGetAwardResult, so this reply is handled
        // like the other award results.
        ProcessGetAwardResult(e);
    }

    /// <summary>
    /// VIP升级: roleID:新等级
    /// </summary>
    private void VIPLEVELUPRespond(MUSocketConnectEventArgs e)
    {
        long value;
        if (!ParseSelfValueChange(e, out value))
        {
            return;
        }
        // The level is stored before the icons update, so icons that depend on VIP level see the
        // new value.
        Global.Data.roleData.VIPLevel = (int)value;
        GongnengYugaoMgr.UpdateIcons(false);
    }

    #endregion
}
