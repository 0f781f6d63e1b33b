/*
 * Routes server command replies for several timed activities, instanced maps and faction battles
 * to the client's windows and scene. Each handler receives a MUSocketConnectEventArgs and reads
 * one of two payload shapes. Text replies have their field count checked with
 * AssertNetworkException and are then converted to numbers. Binary replies are turned into data
 * objects with DataHelperEx.BytesToObject. Most handlers fetch a window from GameUIFrameLogic by
 * its E_UIWindows_Type and pass values on only when that window exists and is open, so a reply
 * that arrives while the window is closed is dropped. A few also write shared state:
 * DataStatistics.g_WanMoTa, Global.Data.BangHuiZhiWeiData, and the scene's decorations and
 * teleports.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using System;
using System.Collections.Generic;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    /// <summary>
    /// Spreads one eight-field detail reply over up to three open windows and the activity tip
    /// manager; field 0 and fields 2 to 7 are read, each converted with
    /// ConvertExt.SafeConvertToInt32.
    /// </summary>
    private void GET_WANMOTA_DETAILRespond(MUSocketConnectEventArgs e)
    {
        // The waiting indicator is hidden before the field-count check, so it is cleared even when
        // a malformed reply makes the handler return early.
        Super.HideNetWaiting();
        // In this handler and the others that use it, a false result from AssertNetworkException
        // means the field count did not match, and the handler stops before indexing into
        // e.fields.
        if (!this.AssertNetworkException(e.fields.Length == 8, e.fields.Length, (TCPGameServerCmds) e.CmdID))
        {
            return;
        }
        int taCengNum = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int layerIndex = ConvertExt.SafeConvertToInt32(e.fields[2]);
        int sweptTime = ConvertExt.SafeConvertToInt32(e.fields[3]);
        int passTime = ConvertExt.SafeConvertToInt32(e.fields[4]);
        int fightPower = ConvertExt.SafeConvertToInt32(e.fields[5]);
        int randTimes = ConvertExt.SafeConvertToInt32(e.fields[6]);
        int passOrNot = ConvertExt.SafeConvertToInt32(e.fields[7]);
        // Keeps the highest layerIndex ever reported rather than the latest one: if g_WanMoTa is
        // 10 and a reply carries 7, the value stays 10.
        DataStatistics.g_WanMoTa = Math.Max(DataStatistics.g_WanMoTa, layerIndex);
        ActivityShiLuoZhiTaUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiLuoZhiTa) as ActivityShiLuoZhiTaUILogic;
        if ((instance != null) && instance.isOpen())
        {
            // Both tower windows and the tip manager receive layerIndex + 1, so a server value of
            // 4 reaches them as 5. Only the activity-list text below uses the unshifted value.
            instance.NotifyTiaozhanData(taCengNum, layerIndex + 1, sweptTime, passTime, fightPower, randTimes, passOrNot);
        }
        FuBenShiLuoZhiTaUILogic logic2 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FuBenShiLuoZhiTa) as FuBenShiLuoZhiTaUILogic;
        if ((logic2 != null) && logic2.isOpen())
        {
            logic2.NotifyTiaozhanData(taCengNum, layerIndex + 1, sweptTime, passTime, fightPower, randTimes, passOrNot);
        }
        ActityBaseUILogic logic3 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
        if ((logic3 != null) && logic3.isOpen())
        {
            int num7 = ConfigSystemParam.GetMaxShaodangNum();
            // The activity-list entry gets a single string built from the unshifted layerIndex,
            // passTime and the configured maximum from ConfigSystemParam.GetMaxShaodangNum, joined
            // with ':' as the separator.
            string text = TMTools.GetStringWithSplitStr(":", layerIndex, passTime, num7);
            logic3.UpdateTheItem(ActivityTeamType.WanMoTa, text);
        }
        // The tip refresh runs whether or not any of the windows above is open, so the tip state
        // follows every detail reply.
        ActivityTipManager.RefreshShiLuoTip(layerIndex + 1, passTime);
    }

    private void SWEEP_WANMOTARespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds) e.CmdID))
        {
            return;
        }
        int num = ConvertExt.SafeConvertToInt32(e.fields[0]);
    }

    private void UPDATE_SWEEP_STATERespond(MUSocketConnectEventArgs e)
    {
        List<LayerSweepData> list = DataHelperEx.BytesToObject<List<LayerSweepData>>(e.bytesData, 0, e.bytesData.Length);
        if (list == null)
        {
            return;
        }
    }

    private void GET_SWEEP_REWARDRespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds) e.CmdID))
        {
            return;
        }
        // Of the two required fields only the first is read; it is forwarded to the window that
        // the existing comment below describes.
        int costRed = ConvertExt.SafeConvertToInt32(e.fields[0]);
        // The same window as the detail handler's: the tower's activity screen.
        ActivityShiLuoZhiTaUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiLuoZhiTa) as ActivityShiLuoZhiTaUILogic;
        if ((instance != null) && instance.isOpen())
        {
            instance.NotifyLingquJiangli(costRed);
        }
    }

    private void GOLDCOPYSCENEPREPAREFIGHTRespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds) e.CmdID))
        {
            return;
        }
        int num = Convert.ToInt32(e.fields[0]);
    }

    private void GOLDCOPYSCENEMONSTERWAVERespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds) e.CmdID))
        {
            return;
        }
        int num = Convert.ToInt32(e.fields[0]);
        int num2 = Convert.ToInt32(e.fields[1]);
    }

    private void STORYCOPYMAPINFORespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds) e.CmdID))
        {
            return;
        }
        int faceValue = Convert.ToInt32(e.fields[0]);
        JuQingFuBenTaskLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JuQingFuBenTaskLogic) as JuQingFuBenTaskLogic;
        if ((logic != null) && logic.isOpen())
        {
            logic.RefreshFuBenMapMonsterNum(0, 0, 0, 0);
        }
    }

    private void EMOLAIXIMONSTERINFORespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds) e.CmdID))
        {
            return;
        }
        int num = Convert.ToInt32(e.fields[0]);
        int num2 = Convert.ToInt32(e.fields[1]);
        int num3 = Convert.ToInt32(e.fields[2]);
        int num4 = Convert.ToInt32(e.fields[3]);
    }

    /// <summary>
    /// Handles the result code of a join request. Unlike most handlers, it accepts one or more
    /// fields and reads only the first.
    /// </summary>
    private void LUOLANCHENGZHANRespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException((e.fields.Length >= 1), e.fields.Length, (TCPGameServerCmds) e.CmdID))
        {
            return;
        }
        int num = ConvertExt.SafeConvertToInt32(e.fields[0]);
        // A code of 0 only restores the main UI. Each listed negative code shows its own localized
        // hint through Super.HintMainText. Any other value, positive or unlisted, matches no
        // branch and shows nothing.
        if (num == 0)
        {
            if (!this.uiVisible)
            {
                // SwitchMainUI(true) is called only when uiVisible is false, so a reply of 0 while
                // the main UI is already shown does not switch it again.
                this.SwitchMainUI(true);
            }
        }
        else if (num == -1000)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANMEIYOUJIARU4340"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (num == -1001)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHANMENGBUCUNZAI4341"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (num == -1002)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHANMENGMENGZHUCAINENG4342"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (num == -1003)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHANMENGMEIYOUCANZHAN4343"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (num == -1004)
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHANMENGYIJINGJINGBIAO4344"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (num == -1005)
        {
            Super.HintMainText(TMLocalization.Get("STR_JIAOSEDEZHANMENGZHI4345"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (num == -2001)
        {
            Super.HintMainText(TMLocalization.Get("STR_BUZAIYOUXIAOSHIJIAN4346"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (num == -2002)
        {
            Super.HintMainText(TMLocalization.Get("STR_HUODONGSHIJIANJINZHI4347"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (num == -26)
        {
            Super.HintMainText(TMLocalization.Get("STR_WANJIAZAIZUDUIZHUANG4348"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (num == -1014)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANCANYULUOLAN4349"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
    }

    private void LUOLANCHENGZHAN_LONGTA_ROLEINFORespond(MUSocketConnectEventArgs e)
    {
        // The binary payload is a list of per-role counts. A null result from the deserializer
        // ends the handler before the window lookup.
        List<LuoLanChengZhanRoleCountData> list = DataHelperEx.BytesToObject<List<LuoLanChengZhanRoleCountData>>(e.bytesData, 0, e.bytesData.Length);
        if (list == null)
        {
            return;
        }
        CastleWarInfoUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CastleWarInfoUI) as CastleWarInfoUILogic;
        if ((logic != null) && logic.isOpen())
        {
            logic.ShowLeftInfo(list);
        }
    }

    private void LUOLANCHENGZHAN_QIZHI_OWNERINFORespond(MUSocketConnectEventArgs e)
    {
        // Unlike the role-count handler, this one has no null check: whatever the deserializer
        // returns is handed to ShowLeftBuffInfo as is, provided the window is open.
        List<LuoLanChengZhanQiZhiBuffOwnerData> list = DataHelperEx.BytesToObject<List<LuoLanChengZhanQiZhiBuffOwnerData>>(e.bytesData, 0, e.bytesData.Length);
        CastleWarInfoUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CastleWarInfoUI) as CastleWarInfoUILogic;
        if ((logic != null) && logic.isOpen())
        {
            logic.ShowLeftBuffInfo(list);
        }
    }

    private void LUOLANCHENGZHAN_LONGTA_OWNERINFORespond(MUSocketConnectEventArgs e)
    {
        // A single owner record, not a list, goes to ShowLongTaZhanLing. As in the buff handler,
        // it is forwarded without a null check.
        LuoLanChengZhanLongTaOwnerData data = DataHelperEx.BytesToObject<LuoLanChengZhanLongTaOwnerData>(e.bytesData, 0, e.bytesData.Length);
        CastleWarInfoUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CastleWarInfoUI) as CastleWarInfoUILogic;
        if ((logic != null) && logic.isOpen())
        {
            logic.ShowLongTaZhanLing(data);
        }
    }

    private void LUOLANCHENGZHAN_RESULT_INFORespond(MUSocketConnectEventArgs e)
    {
        // Builds the settlement screen from an ActivityJieSuanData. Nothing happens when the
        // payload does not deserialize.
        ActivityJieSuanData data = DataHelperEx.BytesToObject<ActivityJieSuanData>(e.bytesData, 0, e.bytesData.Length);
        if (data != null)
        {
            MUDebug.LogError(new string[] { "王族 战盟 == " + data.SMyAwardParam1 });
            // The settlement window is opened through DalbeNo.UI first. The instance is then
            // fetched by the same type, and isOpen is checked before any data is pushed to it.
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic, true, false, true, true, null);
            CopyJieSuanUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_CopyJieSuanLogic) as CopyJieSuanUILogic;
            if (instance.isOpen())
            {
                // The win flag compares IMyAwardParam1 with the local role's Faction. Params 2 to
                // 4 become the three numeric reward counts.
                JieSuanData data2 = new JieSuanData {
                    IsWin = data.IMyAwardParam1 == Global.Data.roleData.Faction,
                    JingYanRewardNum = Convert.ToInt32(data.IMyAwardParam2),
                    ZiJinRewardNum = Convert.ToInt32(data.IMyAwardParam3),
                    ZhanGongRewardNum = Convert.ToInt32(data.IMyAwardParam4),
                    CenterBtnName = TMLocalization.Get("STR_LINGQUBINGLIKAI4109"),
                    ActivityData = data
                };
                // The item reward list is parsed from SMyAwardParam1 only when IMyAwardParam1 is
                // non-zero. Otherwise ItemRewardList keeps whatever JieSuanData's initializer
                // leaves in it.
                if (Convert.ToInt32(data.IMyAwardParam1) != 0)
                {
                    data2.ItemRewardList = UIHelper.ParseRewardGoodsList(data.SMyAwardParam1, 0, 0x7fffffff);
                }
                JieSuanData data3 = data2;
                // The button callback is created once and cached in bgq, so every later settlement
                // reuses the same delegate. Pressing the single button runs SpriteRunNPCScript
                // with fixed arguments.
                if (bgq == null)
                {
                    bgq = (ss) => GameInstance.Game.SpriteRunNPCScript(1000000, 10);
                }
                data3.OneBtnCallBack = bgq;
                instance.ShowCastleWarJieSuan(data3);
            }
        }
    }

    private void FAZHEN_BOSSRespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException(e.fields.Length == 5, e.fields.Length, (TCPGameServerCmds) e.CmdID))
        {
            return;
        }
        int num = ConvertExt.SafeConvertToInt32(e.fields[1]);
        int num2 = ConvertExt.SafeConvertToInt32(e.fields[2]);
        int num3 = ConvertExt.SafeConvertToInt32(e.fields[3]);
        int num4 = ConvertExt.SafeConvertToInt32(e.fields[4]);
    }

    private void MAP_TELEPORTRespond(MUSocketConnectEventArgs e)
    {
        // The teleport data goes to GameScene.InitLuolanFazhenTeleports only when deserialization
        // yields an object; a null payload leaves the scene's teleports untouched.
        FazhenMapProtoData data = DataHelperEx.BytesToObject<FazhenMapProtoData>(e.bytesData, 0, e.bytesData.Length);
        if (data != null)
        {
            Global.Data.GameScene.InitLuolanFazhenTeleports(data);
        }
    }

    /// <summary>
    /// Picks the window to update from the current map's SceneUIClasses value, which
    /// GetMapSceneUIClass(-1) supplies.
    /// </summary>
    private void NEWCOPYTARGETRespond(MUSocketConnectEventArgs e)
    {
        FuBenTargetData data = DataHelperEx.BytesToObject<FuBenTargetData>(e.bytesData, 0, e.bytesData.Length);
        if (data != null)
        {
            SceneUIClasses classes = Global.GetMapSceneUIClass(-1);
            // For the three tower-like classes (PaTa, ShengTianTaTower and ZhuShenShengLian), the
            // info window is only opened if it is closed and receives no data. For the other
            // classes, the window must already be open and gets SetCopyTargetState(data, 0).
            if (classes == SceneUIClasses.PaTa)
            {
                ShiLuoZhiTaInfoLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiLuoZhiTaInfo) as ShiLuoZhiTaInfoLogic;
                if ((logic != null) && !logic.isOpen())
                {
                    logic.Open();
                }
            }
            else if (classes == SceneUIClasses.ShengTianTaTower)
            {
                E_UIWindows_Type eventId = E_UIWindows_Type.E_UIWindows_ShengTianTaInfo;
                TMUIBase uIInstanceByType = GameUIFrameLogic.GetInstance().GetUIInstanceByType(eventId);
                if ((uIInstanceByType != null) && !uIInstanceByType.isOpen())
                {
                    uIInstanceByType.Open();
                }
            }
            else if (classes == SceneUIClasses.ZhuShenShengLian)
            {
                TMUIBase base2 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ZhuShenShengLianInfoUI);
                if ((base2 != null) && !base2.isOpen())
                {
                    base2.Open();
                }
            }
            else if (((classes != SceneUIClasses.NormalCopy) && (classes != SceneUIClasses.TaskCopy)) && ((classes != SceneUIClasses.KaLiMaTemple) && (classes != SceneUIClasses.ZuDuiBoss)) && ((classes != SceneUIClasses.ZuDuiFuBenBoss) && (classes != SceneUIClasses.CangBaoTuCopy)))
            {
                // This nested branch is reached for every class outside the six listed in the
                // condition above. Only VIPFuBen, JingYanFuBen and JinBiFuBen are handled here;
                // any other class updates nothing.
                if (classes == SceneUIClasses.VIPFuBen)
                {
                    VIPFuBenTaskLogic logic2 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_VIPFuBenTaskLogic) as VIPFuBenTaskLogic;
                    if ((logic2 != null) && logic2.isOpen())
                    {
                        logic2.SetCopyTargetState(data, 0);
                    }
                }
                else if (classes == SceneUIClasses.JingYanFuBen)
                {
                    RiChangJingYanTaskLogic logic3 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingYanTask) as RiChangJingYanTaskLogic;
                    if ((logic3 != null) && logic3.isOpen())
                    {
                        logic3.SetCopyTargetState(data, 0);
                    }
                }
                else if (classes == SceneUIClasses.JinBiFuBen)
                {
                    RiChangJinBiTaskLogic logic4 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JinBiTask) as RiChangJinBiTaskLogic;
                    if ((logic4 != null) && logic4.isOpen())
                    {
                        logic4.SetCopyTargetState(data, 0);
                    }
                }
            }
            else
            {
                // The six classes in the negated condition land here. For example, TaskCopy makes
                // that condition false, so the target data goes to the JuQingFuBenTaskLogic
                // window.
                JuQingFuBenTaskLogic logic5 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JuQingFuBenTaskLogic) as JuQingFuBenTaskLogic;
                if ((logic5 != null) && logic5.isOpen())
                {
                    logic5.SetCopyTargetState(data, 0);
                }
            }
        }
    }

    private void RefreshBangHuiData(MUSocketConnectEventArgs e)
    {
        // The deserialized int-to-int dictionary replaces Global.Data.BangHuiZhiWeiData as a whole
        // rather than being merged into it; a null result keeps the previous dictionary.
        Dictionary<int, int> dictionary = DataHelperEx.BytesToObject<Dictionary<int, int>>(e.bytesData, 0, e.bytesData.Length);
        if (dictionary != null)
        {
            Global.Data.BangHuiZhiWeiData = dictionary;
        }
    }

    private void NEWDECORespond(MUSocketConnectEventArgs e)
    {
        // The decoration record goes straight to the scene through ServerNewDeco; no window is
        // involved.
        DecorationData data = DataHelperEx.BytesToObject<DecorationData>(e.bytesData, 0, e.bytesData.Length);
        if (data != null)
        {
            this.scene.ServerNewDeco(data);
        }
    }

    private void NEWADDDECOATIONResponnd(MUSocketConnectEventArgs e)
    {
        // Same flow as the handler above, but for the extended decoration record, which goes to
        // ServerNewDecoEx.
        DecorationExData data = DataHelperEx.BytesToObject<DecorationExData>(e.bytesData, 0, e.bytesData.Length);
        if (data != null)
        {
            this.scene.ServerNewDecoEx(data);
        }
    }

    private void DELDECORespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds) e.CmdID))
        {
            return;
        }
        // The single field is the decoration number passed to ServerDelDeco. Convert.ToInt32
        // throws a FormatException if the field is not numeric.
        int num = Convert.ToInt32(e.fields[0]);
        this.scene.ServerDelDeco(num);
    }

    private void BLOODCASTLEPLAYERNUMNOTIFYRespond(MUSocketConnectEventArgs e)
    {
        YongZheTaskLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_YongZheTask) as YongZheTaskLogic;
        if ((logic != null) && logic.isOpen())
        {
            int playerNum = ConvertExt.SafeConvertToInt32(e.fields[0]);
        }
    }

    private void DAIMONSQUAREPLAYERNUMNOTIFYRespond(MUSocketConnectEventArgs e)
    {
        // This handler has no field-count check. fields[0] is read only after the window is found
        // open, so a reply with no fields fails only while that window is showing.
        EMoFightingInfoLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_EMoFightingInfo) as EMoFightingInfoLogic;
        if ((logic != null) && logic.isOpen())
        {
            logic.ShowWaitingSateInfo(ConvertExt.SafeConvertToInt32(e.fields[0]));
        }
    }

    private void BATTLEPLAYERNUMNOTIFYRespond(MUSocketConnectEventArgs e)
    {
        // This handler guards with a null check and a minimum of two fields instead of
        // AssertNetworkException, so a short reply is ignored without the assertion path.
        if ((e.fields != null) && (e.fields.Length >= 2))
        {
            int sideRoleNum = ConvertExt.SafeConvertToInt32(e.fields[0]);
            int num2 = ConvertExt.SafeConvertToInt32(e.fields[1]);
            BingHuoZhanGeInfoLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BingHuoZhanGeInfo) as BingHuoZhanGeInfoLogic;
            if ((logic != null) && logic.isOpen())
            {
                // Both side counts are assigned before RefreshSceneScoreInfo runs, so the refresh
                // sees a matching pair rather than one new and one stale value.
                logic.SideRoleNum0 = sideRoleNum;
                logic.SideRoleNum1 = num2;
                logic.RefreshSceneScoreInfo();
            }
        }
    }

    private void EXPERIENCECOPYMAPINFORespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds) e.CmdID))
        {
            return;
        }
        // Three numeric fields are passed in order to HandleScoreInfo. Convert.ToInt32 throws a
        // FormatException if any of them is not numeric.
        int num = Convert.ToInt32(e.fields[0]);
        int num2 = Convert.ToInt32(e.fields[1]);
        int num3 = Convert.ToInt32(e.fields[2]);
        RiChangJingYanTaskLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingYanTask) as RiChangJingYanTaskLogic;
        if ((logic != null) && logic.isOpen())
        {
            logic.HandleScoreInfo(num, num2, num3);
        }
    }

    private void ANGELTEMPLEFIGHTINFOALLRespond(MUSocketConnectEventArgs e)
    {
        // Unlike the other binary handlers, this one checks bytesData for null before
        // deserializing. The ranking list reaches the window only when both the bytes and the list
        // are non-null.
        if (e.bytesData != null)
        {
            List<ArenaBattleRankData2> list = DataHelperEx.BytesToObject<List<ArenaBattleRankData2>>(e.bytesData, 0, e.bytesData.Length);
            if (list != null)
            {
                MoNengYaoSaiInfoLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MoNengYaoSaiInfo) as MoNengYaoSaiInfoLogic;
                if ((logic != null) && logic.isOpen())
                {
                    logic.UpdateOtherFightInfo(list);
                }
            }
        }
    }

    private void ANGELTEMPLEFIGHTINFOSINGLERespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds) e.CmdID))
        {
            return;
        }
        MoNengYaoSaiInfoLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MoNengYaoSaiInfo) as MoNengYaoSaiInfoLogic;
        if ((logic != null) && logic.isOpen())
        {
            // Field 0 is passed as the raw string. Field 1 goes through float.Parse, which uses
            // the current culture and throws on text it cannot parse. Field 2 is converted with
            // Global.SafeConvertToInt32.
            logic.UpdataOwnFightInfo(e.fields[0], float.Parse(e.fields[1]), Global.SafeConvertToInt32(e.fields[2]));
        }
    }

    private void ANGELTEMPLESPARKRespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds) e.CmdID))
        {
            return;
        }
        // Codes -1 and -2 show hints, -3 and -4 open guide windows for the two GuideType values,
        // and 1 shows a success hint. Any other code shows nothing.
        int code = ConvertExt.SafeConvertToInt32(e.fields[0]);
        if (code == -1)
        {
            Super.HintMainText(TMLocalization.Get("STR_GAICHANGJINGBUNENGSHI4350"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (code == -2)
        {
            Super.HintMainText(TMLocalization.Get("STR_PEIZHIWENJIANCUOWU4351"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        else if (code == -3)
        {
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, null, string.Empty, string.Empty);
        }
        else if (code == -4)
        {
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao, null, string.Empty, string.Empty);
        }
        else if (code == 1)
        {
            // On success, the first matching buff picks the hint, with 0x55 checked before 0x56.
            // If both exist, the 0x55 message wins; if neither does, the generic success text is
            // shown.
            if (BuffManager.IsBufferExist(0x55))
            {
                Super.HintMainText(TMLocalization.Get("STR_JINBIGUWUCHENGGONG4352"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if (BuffManager.IsBufferExist(0x56))
            {
                Super.HintMainText(TMLocalization.Get("STR_ZUANSHIGUWUCHENGGONG4353"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else
            {
                Super.HintMainText(TMLocalization.Get("STR_GUWUCHENGGONG4354"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
        }
    }

    private void QUERYADRATIONPKKINGINFORespond(MUSocketConnectEventArgs e)
    {
        if (!this.AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds) e.CmdID))
        {
            return;
        }
        MoNengYaoSaiLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MoNengYaoSaiLogic) as MoNengYaoSaiLogic;
        if ((logic != null) && logic.isOpen())
        {
            // Both fields are forwarded unconverted as strings, with string.Empty as the third
            // argument.
            logic.NotifyHuoDongAngleTempleData(e.fields[0], e.fields[1], string.Empty);
        }
    }

    private void GETANGELTEMPLEBASEINFORespond(MUSocketConnectEventArgs e)
    {
        // The temple info object is shown through ShowPanelInfo only when it deserializes and the
        // palace window is open; otherwise the reply is dropped.
        AngelTempleInfoData data = DataHelperEx.BytesToObject<AngelTempleInfoData>(e.bytesData, 0, e.bytesData.Length);
        if (data != null)
        {
            AngelPalaceUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_AngelPalaceUI) as AngelPalaceUILogic;
            if ((logic != null) && logic.isOpen())
            {
                logic.ShowPanelInfo(data);
            }
        }
    }
}
