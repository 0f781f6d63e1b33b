/*
 * Handles server replies for the shops, the rainbow-themed activity, the investment and recovery
 * rewards, map teleports and treasure maps, all on the PlayZone partial class. Each handler reads
 * its payload either as text fields, checked for count by AssertNetworkException, or as an object
 * deserialized from e.bytesData with DataHelperEx.BytesToObject. It then passes the data to a
 * singleton or static holder such as GameStore.instance or BinFenActivityLogic, refreshes a window
 * only when it is open, or shows a localized hint for the result code. GETBINFEN_INFODATA sets
 * BinFenActivityLogic.Instance.CurrentBinFenData, which the award and progress handlers later
 * change. GetCangBaoTuPiontRespond stores Global.Data.CangBaoTuPoint, which
 * CMD_SPR_USE_TREASUREMAP_Respond reads back to check the player's position.
 */
using System;
using System.Collections.Generic;

using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Teleport;
using AldaRix.GameFramework.Logic;
using AldaRix.Drawing;

using Server.Data;
using Mellalia.Contract.Data;

///决定了哪些功能属于哪个excel
public partial class PlayZone : BasePlayZone,ISystemHelpPart
{
    #region 逻辑

    
    /// <summary>
    /// Handles the result of recycling pets: it settles the recovery window, reports a full bag,
    /// and queues an award-tips entry listing the returned goods, with some goods merged into one
    /// entry.
    /// </summary>
    private void RECOVER_SPRITE_FRAGEMENTRespond(MUSocketConnectEventArgs e)
    {
        #region 处理娃娃回收.
        // The "as" cast yields null when no window of this type exists, so each later use checks
        // for null and isOpen first.
        PetRecoverUI petRecoverUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_PetRecover) as PetRecoverUI;

        if (petRecoverUI != null && petRecoverUI.isOpen())
        {
            // The busy flag is cleared before the payload is parsed, so the window is released
            // even when deserialization returns null and the method exits below.
            petRecoverUI.isRecoving = false;
        }

        FairyRecycleReturnGoods fairyRecycleReturnGoods = DataHelperEx.BytesToObject<FairyRecycleReturnGoods>(e.bytesData, 0, e.bytesData.Length);

        if (fairyRecycleReturnGoods == null) return;

        // Code 13 only adds a hint; execution continues, so the window still gets the code and any
        // returned goods are still shown.
        if (fairyRecycleReturnGoods.ErrCode == 13)
        {//背包空间不足.
            Super.HintMainText(TMLocalization.Get("STR_BEIBAOKONGWEIBUZU2"), 0, MainHintLogic.HintIconType.Goods);
        }

        if (petRecoverUI != null && petRecoverUI.isOpen())
        {
            // Every ErrCode, including success and 13, is passed on, and the window decides how to
            // react.
            petRecoverUI.RecoverySuccess(fairyRecycleReturnGoods.ErrCode);
        }


        List<FairyCostGoods> goodsList = fairyRecycleReturnGoods.RetList;

        if (goodsList != null && goodsList.Count > 0)
        {
            //查看是否有灵韵需要显示.
            string lingyunStr = ConfigSystemParam.GetSystemParamByName("FairyRecycleShow", true);

            // The system parameter is split on '|' and ',' into a dictionary; as used below, its
            // keys are matched against goods IDs and its values are per-item rates for the merged
            // entry.
            Dictionary<int, int> tempDic = UIHelper.GetSplitDic(lingyunStr, '|', ',');

            // The merged total starts from the server's own total and then grows with any returned
            // goods listed in the dictionary.
            int lingyunNum = fairyRecycleReturnGoods.totalReturnLingJing;

            NotifyMsgWithGoodsData notifyMsgWithGoodsData = new NotifyMsgWithGoodsData();
            notifyMsgWithGoodsData.goodsDataList = new List<GoodsData>();

            // Goods listed in the dictionary are folded into the total instead of being shown one
            // by one; for example, with a server total of 100 and 3 of a listed ID rated 10,
            // lingyunNum becomes 130 and that item is not listed.
            foreach (FairyCostGoods goodsData in goodsList)
            {
                
                if (tempDic.ContainsKey(goodsData.GoodsID))
                {
                    lingyunNum = lingyunNum + tempDic[goodsData.GoodsID] * goodsData.GoodsNum;
                }
                else
                {
                    // Goods not in the dictionary are copied into a GoodsData with their ID, count
                    // and binding flag and shown as they are.
                    GoodsData tmpGoodsData = new GoodsData();
                    tmpGoodsData.GoodsID = goodsData.GoodsID;
                    tmpGoodsData.GCount = goodsData.GoodsNum;
                    tmpGoodsData.Binding = goodsData.Binging;
                    notifyMsgWithGoodsData.goodsDataList.Add(tmpGoodsData);
                }
            }


            #region 合并显示灵韵.
            // The merged entry is added only when something was counted, whether from the server
            // total or from folded goods.
            if (lingyunNum > 0)
            {
                // The first key, in enumeration order, is used as the goods ID for the merged
                // entry; the values of the other keys count toward the total but their IDs are not
                // used.
                int[] idArr = new int[tempDic.Keys.Count];

                tempDic.Keys.CopyTo(idArr, 0);

                // A first key of zero or less adds no merged entry, even when lingyunNum is
                // positive.
                if (idArr[0] > 0)
                {
                    GoodsData tmpGoodsData = new GoodsData();
                    tmpGoodsData.GoodsID = idArr[0];
                    tmpGoodsData.GCount = lingyunNum;
                    notifyMsgWithGoodsData.goodsDataList.Add(tmpGoodsData);
                }
            }
            #endregion

            // The entry is queued in AwardTipsDatas before the tips window is opened, so the
            // window can find it there.
            PlayZone.GetInstance().AwardTipsDatas.Add(notifyMsgWithGoodsData);
            PlayZone.GetInstance().OpenAwardTipsWindow();
            
            // If the tips window is already open, its text is hidden after the new entry is
            // queued.
            AwardGoodsTipsUILogic awardGoodsTipsUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_AwardGoodsTipsUILogic) as AwardGoodsTipsUILogic;
            if (awardGoodsTipsUILogic != null && awardGoodsTipsUILogic.isOpen())
            {
                awardGoodsTipsUILogic.HideText();
            }
        }
        #endregion
    }

    /// <summary>
    /// Queue of reward notices shown by the award tips window; this class adds to it when pet
    /// recovery returns goods.
    /// </summary>
    public AldaRix.Common.ListView<NotifyMsgWithGoodsData> AwardTipsDatas = new AldaRix.Common.ListView<NotifyMsgWithGoodsData>();

    //通信 协议修改.
    private void QUERYAWARDINVESTRespond(MUSocketConnectEventArgs e)
    {
        // The reply must have exactly three fields: result code, total investment count and a
        // bitmask of awards.
        if (!AssertNetworkException(e.fields.Length==3,e.fields.Length, e.CmdID))
            return;
        int nResult = int.Parse(e.fields[0]);
        int nTotalInvestNum = int.Parse(e.fields[1]);
        int AwardInvestBitMask = int.Parse(e.fields[2]);
        // Codes -6, -5 and -1 only show a hint; -4 and 0 both refresh the investment window if it
        // is open; any other code is ignored.
        switch (nResult)
        {
            case -6:
                Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"),0, MainHintLogic.HintIconType.Goods);
                break;
            case -5:
                Super.HintMainText(TMLocalization.Get("STR_QINGXIANGOUMAICAINENG3"),0, MainHintLogic.HintIconType.Goods);
                break;
            case -1:
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANWANGLUOZHUANGTAI4"),0, MainHintLogic.HintIconType.Goods);
                break;
            case -4:
            case 0:
                FuLiGiftTouZiLogic fuLiGiftTouZiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiGiftTouZi) as FuLiGiftTouZiLogic;
                if (fuLiGiftTouZiLogic != null && fuLiGiftTouZiLogic.isOpen())
                {
                    // The bitmask is passed on unchanged; this method does not read its bits.
                    fuLiGiftTouZiLogic.OnGetAwardInfo(nTotalInvestNum, AwardInvestBitMask);
                }
                break;
        }
    }

    /// <summary>
    /// Handles the store item list reply; the network waiting indicator is hidden first, so it is
    /// cleared even when the payload fails to parse.
    /// </summary>
    private void CHAXUNSHANGCHENGINFORespond(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();
        RespondFreshShopItemsData cmdData = DataHelperEx.BytesToObject<RespondFreshShopItemsData>(e.bytesData, 0, e.bytesData.Length);

        if (cmdData != null)
        {
            if (cmdData.nResult == 0)
            {
                // Only result 0 sends the data to the store; -1, -2 and -3 show hints, and other
                // codes do nothing.
                GameStore.instance.GetStoreDataListBack(cmdData);
            }
            else if (cmdData.nResult == -1)
            {
                Super.HintMainText(TMLocalization.Get("STR_QIANBUGOULIAO4379"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.nResult == -2)
            {
                Super.HintMainText(TMLocalization.Get("STR_WEIZHICUOWU2481"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.nResult == -3)
            {
                Super.HintMainText(TMLocalization.Get("STR_BUZAIKAIFANGZHOUQI154"), 0, MainHintLogic.HintIconType.Goods);
            }
        }
    }

    /// <summary>
    /// Secret-store list reply: no result code is checked, and any payload that parses is handed to
    /// the store.
    /// </summary>
    private void QUERY_SECRETSTORE_ITEMSRespond(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();

        RespondKFSecretStoreData cmdData = DataHelperEx.BytesToObject<RespondKFSecretStoreData>(e.bytesData, 0, e.bytesData.Length);

        if (cmdData != null)
        {
            GameStore.instance.GetStoreDataListBack(cmdData);
        }
    }
    /// <summary>
    /// Stores the activity state sent by the server; a payload that fails to parse is replaced with
    /// an empty object.
    /// </summary>
    private void GETBINFEN_INFODATA(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();
        BinFenHuiKuiData binFenData = DataHelperEx.BytesToObject<BinFenHuiKuiData>(e.bytesData, 0, e.bytesData.Length);
        if (binFenData == null)
        {
            // After this, CurrentBinFenData is not null, which the award and progress handlers
            // below rely on when they change it.
            binFenData = new BinFenHuiKuiData();
        }
        BinFenActivityLogic.Instance.CurrentBinFenData = binFenData;
        
    }

    /// <summary>
    /// Static lookup from reply code strings to switch cases; it is built on the first award reply
    /// and shared by every instance.
    /// </summary>
    private static Dictionary<string, int> m_HeapPositionGetRoleIndexList;
    private void GETBINFEN_AWARDDATA(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 1,e.fields.Length, e.CmdID))
            return;
        // The reason is matched as an exact string, so a text such as "+0" or " -16" is not found
        // and falls through to the generic failure hint.
        string reason = e.fields[0];
        if (reason != null)
        {
            if (m_HeapPositionGetRoleIndexList == null)
            {
                m_HeapPositionGetRoleIndexList = new Dictionary<string, int>(5);
                m_HeapPositionGetRoleIndexList.Add("0", 0);
                m_HeapPositionGetRoleIndexList.Add("-16", 1);
                m_HeapPositionGetRoleIndexList.Add("-14", 2);
                m_HeapPositionGetRoleIndexList.Add("-15", 3);
                m_HeapPositionGetRoleIndexList.Add("-17", 4);
            }

            int idx;

            // Each matched case returns, so the generic failure hint at the end runs only for
            // unknown or null reasons.
            if (m_HeapPositionGetRoleIndexList.TryGetValue(reason, out idx))
            {
                switch (idx)
                {

                    case 0:
                        Super.HintMainText(TMLocalization.Get("STR_LINGQUCHENGGONG3138"), 0, MainHintLogic.HintIconType.Goods);
                        // On success the award is marked as taken locally and listeners are
                        // notified with the same changed object.
                        BinFenActivityLogic.Instance.CurrentBinFenData.AwardTaked = 1;
                        BinFenActivityLogic.Instance.OnBinFenDataChange(BinFenActivityLogic.Instance.CurrentBinFenData);
                        return;
                    case 1:
                        Super.HintMainText(TMLocalization.Get("STR_BEIBAOKONGJIANBUZU221"), 0, MainHintLogic.HintIconType.Goods);
                        return;
                    case 2:
                        Super.HintMainText(TMLocalization.Get("STR_LINGQUTIAOJIANWEIDA222"), 0, MainHintLogic.HintIconType.Goods);
                        return;
                    case 3:
                        Super.HintMainText(TMLocalization.Get("STR_BUDUISHUJUCUOWU223"), 0, MainHintLogic.HintIconType.Goods);
                        return;
                    case 4:
                        Super.HintMainText(TMLocalization.Get("STR_BINFENJIANGLIYIJING224"), 0, MainHintLogic.HintIconType.Goods);
                        return;
                }
            }
        }
        Super.HintMainText(TMLocalization.Get("STR_LINGQUSHIBAI3448"), 0, MainHintLogic.HintIconType.Goods);
    }

    /// <summary>
    /// Progress push: the single field becomes the new point value, and listeners are notified with
    /// the same changed object.
    /// </summary>
    private void BinFenNOTIFYPROGRESS(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 1,e.fields.Length, e.CmdID))
            return;
        BinFenActivityLogic.Instance.CurrentBinFenData.Point = Global.SafeConvertToInt32(e.fields[0]);
        BinFenActivityLogic.Instance.OnBinFenDataChange(BinFenActivityLogic.Instance.CurrentBinFenData);
    }

    /// <summary>
    /// Secret-store purchase reply: err 0 hands the result to the store, and each listed error code
    /// shows its own hint.
    /// </summary>
    private void BUY_SECRETSTORE_ITEMRespond(MUSocketConnectEventArgs e)
    {
        RespondKFSecretStoreBuy cmdData = DataHelperEx.BytesToObject<RespondKFSecretStoreBuy>(e.bytesData, 0, e.bytesData.Length);
        if (cmdData != null)
        {
            if (cmdData.err == 0)
            {
                GameStore.instance.BuyGoodsBack(cmdData);
            }
            else if (cmdData.err == 1)
            {
                Super.HintMainText(TMLocalization.Get("STR_WEIZHICUOWU2481"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.err == 2)
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUSHUYUWEI4373"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.err == 3)
            {
                Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                // For codes 3 and 12 the code also calls DalbeNo.UI with the
                // E_UIWindows_KuaFuStore window type after the hint.
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_KuaFuStore, false, false, true, true);
            }
            else if (cmdData.err == 12)
            {
                Super.HintMainText(TMLocalization.Get("STR_WEIMIANSHANGRENYIJING4374"), 0, MainHintLogic.HintIconType.Goods);
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_KuaFuStore, false, false, true, true);
            }
            else if (cmdData.err == 4)
            {
                Super.HintMainText(TMLocalization.Get("STR_JIAOSEGOUMAICISHU4375"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.err == 5)
            {
                Super.HintMainText(TMLocalization.Get("STR_SHANGPINGOUMAICISHU4376"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.err == 6)
            {
                Super.HintMainText(TMLocalization.Get("STR_SHANGPINBUCUNZAI4377"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.err == 7)
            {
                Super.HintMainText(TMLocalization.Get("STR_BEIBAOMANLIAO4378"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.err == 8)
            {
                Super.HintMainText(TMLocalization.Get("STR_QIANBUGOULIAO4379"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.err == 9)
            {
                Super.HintMainText(TMLocalization.Get("STR_KOUQIANSHIBAI4380"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.err == 10)
            {
                Super.HintMainText(TMLocalization.Get("STR_SHUJUKUCUOWU4381"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.err == 13) //当前地图不能打开秘藏商店界面
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANDITUBUNENG4382"), 0, MainHintLogic.HintIconType.Goods);
            }
        }
    }

    /// <summary>
    /// Handles pushed configuration: ConfigType chooses which type cmdData.Data is deserialized
    /// into and where the result is stored.
    /// </summary>
    private void CMD_SPR_NOTIFY_CONFIGRespond(MUSocketConnectEventArgs e)
    {
        NotifyConfigInfo cmdData = DataHelperEx.BytesToObject<NotifyConfigInfo>(e.bytesData, 0, e.bytesData.Length);
        if (cmdData == null) return;
        switch (cmdData.ConfigType)
        {//根据ConfigType解析具体的结构的时候需要做容错处理，在此处解析会导致所有数据都缺少,并且会导致客户端报异常
            case 2://彩虹商店信息。
                //解释具体的消息，并调用显示。 
                Dictionary<int, ColorfulShopTable> colorfulDataConfig = DataHelperEx.BytesToObject<Dictionary<int, ColorfulShopTable>>(cmdData.Data, 0, cmdData.Data.Length);

                if (colorfulDataConfig != null)
                {//容错处理.
                    // The table is stored in the static field before the open window runs
                    // InitStatic, so the window reads the new table, and before the player's own
                    // shop data is requested.
                    BinFenActiveShopData.colorfulShopTable = colorfulDataConfig;

                    BinFenActiveShopLogic tmp = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BinFen_ActiveShop) as BinFenActiveShopLogic;

                    if (tmp != null && tmp.isOpen())
                    {//防止终止后通信返回,导致报异常.
                        tmp.InitStatic();
                    }
                    ///向后台请求个人自己彩虹商店信息
                    GameInstance.Game.CMD_SPR_CG_GET_GOODS_INFO();
                }
                break;
            case 1://彩虹发义体配置信息。
                Dictionary<int, ColorfulGiftTable> colorfulGiftTableConfig = DataHelperEx.BytesToObject<Dictionary<int, ColorfulGiftTable>>(cmdData.Data, 0, cmdData.Data.Length);

                if (colorfulGiftTableConfig != null && Global.Data != null && Global.Data.roleData != null)
                {
                    // Only the entry for the player's Occupation is kept; the rest of the
                    // dictionary is discarded.
                    BinFenGetGiftLogic.GetGiftData = colorfulGiftTableConfig[Global.Data.roleData.Occupation];
                }
                break;
            case 0://兑换配置信息
                    // The exchange table is stored first, then the player's own exchange data is
                    // requested, so the reply can be matched against the new table.
                    Dictionary<int, ColorfulDuiHuanTable> colorfulDuiHuanConfig = DataHelperEx.BytesToObject<Dictionary<int, ColorfulDuiHuanTable>>(cmdData.Data, 0, cmdData.Data.Length);
                    if (colorfulDuiHuanConfig != null)
                    {//容错处理.
                        //向后台请求个人自己兑换信息
                        BinFenActiveAwardLogic.colorfulDuiHuanTable = colorfulDuiHuanConfig;
                       
                        GameInstance.Game.GetDuiHuanDataInfo();
                    }
                    break;
            case 3://彩虹day兔专区.
                Server.Data.ColorfulBossTable bossTable = DataHelperEx.BytesToObject<Server.Data.ColorfulBossTable>(cmdData.Data, 0, cmdData.Data.Length);
                if (bossTable != null && Global.Data != null && Global.Data.roleData != null)
                {
                    // The boss table is stored whether or not its window is open; an open window
                    // is rebuilt from it straight away.
                    BinFenBossTeQuanLogic.bossData = bossTable;

                    BinFenBossTeQuanLogic binFenBossTeQuanLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BinFen_TeQuanBoss) as BinFenBossTeQuanLogic;

                    if (binFenBossTeQuanLogic != null && binFenBossTeQuanLogic.isOpen())
                    {
                        binFenBossTeQuanLogic.InitStatic();
                    }
                }
                break;
            case 4://彩虹day全局，新增彩虹日开关。
                ColorfulActivityTable drawVO = DataHelperEx.BytesToObject<Server.Data.ColorfulActivityTable>(cmdData.Data, 0, cmdData.Data.Length);
                if (drawVO != null && Global.Data != null && Global.Data.roleData != null)
                {
                        // HuiKuiVO is replaced first, then the activity times are reset and the
                        // open state is checked again, in that order.
                        BinFenActivityLogic.HuiKuiVO = drawVO;
                        BinFenActivityLogic.Instance.ResetInitBinFenTime();
                        BinFenActivityLogic.Instance.CheckBinFenTimeIsOpen();
                    }                
                break;
            case 5://福利彩虹每天充值兑换。
                // Case 5 updates the open window only when the payload parsed; the shared open
                // time and exchange data are updated even when no window is open.
                ClientConfigExchange cec = DataHelperEx.BytesToObject<ClientConfigExchange>(cmdData.Data, 0, cmdData.Data.Length);
                FuLiPartHappyDayLogic fuLiPartHappyDayLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiItemHappyDay) as FuLiPartHappyDayLogic;
                if (fuLiPartHappyDayLogic != null && fuLiPartHappyDayLogic.isOpen() && cec != null)
                { //刷新物品列表.
                    fuLiPartHappyDayLogic.InitItemList(cec);
                }

                if (cec != null)
                {
                    OpenTimeClass.openTime = cec.Time;
                    DuiHuanActivityVO.AddData(cec.config);
                }
                break;
        }

    }


    /// <summary>
    /// Handles the store refresh reply with the same result codes as the store list reply, but
    /// success also shows a hint before the list is updated, and the waiting indicator is not
    /// hidden here.
    /// </summary>
    private void REFRESHSHORERespond(MUSocketConnectEventArgs e)
    {
        RespondFreshShopItemsData cmdData = DataHelperEx.BytesToObject<RespondFreshShopItemsData>(e.bytesData, 0, e.bytesData.Length);

        if (cmdData != null)
        {
            if (cmdData.nResult == 0)
            {
                Super.HintMainText(TMLocalization.Get("STR_SHANGPINSHUAXINCHENGGONG4383"), 0, MainHintLogic.HintIconType.Goods);

                GameStore.instance.GetStoreDataListBack(cmdData);
            }
            else if (cmdData.nResult == -1)
            {
                Super.HintMainText(TMLocalization.Get("STR_QIANBUGOULIAO4379"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.nResult == -2)
            {
                Super.HintMainText(TMLocalization.Get("STR_WEIZHICUOWU2481"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.nResult == -3)
            {
                Super.HintMainText(TMLocalization.Get("STR_BUZAIKAIFANGZHOUQI154"), 0, MainHintLogic.HintIconType.Goods);
            }
        }
    }

    /// <summary>
    /// Handles a store purchase reply; 0 completes the purchase in the store, and negative codes
    /// show hints or take other steps.
    /// </summary>
    private void BUYGOODSBACKRespond(MUSocketConnectEventArgs e)
    {
        ResponseShopBuy cmdData = DataHelperEx.BytesToObject<ResponseShopBuy>(e.bytesData, 0, e.bytesData.Length);

        if (cmdData != null)
        {
            if (cmdData.nResult == 0)
            {
                GameStore.instance.BuyGoodsBack(cmdData);
            }
            else if (cmdData.nResult == -2)
            {
                Super.HintMainText(TMLocalization.Get("STR_MEIYOUGOUMAICISHU4384"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.nResult == -1)
            {
                Super.HintMainText(TMLocalization.Get("STR_WEIZHICUOWU2481"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.nResult == -3)
            {
                Super.HintMainText(TMLocalization.Get("STR_BEIBAOMANLIAO4378"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.nResult == -4)
            {
                Super.HintMainText(TMLocalization.Get("STR_SHUJUKUCUOWU4381"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.nResult == -5)
            {
                Super.HintMainText(TMLocalization.Get("STR_QIANBUGOULIAO4379"), 0, MainHintLogic.HintIconType.Goods);
            }
            else if (cmdData.nResult == -6)
            {
                Super.HintMainText(TMLocalization.Get("STR_SHANGCHENGYISHUAXIN4385"), 0, MainHintLogic.HintIconType.Goods);
                // Result -6 asks for a fresh list of the same tab, casting the reply's nShopTabID
                // to GameStore.StoreType.
                GameStore.instance.RequestStoreDataList((GameStore.StoreType)cmdData.nShopTabID);
            }
            else if (cmdData.nResult == -7)
            {
                // Result -7 expects strCustom as "goodsID,count"; for example "1001,2" shows the
                // pet mapped from goods 1001 with a count of 2 in the success window.
                string[] item = cmdData.strCustom.Split(',');
                GoodsData goodsData = new GoodsData();
                goodsData.GoodsID = PetStarVO.GetPetIDByGoodID(Convert.ToInt32(item[0]));
                goodsData.GCount = Convert.ToInt32(item[1]);

                PetHeChengSuccessUI.OpenUI(goodsData, null, true);
            }
            else if (cmdData.nResult == -8)
            {
                // Result -8 shows a message box with a single Yes button and no callbacks.
                MsgBoxUILogic.MsgBoxStyle msgBoxStyle = new MsgBoxUILogic.MsgBoxStyle();
                msgBoxStyle.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                DalbeNo.MessageBox(TMLocalization.Get("STR_DENGLUSHIXIAOZUANSHI4092"), null, null, msgBoxStyle, string.Empty, string.Empty, true, -1, null, null, true);
            }
        }
    }

    /// <summary>
    /// Shows a teleport on the map; the single field is appended to "Teleport" to find the scene
    /// object, so "3" finds "Teleport3".
    /// </summary>
    private void NOTIFYSHOWMAPTELEPORTRespond(MUSocketConnectEventArgs e)
    {
        if (e.fields.Length != 1) return;
        GTeleport teleport = ObjectsManager.FindObject("Teleport" + e.fields[0]) as GTeleport;
        if (teleport != null)
        {
            teleport.ShowTeleport();
        }
    }

    private void GetCangBaoTuPiontRespond(MUSocketConnectEventArgs e)
    {
        // Treasure map location reply: four fields, which are the stored ID, map ID, x and y.
        if (!AssertNetworkException(e.fields.Length == 4,e.fields.Length, e.CmdID))
        {
            MUDebug.Log("服务器返回的参数不对!!!!!");
            return;
        }
        // Any auto path in progress is cancelled first, so it also stops when the -8 reply exits
        // early below.
        Global.Data.GameScene.CancelAutoFindRoad(true);
        //藏宝图的ID
        long roleID = Global.SafeConvertToInt64(e.fields[0]);
        if (roleID == -8)return;
        int mapID = Global.SafeConvertToInt32(e.fields[1]);
        int x = Global.SafeConvertToInt32(e.fields[2]);
        int y = Global.SafeConvertToInt32(e.fields[3]);
        
        Point toPos = new Point(x, y);
        
        // Both the ID and the target point are kept in Global.Data; the treasure map use reply
        // later compares the player's position with this point.
        Global.Data.CangBaoTuDBID = roleID;
        Global.Data.CangBaoTuPoint = new RoadItem() { MapID = mapID, ToPos = new Point(x, y) };
        // The backpack, left navigation and top panels are closed, if open, before the automatic
        // walk to the spot starts.
        NewBackpackUILogic newBackpackUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_NewBackPack) as NewBackpackUILogic;

        if (newBackpackUILogic != null && newBackpackUILogic.isOpen())
            newBackpackUILogic.Close();

        PublicNewLeftUILogic newLeftNav = GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic;

        if (newLeftNav != null && newLeftNav.isOpen())
            newLeftNav.Close();

        PublicTopUILogic publicTopUILogic = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;

        if (publicTopUILogic != null && publicTopUILogic.isOpen())
            publicTopUILogic.Close();

        // Starts pathing to the spot with the treasure-hunt action, so arriving there can trigger
        // the dig.
        Global.Data.GameScene.AutoFindRoad(mapID, toPos, 0, ExtActionTypes.EXTACTION_XUNBAO, -1, true);
    }

    /// <summary>
    /// Treasure map use reply: a positive value is the channel time sent by the server, and zero or
    /// less is a result code.
    /// </summary>
    private void CMD_SPR_USE_TREASUREMAP_Respond(MUSocketConnectEventArgs e)
    {
        //开始在服务器开始读条
        int highTime = DataHelperEx.BytesToObject<int>(e.bytesData, 0, e.bytesData.Length);
        if (highTime > 0)
        {
            // The channel starts only if the leader is within 150 grid units of the stored point
            // on the same map; otherwise the positions are logged and the path to the point is
            // started again.
            if (Global.CurrentMapData.InCircleByGridNum(Global.Data.GameScene.GetLeader().Coordinate, Global.Data.CangBaoTuPoint.ToPos, 150) && Global.Data.roleData.MapCode == Global.Data.CangBaoTuPoint.MapID)
                GameUIFrameLogic.GetInstance().StartCaiJi(Global.Data.roleData.RoleID, highTime, 0, 0, CaijiTypes.XunBao);
            else
            {
                MUDebug.LogError(string.Format("role Pos {0} {1}   toPos {2} {3}", Global.Data.GameScene.GetLeader().Coordinate.X, Global.Data.GameScene.GetLeader().Coordinate.Y, Global.Data.CangBaoTuPoint.ToPos.X, Global.Data.CangBaoTuPoint.ToPos.Y));
                Global.Data.GameScene.CancelAutoFindRoad(false);
                Global.Data.GameScene.AutoFindRoad(Global.Data.CangBaoTuPoint.MapID, Global.Data.CangBaoTuPoint.ToPos, 0, ExtActionTypes.EXTACTION_XUNBAO, -1, true);
            }
        }
        else
        {
            // -1 is only logged, -2 shows a hint and is logged, the rest show hints, and 0 matches
            // no case.
            switch (highTime)
            {
                case -1:
                    MUDebug.LogError("使用之前没有获得过坐标");
                    break;
                case -2:
                    Super.HintMainText(TMLocalization.Get("STR_YAOSHIYONGDEDAOJU4386"), 0, MainHintLogic.HintIconType.Goods);
                    MUDebug.LogError("要使用的道具不存在");
                    break;
                case -3:
                    Super.HintMainText(TMLocalization.Get("STR_YIYUANLIWABAODI4387"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                case -4:
                    Super.HintMainText(TMLocalization.Get("STR_PEIZHICUOWU4388"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                case -5:
                    Super.HintMainText(TMLocalization.Get("STR_BUSHIYIGECANGBAO4389"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                case -6:
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANZHUANGTAIBUNENG4390"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                case -7:
                    Super.HintMainText(TMLocalization.Get("STR_DUTIAOSHIJIANBUZU4391"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                case -8:
                    Super.HintMainText(TMLocalization.Get("STR_SHIYONGDAOJUSHIBAI4392"), 0, MainHintLogic.HintIconType.Goods);
                    break;

            }
        }
    }

    /// <summary>
    /// Treasure map event reply with the same codes as the use reply, except that -1 and -2 are
    /// only logged and 0 does nothing.
    /// </summary>
    private void CangBoTuEventRespond(MUSocketConnectEventArgs e)
    {
        int err = DataHelperEx.BytesToObject<int>(e.bytesData, 0, e.bytesData.Length);
        switch (err)
        {
            case 0:
                break;
            case -1:
                MUDebug.LogError("使用之前没有获得过坐标");
                break;
            case -2:
                MUDebug.LogError("要使用的道具不存在");
                break;
            case -3:
                Super.HintMainText(TMLocalization.Get("STR_YIYUANLIWABAODI4387"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -4:
                Super.HintMainText(TMLocalization.Get("STR_PEIZHICUOWU4388"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -5:
                Super.HintMainText(TMLocalization.Get("STR_BUSHIYIGECANGBAO4389"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -6:
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANZHUANGTAIBUNENG4390"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -7:
                Super.HintMainText(TMLocalization.Get("STR_DUTIAOSHIJIANBUZU4391"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -8:
                Super.HintMainText(TMLocalization.Get("STR_SHIYONGDAOJUSHIBAI4392"), 0, MainHintLogic.HintIconType.Goods);
                break;
        }
    }

    #endregion
}
