/*
 * Handles server replies for several game systems on the shared PlayZone class: hunqi levelling,
 * side-task rewards, wing zhuling, the Thearchy draw pool and its currencies, flower gifting, and
 * holy shield upgrades. Each handler decodes its reply in one of two ways: it reads string fields
 * with Global.SafeConvertToInt32, or it turns the byte payload into a typed object with
 * DataHelperEx.BytesToObject. Where the reply carries role state, the handler writes it into
 * Global.Data.roleData first and then passes the result to the window that GameUIFrameLogic
 * returns, usually only if that window is open. Result codes are mapped to localized hints or
 * guide windows through switch statements, and codes with no case show nothing. The flower
 * handlers share ShowFlowerError for their error codes.
 */
using System;
using UnityEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using ICSharpCode.SharpZipLib;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine;



public partial class PlayZone : BasePlayZone, AldaRix.GameFramework.Logic.ISystemHelpPart
{
    #region HunQi

    private void CMD_SPR_GET_HUNQI_DATARespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // AssertNetworkException gets the condition, the actual field count and the command id. If
        // it returns false the handler stops, so a reply with any count other than three changes
        // nothing.
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
            return;

        // The fields come in a fixed order: type, then level, then experience.
        int hunQiType = Global.SafeConvertToInt32(e.fields[0]);
        int level = Global.SafeConvertToInt32(e.fields[1]);
        int exp = Global.SafeConvertToInt32(e.fields[2]);

        HunQiLogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HunQiSystem) as HunQiLogic;
        // If the hunqi window is closed, the reply is dropped, and nothing here stores these
        // values elsewhere.
        if (instance != null && instance.isOpen())
        {
            // The fourth argument is always the constant 0, because this reply has no value for
            // it.
            instance.RefreshRoleHunQi(hunQiType, level, exp, 0);
        }
    }

    private void CMD_SPR_HUNQI_LVL_UPRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The level-up reply has one more field than the data reply: a result code comes first,
        // then type, level and experience.
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
            return;

        int result = Global.SafeConvertToInt32(e.fields[0]);
        int hunQiType = Global.SafeConvertToInt32(e.fields[1]);
        int level = Global.SafeConvertToInt32(e.fields[2]);
        int exp = Global.SafeConvertToInt32(e.fields[3]);

        HunQiLogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HunQiSystem) as HunQiLogic;
        // An open window receives every result, failures included, and handles the feedback
        // itself. With the window closed, only success (result 0) produces a hint, and failures
        // stay silent.
        if (instance != null && instance.isOpen())
        {
            instance.HunQiUpCallBack(result, hunQiType, level, exp);
        }
        else if (result == 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_RONGLIANCHENGGONGHUNQI4170"), 0, MainHintLogic.HintIconType.Goods);
        }
    }

    #endregion

    #region ZhiXianTask

    /// <summary>
    /// Field 0 is the claim result. Field 1, the task id, is read only on success, so a failure
    /// reply may carry just the code.
    /// </summary>
    private void GetRewardBackRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        int result = Global.SafeConvertToInt32(e.fields[0]);
        switch (result)
        {
            case 0:
                {
                    int taskId = Global.SafeConvertToInt32(e.fields[1]);
                    // The task is removed from TaskManager before the window is rebuilt, so
                    // ShowZhiXianTaskUI no longer lists it.
                    TaskManager.DeleteZhiXianTask(taskId);
                    ZhiXianTaskUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ZhiXianTaskUI) as ZhiXianTaskUILogic;
                    if (instance != null && instance.isOpen())
                    {
                        instance.ShowZhiXianTaskUI();
                    }
                    // The mini task box effect is turned on after every successful claim, whether
                    // or not the task window is open.
                    GameUIFrameLogic.GetInstance().m_TaskBoxMiniUILogic.SetEffectEnable1(true);
                    Super.HintMainText(TMLocalization.Get("STR_LINGQUCHENGGONG3149"), 0, MainHintLogic.HintIconType.Goods);
                }
                break;
            // Each listed negative code shows its own localized hint. -6, 0 is handled above, and
            // any code without a case, such as -6 or a positive value, gives no feedback.
            case -1:
                Super.HintMainText(TMLocalization.Get("STR_WEIJIEQUGAIRENWU4171"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -2:
                Super.HintMainText(TMLocalization.Get("STR_SHUJUCUOWU4172"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -3:
                Super.HintMainText(TMLocalization.Get("STR_WEIDADAORENWUWAN4173"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -4:
                Super.HintMainText(TMLocalization.Get("STR_YILINGQUGAIRENWU4174"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -5:
                Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMAN4175"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -7:
                Super.HintMainText(TMLocalization.Get("STR_SHUJUKUYICHANG4176"), 0, MainHintLogic.HintIconType.Goods);
                break;
        }
    }

    #endregion

#region QUERY_WingZhuLingRespond

    public void QUERY_WingZhuLingRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The whole byte payload is decoded as one SCWingZhuLing. A null result means the bytes
        // could not be turned into that type.
        Server.Data.SCWingZhuLing result = DataHelperEx.BytesToObject<Server.Data.SCWingZhuLing>(e.bytesData, 0, e.bytesData.Length);

        if (result == null)
        {
            // The error is logged only when debug output is on. In either case the handler returns
            // before any window or role state is touched.
            if (MUDebug.IsOpenDebug)
                MUDebug.LogError("服务器返回数据为NULL");
            return;
        }

        ZhuLingUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_ZhuLing) as ZhuLingUILogic;
        // The window instance is used even when it is not open. Any non-zero ErrorCode turns auto
        // mode off, and the lock is cleared on every decoded reply, so the next request can go
        // out.
        if (instance != null)
        {
            if (result.ErrorCode != 0)
            {
                instance.SetIsAuto(false);
            }
            instance.isZhuLingLock = false;
        }

        switch (result.ErrorCode)
        {
            case 0: //铸灵成功
                {
                    //刷新界面
                    if (Global.Data != null && Global.Data.roleData != null)
                        Global.Data.roleData.WingZhuLingValue = result.CurrZhuLingValue;
                    //界面是否打开
                    if (instance != null && instance.isOpen())
                    {
                        instance.RefreshUI(false);
                    }
                }
                break;
            case 1: //铸灵失败
                {
                    Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_FAILURE_ZHULING"), 0, MainHintLogic.HintIconType.Goods);
                }
                break;
            // Codes 2 and 3 open a guide window for the missing currency instead of showing a
            // hint.
            case 2: //经验币不足
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
                }
                break;
            case 3: //铸灵需要元宝
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                }
                break;
            // Codes 4 and 5 show the same localized message, and so do codes 11 and 12.
            case 4: //背包物品不足，装备未到达上限
                {
                    Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_NOGOODENOUGH"), 0, MainHintLogic.HintIconType.Goods);
                }
                break;
            case 5: //锻造符不足
                {
                    Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_NOGOODENOUGH"), 0, MainHintLogic.HintIconType.Goods);
                }
                break;
            case 6: //铸灵符
                {
                    Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_TOKEN_LOSE"), 0, MainHintLogic.HintIconType.Goods);
                }
                break;
            case 7: //扣除物品失败
                {
                    Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_FAILURE_CUTGOOD"), 0, MainHintLogic.HintIconType.Goods);
                }
                break;
            case 8: //请求数据出错
                {
                    Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_FAILURE_REQUEST"), 0, MainHintLogic.HintIconType.Goods);
                }
                break;
            // Codes 9 and 10 report that a limit has been reached. Any code above 13, and any
            // negative code, matches no case and shows nothing.
            case 9:
                {
                    Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_MAX_ZHULINGVALUE"), 0, MainHintLogic.HintIconType.Goods);
                }
                break;
            case 10:
                {
                    Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_MAX_ZHULINGRANK"), 0, MainHintLogic.HintIconType.Goods);
                }
                break;
            case 11:
                {
                    Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_XML_ZHULING"), 0, MainHintLogic.HintIconType.Goods);
                }
                break;
            case 12:
                {
                    Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_XML_ZHULING"), 0, MainHintLogic.HintIconType.Goods);
                }
                break;
            case 13:
                {
                    Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_SYSTEMOPEN"), 0, MainHintLogic.HintIconType.Goods);
                }
                break;
        }
    }

#endregion

    #region Thearchy

    private void QUERY_ThearchyQueryRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The waiting indicator is hidden before decoding, so it is cleared even when the payload
        // decodes to null.
        Super.HideNetWaiting();
        Server.Data.MsgGodTreasureGetDrawPoolRsp result = DataHelperEx.BytesToObject<Server.Data.MsgGodTreasureGetDrawPoolRsp>(e.bytesData, 0, e.bytesData.Length);
        if (result == null)
            return;

        ThearchyUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Thearchy) as ThearchyUILogic;
        if (instance != null && instance.isOpen())
        {
            instance.RefreshUI(result);
        }
    }

    private void QUERY_ThearchyDrawRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The draw result goes to the open Thearchy window whatever m_retCode is. The switch below
        // then adds a hint only for the listed failure codes, so 0 and any unlisted code show no
        // hint from this handler.
        Server.Data.MsgDrawGoodsList result = DataHelperEx.BytesToObject<Server.Data.MsgDrawGoodsList>(e.bytesData, 0, e.bytesData.Length);
        if (result == null)
            return;

        ThearchyUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Thearchy) as ThearchyUILogic;
        if (instance != null && instance.isOpen())
        {
            instance.ResponseDraw(result);
        }

        switch (result.m_retCode)
        {
            case -2:
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_WORKBUSY"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -3:
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_THEARCHY_FULL"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -1:
                {
                    // This confirm action opens the gift window with the GodKey gift type as its
                    // text argument. If the window is then open, it sets the purchase count to 1,
                    // so the purchase starts at a single unit.
                    UIEventListener.VoidDelegate onConfirm = (GameObject go) =>
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GiftDragon, true, false, true, true, TYPE_GIFT_BUY.GodKey.ToString());
                        LiBaoDetailUILogic giftInstance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GiftDragon) as LiBaoDetailUILogic;
                        if (giftInstance != null && giftInstance.isOpen())
                        {
                            giftInstance.SetCurCount(1);
                        }
                    };
                    // Cancel has no callback, so dismissing the box only closes it.
                    UIEventListener.VoidDelegate onCancel = null;
                    DalbeNo.MessageBox(DalbeNo.GetStringByLocalization("STR_THEARCHY_BUYCONIFRM"), onConfirm, onCancel, string.Empty, string.Empty, true, -1, null, null, true);
                }
                break;
            case -4:
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_THEARCHY_NOFULL"), 0, MainHintLogic.HintIconType.Goods);
                break;
        }
    }

    private void QUERY_ThearchyBuyGiftRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Field 0 is the purchase result. On success, the open gift window receives the code
        // through HandleThearchyBuyGift.
        int result = Global.SafeConvertToInt32(e.fields[0]);
        switch (result)
        {
            case 0:
                {
                    LiBaoDetailUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GiftDragon) as LiBaoDetailUILogic;
                    if (instance != null && instance.isOpen())
                    {
                        instance.HandleThearchyBuyGift(result);
                    }
                }
                break;
            case -1:
                // Every failure first calls DalbeNo.UI for the gift window with false as the
                // second argument, where the draw confirmation passed true. Only then does it show
                // the guide or hint.
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GiftDragon, false, false, true, true, null);
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                break;
            case -2:
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GiftDragon, false, false, true, true, null);
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_THEARCHY_BAGMAX"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -3:
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GiftDragon, false, false, true, true, null);
                Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_TOKEN_LOSE"), 0, MainHintLogic.HintIconType.Goods);
                break;
        }
    }

    public void QUERY_ThearchyRecordRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The draw record is passed to the open window as decoded, with no separate check here.
        Server.Data.MsgGodTreasureDrawRecordRsp result = DataHelperEx.BytesToObject<Server.Data.MsgGodTreasureDrawRecordRsp>(e.bytesData, 0, e.bytesData.Length);
        ThearchyUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Thearchy) as ThearchyUILogic;
        if (instance != null && instance.isOpen())
        {
            instance.RefreshRecord(result);
        }
    }

    public void QUERY_ThearchyEliteRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        ThearchyUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Thearchy) as ThearchyUILogic;
        // Field 0 is the role id. Replies about any other role are ignored before role data is
        // touched.
        int roleId = Global.SafeConvertToInt32(e.fields[0]);
        if (roleId != Global.Data.roleData.RoleID)
            return;

        // Fields are role id, new elite total and a hint flag. The change is the new total minus
        // the old: an old value of 100 and a new value of 130 give deltaValue 30.
        int oldElite = Global.Data.roleData.ThearchyElite;
        Global.Data.roleData.ThearchyElite = Global.SafeConvertToInt32(e.fields[1]);
        int deltaValue = Global.Data.roleData.ThearchyElite - oldElite;
        int showHint = Global.SafeConvertToInt32(e.fields[2]);

        // A hint appears only when the flag is positive and the value went up. A drop or an
        // unchanged value updates role data silently.
        if (showHint > 0 && oldElite < Global.Data.roleData.ThearchyElite)
        {
            if (instance != null && instance.isOpen())
            {
                // With the Thearchy window open, the hint is delayed by three seconds. It names
                // the goods item whose id is read from the ZhongShenJinDuIcon system parameter. If
                // that goods entry is missing, no hint appears. The lambda captures deltaValue,
                // which is not changed afterwards.
                UIHelper.DelayInvoke(3f, new EventHandler((sender, args) =>
                {
                    int iconGoodsId = ConfigThearchyParam.GetSystemParamIntNumByName("ZhongShenJinDuIcon");
                    GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(iconGoodsId);
                    if (goodVO != null)
                    {
                        Super.HintMainText(string.Format(DalbeNo.GetStringByLocalization("STR_THEARCHY_RATETIPS"), goodVO.Title, deltaValue), 0, MainHintLogic.HintIconType.Goods);
                    }
                }));
            }
            else
            {
                // With the window closed, a generic currency hint with the change appears at once.
                Super.HintMainText(string.Format(DalbeNo.GetStringByLocalization("STR_CURRENCY_ELITE"), deltaValue), 0, MainHintLogic.HintIconType.Goods);
            }
        }
        // The currency display is refreshed after every reply for the current role, whether or not
        // a hint was shown.
        UIGlobal.RefreshHuoBi(333);
    }

    public void QUERY_ThearchyKeyRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Same pattern as the elite reply: role id, new key total and hint flag. A key count going
        // from 2 to 5 shows a hint with 3 when the flag is positive.
        int roleId = Global.SafeConvertToInt32(e.fields[0]);
        if (roleId != Global.Data.roleData.RoleID)
            return;

        int oldKey = Global.Data.roleData.ThearchyKey;
        Global.Data.roleData.ThearchyKey = Global.SafeConvertToInt32(e.fields[1]);
        int deltaValue = Global.Data.roleData.ThearchyKey - oldKey;
        int showHint = Global.SafeConvertToInt32(e.fields[2]);

        if (showHint > 0 && oldKey < Global.Data.roleData.ThearchyKey)
        {
            Super.HintMainText(string.Format(DalbeNo.GetStringByLocalization("STR_CURRENCY_KEY"), deltaValue), 0, MainHintLogic.HintIconType.Goods);
        }
        // The refresh runs even when the value did not change.
        UIGlobal.RefreshHuoBi(334);
    }

    public void QUERY_ThearchyBroadcastRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // A broadcast about another player's draw. If the goods id is not in the goods config, the
        // message is dropped without any text.
        Server.Data.MsgGodTreasureBroadCast result = DataHelperEx.BytesToObject<Server.Data.MsgGodTreasureBroadCast>(e.bytesData, 0, e.bytesData.Length);
        if (result == null)
            return;

        GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(result.goodsId);
        if (goodVO == null)
            return;

        // The quality color and goods title are formatted into two separate localized templates.
        // One is for the hot-info hint area and one is for the system chat channel, so the same
        // draw is announced in both.
        string qualityColor = GoodsManager.GetGoodsQualityColor(goodVO.GoodsQuality);
        string hintText = string.Format(DalbeNo.GetStringByLocalization("STR_THEARCHY_BROADCAST"), result.roleName, qualityColor, goodVO.Title);
        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Hot, ShowGameInfoTypes.SysHintAndChatBox, hintText, 0, -1, -1, 0, 10000);

        string chatText = string.Format(DalbeNo.GetStringByLocalization("STR_THEARCHY_CHAT"), result.roleName, qualityColor, goodVO.Title);
        ChatUILogic.AddSystemChatMessage(chatText, ENUM_ChatChannel.System);
    }

    public void QUERY_ThearchyRankAwardRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        Server.Data.MsgGodTreasureRankAwarddRsp result = DataHelperEx.BytesToObject<Server.Data.MsgGodTreasureRankAwarddRsp>(e.bytesData, 0, e.bytesData.Length);
        if (result == null)
            return;

        ThearchyUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Thearchy) as ThearchyUILogic;
        if (instance != null && instance.isOpen())
        {
            instance.SetRankAward(result);
        }
    }

    #endregion

    #region Flower

    public void CMD_SPR_FLOWER_SENDRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Flower replies treat resCode 1 as success, unlike the handlers above that use 0. Every
        // other code goes to ShowFlowerError.
        Server.Data.FlowerSendRsp result = DataHelperEx.BytesToObject<Server.Data.FlowerSendRsp>(e.bytesData, 0, e.bytesData.Length);
        if (result == null)
            return;

        if (result.resCode == 1)
        {
            FlowerUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FlowerUI) as FlowerUILogic;
            if (instance != null && instance.isOpen())
            {
                // The window receives the charm and intimacy values and the target role id
                // returned by the server.
                instance.SendFlowerCallBack(result.toClientMeiLi, result.toClientQinMiDu, result.toRoleId);
            }
        }
        else
        {
            ShowFlowerError(result.resCode);
        }
    }

    public void CMD_GS_FLOWER_NOTICE_SENDRESULTINFORespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // A notice is sent for a completed gift. It needs a known flower id and a gift entry
        // matching both the flower id and the count, otherwise it is ignored.
        Server.Data.FlowerSendNoticeInfo notice = DataHelperEx.BytesToObject<Server.Data.FlowerSendNoticeInfo>(e.bytesData, 0, e.bytesData.Length);
        if (notice == null)
            return;

        if (XianHuaVO.GetXianHuaData(notice.flowerId) == null)
            return;

        int flowerId = notice.flowerId;
        int flowerNum = notice.flowerNum;
        XianHuaGiftVO giftVO = XianHuaGiftVO.GetXianHuaData(flowerId, flowerNum);
        if (giftVO == null)
            return;

        // The sender check and the receiver check are independent. If roleId and toRoleId were the
        // same role, both the giver text and the receiver branch would run.
        if (notice.roleId == Global.Data.RoleID)
        {
            Super.HintMainText(string.Format(giftVO.GiverWord, notice.toRoleName), 0, MainHintLogic.HintIconType.Goods);
        }

        if (notice.toRoleId == Global.Data.RoleID)
        {
            int charm = 0;
            XianHuaVO flowerVO = XianHuaVO.GetXianHuaData(flowerId);
            if (flowerVO != null)
            {
                // Charm is the count times the per-flower Charm value. For example, 9 flowers with
                // Charm 10 give 90. If the flower entry were missing, the text would show 0.
                charm = flowerNum * flowerVO.Charm;
            }
            Super.HintMainText(string.Format(giftVO.ReceiveWord, notice.GetShowSendFlowerRolename(), charm), 0, MainHintLogic.HintIconType.Goods);

            // The receiver's personal effect and barrage strings fall back to the world versions
            // when they are null or empty.
            string magics = giftVO.ReceivePersonalMagics;
            if (string.IsNullOrEmpty(magics))
            {
                magics = giftVO.WorldMagics;
            }
            string barrage = giftVO.ReceivePersonalBarrage;
            if (string.IsNullOrEmpty(barrage))
            {
                barrage = giftVO.WorldBarrage;
            }
            float broadcast = giftVO.Broadcast;
            // An effect is started only if there is an effect string, a barrage string, or a
            // positive broadcast value.
            if (!string.IsNullOrEmpty(magics) || !string.IsNullOrEmpty(barrage) || broadcast > 0f)
            {
                FlowerEffectUILogic.ShowEffect(giftVO.ID, magics, barrage, broadcast, notice);
            }
        }
        else
        {
            // Players who are not the receiver only get the world effect and barrage, with no
            // personal fallback.
            string magics = giftVO.WorldMagics;
            string barrage = giftVO.WorldBarrage;
            float broadcast = giftVO.Broadcast;
            if (!string.IsNullOrEmpty(magics) || !string.IsNullOrEmpty(barrage) || broadcast > 0f)
            {
                FlowerEffectUILogic.ShowEffect(giftVO.ID, magics, barrage, broadcast, notice);
            }
        }
    }

    public void CMD_SPR_FLOWER_GETLOGINFORespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The gift history is forwarded only on resCode 1 with the flower window open. Other codes
        // are dropped without a hint.
        Server.Data.FlowerLogRsp result = DataHelperEx.BytesToObject<Server.Data.FlowerLogRsp>(e.bytesData, 0, e.bytesData.Length);
        if (result == null)
            return;

        if (result.resCode == 1)
        {
            FlowerUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FlowerUI) as FlowerUILogic;
            if (instance != null && instance.isOpen())
            {
                instance.GetHistoryDataBack(result);
            }
        }
    }

    public void CMD_SPR_FLOWER_ROLEDATINFORespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        Server.Data.FlowerRoleRsp result = DataHelperEx.BytesToObject<Server.Data.FlowerRoleRsp>(e.bytesData, 0, e.bytesData.Length);
        if (result == null)
            return;

        // On success the target's role info goes to the open flower window.
        if (result.resCode == 1)
        {
            FlowerUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FlowerUI) as FlowerUILogic;
            if (instance != null && instance.isOpen())
            {
                instance.RequestTargetInfoBack(result.roleInfo);
            }
        }
        // ShowFlowerError is called for every code. resCode 1 has no case there, so success shows
        // no message.
        ShowFlowerError(result.resCode);
    }

    private void ShowFlowerError(int errorId)
    {
        // Codes -1 to -13 each map to a localized hint. Any other value, including 1 and 0, shows
        // nothing.
        switch (errorId)
        {
            case -1:
                Super.HintMainText(TMLocalization.Get("STR_BEIZENGSONGDEWANJIA191"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -2:
                Super.HintMainText(TMLocalization.Get("STR_BEIZENGSONGWANJIABU267"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -3:
                Super.HintMainText(TMLocalization.Get("STR_BEIZENGSONGWANJIABU268"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -4:
                Super.HintMainText(TMLocalization.Get("STR_ZENGSONGDEHUAHEWAN194"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -5:
                Super.HintMainText(TMLocalization.Get("STR_ZENGSONGDEXIANHUASHU195"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -6:
                Super.HintMainText(TMLocalization.Get("STR_ZENGSONGXIANHUAZUANSHI196"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -7:
                Super.HintMainText(TMLocalization.Get("STR_ZENGSONGDEXIANHUABU197"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -8:
                Super.HintMainText(TMLocalization.Get("STR_ZENGSONGXIANHUADESHU198"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -9:
                Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -10:
                Super.HintMainText(TMLocalization.Get("STR_YICHANG199"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -11:
                Super.HintMainText(TMLocalization.Get("STR_QITAWEIZHIYUANYIN200"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -12:
                Super.HintMainText(TMLocalization.Get("STR_XIANHUAGONGNENGWEIKAI201"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -13:
                Super.HintMainText(TMLocalization.Get("STR_QINGQIUXIANHUADELI202"), 0, MainHintLogic.HintIconType.Goods);
                break;
        }
    }

    #endregion

 /// <summary>
    /// 守护之盾升级的消息响应
    /// </summary>
    /// <param name="e"></param>
    public void QUERY_HolyShieldUpgradeRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Decoding and null handling match the wing zhuling reply. An undecodable payload is
        // logged in debug mode and the handler returns.
        Server.Data.HolyShieldResult result = DataHelperEx.BytesToObject<Server.Data.HolyShieldResult>(e.bytesData, 0, e.bytesData.Length);
        if (result == null)
        {
            if (MUDebug.IsOpenDebug)
                MUDebug.LogError("服务器返回数据为NULL");
            return;
        }
        HolyShieldUILogic instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HolyShield) as HolyShieldUILogic;
        // Auto mode and the lock are cleared here only on a non-zero ErrorCode and only when the
        // instance exists.
        if (instance != null && result.ErrorCode != 0)
        {
            instance.SetIsAuto(false);
            instance.SetLock(false);
        }
        // Role data and the window are updated only when WorkHolyShieldError returns true for this
        // code.
        if (WorkHolyShieldError(result.ErrorCode))
        {
            int oldHolyShieldID = 0;
            if (Global.Data != null && Global.Data.roleData != null)
            {
                // The previous shield id is read before it is overwritten, so RefreshUI can
                // compare old and new. If Global.Data or roleData is null, 0 is passed.
                oldHolyShieldID = Global.Data.roleData.HolyShieldID;
                Global.Data.roleData.HolyShieldID = result.ID;
                Global.Data.roleData.HolyShieldExp = result.Exp;
            }
            if (instance != null && instance.isOpen())
            {
                instance.RefreshUI(result.IncreaseExp, oldHolyShieldID);
            }
        }
    }
}
