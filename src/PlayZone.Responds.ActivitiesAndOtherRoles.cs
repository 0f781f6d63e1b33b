/*
 * Handles server replies on the client for holy shield HP, the colorful gift exchange and shop,
 * activity info, lists, red points and dates, and the arrival, movement, removal and inspection of
 * other roles, statues and fake roles. Each handler reads either the string fields, the pre-parsed
 * objectData or the byte payload of a MUSocketConnectEventArgs, and byte payloads are decoded with
 * DataHelperEx.BytesToObject. Most handlers return early on a null decode or on a field count
 * rejected by AssertNetworkException. Results go into shared state such as Global.Data.OtherRoles
 * and ActivityTabData.m_ActivityTab, into scene calls, or into a UI window looked up by type,
 * which is mostly touched only when it exists and is open. Result codes become hints through
 * WorkHolyShieldError, ShowError and MsgMActivityRspShowError, each of which returns true only for
 * its success code.
 */
using System;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Network;
using Server.Tools;
using AldaRix.Common;

using Server.Data;
using Server.Protocol;
using System.Diagnostics;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
        /// <summary>
        /// Fields are role id, current shield HP and max shield HP. The local leader is told apart
        /// by comparing with Global.Data.roleData.RoleID. Its values are stored, its head info is
        /// refreshed from the scene leader, and the role window is refreshed if it has been
        /// created, whether or not it is open.
        /// </summary>
        public void QUERY_HolyShieldRecoveryHPRespond(MUSocketConnectEventArgs e)
    {
        int roleID = Global.SafeConvertToInt32(e.fields[0]);
        int HP = Global.SafeConvertToInt32(e.fields[1]);
        int HPMax = Global.SafeConvertToInt32(e.fields[2]);
        if (roleID == Global.Data.roleData.RoleID)
        {
            Global.Data.roleData.HolyShieldHP = HP;
            Global.Data.roleData.HolyShieldHPMax = HPMax;
            RoleInfoManager.Instance.UpdateRoleHolyShield(GetInstance().scene.Leader);
            RoleUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RoleUI) as RoleUILogic;
            if (ui != null)
            {
                ui.RefreshHolyShieldValue();
            }
        }
        else
        {
            Server.Data.RoleData otherRole;
            // A role that is not already cached in OtherRoles is not added here, so a shield
            // update for an unknown role is dropped rather than creating a partial record.
            if (Global.Data.OtherRoles.TryGetValue(roleID, out otherRole))
            {
                otherRole.HolyShieldHP = HP;
                otherRole.HolyShieldHPMax = HPMax;
                // Other roles get only the head info refresh through their sprite found by id. The
                // role window is updated only for the leader.
                RoleInfoManager.Instance.UpdateRoleHolyShield(ObjectsManager.FindSprite(roleID));
            }
        }
    }

        /// <summary>
    /// 检查神圣结晶系统错误号
    /// </summary>
    /// <param name="error">错误号</param>
    /// <returns></returns>
    private bool WorkHolyShieldError(int error)
    {
        // Only HolyShieldErr.Success gives true. Each listed failure shows one localized hint or a
        // guide window and gives false. A code not in the switch also gives false but shows
        // nothing, so callers should continue only on true.
        bool result = false;
        switch (error)
        {
            case (int)HolyShieldErr.Success:
                result = true;
                break;
            case (int)HolyShieldErr.TokenApplicationNotExist:
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_TOKEN_LOSE"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            // The two lack-of-currency codes open a guide window (NeedJinbi or NeedYuanBao)
            // instead of a text hint.
            case (int)HolyShieldErr.NoHaveBind:
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
                break;
            case (int)HolyShieldErr.NoHave:
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                break;
            case (int)HolyShieldErr.MissMoney:
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_NOGOODENOUGH"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case (int)HolyShieldErr.FailureMoney:
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_FAILURE_CUTGOLD"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case (int)HolyShieldErr.DecreaseYuanbao:
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_FAILURE_CUTDIAMOND"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case (int)HolyShieldErr.DecreaseMoney:
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_FAILURE_CUTGOOD"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case (int)HolyShieldErr.XML:
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_XML"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case (int)HolyShieldErr.ErrorRef:
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_FAILURE_REQUEST"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case (int)HolyShieldErr.IsMaxLv:
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_HOLYSHIELD_LEVELMAX"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break; 
            case (int)HolyShieldErr.IsNotOpen:
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_SYSTEMOPEN"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
        }
        return result;
    }

    /// <summary>
    /// This is the limits reply for the exchange window. The Res code goes through ShowError, so a
    /// failure shows a hint. The window receives the data only when the code is 0 and the window is
    /// open.
    /// </summary>
    private void CMD_SPR_CG_GET_EXCHANGE_LIMITSRespond(MUSocketConnectEventArgs e) 
    {
        ColorfulGiftEGRes data = DataHelperEx.BytesToObject<ColorfulGiftEGRes>(e.bytesData, 0, e.bytesData.Length);
        if (data == null)
        {
            return;
        }
        if (ShowError(data.Res))
        {
            BinFenActiveAwardLogic UI_DuiHuan = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BinFen_ActiveAward) as BinFenActiveAwardLogic;
            if (UI_DuiHuan != null && UI_DuiHuan.isOpen())
            {
                UI_DuiHuan.SetDataInfo(data);
            }
        }
    }

    private void CMD_SPR_CG_EXCHANGE_GOODSRespond(MUSocketConnectEventArgs e) 
    {

        // Unlike the other gift handlers, this one checks no result code.
        ColorfulGiftShopLimitResData data = DataHelperEx.BytesToObject<ColorfulGiftShopLimitResData>(e.bytesData, 0, e.bytesData.Length);
        if (data == null)
        {
            // A payload that fails to decode is replaced by an empty object, so an open exchange
            // window still gets DuiHuanDataBackInfo after every reply of this command.
            data = new ColorfulGiftShopLimitResData();
        }

        BinFenActiveAwardLogic UI_DuiHuan = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BinFen_ActiveAward) as BinFenActiveAwardLogic;
        if (UI_DuiHuan != null && UI_DuiHuan.isOpen())
        {
            UI_DuiHuan.DuiHuanDataBackInfo(data);
        }
    }

    /// <summary>
    /// This is the shop info reply, with no result code check. A null decode is ignored, and the
    /// data goes to the shop window only if that window is open.
    /// </summary>
    private void CMD_SPR_CG_GET_GOODS_INFORespond(MUSocketConnectEventArgs e)
    {
        ColorfulGiftShopLimitRes data = DataHelperEx.BytesToObject<ColorfulGiftShopLimitRes>(e.bytesData, 0, e.bytesData.Length);
        if(data != null)
        {
            BinFenActiveShopLogic UI_Shop = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BinFen_ActiveShop) as BinFenActiveShopLogic;
            if (UI_Shop != null && UI_Shop.isOpen())
            {
                UI_Shop.RecInfoData(data);
            }
        }

    }
    private void CMD_SPR_CG_GET_GOODS_BUYRespond(MUSocketConnectEventArgs e) 
    {
        ColorfulGiftBGRes data = DataHelperEx.BytesToObject<ColorfulGiftBGRes>(e.bytesData, 0, e.bytesData.Length);
        // The && short-circuits, so ShowError is never called on a null decode and no hint appears
        // then. BuySuccess runs only for code 0.
        if (data != null && ShowError(data.Res))
        {
            BinFenActiveShopLogic UI_Shop = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BinFen_ActiveShop) as BinFenActiveShopLogic;
            if (UI_Shop != null && UI_Shop.isOpen())
            {
                UI_Shop.BuySuccess(data);
            }
        }
    }

    /// <summary>
    /// Codes 0 to -12 are handled. For example, -4 shows the STR_DUIHUANCISHUYIYONG205 hint and
    /// returns false, and 0 returns true without a hint. Any other code returns false silently.
    /// Being internal static, this can be called from other classes in the assembly as well as from
    /// these handlers.
    /// </summary>
    internal static bool ShowError(int error)
    {
        bool result = false;
        switch (error)
        {
            case 0:
                result = true;
                break;
            case -1:
                Super.HintMainText( TMLocalization.Get("STR_CAOZUOSHIBAI4589"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case -2:
                Super.HintMainText(TMLocalization.Get("STR_MEIYOUZHAODAODUIHUAN203"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case -3:
                Super.HintMainText(TMLocalization.Get("STR_DUIHUANGAIZHIYEDAO204"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case -4:
                Super.HintMainText(TMLocalization.Get("STR_DUIHUANCISHUYIYONG205"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case -5:
                Super.HintMainText(TMLocalization.Get("STR_DUIHUANSUOXUBEIBAO206"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case -6:
                Super.HintMainText(TMLocalization.Get("STR_DUIHUANSUOXUXIAOHAO207"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case -7:
                Super.HintMainText(TMLocalization.Get("STR_MEIYOUZHAODAOGOUMAI208"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case -8:
                Super.HintMainText(TMLocalization.Get("STR_GOUMAICISHUYIYONG209"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case -9:
                Super.HintMainText(TMLocalization.Get("STR_GOUMAIGAIZHIYEDAO210"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case -10:
                Super.HintMainText(TMLocalization.Get("STR_GOUMAIXUYAOZUGOU211"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case -11:
                Super.HintMainText(TMLocalization.Get("STR_GOUMAISUOXUHUOBI212"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case -12:
                Super.HintMainText(TMLocalization.Get("STR_DUIHUANSUOXUHUOBI213"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
        }
        return result;
    }

    /// <summary>
    /// Data and the result code are checked before dispatch. A null decode enters the first block,
    /// fails its inner check and returns. A failure code shows its hint through
    /// MsgMActivityRspShowError and returns. Only code 0 reaches the switch below.
    /// </summary>
    private static void CMD_SPR_ACTIVITY_GET_INFORespond(MUSocketConnectEventArgs e)
    {
        MsgMActivityRsp data = DataHelperEx.BytesToObject<MsgMActivityRsp>(e.bytesData, 0, e.bytesData.Length);

        MUDebug.Log("服务器返回CMD_SPR_ACTIVITY_AWARD + mActivityData.m_ret:  " + (data != null ? data.m_ret.ToString() : "null"));

        if (data == null || !MsgMActivityRspShowError(data.m_ret))
        {

            if (data != null && data.m_activity != null)
            {
                // A failed reply for activity type 4 marks an open advanced gift window as
                // limited. Failures for other types only show the hint.
                if (data.m_activity.m_type == 4)
                {
                    AdvanceGiftActivityUILogic UI_AdvanceGift = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_AdvancedGiftActivity) as AdvanceGiftActivityUILogic;

                    if (UI_AdvanceGift != null && UI_AdvanceGift.isOpen())
                    {
                        UI_AdvanceGift.SetActivityLimit(true);
                    }

                }

            }
           
            return;
        }
        // On success the reply goes to the one window that handles its m_type. A window that is
        // closed or not created simply misses the update. There is no queueing.
        if (data != null && data.m_activity != null)
        {
            switch (data.m_activity.m_type)
            {
                case (int)Activity_Type.Type_FirstCharacter:
                    FuLiPartCharmUILogic UI_Charm = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FULIPARTCHARM) as FuLiPartCharmUILogic;
                    if (UI_Charm != null && UI_Charm.isOpen())
                    {
                        UI_Charm.RefreshItem(data);
                    }     
                    break;
                case (int)Activity_Type.Type_FirstFlower:
                    FuLiPartFlowerUILogic UI_Flower = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FULIPARTFLOWER) as FuLiPartFlowerUILogic;
                    if (UI_Flower != null && UI_Flower.isOpen())
                    {
                        UI_Flower.RefreshItem(data);
                    }     
                    break;
                case (int)Activity_Type.Type_FirstCharacterRank:
                    FuLiPartChargeRankUILogic UI_ChargeRank = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FULIPARTCHARGERANK) as FuLiPartChargeRankUILogic;
                    if (UI_ChargeRank != null && UI_ChargeRank.isOpen())
                    {
                        UI_ChargeRank.RefreshItem(data);
                    }     
                    break;
                case (int)Activity_Type.Type_AdvancedGift:
                    AdvanceGiftActivityUILogic UI_AdvanceGift = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_AdvancedGiftActivity) as AdvanceGiftActivityUILogic;

                    if (UI_AdvanceGift != null && UI_AdvanceGift.isOpen())
                    {
                        UI_AdvanceGift.ReceiveData(data);
                    }
                    break;
                // Daily charge is matched inside default. Any other type not listed in the cases
                // is ignored.
                default:
                    //Data更新，--天累计充值
                    if (data.m_activity.m_type == (int)Activity_Type.Type_DailyCharge)
                    {
                        DailyChargeUILogic UI_DailyCharge = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DailyCharge) as DailyChargeUILogic;
                        if (UI_DailyCharge != null && UI_DailyCharge.isOpen())
                        {
                            UI_DailyCharge.ResponseActivityData_DownMsg(data);
                        }
                    }                         
                    break;
            }
        }
    }

    private static void CMD_SPR_ACTIVITY_GET_LISTRespond(MUSocketConnectEventArgs e)
    {
        // The activity table is rebuilt from this reply.
        MsgMActivityListRsp data = DataHelperEx.BytesToObject<MsgMActivityListRsp>(e.bytesData, 0, e.bytesData.Length);

        if (data != null && data.m_list != null)
        {
            DictionaryView<int, MActivityTabItem> ActivityList = ActivityTabData.m_ActivityTab;
            // Clearing first means only activities in the latest list remain. Entries from an
            // earlier list that are absent now disappear, and later RedPoint and DownMsg lookups
            // for them find nothing.
            ActivityList.Clear();
            for (int i = 0; i < data.m_list.Count; i++)
            {
                MActivityTabItem ite = data.m_list[i];
                if (ite != null)
                {
                    //读取活动&PlayerUI的小红点
                    if (ite.RedPoint > 0)   //只有全局活动有红点 RedPoint大于0代表有红点
                    {
                        //其他情况,如ite.RedPoint == -1，包含没有红点和单独对象的红点，像挂机活动红点的记录在另外的变量里了
                        ActivityTipManager.AddNormalActivityTips(ite.Group, ite.RedPoint, ite.UIID);
                    }
                    //图片路径替换
                    ite.Background = ite.Background.Replace("\\", "/");
                    // Backslashes in both image paths are swapped for forward slashes, so a value
                    // like ui\bg\a becomes ui/bg/a. The null check above guards only the item, not
                    // these strings.
                    ite.Image = ite.Image.Replace("\\", "/");
                    //该套服所有支持的活动
                    ActivityList.Add(ite.ActID, ite);
                }
            }
        }

        // The main UI is reached through its field rather than looked up by type. Its refreshes
        // run even when the list failed to decode, so the main UI then sees the table unchanged.
        MainUILogic UI_Main = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (UI_Main != null && UI_Main.isOpen())
        {
            UI_Main.RefreshNewYear();
            UI_Main.RefreshDailyChargeData();
        }
    }
    /// <summary>
    /// For each activity id to state pair, the activity is looked up in the table built by the list
    /// reply. Ids not in the table are skipped. Activities whose Switch is off keep their red point
    /// as it was. The tip is addressed by the activity's RedPoint value, not by its id, so this
    /// depends on the list reply having been handled first.
    /// </summary>
    private static void CMD_SPR_ACTIVITY_REDPOINT_Respond(MUSocketConnectEventArgs e)
    {
        MsgMActivityRedPointRsp data = DataHelperEx.BytesToObject<MsgMActivityRedPointRsp>(e.bytesData, 0, e.bytesData.Length);
        if (data != null && data.m_redpoint != null)
        {
            //读取活动&PlayerUI的小红点
            foreach (var pair in data.m_redpoint) //服务器端获取了背景图，只需要小红点的状态
            {
                MActivityTabItem activityData = ActivityTabData.GetDataByID(pair.Key);
                if (activityData != null)
                {
                    if (activityData.Switch) //该活动打开 红点激活
                    {//全局活动红点
                        ActivityTipManager.SetActivityTipItemActive(activityData.RedPoint, pair.Value);//活动红点状态是否开启
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only 0 returns true. The codes -1 and 1 to 10 show a hint, and 6 to 9 all share
    /// STR_WithoutTime. Any other code returns false without a hint, which makes the info handler
    /// above return silently.
    /// </summary>
    private static bool MsgMActivityRspShowError(int id)
    {
        bool result = false;
        switch (id)
        {
            case -1://发送的数据出现异常或者其他未定义的错误
                Super.HintMainText(TMLocalization.Get("STR_Fail"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case 0://数据正常
                result = true;
                break;
            case 1://数据库操作出错
                Super.HintMainText(TMLocalization.Get("STR_DB_Error"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case 2://成就未完成
                Super.HintMainText(TMLocalization.Get("STR_NoComplete"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case 3://已经领取过奖励
                Super.HintMainText(TMLocalization.Get("STR_GetAward"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case 4://没找到有礼列表
                Super.HintMainText(TMLocalization.Get("STR_NoGiftData"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case 5://XML读取出错，或找不到XML文件
                Super.HintMainText(TMLocalization.Get("STR_XMLError"),0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case 6://首充时间已经过去
                Super.HintMainText(TMLocalization.Get("STR_WithoutTime"),0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case 7://月卡时间已经过去
                Super.HintMainText(TMLocalization.Get("STR_WithoutTime"),0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case 8://冲级礼包时间已经过去
                Super.HintMainText(TMLocalization.Get("STR_WithoutTime"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case 9://升阶礼包时间已经过去
                Super.HintMainText(TMLocalization.Get("STR_WithoutTime"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            case 10://物品栏不足-
                Super.HintMainText(TMLocalization.Get("STR_THEARCHY_BAGMAX"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
        }
        return result;
    }

    /// <summary>
    /// The whole table is scanned for the key equal to m_id, and that entry's FromDate and ToDate
    /// are overwritten. If the id is not in the table, nothing changes and no entry is created.
    /// </summary>
    public static void CMD_SPR_ACTIVITY_DownMsg(MUSocketConnectEventArgs e) 
    {

        //更新ActivityTabData表格

        MsgMActivityDateRsp data = DataHelperEx.BytesToObject<MsgMActivityDateRsp>(e.bytesData, 0, e.bytesData.Length);
        if (data != null)
        {
            foreach (var item in ActivityTabData.m_ActivityTab)
            {
                if (data.m_id == item.Key)
                {
                    item.Value.FromDate = data.m_beginDate;
                    item.Value.ToDate = data.m_endDate;
                }
            }
        }

    }

    private void MOVEENDRespond(MUSocketConnectEventArgs e)
    {
        // The payload arrives already parsed in objectData. Anything that is not an SCMoveEnd
        // casts to null and the message is ignored.
        SCMoveEnd moveEnd = e.objectData as SCMoveEnd;
        if (moveEnd == null)
        {
            return;
        }
        // All values are passed unchanged to the scene, which does the actual movement end for the
        // given role.
        scene.ServerMoveEnd(moveEnd.RoleID, moveEnd.MapCode, moveEnd.Action, moveEnd.ToMapX, moveEnd.ToMapY, moveEnd.ToDiection, moveEnd.TryRun);
    }

    private void STOPMOVERespond(MUSocketConnectEventArgs e)
    {
        // Exactly two fields are required, but only the first, the role id, is used. A fixed -1 is
        // passed as the second argument.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        scene.ServerStopMove(Convert.ToInt32(e.fields[0]), -1);
    }

    private void CHANGEPOSRespond(MUSocketConnectEventArgs e)
    {//批量位置同步，有丢失的可能，走此消息
        // The teleporting flag is cleared before the field count check, so even a malformed reply
        // of this command ends the leader's teleport state.
        if (Global.Data != null)
            Global.Data.LeaderTeleporting = false;
        if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int nRole = Convert.ToInt32(e.fields[0]);
        // The leader's move skill is stopped only when the StopLeaderMove system parameter is null
        // or empty and the role is the leader with a loaded scene. Giving that parameter any value
        // turns this stop off.
        if (string.IsNullOrEmpty(ConfigSystemParam.GetSystemParamByName("StopLeaderMove", true)) && Global.Data != null
            && nRole == Global.Data.RoleID && Global.Data.GameScene != null && Global.Data.GameScene.Leader != null)
        {
            var leaderMoveScript = Global.Data.GameScene.Leader.GetMoveScript();
            if (leaderMoveScript != null && leaderMoveScript.enabled)
                leaderMoveScript.StopMoveSkill();
        }

        // Fields are role id then four integers, passed in order to ServerChangePos.
        // Convert.ToInt32 throws on a non-numeric field rather than returning a default.
        scene.ServerChangePos(nRole, Convert.ToInt32(e.fields[1]), Convert.ToInt32(e.fields[2]), Convert.ToInt32(e.fields[3]), Convert.ToInt32(e.fields[4]));
    }

    /// <summary>
    /// 查询其他玩家信息消息返回
    /// </summary>
    /// <param name="e"></param>
    private void OTHER_ROLERespond(MUSocketConnectEventArgs e)
    {

        RoleData otherRoleData = null;
        // The compact RoleDataMini form is tried first and converted with
        // ClientDataToRoleDataMini. Only when that decode yields null is the payload read again as
        // a full RoleData.
        RoleDataMini miniRoleData = DataHelperEx.BytesToObject<RoleDataMini>(e.bytesData, 0, e.bytesData.Length);
        if (miniRoleData == null)//尝试转换成完整数据
        { 
            otherRoleData = DataHelperEx.BytesToObject<RoleData>(e.bytesData, 0, e.bytesData.Length);
        }
        else
        { 
            otherRoleData = Global.ClientDataToRoleDataMini(miniRoleData);
        }

        if(otherRoleData != null   )
        {//更新或者新增一个玩家的信息

            RoleData roleInfo = null;
            // A known role is merged into its cached object with CopyFrom, and the rest of the
            // method works on that cached instance. Anything holding that object sees the new
            // values. A new role is stored as decoded.
            if (Global.Data.OtherRoles.TryGetValue(otherRoleData.RoleID, out roleInfo))
            {
                roleInfo.CopyFrom(otherRoleData);
                otherRoleData = roleInfo;
            }
            else
            {
                Global.Data.OtherRoles.Add(otherRoleData.RoleID, otherRoleData);
            }

            // Only roles on the leader's current map are queued for loading into the scene. Roles
            // elsewhere are just cached.
            if (otherRoleData.MapCode == Global.Data.roleData.MapCode)
            {
                scene.AddRoleToLoadingList(otherRoleData, otherRoleData.PosX, otherRoleData.PosY, otherRoleData.RoleDirection, true);
            }

            if (ObjectRoleFacePart.Inst != null
                && ObjectRoleFacePart.Inst.RoleID == otherRoleData.RoleID)
            {//是组队状态，更新他的头像框
                ObjectRoleFacePart.Inst.RefreshTeamState(otherRoleData.TeamID > 0);
            }

            // In arena and both challenge scene classes, the arena info window shows the role as
            // the enemy. YongZheShiLian uses its own info window. Every matched case calls
            // SetLeaderDeco with the role id even when the window is closed.
            switch (Global.GetMapSceneUIClass(-1))
            {
                case SceneUIClasses.JingJiChang:
                case SceneUIClasses.Challenge:
                case SceneUIClasses.Challenge_KF:
                    JingJiChangInfoLogic ui_info = (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingJiChangInfo)) as JingJiChangInfoLogic;
                    if (ui_info != null && ui_info.isOpen())
                    {
                        ui_info.SetEnemyInfo(otherRoleData);
                    }
                    JingJiChangInfoLogic.SetLeaderDeco(otherRoleData.RoleID);
                    break;
                case SceneUIClasses.YongZheShiLian:
                    YongZheShiLianInfoLogic ui_yongzheInfo = (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_YongZheShiLianInfo)) as YongZheShiLianInfoLogic;
                    if (ui_yongzheInfo != null && ui_yongzheInfo.isOpen())
                    {
                        ui_yongzheInfo.SetEnemyInfo(otherRoleData);
                    }
                    JingJiChangInfoLogic.SetLeaderDeco(otherRoleData.RoleID);
                    break;
            }
        }

    }

    //查看他人信息
    private void OTHER_ROLE_DATARespond(MUSocketConnectEventArgs e)
    {
        RoleData otherRoleData = null;
        // This full RoleData is kept in Super.GData.OtherRoleData for viewing another player.
        otherRoleData = DataHelperEx.BytesToObject<RoleData>(e.bytesData, 0, e.bytesData.Length);

        // A failed decode returns before the assignment, so the previously stored role stays in
        // place.
        if (otherRoleData == null)
            return;
        Super.GData.OtherRoleData = otherRoleData;
    }

    private void LEAVERespond(MUSocketConnectEventArgs e)
    {
        // Two fields are required: the role id and a second value, both passed to ServerRoleLeave.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        scene.ServerRoleLeave(Convert.ToInt32(e.fields[0]), Convert.ToInt32(e.fields[1]));
    }

    private void OBJECTSLEAVERespond(MUSocketConnectEventArgs e)
    {
        SC_RemoveCreature removeCreature = null;
        try
        {
            SC_RemoveCreature temp = new SC_RemoveCreature();
            // The payload is parsed into a local object first and is published to removeCreature
            // only after fromBytes returns.
            temp.fromBytes(e.bytesData, 0, e.bytesData.Length);
            removeCreature = temp;
        }
        catch (Exception exception)
        {
            MUDebug.LogException(exception);
        }

        // Nothing is removed when parsing threw, because removeCreature is only assigned after
        // fromBytes returns.
        if (removeCreature == null) return;

        if (removeCreature.otherIds != null)
        {
            for (int i = 0; i < removeCreature.otherIds.Count; i++)
            {
                int roleid = removeCreature.otherIds[i];
                // The high 16 bits of the id choose the handler, and >> on int keeps the sign. For
                // example, an id of 32512 * 65536 + 5 = 2130706437 gives 32512 and is removed as
                // an NPC, while a negative id gives a negative value and goes to default.
                int wRoleID = roleid >> 16;
                switch (wRoleID)
                {
                    case 32512://NPC
                        scene.ServerDelNPC(roleid);
                        break;
                    case 32578://军旗或采集点
                        scene.ServerHideJunQi(roleid);
                        break;
                    case 32576:
                        scene.ServerRoleLeave(roleid, wRoleID);
                        break;
                    case 32577:
                        // Ids whose high bits are 32577 are skipped, and nothing is removed for
                        // them.
                        break;

                    default://玩家的结束代码
                        //玩家(注意:由于"玩家"、"物品包"和"物理部位",GameObjTypeIndexes类型都使用相同的值(为0)要小心比较)
                        if (roleid < 2130706432)
                        {
                            scene.ServerRoleLeave(roleid, wRoleID);
                        }
                        else if (roleid < 2134900736)
                        {
                            scene.ServerRoleLeave(roleid, wRoleID);
                        }
                        else if (roleid < 2135949312)
                        {//假人的数据，这个用ServerHideFakeRole处理
                            scene.ServerHideFakeRole(roleid);
                        }
                        else
                        {//其他物品
                            scene.ServerRoleLeave(roleid, wRoleID);
                        }
                        break;
                }
            }
        }

        // Each goods pack is removed from the scene first and then passed to DelGoodsPackLogic.
        // The three lists are processed independently, so any of them may be null.
        if (removeCreature.goodsPackIds != null)
        {
            for (int i = 0; i < removeCreature.goodsPackIds.Count; i++)
            {
                int goodsID = removeCreature.goodsPackIds[i];
                scene.ServerDelGoodsPack(goodsID);
                DelGoodsPackLogic(goodsID);
            }
        }

        if (removeCreature.decoIds != null)
        {
            for (int i = 0; i < removeCreature.decoIds.Count; i++)
            {
                int roleid = removeCreature.decoIds[i];
                // Decoration ids are passed to ServerDelDeco unchanged, with no high-bit decoding.
                scene.ServerDelDeco(roleid);
            }
        }
    }


    private void GETOTHERATTRIBRespond(MUSocketConnectEventArgs e)
    {
        // The single field is a status code: -1 means the target is offline, -2 means viewing is
        // refused; other values show the other role (its data came before, in OTHER_ROLE_DATA).
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        //对方不在线
        if (e.fields[0] == "-1")
        {
            // Both refusal codes hide the network waiting indicator and then show the localized
            // text as an error box. Any other value, including non-numeric text, goes to
            // ShowOtherAttributeWindow with all fields.
            Super.HideNetWaiting();
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_JIAOSEYIJINGLIXIAN148")), 0, -1, -1);
        }
        else if (e.fields[0] == "-2")
        {
            Super.HideNetWaiting();
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_DUIFANGJINZHINICHA4178")), 0, -1, -1);
        }
        else
        {
            ShowOtherAttributeWindow(e.fields);
        }
    }

    //接受添加雕像玩家
    private void NEWSTATUEROLERespond(MUSocketConnectEventArgs e)
    {
        // A statue role is added only when the payload decodes. A null decode is ignored.
        StatueRoleData roleData = DataHelperEx.BytesToObject<StatueRoleData>(e.bytesData, 0, e.bytesData.Length);
        if (roleData == null)
        {
            return;
        }
        scene.ServerNewStatueRole(roleData);

    }

    private void DELSTATUEROLERespond(MUSocketConnectEventArgs e)
    {
        // Exactly one field, the statue role id, is required before the scene hides it.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleid = Convert.ToInt32(e.fields[0]);
        scene.ServerHideStatueRole(roleid);
    }

    private void NEWFAKEROLERespond(MUSocketConnectEventArgs e)
    {
        // A fake role is added only when the payload decodes. A null decode is ignored.
        FakeRoleData roleData = DataHelperEx.BytesToObject<FakeRoleData>(e.bytesData, 0, e.bytesData.Length);
        if (roleData == null)
        {
            return;
        }
        scene.ServerNewFakeRole(roleData);

    }

    private void DELFAKEROLERespond(MUSocketConnectEventArgs e)
    {
        // Exactly one field, the fake role id, is required. This is the same scene call that the
        // removal handler uses for the fake role id range.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleid = Convert.ToInt32(e.fields[0]);
        scene.ServerHideFakeRole(roleid);
    }
    private void CHGFAKEROLELIFEVRespond(MUSocketConnectEventArgs e)
    {
        // Fields are fake role id and new life value.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleid = Convert.ToInt32(e.fields[0]);
        int lifeV = Convert.ToInt32(e.fields[1]);
        scene.ServerFakeRoleChageLife(roleid, lifeV);
        // After the life change, NotifyRoleFace is called with the id and -1.
        NotifyRoleFace(roleid, -1);
    }
}
