/*
 * Handles server replies for wings, artifacts, alchemy, first-charge info, element hearts, LingYu,
 * YiBoYunTian, death records and client-info requests, as handler methods on PlayZone that each
 * receive a MUSocketConnectEventArgs. Handlers read either string fields from e.fields, after
 * AssertNetworkException checks the field count, or a binary payload from e.bytesData through
 * fromBytes or BytesToObject. Results are written into shared client state, chiefly
 * Global.Data.roleData.MyWingData and UIGlobal.YiBoYunTianData. The matching window is then
 * fetched by type from GameUIFrameLogic, and most handlers update it only when it exists and is
 * open. A few handlers only decode values into locals, and one sends a reply packet back on the
 * same command ID.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Server.Tools;
using AldaRix.GameEngine.Network.Protocol;
using static AldaRix.GameEngine.Network.GameInstance;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Common;
using UnityEngine;
using ProtoBuf;
using ProtoBuf.Meta;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
            /// <summary>
            /// Reads five string fields in order: result code, wing level, wing type ID,
            /// advancement failure count, and one more value that is passed last to SetChiBang. On
            /// result 0, wing data is changed only when the wing window instance exists, even if
            /// that window is closed. On an error code, the auto modes are stopped and a hint,
            /// guide or message box is shown, and the mix differs per code. Codes not listed here
            /// are ignored.
            /// </summary>
            private void WINGUPGRADERespond(MUSocketConnectEventArgs e)
        {
            // The reply must carry exactly five fields; any other count makes
            // AssertNetworkException return false and the handler stops before parsing.
            if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, e.CmdID))
            {
                return;
            }
            // Convert.ToInt32 on a string throws FormatException for non-numeric text, so a
            // malformed field aborts the handler here.
            int nRet = Convert.ToInt32(e.fields[0]);//返回结果
            int iRetLv = Convert.ToInt32(e.fields[1]); //返回的翅膀等级
            int iRetWingID = Convert.ToInt32(e.fields[2]); //返回的翅膀类型ID
            int iRetJinJieFailNum = Convert.ToInt32(e.fields[3]); //返回的失败次数
            int iRetRet = Convert.ToInt32(e.fields[4]);

            // A null result means no wing window instance exists, and the success branch then
            // changes nothing.
            ChiBangUILogic pUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChiBangUI) as ChiBangUILogic;
            if (nRet == 0)
            {
                //升阶成功
                if (pUI != null)
                {
                    bool bUpJie = false;
                    // A changed wing type ID means the wing moved to a new tier, so star
                    // experience and forge level restart from 0. For example, local WingID 5 with
                    // a returned 6 resets both values, sets bUpJie, and later passes
                    // ChangeType.ChiBang instead of ChangeType.Star.
                    if (Global.Data.roleData.MyWingData.WingID != iRetWingID)
                    {
                        Global.Data.roleData.MyWingData.WingID = iRetWingID;
                        Global.Data.roleData.MyWingData.StarExp = 0;
                        Global.Data.roleData.MyWingData.ForgeLevel = 0;
                        if (pUI.bIsOpen)
                        {
                            pUI.JingJieChengGong();
                        }
                        bUpJie = true;
                        int iNewId = GongnengYugaoMgr.GetNewIconOnWingUp(iRetWingID);
                        scene.ServerChangeCode(null);
                        ZhuLingUILogic.SetAvtivityTips();
                        // dicTips starts as null and is passed by ref so GetListTips can fill it
                        // before RefreshTips applies it.
                        Dictionary<int, bool> dicTips = null;
                        ActivityTabData.GetListTips(ref dicTips, 3, true);
                        ActivityTabData.RefreshTips(dicTips);
                    }

                    // The old failure count is kept before the overwrite so that SetChiBang
                    // receives both values. With a stored 2 and a returned 3, the data holds 3 and
                    // iFailedOld passes 2.
                    int iFailedOld = Global.Data.roleData.MyWingData.JinJieFailedNum;
                    Global.Data.roleData.MyWingData.JinJieFailedNum = iRetJinJieFailNum;
                    if (pUI.bIsOpen)
                    {
                        pUI.SetChiBang(true, true, bUpJie ? (int)ChiBangUILogic.ChangeType.ChiBang : (int)ChiBangUILogic.ChangeType.Star, iFailedOld, iRetRet);
                    }

                    // These tip refreshes run whenever the window instance exists, open or not, so
                    // that badges match the new wing data.
                    ActivityTipManager.ChiBangUpTip();
                    ActivityTipManager.WaiGuanUpTip();
                    ActivityTipManager.WaiGuanClothesTip();
                }
            }
            else if (nRet == -3)
            {
                // Result -3 shows no text and only halts both automatic modes.
                if (pUI != null && pUI.bIsOpen)
                {
                    pUI.StopAutoJingJie();
                    pUI.StopAutoTiSheng();
                }

            }
            else if (nRet == -4)
            {
                //物品不足
                Super.HintMainText(TMLocalization.Get("STR_SUOXUWUPINSHULIANG4635"));
                if (pUI != null && pUI.bIsOpen)
                {
                    pUI.StopAutoJingJie();
                    pUI.StopAutoTiSheng();
                }
            }
            else if (nRet == -5)
            {
                Super.HintMainText(TMLocalization.Get("STR_KOUCHUWUPINSHIBAI4636"));
                if (pUI != null && pUI.bIsOpen)
                {
                    pUI.StopAutoJingJie();
                    pUI.StopAutoTiSheng();
                }
            }
            else if (nRet == -6)
            {
                // For -6 the auto modes stop before the YuanBao guide opens, while -7 opens the
                // same guide first and then stops them.
                if (pUI != null && pUI.bIsOpen)
                {
                    pUI.StopAutoJingJie();
                    pUI.StopAutoTiSheng();
                }
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
            }
            else if (nRet == -7)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                if (pUI != null && pUI.bIsOpen)
                {
                    pUI.StopAutoJingJie();
                    pUI.StopAutoTiSheng();
                }
            }
            else if (nRet == -8)
            {
                //到了最高阶
                Super.HintMainText(TMLocalization.Get("STR_YIDAOZUIGAOJI4637"));
                // Result -8 shows the top-tier hint and stops the auto modes without changing wing
                // data.
                if (pUI != null && pUI.bIsOpen)
                {
                    pUI.StopAutoJingJie();
                    pUI.StopAutoTiSheng();
                }
            }
            else if (nRet == -9)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
                if (pUI != null && pUI.bIsOpen)
                {
                    pUI.StopAutoJingJie();
                    pUI.StopAutoTiSheng();
                }
            }
            else if (nRet == -10)
            {
                // Result -10 shows a single-button message box, and unlike the other error
                // branches it does not stop the auto modes.
                MsgBoxUILogic.MsgBoxStyle style = new MsgBoxUILogic.MsgBoxStyle();
                style.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                DalbeNo.MessageBox(TMLocalization.Get("STR_DENGLUSHIXIAOZUANSHI4092"), null, null, style, "", "");
            }
        }

        /// <summary>
        /// Decodes a binary SCWingStarUp instead of string fields. Any exception thrown by
        /// fromBytes is swallowed and the handler returns without feedback.
        /// </summary>
        private void WINGUPSTARRespond(MUSocketConnectEventArgs e)
        {
            SCWingStarUp pWingUp = null;
            try
            {
                pWingUp = new SCWingStarUp();
                pWingUp.fromBytes(e.bytesData, 0, e.bytesData.Length);
            }
            catch (System.Exception)
            {
                return;
            }

			if (pWingUp == null)
			{
				return ;
			}

			// State is the result code; RoleID is read but not compared with the local role.
			int nRet = pWingUp.State;
            int iRoleID = pWingUp.RoleID;
			int newLevel = pWingUp.NextStarLevel;
			int newExp = pWingUp.NextStarExp;

            ChiBangUILogic pUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChiBangUI) as ChiBangUILogic;

            if (nRet == 0)
            {
                if(pUI != null) 
				{
					// newForgeLevel holds the forge level from before the update, read before the
					// overwrite below, and is passed to SetChiBang next to oldStarExp.
					int oldStarExp = Global.Data.roleData.MyWingData.StarExp;
					int newForgeLevel= Global.Data.roleData.MyWingData.ForgeLevel;
					
					// NextStarLevel is stored as ForgeLevel and NextStarExp as StarExp. For
					// example, stored exp 40 and level 3 with a reply of level 4 and exp 10 leave
					// 4 and 10 in the data, while SetChiBang receives 40 and 3.
					Global.Data.roleData.MyWingData.ForgeLevel = newLevel;
					Global.Data.roleData.MyWingData.StarExp = newExp;
	
					if (pUI.bIsOpen)
					{
						// The second argument is false here, while the tier-upgrade handler passes
						// true. IsBaoJi from the reply is forwarded as the last argument.
						pUI.SetChiBang(true,
                                       false,
                                       (int)ChiBangUILogic.ChangeType.Star,
									   oldStarExp,
                                       newForgeLevel,
                                       pWingUp.IsBaoJi);
					}
					ActivityTipManager.ChiBangUpTip();
					ActivityTipManager.WaiGuanUpTip();
					ActivityTipManager.WaiGuanClothesTip();
				}
            }
            else
            {
                // The error codes mirror the upgrade handler except that there is no -8 branch and
                // -11 replaces -10. -11 shows the message box and also stops the auto modes.
                // Unlisted codes do nothing.
                if (nRet == -3)
                {
                    if (pUI != null && pUI.bIsOpen)
                    {
                        pUI.StopAutoJingJie();
                        pUI.StopAutoTiSheng();
                    }
                }
                else if (nRet == -4)
                {
                    //物品不足
                    Super.HintMainText(TMLocalization.Get("STR_SUOXUWUPINSHULIANG4635"));
                    if (pUI != null && pUI.bIsOpen)
                    {
                        pUI.StopAutoJingJie();
                        pUI.StopAutoTiSheng();
                    }
                }

                else if (nRet == -5)
                {
                    Super.HintMainText(TMLocalization.Get("STR_KOUCHUWUPINSHIBAI4636"));
                    if (pUI != null && pUI.bIsOpen)
                    {
                        pUI.StopAutoJingJie();
                        pUI.StopAutoTiSheng();
                    }
                }

                else if (nRet == -6)
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                    if (pUI != null && pUI.bIsOpen)
                    {
                        pUI.StopAutoJingJie();
                        pUI.StopAutoTiSheng();
                    }
                }
                else if (nRet == -7)
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                    if (pUI != null && pUI.bIsOpen)
                    {
                        pUI.StopAutoJingJie();
                        pUI.StopAutoTiSheng();
                    }
                }
                else if (nRet == -9)
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi);
                    if (pUI != null && pUI.bIsOpen)
                    {
                        pUI.StopAutoJingJie();
                        pUI.StopAutoTiSheng();
                    }
                }
                else if (nRet == -11)
                {
                    MsgBoxUILogic.MsgBoxStyle style = new MsgBoxUILogic.MsgBoxStyle();
                    style.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                    DalbeNo.MessageBox(TMLocalization.Get("STR_DENGLUSHIXIAOZUANSHI4092"), null, null, style, "", "");
                    if (pUI != null && pUI.bIsOpen)
                    {
                        pUI.StopAutoJingJie();
                        pUI.StopAutoTiSheng();
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the whole MyWingData with the decoded object, so fields the server omits take
        /// their default values. A null decode leaves the old data in place and skips the
        /// refreshes.
        /// </summary>
        private void GETWINGINFORespond(MUSocketConnectEventArgs e)
        {
            WingData pWingData = e.bytesData.BytesToObject<WingData>(0, e.bytesData.Length);
            if(pWingData == null)
                return;
            Global.Data.roleData.MyWingData = pWingData;
            // Tips are recomputed from the new data before the open window re-reads it through
            // InitPartData.
            ActivityTipManager.ChiBangUpTip();
            ActivityTipManager.WaiGuanUpTip();
            ActivityTipManager.WaiGuanClothesTip();

            ChiBangUILogic pUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChiBangUI) as ChiBangUILogic;
            if (pUI != null && pUI.bIsOpen)
            {
                pUI.InitPartData();
            }
        }

        /// <summary>
        /// Handles the artifact upgrade result from a single field. Each error code shows its own
        /// single-button message box, while 0 and 1 call HandleShenQiUpdate with true and false
        /// whenever the window instance exists, without an open check.
        /// </summary>
        private void UPDATEARTIFACTDATA(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, e.CmdID))
            {
                return;
            }

            ShenQiUILogic pShenQiUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShenQiUI) as ShenQiUILogic;
            
            int nRet = Convert.ToInt32(e.fields[0]);            //返回结果
            // One style object is created before the switch, and each message-box case sets only
            // BtnType on it.
            MsgBoxUILogic.MsgBoxStyle style = new MsgBoxUILogic.MsgBoxStyle();
            switch (nRet)
            {
                case -5:
                     style.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                     DalbeNo.MessageBox(TMLocalization.Get("STR_MOTIEBUZU4638"), null, null, style, "", "");
                    break;
                case -4:
                     style.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                     DalbeNo.MessageBox(TMLocalization.Get("STR_DAOJUBUZU4483"), null, null, style, "", "");
                    break;
                case -3:
                    //元宝不足
                    style.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                    DalbeNo.MessageBox(TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH"), null, null, style, "", "");
                    break;
                case -2:
                    style.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                    DalbeNo.MessageBox(TMLocalization.Get("STR_YIJINGDADAOZUIGAO4504"), null, null, style, "", "");                    
                    //已经达到最高
                    break;
                case -1:
                    style.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                    DalbeNo.MessageBox(TMLocalization.Get("STR_WEIZHICUOWU2481"), null, null, style, "", "");
                    //未知错误
                    break;
                case 0:
                    {
                        if (pShenQiUILogic != null)
                        {
                            pShenQiUILogic.HandleShenQiUpdate(true);
                        }
                    }
                    break;
                case 1:
                    {
                        if (pShenQiUILogic != null)
                        {
                            pShenQiUILogic.HandleShenQiUpdate(false);
                        }
                    }
                    break;
                // Code 5 has its own message; codes outside the listed cases fall through the
                // switch with no effect.
                case 5:
                     style.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                     DalbeNo.MessageBox(TMLocalization.Get("STR_GAIXITONGMEIKAIQI4639"), null, null, style, "", "");
                    break;
            }
        }

        /// <summary>
        /// Handles the artifact-wear reply: only -1 produces a visible message, 0 and 1 are
        /// explicit no-ops, and any other value is ignored.
        /// </summary>
        private void ShenQIPeiDaiHuiFu(MUSocketConnectEventArgs e)
        {

            if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, e.CmdID))
            {
                return;
            }

            ShenQiUILogic pShenQiUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShenQiUI) as ShenQiUILogic;
        
            int nRet = Convert.ToInt32(e.fields[0]);            //返回结果 
            MsgBoxUILogic.MsgBoxStyle style = new MsgBoxUILogic.MsgBoxStyle();
            switch (nRet)
            {
                case -1:
                    style.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                    DalbeNo.MessageBox(TMLocalization.Get("STR_WEIZHICUOWU2481"), null, null, style, "", "");
                    //未知错误
                    break;
                case 0:
                    break;
                case 1:
                    break;
            }
        }

		private void EXECUTEACTIVATIONSTARCONSTELLATIONRespond(MUSocketConnectEventArgs e)
		{
			Dictionary<int, int> dicActivationData = e.bytesData.BytesToObject<Dictionary<int, int>>(0, e.bytesData.Length);
		}
		
		/// <summary>
		/// Decodes a QueryLianZhiData and branches on ErrorCode. -1000 shows a hint with the goods
		/// icon, and -1 shows a single-button message box. Every other code, including 0 and other
		/// negatives, is forwarded to the alchemy window only if it is open.
		/// </summary>
		private void EXEC_LIANZHIRespond(MUSocketConnectEventArgs e)
		{
			Server.Data.QueryLianZhiData pLianzhiData = e.bytesData.BytesToObject<Server.Data.QueryLianZhiData>(0, e.bytesData.Length);
			if (pLianzhiData == null)
				return;

			if (pLianzhiData.ErrorCode == -1000)//EXEC炼制返回未加入战盟
			{
				Super.HintMainText(TMLocalization.Get("STR_MEIYOUJIARUZHANMENG4640"), 0, MainHintLogic.HintIconType.Goods);
			}
			else if (pLianzhiData.ErrorCode == -1)
			{
				MsgBoxUILogic.MsgBoxStyle style = new MsgBoxUILogic.MsgBoxStyle();
				style.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                DalbeNo.MessageBox(TMLocalization.Get("STR_DENGLUSHIXIAOZUANSHI4092"), null, null, style, "", "");
			}
			else
			{
				AlchemyUILogic pNPCWaiGuanUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Alchemy) as AlchemyUILogic;
				if (pNPCWaiGuanUILogic != null && pNPCWaiGuanUILogic.isOpen())
				{
					pNPCWaiGuanUILogic.NotifyLianzhiResult(pLianzhiData);
				}
			}
		}
		
		/// <summary>
		/// Forwards ErrorCode and HadDoCnt to the open alchemy window without checking the code, so
		/// the window interprets failures itself. A null decode or a closed window drops the reply.
		/// </summary>
		private void QUERY_LIANZHICOUNTRespond(MUSocketConnectEventArgs e)
		{
			Server.Data.QueryLianZhiData pLianzhiData = e.bytesData.BytesToObject<Server.Data.QueryLianZhiData>(0, e.bytesData.Length);
			if (pLianzhiData == null)
				return;
			
			int returnValue = pLianzhiData.ErrorCode;
			AlchemyUILogic pNPCWaiGuanUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Alchemy) as AlchemyUILogic;
			if (pNPCWaiGuanUILogic != null && pNPCWaiGuanUILogic.isOpen())
			{
				pNPCWaiGuanUILogic.NotifyLianzhiCount(returnValue, pLianzhiData.HadDoCnt);
			}
		}
		
		/// <summary>
		/// Expects exactly one field and passes it as an undecoded string, together with the fixed
		/// arguments true and 0, to the recharge window, only if that window is open.
		/// </summary>
		private void GETFIRSTCHARGEINFORespond(MUSocketConnectEventArgs e)
		{
			if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, e.CmdID))
			{
				return;
			}
			
			string itemInfo = e.fields[0];
			
			ChongZhiUILogic pUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChongZhi) as ChongZhiUILogic;
			if (pUI != null && pUI.isOpen())
			{
				pUI.NotifyFirstChargeInfo(true, 0, itemInfo);
			}
		}

        private void GET_ELEMENTHRT_SLISTRespond(MUSocketConnectEventArgs e)
        {
            List<Server.Data.GoodsData> objs = e.bytesData.BytesToObject<List<Server.Data.GoodsData>>(0, e.bytesData.Length);
        }

        private void GET_USINGELEMENTHRT_SLISTRespond(MUSocketConnectEventArgs e)
        {
            List<Server.Data.GoodsData> objs = e.bytesData.BytesToObject<List<Server.Data.GoodsData>>(0, e.bytesData.Length);
        }

        /// <summary>
        /// Requires five fields; field 1 is skipped, fields 0, 2 and 3 are read as integers, and
        /// field 4 is kept as a string.
        /// </summary>
        private void GET_SOMEELEMENTHRTSRespond(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, e.CmdID))
            {
                return;
            }
            int retCode = e.fields[0].SafeConvertToInt32();
            int GoodsID = e.fields[2].SafeConvertToInt32();
            int typeId = e.fields[3].SafeConvertToInt32();
            string yuansuStrs = Convert.ToString(e.fields[4]);
        }

        /// <summary>
        /// Field 3 selects the slot kind and field 2 the item's database ID. For EquipLoad and for
        /// 0 the item is looked up, with the extra (null, true) arguments in the 0 case, and then
        /// its count, Site and, for 0, bag index are overwritten. This happens whatever retCode
        /// holds. Any other slot value leaves goodsData null, so nothing changes.
        /// </summary>
        private void USE_ELEMENTHRTRespond(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, e.CmdID))
            {
                return;
            }
            int retCode = e.fields[0].SafeConvertToInt32();
            int GoodsID = e.fields[2].SafeConvertToInt32();
            ModYuansuEquipTypes suitSlot = (ModYuansuEquipTypes)e.fields[3].SafeConvertToInt32();
            int bagIndex = e.fields[4].SafeConvertToInt32();

            Server.Data.GoodsData goodsData = null;
            if (suitSlot == ModYuansuEquipTypes.EquipLoad)
            {
                goodsData = Global.GetYuansuGoodsDataByDbID(GoodsID);
            }
            else if (suitSlot == 0)
            {
                goodsData = Global.GetYuansuGoodsDataByDbID(GoodsID, null, true);
            }

            if (goodsData != null)
            {
                // The count is forced to 1 before the item is assigned a site.
                goodsData.GCount = 1;
                if (suitSlot == ModYuansuEquipTypes.EquipLoad)
                {
                    goodsData.Site = 3001;
                }
                else if (suitSlot == 0)
                {
                    // Only the 0 case also takes the bag slot from field 4; the EquipLoad case
                    // keeps the item's existing BagIndex.
                    goodsData.Site = 3000;
                    goodsData.BagIndex = bagIndex;
                }
            }
        }

        /// <summary>
        /// Needs exactly six fields. Field 3 is compared with two SaleGoodsConsts values to choose
        /// the lookup, and field 4 (power) and field 5 are passed to SetGoodsDataYuansuProps when
        /// the item is found. The level-up window then receives retCode if it is open, even when no
        /// item was found.
        /// </summary>
        private void POWER_ELEMENTHRTRespond(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length == 6, e.fields.Length, e.CmdID))
            {
                return;
            }
            int retCode = e.fields[0].SafeConvertToInt32();
            int GoodsID = e.fields[2].SafeConvertToInt32();
            SaleGoodsConsts SlotType = (SaleGoodsConsts)e.fields[3].SafeConvertToInt32();
            int power = e.fields[4].SafeConvertToInt32();

            Server.Data.GoodsData goodsData = null;
            if (SlotType == SaleGoodsConsts.YuanShuGoodsID)
            {
                goodsData = Global.GetYuansuGoodsDataByDbID(GoodsID);
            }
            else if (SlotType == SaleGoodsConsts.YuanShuGoodsIDByUsed)
            {
                goodsData = Global.GetYuansuGoodsDataByDbID(GoodsID, null, true);
            }

            if (goodsData != null)
            {
                Global.SetGoodsDataYuansuProps(goodsData, power, e.fields[5].SafeConvertToInt32());
            }

            ElementHeartLvUpLogic ehu = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ElementHeartLvUp) as ElementHeartLvUpLogic;
            if (ehu != null && ehu.isOpen())
            {
                ehu.OnLevelUp(retCode);
            }
        }

        private void RESET_EHRTSBAGRespond(MUSocketConnectEventArgs e)
        {
            List<Server.Data.GoodsData> objs = e.bytesData.BytesToObject<List<Server.Data.GoodsData>>(0, e.bytesData.Length);
        }

        /// <summary>
        /// Requires exactly three fields but reads only the third.
        /// </summary>
        private void GET_ELEMENTHRTS_INFORespond(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, e.CmdID))
            {
                return;
            }
            int yuushenfenum = Convert.ToInt32(e.fields[2]);
        }

        private void GET_LINGYU_LISTRespond(MUSocketConnectEventArgs e)
        {
            List<Server.Data.LingYuData> objs = e.bytesData.BytesToObject<List<Server.Data.LingYuData>>(0, e.bytesData.Length);
        }

        /// <summary>
        /// Requires exactly four fields and parses them into locals; no client state or window is
        /// touched.
        /// </summary>
        private void ADVANCE_LINGYU_LEVELRespond(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, e.CmdID))
            {
                return;
            }
            int retCode = e.fields[0].SafeConvertToInt32();
            int oldId = e.fields[1].SafeConvertToInt32();
            int newId = e.fields[2].SafeConvertToInt32();
            int lingyulevelcount = e.fields[3].SafeConvertToInt32();
        }

        private void ADVANCE_LINGYU_SUITRespond(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, e.CmdID))
            {
                return;
            }
            int retCode = e.fields[0].SafeConvertToInt32();
            int suitId = e.fields[1].SafeConvertToInt32();
            int newLevel = e.fields[2].SafeConvertToInt32();
            int attrValue = e.fields[3].SafeConvertToInt32();
        }

		/// <summary>
		/// Accepts two or more fields, so extra trailing fields pass the check; only field 1 is
		/// parsed, and field 0 is not read.
		/// </summary>
		private void WING_ZHULINGRespond(MUSocketConnectEventArgs e)
        {
			if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, e.CmdID))
            {
                return;
            }
			
			int runcode = Convert.ToInt32(e.fields[1]);
        }

		private void WING_ZHUHUNRespond(MUSocketConnectEventArgs e)
        {
			if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, e.CmdID))
            {
                return;
            }
			
			int hunVal = Convert.ToInt32(e.fields[1]);
        }

		
		/// <summary>
		/// Any positive BurstType is reset to 0 before storing; for example, 2 becomes 0, while 0
		/// or a negative value is kept. The object then replaces the shared global, and a null
		/// decode keeps the previous one.
		/// </summary>
		private void YIBOYUNTIANRespond(MUSocketConnectEventArgs e)
        {
            Server.Data.YiBoYunTianData retData = e.bytesData.BytesToObject<Server.Data.YiBoYunTianData>(0, e.bytesData.Length);
            if (retData != null)
            {
                if (retData.BurstType > 0)
                    retData.BurstType = 0;

                UIGlobal.YiBoYunTianData = retData;
            }
        }

		/// <summary>
		/// Unlike the handler above, this one copies BangGongLeft into the role's BangGong before
		/// replacing the shared global, and it leaves BurstType as received.
		/// </summary>
		private void YIBOYUNTIANRUPespond(MUSocketConnectEventArgs e)
        {
            Server.Data.YiBoYunTianData retData = e.bytesData.BytesToObject<Server.Data.YiBoYunTianData>(0, e.bytesData.Length);
            if (retData != null)
            {
                Global.Data.roleData.BangGong = retData.BangGongLeft;
                UIGlobal.YiBoYunTianData = retData;
            }
        }

        /// <summary>
        /// The network-waiting indicator is hidden before the window opens; pDetail is handed over
        /// as decoded, with no null check here.
        /// </summary>
        private void DeathRecordData_Respose(MUSocketConnectEventArgs e)
        {
            EquipFallRecordDetail pDetail = e.bytesData.BytesToObject<EquipFallRecordDetail>(0, e.bytesData.Length);

            Super.HideNetWaiting();
            ShowDeathRecordWindow(pDetail);
        }
		
		/// <summary>
		/// Answers a server query on the same command ID with the text "roleID:type:speed", where
		/// the cast drops the fraction of the move speed. For example, role 1001, type 1 and speed
		/// 2.7 give "1001:1:2". Type 1 also sends the app list through the platform SDK listener,
		/// and other types send nothing.
		/// </summary>
		private void ParsePleaseTellMe(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, e.CmdID))
            {
                return;
            }
            
            int type = Convert.ToInt32(e.fields[0]);
            if (type == 0)
            {
                string strcmd = string.Format("{0}:{1}:{2}", Global.Data.RoleID,
                    type, (int)Global.Data.GameScene.Leader.SpriteMoveSpeed);
                GameInstance.Game.GameClient.SendData(TCPOutPacket.MakeTCPOutPacket(GameInstance.Game.GameClient.OutPacketPool, strcmd, e.CmdID));
            }
            else if (type == 1)
            {
                string strcmd = string.Format("{0}:{1}:{2}", Global.Data.RoleID, 
                    type, (int)Global.Data.GameScene.Leader.SpriteMoveSpeed);
                GameInstance.Game.GameClient.SendData(TCPOutPacket.MakeTCPOutPacket(GameInstance.Game.GameClient.OutPacketPool, strcmd, e.CmdID));

                PlatSDKEventListening.SingleInstance.SendApplist();
            }
        }
		/// <summary>
		/// The body is empty, so this reply has no effect.
		/// </summary>
		private void ParseQuestionVerify(MUSocketConnectEventArgs e)
        {
        }
}
