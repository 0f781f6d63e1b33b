/*
 * Handles server responses for the market stall, consignment and ask-to-buy features, plus a few
 * unrelated responses for gems, prestige medals, skill schemes, offline-gain goods and fashion
 * surfaces. Each handler reads either the text fields in e.fields or a binary object that
 * DataHelperEx.BytesToObject deserializes from e.bytesData. It then updates client state held in
 * GoodsManager, Global.Data or ChatManager. A window is refreshed only when its singleton instance
 * exists and, in most handlers, is open. Goods moving between the backpack and the sale list keep
 * the same GoodsData object, and its Site value switches between 0 and -1.
 */
using System;
using UnityEngine;
using System.Net.Sockets;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Common;
using Server.Tools;
using AldaRix.GameEngine.Logic;
using Server.Data;
using AldaRix.GameEngine.Network;
using Server.Protocol;
using System.Collections.Generic;
using AldaRix.GameFramework;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;


public partial class PlayZone : BasePlayZone, AldaRix.GameFramework.Logic.ISystemHelpPart
{
    /// <summary>
    /// Applies a sale-status change for one item. Fields, in order: error, oldStatus, dbID,
    /// newStatus, bagIndex, and three sale prices. The comparison uses the client's own
    /// goodsData.Site, not oldStatus. Only the moves 0→-1 (backpack to sale list) and -1→0 (sale
    /// list back to backpack) change anything. Any other pair, or a Site already equal to newStatus
    /// (for example a repeated response), leaves the data untouched.
    /// </summary>
    private void SALEGOODS2Respond(MUSocketConnectEventArgs e)
    {
        // Any field count other than 8 makes the handler return before parsing.
        if (!AssertNetworkException(e.fields.Length == 8, e.fields.Length, e.CmdID)) return;
        int error = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int oldStatus = ConvertExt.SafeConvertToInt32(e.fields[1]);
        long dbID = ConvertExt.SafeConvertToInt64(e.fields[2]);
        int newStatus = ConvertExt.SafeConvertToInt32(e.fields[3]);
        int bagIndex = ConvertExt.SafeConvertToInt32(e.fields[4]);
        int saleMoney1 = ConvertExt.SafeConvertToInt32(e.fields[5]);
        int saleYuanBao = ConvertExt.SafeConvertToInt32(e.fields[6]);

        int saleYinPiao = ConvertExt.SafeConvertToInt32(e.fields[7]);

        GoodsData goodsData = null;

        if (error >= 0)
        {
            // The do/while(false) lets break skip the sale-list lookup once the item is found
            // among backpack goods.
            do 
            {
            	goodsData = GoodsManager.GetGoodsDataByDbID(dbID);
            	if (goodsData != null) break;

            	goodsData = GoodsManager.GetSaleGoodsDataByDbID(dbID);
            } while(false);

            if (goodsData != null)
            {
                SellUILogic _instance = SellUILogic.Instance;
                if (goodsData.Site != newStatus)
                {
                	// The three prices are copied onto the item before it moves, so the sale list
                	// holds the prices the server sent.
                	if (goodsData.Site == 0 && newStatus == -1)
                	{
                		goodsData.Site = newStatus;
		                goodsData.SaleMoney1 = saleMoney1;
		                goodsData.SaleYuanBao = saleYuanBao;
                        goodsData.SaleYinPiao = saleYinPiao;

                		// The same object is taken out of the backpack collection and added to the
                		// sale collection. It is moved, not copied.
                		GoodsManager.RemoveGoodsData(goodsData);

		                GoodsManager.AddSaleGoodsData(goodsData);

		                if (_instance != null && _instance.isOpen())
		                {
		                    _instance.ShowSellingList();
		                }
		                
		                
		                CommonBackPackUILogic cInstance = CommonBackPackUILogic.CommonBackInstance;
		                if(cInstance != null)
		                {
		                	// Site was just set to -1, so on this path the item is always removed
		                	// from the backpack display rather than updated.
		                	if(goodsData.GCount>0 && goodsData.Site == 0)
		                	{
		                    	cInstance.UpdataBackpackGoods(goodsData);
		                    }
		                    else
		                    {
		                    	cInstance.RemoveBackpackGoods(goodsData);
		                    }
		                }
                	}
                	else if (goodsData.Site == -1 && newStatus == 0)
                	{
                		goodsData.Site = newStatus;
		                goodsData.SaleMoney1 = saleMoney1;
		                goodsData.SaleYuanBao = saleYuanBao;
                        goodsData.SaleYinPiao = saleYinPiao;


		                // The item leaves the sale list first. The server's bagIndex is applied
		                // only if the item goes back into the backpack.
		                GoodsManager.RemoveSaleGoodsData(goodsData);

                        // Goods ID 50200 is the template that the MARKETSALEMONEY handlers use to
                        // build sale-list entries. Entries with this ID are only dropped from the
                        // sale list and are never added to the backpack.
                        if (goodsData.GoodsID != 50200)
                        {
                            goodsData.BagIndex = bagIndex;
                            GoodsManager.AddGoodsData(goodsData, true);

                            CommonBackPackUILogic cInstanceBag = CommonBackPackUILogic.CommonBackInstance;
                            if (cInstanceBag != null)
                            {
                                cInstanceBag.AddBackpackGoods(goodsData);
                            }

                            // Child windows that show goods counts are refreshed only after a real
                            // backpack addition.
                            RefreshChildWindowsGoodsCount();
                        }


		                if (_instance != null && _instance.isOpen())
		                {
		                    _instance.ShowSellingList();
		                }
                	}
                }
            }
        }
        else if (error == -201)
        {
            Super.HintMainText(TMLocalization.Get("STR_BEIBAOKONGJIANBUZU4271"));
        }
        else if (error == -102)
        {
            Super.HintMainText(TMLocalization.Get("STR_GAIWUPINSHIXIANSHI160"));
        }
    }


    /// <summary>
    /// Replaces the whole sale list in Global.Data with the deserialized list, then redraws the
    /// sell window only if it is open.
    /// </summary>
    private void SELFSALEGOODSLIST2Respond(MUSocketConnectEventArgs e)
    {
        List<GoodsData> saleData = DataHelperEx.BytesToObject<List<GoodsData>>(e.bytesData, 0, e.bytesData.Length);
        Global.Data.SaleGoodsDataList = saleData;

        SellUILogic _instance = SellUILogic.Instance;
        if (_instance != null && _instance.isOpen())
        {
            _instance.ShowSellingList();
        }
    }

    /// <summary>
    /// The net-waiting indicator is hidden before anything else, so it is dismissed even when the
    /// buy window has closed. In that case the search results are discarded.
    /// </summary>
    private void MARKETGOODSLIST2Respond(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();
        SaleGoodsSearchResultData data = DataHelperEx.BytesToObject<SaleGoodsSearchResultData>(e.bytesData, 0, e.bytesData.Length);
        BuyUILogic _instance = BuyUILogic.Instance;
        if (_instance != null && _instance.isOpen())
        {
            _instance.InitGoodItemList(data);
        }
    }

    /// <summary>
    /// Checks that exactly 7 fields arrived, then hands the raw fields to the public
    /// ProcessMarketBuy2.
    /// </summary>
    private void MARKETBUYGOODS2Respond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 7, e.fields.Length, e.CmdID)) return;
        ProcessMarketBuy2(e.fields);
    }

    /// <summary>
    /// Fields, in order: error, status, two money values, a name, dbID and goodsID. With status 0,
    /// the handler reports the result of a purchase on the buyer's side. With any other status, it
    /// removes the item dbID from the local sale list and posts a message built from the name and
    /// the goods name. A negative error with a non-zero status does nothing.
    /// </summary>
    public void ProcessMarketBuy2(string[] fields)
    {
        int error = Convert.ToInt32(fields[0]);
        int status = Convert.ToInt32(fields[1]);
        int currMoney = Convert.ToInt32(fields[2]);
        int Money = Convert.ToInt32(fields[3]);
        string name = fields[4];
        long dbID = Convert.ToInt64(fields[5]);
        int goodsID = Convert.ToInt32(fields[6]);

        // The goods name is resolved first because most branches substitute it into their hint
        // text.
        string goodsName = GoodVOLogic.GetGoodsNameByID(goodsID);
        if (status == 0)
        {
            // On success, the open buy window asks the server for a fresh goods list, and activity
            // tip 17001 is switched on.
            if (error >= 0)
            {
                BuyUILogic _instance = BuyUILogic.Instance;
                if (_instance != null && _instance.isOpen())
                {
                    _instance.SendGoodsListRequest();
                }

                ActivityTipManager.SetActivityTipItemActive(17001, true);
            }
            else if (error == -1 || error == -3)
            {
                Super.HintMainText(TMLocalization.Get("STR_GOUMAISHIBAIYIJING4262").substitute(goodsName));
            }
            else if (error == -2)
            {
                Super.HintMainText(TMLocalization.Get("STR_GOUMAISHIBAITANZHU161").substitute(goodsName));
            }
            else if (error == -5)
            {
                Super.HintMainText(TMLocalization.Get("STR_NINDEBEIBAOYIJING4264").substitute(goodsName));
            }
            else if (error == -10)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, null);
            }
            else if (error == -20)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao, null);
            }
            else if (error == -21)
            {
                Super.HintMainText(TMLocalization.Get("STR_GOUMAISHIBAININDE4265").substitute(goodsName));
            }
            else if (error == -22)
            {
                Super.HintMainText(TMLocalization.Get("STR_GOUMAISHIBAITANZHU4266").substitute(goodsName));
            }
            else if (error == -30)
            {
                Super.HintMainText(TMLocalization.Get("STR_WUFAGOUMAIZIJI4272").substitute(goodsName));
            }
            else if (error == -40)
            {
                Super.HintMainText(TMLocalization.Get("STR_SHANGPINXINXIYIGAI4273").substitute(goodsName));
            }
            else if (error == -50)
            {
                Super.HintMainText(TMLocalization.Get("STR_GAIWUPINYIGUOQI162"));

                BuyUILogic _instance = BuyUILogic.Instance;
                if (_instance != null && _instance.isOpen())
                {
                    _instance.SendGoodsListRequest();
                }
                ActivityTipManager.SetActivityTipItemActive(17001, true);
            }
            else
            {
                Super.HintMainText(TMLocalization.Get("STR_GOUMAISHIBAICUOWU4267").substitute(goodsName, error));
            }

        }
        else
        {
            if (error >= 0)
            {
                // The item is looked up by dbID in the sale collection and removed. The open sell
                // window is then redrawn from the updated list.
                GoodsData goodsData = GoodsManager.GetSaleGoodsDataByDbID(dbID);
                GoodsManager.RemoveSaleGoodsData(goodsData);

                SellUILogic _instance = SellUILogic.Instance;
                if (_instance != null && _instance.isOpen())
                {
                    _instance.ShowSellingList();
                }
                ActivityTipManager.SetActivityTipItemActive(17001, true);
                GGameInfocs.AddGameInfoMessage(
                    GameInfoTypeIndexes.Hot, ShowGameInfoTypes.ErrAndBox,
                    TMLocalization.Get("STR_CONGNINDETANWEIZHONG4268").substitute(name, goodsName));
            }
        }
    }

    /// <summary>
    /// Builds a sale-list entry from the dummy template for goods 50200. The entry has count 1,
    /// Site -1 and a YuanBao price only. For example, fields "0","1","3","500","12345" give an
    /// entry with Id 12345, quality 3 and SaleYuanBao 500. This variant does not redraw the sell
    /// window.
    /// </summary>
    private void MARKETSALEMONEYRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, e.CmdID)) return;
        int error = Convert.ToInt32(e.fields[0]);
        int status = Convert.ToInt32(e.fields[1]);
        int quality = Convert.ToInt32(e.fields[2]);
        int saleYuanBao = Convert.ToInt32(e.fields[3]);
        long dbID = Convert.ToInt64(e.fields[4]);

        if (error >= 0)
        {
            GoodsData goodsData = GoodsManager.GetDummyGoodsData(50200);
            goodsData.Id = dbID;
            goodsData.GCount = 1;
            goodsData.Site = -1;
            goodsData.SaleMoney1 = 0;
            goodsData.SaleYuanBao = saleYuanBao;
            goodsData.SaleYinPiao = 0;
            goodsData.Quality = quality;

            GoodsManager.AddSaleGoodsData(goodsData);
        }
        else if (error == -1)
        {
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, null);
        }
        else if (error == -2)
        {
            Super.HintMainText(TMLocalization.Get("STR_SHANGJIAJINBISHICUO4274"));
        }
        else
        {
            Super.HintMainText(
                string.Format(TMLocalization.Get("STR_SHANGJIAJINBISHICUO4275"), error));
        }
    }

    /// <summary>
    /// Same entry construction and error handling as MARKETSALEMONEYRespond, but the fields are
    /// read with the ConvertExt helpers and the open sell window is redrawn after the entry is
    /// added.
    /// </summary>
    private void MARKETSALEMONEY2Respond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, e.CmdID)) return;
        int error = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int status = ConvertExt.SafeConvertToInt32(e.fields[1]);
        int quality = ConvertExt.SafeConvertToInt32(e.fields[2]);
        int saleYuanBao = ConvertExt.SafeConvertToInt32(e.fields[3]);
        long dbID = ConvertExt.SafeConvertToInt64(e.fields[4]);

        if (error >= 0)
        {
            GoodsData goodsData = GoodsManager.GetDummyGoodsData(50200);
            goodsData.Id = dbID;
            goodsData.GCount = 1;
            goodsData.Site = -1;
            goodsData.SaleMoney1 = 0;
            goodsData.SaleYuanBao = saleYuanBao;
            goodsData.SaleYinPiao = 0;
            goodsData.Quality = quality;

            GoodsManager.AddSaleGoodsData(goodsData);
            SellUILogic _instance = SellUILogic.Instance;
            if (_instance != null && _instance.isOpen())
            {
                _instance.ShowSellingList();
            }
        }
        else if (error == -1)
        {
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, null);
        }
        else if (error == -2)
        {
            Super.HintMainText(TMLocalization.Get("STR_SHANGJIAJINBISHICUO4274"));
        }
        else
        {
            Super.HintMainText(
                string.Format(TMLocalization.Get("STR_SHANGJIAJINBISHICUO4275"), error));
        }
    }

    /// <summary>
    /// Expects roleID, name and status. The scene is told about every role, while the hint appears
    /// only when the role is the local player and the name is null or empty.
    /// </summary>
    private void OPENMARKETRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, e.CmdID)) return;
        int roleID = Convert.ToInt32(e.fields[0]);
        string name = e.fields[1];
        int status = Convert.ToInt32(e.fields[2]);

        scene.ServerOpenMarket(roleID, name);

        if (Global.Data.roleData.RoleID == roleID && string.IsNullOrEmpty(name))
        {
            Super.HintMainText(TMLocalization.Get("STR_BAITANZHUANGTAIBEIZHONG4276"));
        }

    }

    /// <summary>
    /// The deserialized log list is set on the trade-record window before InitLogElement runs, and
    /// only while that window is open. Otherwise the list is discarded.
    /// </summary>
    private void GETBAITANLOGRespond(MUSocketConnectEventArgs e)
    {
        List<BaiTanLogItemData> logData = DataHelperEx.BytesToObject<List<BaiTanLogItemData>>(e.bytesData, 0, e.bytesData.Length);
        TradeRecordUILogic _instance = TradeRecordUILogic.Instance;
        if (_instance != null && _instance.isOpen())
        {
            _instance.LogList = logData;
            _instance.InitLogElement(1000);
        }
    }


    /// <summary>
    /// A null result clears GTipServiceEx.IsWaitting before the hint is shown and the handler
    /// returns. Non-null goods are forwarded only while the main UI is open.
    /// </summary>
    private void GETGOODSBYDBIDRespond(MUSocketConnectEventArgs e)
    {
        GoodsData goods = DataHelperEx.BytesToObject<GoodsData>(e.bytesData, 0, e.bytesData.Length);
        if (goods == null)
        {
            GTipServiceEx.IsWaitting = false;
            Super.HintMainText(TMLocalization.Get("STR_GAILIANJIEYISHIXIAO163"));
            return;
        }

        if (GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen())
        {
            TMTools.NotifyGetGoodsDataByDBID(goods);
        }
    }

    private void GETMOJINGEXCHANGEINFORespond(MUSocketConnectEventArgs e)
    {
        Dictionary<int, int> mojingInfo = DataHelperEx.BytesToObject<Dictionary<int, int>>(e.bytesData, 0, e.bytesData.Length);
    }

    /// <summary>
    /// This response and PRESTIGE_MEDAL_UPRespond both replace Global.Data.adendaData with the
    /// whole deserialized object. No fields are merged.
    /// </summary>
    private void PRESTIGE_MEDAL_INFORespond(MUSocketConnectEventArgs e)
    {
        PrestigeMedalData prestigeMedalData = DataHelperEx.BytesToObject<PrestigeMedalData>(e.bytesData, 0, e.bytesData.Length);
        Global.Data.adendaData = prestigeMedalData;
    }

    private void PRESTIGE_MEDAL_UPRespond(MUSocketConnectEventArgs e)
    {
        PrestigeMedalData prestigeMedalData = DataHelperEx.BytesToObject<PrestigeMedalData>(e.bytesData, 0, e.bytesData.Length);
        Global.Data.adendaData = prestigeMedalData;
    }

    /// <summary>
    /// Hides the net-waiting indicator, then replaces the whole gem table. The table is keyed first
    /// by equipment index, then by stone type.
    /// </summary>
    private void StoneInfoRespond(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();
        Global.Data.roleStoneData = DataHelperEx.BytesToObject<Dictionary<int, Dictionary<int, EquipGemTypeData>>>(e.bytesData, 0, e.bytesData.Length);
    }

    /// <summary>
    /// Patches a single gem entry in place. The outer indexer throws KeyNotFoundException when the
    /// equipment index is missing. The inner indexer adds or overwrites the stone-type entry. Any
    /// exception, including one from a null table or a null response, is logged and not rethrown.
    /// </summary>
    private void StoneAdvanceRespond(MUSocketConnectEventArgs e)
    {
        EquipGemAdvanceData roleGem = DataHelperEx.BytesToObject<EquipGemAdvanceData>(e.bytesData, 0, e.bytesData.Length);
        try
        {
            Global.Data.roleStoneData[roleGem.EquipIndex][roleGem.stoneType] = roleGem.GemData;
        }
        catch (Exception ex)
        {
            MUDebug.LogError(ex);
        }
    }

    /// <summary>
    /// A null price list is ignored. Otherwise the list goes to the put-on-sale tips window only if
    /// that window is open.
    /// </summary>
    private void JishouCankaoPriceRespond(MUSocketConnectEventArgs e)
    {
        List<int> _ServerCankaoJishoujia = DataHelperEx.BytesToObject<List<int>>(e.bytesData, 0, e.bytesData.Length);
        if (_ServerCankaoJishoujia == null) return;

        PutonSaleTipsUILogic _instance = PutonSaleTipsUILogic.Instance;
        if (_instance != null && _instance.isOpen())
        {
            _instance.InitOtherSaleFormServer(_ServerCankaoJishoujia);
        }
    }


    /// <summary>
    /// Accepts 2 or 3 fields. Without a third field, nResult defaults to 1. For example,
    /// "42","1500" yields roleID 42, profit 1500 and nResult 1. The profit is stored as a long and
    /// applies only when roleID matches the local role.
    /// </summary>
    private void JishouGetPriceRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 2 || e.fields.Length == 3, e.fields.Length, e.CmdID)) return;
        int roleID = Convert.ToInt32(e.fields[0]);
        long shouyi = Convert.ToInt64(e.fields[1]);
        int nResult = (e.fields.Length < 3) ? 1 : Convert.ToInt32(e.fields[2]);

        if (roleID == Global.Data.roleData.RoleID)
        {
            Global.Data.roleData.MarketProfitMoney = shouyi;

            TradeRecordUILogic _instance = TradeRecordUILogic.Instance;
            if (_instance != null && _instance.isOpen())
            {
                _instance.RemoveNew();
                _instance.RefreshValue();
            }
        }
    }


    /// <summary>
    /// Any nResult found as a key in RequestBuyError_Code.error_str is treated as an error: its
    /// text is shown and the handler returns. Only results missing from that table open the
    /// sell-goods tips window through DalbeNo.UI, and the window is then filled if it is open.
    /// </summary>
    public void GET_SALEGOODSRespond(MUSocketConnectEventArgs e)
    {
        CMD_SPR_REQUESTBUY_GET_SALEGOODS_S2C buyResp = DataHelperEx.BytesToObject<CMD_SPR_REQUESTBUY_GET_SALEGOODS_S2C>(e.bytesData, 0, e.bytesData.Length);
        if (buyResp == null)
        {
            return;
        }

        if (buyResp != null && RequestBuyError_Code.error_str.ContainsKey(buyResp.nResult))
        {
            Super.HintMainText(RequestBuyError_Code.error_str[buyResp.nResult]);
            return;
        }

        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_Trade_SellGoodsTips, true, false, true, true, null);

        SellGoodTipsUILogic _instance = SellGoodTipsUILogic.Instance;
        if (_instance != null && _instance.isOpen())
        {
            _instance.InitSellDlg(buyResp.m_RequestBuyGoods);
        }
    }

    /// <summary>
    /// After the error-table check, the request list is stored on ChatManager for any result not in
    /// the table. The ask-to-buy window is filled only when nResult is exactly 1.
    /// </summary>
    public void REQUESTBUY_MYGOODLISTRespond(MUSocketConnectEventArgs e)
    {
        CMD_SPR_REQUESTBUY_MYGOODLIST_S2C buyResp = DataHelperEx.BytesToObject<CMD_SPR_REQUESTBUY_MYGOODLIST_S2C>(e.bytesData, 0, e.bytesData.Length);
        if (buyResp == null)
        {
            return;
        }

        if (buyResp != null && RequestBuyError_Code.error_str.ContainsKey(buyResp.nResult))
        {
            Super.HintMainText(RequestBuyError_Code.error_str[buyResp.nResult]);
            return;
        }
        ChatManager.GetInstance().requestGoodList = buyResp.requestBuyGoodList;

        if (buyResp != null && buyResp.nResult == 1)
        {
            MyAskToBuyUILogic _instance = MyAskToBuyUILogic.Instance;
            if (_instance != null && _instance.isOpen())
            {
                _instance.InitAskGoodList(buyResp.requestBuyGoodList);
            }
        }
    }

    /// <summary>
    /// Unlike the two handlers above, this one does not return after showing the error hint. The
    /// nResult == 1 check alone decides whether the window receives the new entry. A null response
    /// skips both steps.
    /// </summary>
    public void REQUESTBUY_ADDGOODRespond(MUSocketConnectEventArgs e)
    {
        CMD_SPR_REQUESTBUY_ADDGOOD_S2C buyResp = DataHelperEx.BytesToObject<CMD_SPR_REQUESTBUY_ADDGOOD_S2C>(e.bytesData, 0, e.bytesData.Length);
        if (buyResp != null && RequestBuyError_Code.error_str.ContainsKey(buyResp.nResult))
        {
            Super.HintMainText(RequestBuyError_Code.error_str[buyResp.nResult]);
        }

        if (buyResp != null && buyResp.nResult == 1)
        {
            MyAskToBuyUILogic _instance = MyAskToBuyUILogic.Instance;
            if (_instance != null && _instance.isOpen())
            {
                _instance.AddAskGoodResponse(buyResp.requestBuyGood);
            }
        }
    }

    /// <summary>
    /// Same pattern as the add response. On nResult 1, the open window removes the entry identified
    /// by nDBID.
    /// </summary>
    public void REQUESTBUY_REMOVERespond(MUSocketConnectEventArgs e)
    {
        CMD_SPR_REQUESTBUY_REMOVE_S2C buyResp = DataHelperEx.BytesToObject<CMD_SPR_REQUESTBUY_REMOVE_S2C>(e.bytesData, 0, e.bytesData.Length);
        if (buyResp != null && RequestBuyError_Code.error_str.ContainsKey(buyResp.nResult))
        {
            Super.HintMainText(RequestBuyError_Code.error_str[buyResp.nResult]);
        }

        if (buyResp != null && buyResp.nResult == 1)
        {
            MyAskToBuyUILogic _instance = MyAskToBuyUILogic.Instance;
            if (_instance != null && _instance.isOpen())
            {
                _instance.RemoveAskGoodResponse(buyResp.nDBID);
            }
        }
    }

    /// <summary>
    /// This response carries its code in nError rather than nResult. The whole response object is
    /// passed to the window.
    /// </summary>
    public void REQUESTBUY_GOODLISTRespond(MUSocketConnectEventArgs e)
    {
        CMD_SPR_REQUESTBUY_GOODLIST_S2C buyResp = DataHelperEx.BytesToObject<CMD_SPR_REQUESTBUY_GOODLIST_S2C>(e.bytesData, 0, e.bytesData.Length);
        if (buyResp != null && RequestBuyError_Code.error_str.ContainsKey(buyResp.nError))
        {
            Super.HintMainText(RequestBuyError_Code.error_str[buyResp.nError]);
        }

        if (buyResp != null && buyResp.nError == 1)
        {
            AskToBuyUILogic _instance = AskToBuyUILogic.Instance;
            if (_instance != null && _instance.isOpen())
            {
                _instance.InitAskItemList(buyResp);
            }
        }
    }

    public void REQUESTBUY_SALEGOODRespond(MUSocketConnectEventArgs e)
    {
        CMD_SPR_REQUESTBUY_SALEGOOD_S2C buyResp = DataHelperEx.BytesToObject<CMD_SPR_REQUESTBUY_SALEGOOD_S2C>(e.bytesData, 0, e.bytesData.Length);
        if (buyResp != null && RequestBuyError_Code.error_str.ContainsKey(buyResp.nResult))
        {
            Super.HintMainText(RequestBuyError_Code.error_str[buyResp.nResult]);
        }

        // On success, tip 17001 is switched on even when the ask-to-buy window is closed.
        if (buyResp != null && buyResp.nResult == 1)
        {
            AskToBuyUILogic _instance = AskToBuyUILogic.Instance;
            if (_instance != null && _instance.isOpen())
            {
                _instance.ProccessSellCallBack();
            }

            ActivityTipManager.SetActivityTipItemActive(17001,true);
        }
    }

    /// <summary>
    /// Expects one field, and only 1 is acted on. The window is fetched by type and cast with as,
    /// so a missing window or one of another type gives null and is skipped.
    /// </summary>
    public void CMDBUYPERSONALBOSSCOUNTRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, e.CmdID)) return;
        int eResult = Convert.ToInt32(e.fields[0]);
        if (eResult == 1)
        {
            GeRenBossUILogic _instance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GeRenBoss) as GeRenBossUILogic;
            if (_instance != null && _instance.isOpen())
            {
                _instance.BuyBack();
            }
        }
    }
    private void NotifyZhunDataRespond(MUSocketConnectEventArgs e)
    {
         
    }
     private void ZHANHUN_SCHEME_Upgradeespond(MUSocketConnectEventArgs e)
    {
       
    }
      /// <summary>
      /// A null scheme still notifies the skill window, which is the same call as on success. On
      /// success, the scheme indexed by SchemeID gets the new skill ID list. The window is notified
      /// before SkillManager.ResetSkillData runs.
      /// </summary>
      private void ZHANHUN_SCHEME_Skillespond(MUSocketConnectEventArgs e)
    {
         AldaRix.GameFramework.Logic.Super.HideNetWaiting();
        ZhanHunSchemeSkill schemeSkill = DataHelperEx.BytesToObject<ZhanHunSchemeSkill>(e.bytesData, 0, e.bytesData.Length);
        if (schemeSkill == null)
        {
            if (SkillUILogic.Instance != null)
                SkillUILogic.Instance.SwitchSkillRespond();

            return;
        }
        ZhanHunSchemeData scheme = Global.Data.roleData.ZhanHunSchemes[schemeSkill.SchemeID];
        scheme.SkillIDs = schemeSkill.SkillIDs;
        if (SkillUILogic.Instance != null)
            SkillUILogic.Instance.SwitchSkillRespond();
        SkillManager.ResetSkillData();
    }
    private void ZHANHUN_SCHEME_MODIFYRespond(MUSocketConnectEventArgs e)
    {
       
    }
        private void ZHANHUN_SCHEME_ACTIVERespond(MUSocketConnectEventArgs e)
    {
        if (e.fields.Length < 2) return;
        string schemeRefreshTime = e.fields[1];
    }


    /// <summary>
    /// Hides the net-waiting indicator, then passes the goods list to the offline-gain window
    /// whenever an instance exists, without checking whether it is open.
    /// </summary>
    private void CMD_SPR_GET_MEDITATE_GOODS_Respond(MUSocketConnectEventArgs e)
    {
        AldaRix.GameFramework.Logic.Super.HideNetWaiting();
        List<GoodsData> goods = DataHelperEx.BytesToObject<List<GoodsData>>(e.bytesData, 0, e.bytesData.Length);
        if (LiXianShouYiUILogic.Instance != null)
        {
            LiXianShouYiUILogic.Instance.LoadGoodsList(goods);
        }
    }
    

    private void ZHANHUN_ERRORespond(MUSocketConnectEventArgs e)
    {
    }

    private void CMD_SURFACE_LIST_Respond(MUSocketConnectEventArgs e)
    {
    }


    private void CMD_SURFACE_LOAD_Respond(MUSocketConnectEventArgs e)
    {
        if (e.fields.Length == 1) //错误情况
        {
            // GetSurfaceErrorStr maps the code to text. A null or empty result means no hint is
            // shown.
            string errorStr = GetSurfaceErrorStr(int.Parse(e.fields[0]));
            if(! string.IsNullOrEmpty(errorStr))
            {
                Super.HintMainText(errorStr);
            }
            return;
        }
        // In the success case, fields 0 to 4 are item type, dbID, place, a load flag that is true
        // when greater than 0, and a beautiful value. The item ID and forge star are then looked
        // up from the backpack by dbID.
        int roleID = Global.Data.roleData.RoleID;
        int itemType = int.Parse(e.fields[0]);
        long dbID = long.Parse(e.fields[1]);
        int place = int.Parse(e.fields[2]);
        bool load = int.Parse(e.fields[3]) > 0 ;
        int beautiful = int.Parse(e.fields[4]); ;
        int itemID = GoodsManager.GetGoodsIdByDbID(dbID);
        int star = GoodsManager.GetGoodsDataByDbID(dbID).Forge_Star;

        Global.Data.UpdateSurfaceData(roleID, dbID, place, load, itemID, true, beautiful, star);
        // place is cast straight to ItemCategories. The same value decides whether the backpack
        // equipment is reloaded below.
        ItemCategories itemCategories = (ItemCategories)place;
        if (FashionBaseUILogic.FashionBaseInstance!=null)
        {
            FashionBaseUILogic.FashionBaseInstance.SURFACE_LOAD_Respond(roleID, dbID, itemCategories, load);
        }
        if(GoodsManager.IsFashionCloth(itemCategories) || GoodsManager.IsFashionWeapon4Me(itemCategories))
        {
            //换上衣服，更新背包衣服属性加成
            if (NewBackpackUILogic.Instance != null)
            {
                NewBackpackUILogic.Instance.LoadRoleEquip(true); 
            }
        }

        // The surface upgrade tip is refreshed after every successful load or unload response.
        ActivityTipManager.WaiGuanUpTip();
    }
 

   

}
