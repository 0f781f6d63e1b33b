/*
 * Sets up an equipment tips panel once, when it wakes. It binds its controls, fills two fixed
 * labels, hooks the scroll view and gives every button on the panel a click handler. Most handlers
 * first check feature availability through GongnengYugaoMgr. Each then does one of three things:
 * reports a TipsOperationTypes value through TipsCallBack, raises DPSelectedItem with IDType 0 and
 * opens another window, or sends a request through GameInstance.Game. Handlers read ShowData when
 * they are clicked, not when they are registered, so they act on whatever goods the panel shows at
 * that moment. The buy controls share the BuyNum, MaxBuyNum and PriceTypeIndex state with
 * RefreshPrice.
 */
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameFramework;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine;
using Server.Data;
using AldaRix.GameEngine.Common;

//装备Tips
public partial class GEquipTips : MonoBehaviour
{
	/// <summary>
	/// Every lambda assigned below closes over this instance. None of them runs here; they only
	/// fire on later UI events, so fields such as ShowData and m_goodsOwner must be set before the
	/// user clicks.
	/// </summary>
	void Awake()
	{
		// BindControls has to run before anything else here, because every following statement
		// dereferences controls it is expected to assign.
		BindControls();
		// The sell button starts hidden no matter what is shown. Its click handler is still wired
		// further down.
		BtnSell.gameObject.SetActive(false);

        // huishouIcon is optional and is null-checked both here and where its handler is assigned.
        if (huishouIcon != null)
        {
            huishouIcon.gameObject.SetActive(false);
        }

        // Writes to indexes 0 and 1, so ConstTexts must hold at least two entries.
        ConstTexts[0].Text = TMLocalization.Get("STR_ZHANDOULI2610");
		ConstTexts[1].Text = TMLocalization.Get("STR_SHULIANG1292");

		// startY records the clip offset before any scrolling has happened. Code such as
		// OnStopMove can use it as the resting reference position of the props list.
		PropsDraggablePanel = PropsPanel.gameObject.GetComponent<UIScrollView>();
		startY = PropsPanel.clipOffset.y;

		// OnStopMove runs each time a drag of the props scroll view finishes.
		PropsDraggablePanel.onDragFinished = OnStopMove;

		// Close, a count of 0 and HandTypes.None is the same triple that several handlers below
		// use to dismiss the tips.
		CloseBtn.MouseLeftButtonUp = delegate (object s, AldaRix.GameEngine.MouseEvent e)
		{
			TipsCallBack(TipsOperationTypes.Close, 0, HandTypes.None);
		};

		// The null check lets the background click do nothing when DPCloseTipsPart has no
		// subscriber, instead of throwing.
		UIEventListener.Get(OnClickClose).onClick = delegate(GameObject ev)
		{
            if(DPCloseTipsPart != null)
		    {
                DPCloseTipsPart(this, new DPSelectedItemEventArgs());
		    }
		};

		// CuiHui is forwarded straight to TipsCallBack with no feature check.
		m_BtnCuiHui.MouseLeftButtonUp = delegate(GameObject s)
		{
			TipsCallBack(TipsOperationTypes.CuiHui, 0, HandTypes.None);
		};

		BtnPeiDai.MouseLeftButtonUp = delegate(GameObject s)
		{
			// Only mount equipment needs the MountEquip feature. Every other item goes straight on
			// to the Peidai callback.
			if (EquipManager.IsMountEquip(ShowData) && !GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MountEquip))
			{
				Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
				return;
			}

			TipsCallBack(TipsOperationTypes.Peidai, 0, HandTypes.None);
		};
        // The rongLian handler needs HunQiSystem. It then picks one of three paths: the equipment
        // has gems, the equipment has high quality or forging, or neither.
        if (rongLianBtn != null)
        {
            rongLianBtn.MouseLeftButtonUp = delegate(GameObject s)
            {
                if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.HunQiSystem))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }

                // good can be null here. Only the second branch tests it.
                GoodVO good = ConfigVO<GoodVO>.Instance.GetData(ShowData.GoodsID);

                // Jewellist is split on '|' and up to the first six entries are examined. An entry
                // counts when it parses above 10. For example, "0|2034|0|5012" gives a count of 2.
                // The loop stops early once i passes the number of entries.
                string[] cJewel = ShowData.Jewellist.Split('|');
                int equipGemCout = 0;

                for (int i = 1; i <= 6; ++i)
                {
                    if (cJewel.Length < i) break;
                    if (Global.SafeConvertToInt64(cJewel[i - 1]) > 10)
                    {
                        equipGemCout += 1;
                    }
                }

                // With gems present, a confirmation is shown first. DPSelectedItem is raised only
                // inside the confirm callback, and cancel does nothing, so the tips stays open on
                // cancel.
                if (equipGemCout > 0)
                {
                    string Text = TMLocalization.Get("STR_DANGQIANZHUANGBEISHANGYI2612");
                    string[] btnNames = new string[] { TMLocalization.Get("STR_Common_Sure"), TMLocalization.Get("STR_Common_Cancel") };
                    DalbeNo.MessageBox(Text,
                    (GameObject s1) =>
                    {
                        DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 0 });

                        // The value from LastBagCount must be at least the gem count. With 2 gems
                        // and a value of 1, only the shortage hint appears and nothing is sent.
                        int bagCount = GoodsManager.LastBagCount();
                        if (bagCount >= equipGemCout)
                        {
                            // The gem removal request is sent before the melt command is built. -1
                            // is passed the same way as in the zhaiChu handler.
                            GameInstance.Game.CMDSPRGEMREMOVEFROMEQUIP(ShowData.Id, -1);
                            // The command has the form "RoleID:DbId,". For example, role 1001 with
                            // item 55 gives "1001:55,". GetRealHunQiCmd may rewrite it, and it is
                            // sent only if it is non-empty and not just the bare "1001:" prefix.
                            string str = Global.Data.roleData.RoleID + ":" + ShowData.Id + ",";
                            str = GoodsManager.GetRealHunQiCmd(str);

                            if (!string.IsNullOrEmpty(str) && !str.Equals(Global.Data.roleData.RoleID + ":"))
                            {
                                GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_HUNQI_LVL_UP, str);
                            }
                        }
                        else
                        {
                            Super.HintMainText(TMLocalization.Get("STR_BEIBAOKONGJIANBUZU2613"), 0, MainHintLogic.HintIconType.Goods);
                        }
                    },
                    (GameObject s1) =>
                    {
                    }, btnNames[0], btnNames[1]);
                }
                else if (good != null && good.GoodsQuality >= 3 || ShowData.Forge_level > 0)
                {
                    // The prompt is four localized pieces joined in order. The second and fourth
                    // are wrapped in NGUI color tags using the given hex colors.
                    string text = string.Format("{0}{1}{2}{3}", TMLocalization.Get("STR_BEIRONGLIANDEZHUANGBEI2614")
                        , Global.GetColorStringForNGUIText("7ae47a", TMLocalization.Get("STR_YIQIANGHUAHUOGAOPIN92"))
                        , TMLocalization.Get("STR_DEZHUANGBEISHIFOUJI2616")
                        , Global.GetColorStringForNGUIText("8dacc8", TMLocalization.Get("STR_YIQIANGHUAZHUANGBEIRONG2617")));
                    string[] btnNames = new string[] { TMLocalization.Get("STR_Common_Sure"), TMLocalization.Get("STR_Common_Cancel") };
                    // This branch has no gems to remove, so confirming only raises the selection
                    // event and sends the filtered melt command.
                    DalbeNo.MessageBox(text,
                    (GameObject s1) =>
                    {
                        DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 0 });

                        string str = Global.Data.roleData.RoleID + ":" + ShowData.Id + ",";
                        str = GoodsManager.GetRealHunQiCmd(str);

                        if (!string.IsNullOrEmpty(str) && !str.Equals(Global.Data.roleData.RoleID + ":"))
                        {
                            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_HUNQI_LVL_UP, str);
                        }
                    },
                    (GameObject s1) =>
                    {
                    }, btnNames[0], btnNames[1]);
                }
                else
                {
                    // This is the plain case: no gems, low quality and no forging. The melt
                    // command goes out immediately, with no confirmation.
                    DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 0 });
                    string str = Global.Data.roleData.RoleID + ":" + ShowData.Id + ",";
                    str = GoodsManager.GetRealHunQiCmd(str);

                    if (!string.IsNullOrEmpty(str) && !str.Equals(Global.Data.roleData.RoleID + ":"))
                    {
                        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_HUNQI_LVL_UP, str);
                    }
                }
            };
        }
        #region 炼路强化
        if (qiangHuaBtn != null)
        {
            // Two feature gates come first. The mount gate applies only to mount equipment, and
            // the Qianghua gate applies to every item.
            qiangHuaBtn.MouseLeftButtonUp = (s) =>
            {
                if (EquipManager.IsMountEquip(ShowData) && !GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MountEquip))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }

                if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Qianghua))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }

                // The selection event is raised before the category-500 MingWen check. When that
                // check then fails, the tips has still been told about the selection and only a
                // hint follows.
                DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 0 });

                GoodVO good = ConfigVO<GoodVO>.Instance.GetData(ShowData.GoodsID);

                // Category 500 items go to the MingWen window. Everything else goes to the
                // LianLuQiangHua window.
                if (good.Categoriy == 500)
                {
                    if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MingWen))
                    {
                        Super.HintMainText(TMLocalization.Get("STR_MINGWENQIANGHUAGONGNENG130"), 0, MainHintLogic.HintIconType.Goods);
                        return;
                    }

                    // When function 20001 is not forbidden, the code opens the MingWen window,
                    // fetches its instance and simulates a click on its m_QiangHua button to
                    // switch it to that view. When it is forbidden, nothing more happens.
                    if (!Global.IsForbidFun(20001))
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MingWenUI, true, false);
                        MingWenLogic mingWenLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;
                        if (mingWenLogic != null && mingWenLogic.isOpen())
                        {
                            mingWenLogic.QiangHua_Click(mingWenLogic.m_QiangHua.gameObject);
                        }
                    }
                }
                else
                {
                    // curData is a static that is assigned before the window opens, so the window
                    // can read the item when it opens.
                    NewQiangHuaLogic.curData = ShowData;
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_LianLuQiangHua, true, false);
                }
            };
        }
        #endregion
        // JinJie first handles category 500 items and always returns for them. For other items,
        // JinJie > 0 on the config routes to DaTianShiLogic and NewJinJie > 0 routes to
        // HeChengEquipLogic. An item with neither value does nothing.
        if (JinJie != null)
        {
            JinJie.MouseLeftButtonUp = x =>
            {
                // Unlike most handlers here, this one tolerates a null ShowData or a non-positive
                // GoodsID and falls through to the later checks.
                if (ShowData != null && ShowData.GoodsID > 0)
                {
                    var good = ConfigVO<GoodVO>.Instance.GetData(ShowData.GoodsID);
                    if (good.Categoriy == 500)
                    {
                        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MingWen))
                        {
                            Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                            return;
                        }

                        // An epigraph with a positive JinJieID opens the epigraph compose window.
                        // Otherwise only the selection event is raised. Both cases return, so the
                        // mount and JinJie checks below never see category 500.
                        var epigraphVO = EpigraphVO.GetEpigraphVOWithGoodsID(ShowData.GoodsID);
                        if (epigraphVO != null && epigraphVO.JinJieID > 0)
                        {
                            DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 0 });
                            HeChengEpigraphLogic.OpenHeChengEquip(ShowData); // 打开合成铭文界面
                        }
                        else
                        {
                            DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 0 });
                        }
                        return;
                    }
                }
                // This mount gate runs only for items that did not return in the category-500
                // block above.
                if (EquipManager.IsMountEquip(ShowData) && !GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MountEquip))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }

                if (ShowData != null && ShowData.GoodsID > 0)
                {
                    var comparePutOn = ConfigVO<GoodVO>.Instance.GetData(ShowData.GoodsID);
                    if (comparePutOn != null)
                    {
                        //大天使
                        if (comparePutOn.JinJie > 0)
                        {
                            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MergeEquip))
                            {
                                Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                                return;
                            }
                            DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 0 });
                            DaTianShiLogic.OpenDatianShi(ShowData);
                        }
                        //三转
                        else if (comparePutOn.NewJinJie > 0)
                        {
                            // The NewJinJie path checks HeChengEquip rather than MergeEquip before
                            // it raises the selection event.
                            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.HeChengEquip))
                            {
                                Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                                return;
                            }
                            DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 0 });
                            HeChengEquipLogic.OpenHeChengEquip(ShowData);
                        }
                    }
                }
            };
        }
        // ZhuiJia applies the mount and EquipZhuLing gates, raises the selection event, opens the
        // LianLuZhuiJia window, then selects the row for this item in it.
        if (ZhuiJia != null)
        {
            ZhuiJia.MouseLeftButtonUp = delegate(GameObject s)
            {
                if (EquipManager.IsMountEquip(ShowData) && !GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MountEquip))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }

                if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.EquipZhuLing))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }

                DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 0 });

                // The instance is fetched after the open call. The isOpen guard skips row
                // selection if the window did not end up open.
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_LianLuZhuiJia, true, false);
                LianLuZhuiJiaLogic AddAttributeLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LianLuZhuiJia) as LianLuZhuiJiaLogic;
                if (AddAttributeLogic != null && AddAttributeLogic.isOpen())
                {
                    var good = ConfigVO<GoodVO>.Instance.GetData(ShowData.GoodsID);
                    // Mount equipment first triggers m_QieHuan_Click so the window lists mount
                    // items. Both branches then scan the grid in the same way.
                    if (EquipManager.IsMountEquip(good))
                    {
                        AddAttributeLogic.m_QieHuan_Click(AddAttributeLogic.m_QieHuan.gameObject);
                        // A row matches when its first child's name equals ShowData.Id as a
                        // string. Each grid child must have at least one child. The loop does not
                        // stop at a match, so every matching row gets ItemPrefabClick.
                        for (int i = 0; i < AddAttributeLogic.m_ItemPrefabGrid.transform.childCount; ++i)
                        {
                            Transform transform = AddAttributeLogic.m_ItemPrefabGrid.transform.GetChild(i);
                            if (transform.GetChild(0).name == ShowData.Id.ToString())
                            {
                                AddAttributeLogic.ItemPrefabClick(transform.gameObject);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < AddAttributeLogic.m_ItemPrefabGrid.transform.childCount; ++i)
                        {
                            Transform transform = AddAttributeLogic.m_ItemPrefabGrid.transform.GetChild(i);
                            if (transform.GetChild(0).name == ShowData.Id.ToString())
                            {
                                AddAttributeLogic.ItemPrefabClick(transform.gameObject);
                            }
                        }
                    }
                }
            };
        }

        #region 精炼按钮
        // JingLian follows the same pattern as ZhuiJia, with the JingLian feature and an extra
        // forbid check.
        if (JingLian != null)
        {
            JingLian.MouseLeftButtonUp = delegate(GameObject s)
            {
                if (EquipManager.IsMountEquip(ShowData) && !GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MountEquip))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }

                if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.JingLian))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                // Function 354 being forbidden shows a different hint than an unopened feature. It
                // is checked after both feature gates.
                if (Global.IsForbidFun(354))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGZANWEIKAIFANG145"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }

                DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 0 });

                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JingLian, true, false);
                JingLianLogic JingLianLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingLian) as JingLianLogic;
                if (JingLianLogic != null && JingLianLogic.isOpen())
                {
                    var good = ConfigVO<GoodVO>.Instance.GetData(ShowData.GoodsID);
                    // As with ZhuiJia, mount equipment switches the list with m_QieHuan_Click
                    // before the grid is scanned for child names equal to ShowData.Id.
                    if (EquipManager.IsMountEquip(good))
                    {
                        JingLianLogic.m_QieHuan_Click(JingLianLogic.m_QieHuan.gameObject);
                        for (int i = 0; i < JingLianLogic.m_ItemPrefabGrid.transform.childCount; ++i)
                        {
                            Transform transform = JingLianLogic.m_ItemPrefabGrid.transform.GetChild(i);
                            if (transform.GetChild(0).name == ShowData.Id.ToString())
                            {
                                JingLianLogic.ItemPrefabClick(transform.gameObject);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < JingLianLogic.m_ItemPrefabGrid.transform.childCount; ++i)
                        {
                            Transform transform = JingLianLogic.m_ItemPrefabGrid.transform.GetChild(i);
                            if (transform.GetChild(0).name == ShowData.Id.ToString())
                            {
                                JingLianLogic.ItemPrefabClick(transform.gameObject);
                            }
                        }
                    }
                }
            };
        }
        #endregion

        // The xiangQian handler opens the gem window with a parameter string that it builds
        // itself.
        if (xiangQianBtn != null)
        {

            xiangQianBtn.MouseLeftButtonUp = delegate(GameObject s)
            {
                if (EquipManager.IsMountEquip(ShowData) && !GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MountEquip))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }

                if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BaoShiEquip))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }

                DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 0 });
                var pos = 0;
                var bodyTag = 0;

                // bodyTag is 1 for mount equipment and 0 otherwise. pos comes from
                // BaoShiEquipUILogic. A null ShowData leaves both at 0.
                if (ShowData != null)
                {
                    var isMountEquip = EquipManager.IsMountEquip(ShowData);
                    if (isMountEquip)
                        bodyTag = 1;
                    pos = BaoShiEquipUILogic.GetBaoShiEquipPosFromGoodsData(isMountEquip, ShowData);

                }

                // The parameter is "bodyTag,pos". For example, a mount item at position 3 sends
                // "1,3".
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_EquipBaoShi, true, false, param: bodyTag + "," + pos);
            };
        }//宝石镶嵌

        #region 下架按钮
        // The xiaJia handler checks three cases in order: the bag is full, the item is no longer
        // in the sale list, or the item is listed and can be taken down.
        if (btnXiaJia != null)
        {
            btnXiaJia.MouseLeftButtonUp = (s) =>
                {
                    // A full bag shows a hint and leaves the tips open. The other two cases close
                    // it.
                    if (GoodsManager.IsBagFull())
                    {
                        Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGLI2618"), 0, MainHintLogic.HintIconType.Goods);
                    }
                    else if (Global.Data.SaleGoodsDataList == null || !Global.Data.SaleGoodsDataList.Contains(ShowData))
                    {
                        if (Global.Data.roleData.GoodsDataList != null && Global.Data.roleData.GoodsDataList.Contains(ShowData))
                        {
                            Super.HintMainText(TMLocalization.Get("STR_WUPINYIXIAJIA2619"), 0, MainHintLogic.HintIconType.Goods);
                        }
                        else
                        {
                            Super.HintMainText(TMLocalization.Get("STR_WUPINYIBEIGOUMAI2620"), 0, MainHintLogic.HintIconType.Goods);
                        }

                        TipsCallBack(TipsOperationTypes.Close, 0, HandTypes.None);
                    }
                    else
                    {
                        // The request is sent with the four price arguments as 0 and the item's
                        // full GCount.
                        GameInstance.Game.SpriteSaleGoods(ShowData.Id, 0, 0, 0, 0, ShowData.GCount);
                        TipsCallBack(TipsOperationTypes.Close, 0, HandTypes.None);
                    }
                };
        }
        #endregion

        if (zhaiChuBtn != null)
        {
            #region 摘除按钮
            // zhaiChu needs BaoShiEquip. It raises the selection event before counting, so it
            // fires even when there turn out to be no gems.
            zhaiChuBtn.MouseLeftButtonUp = (s) =>
            {
                if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BaoShiEquip))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }

                DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 0 });

                // This uses the same gem count as the melt handler: the first six '|' entries that
                // parse above 10.
                string[] cJewel = ShowData.Jewellist.Split('|');
                int equipGemCout = 0;
                for (int i = 1; i <= 6; ++i)
                {
                    if (cJewel.Length < i) break;
                    if (Global.SafeConvertToInt64(cJewel[i - 1]) > 10)
                    {
                        equipGemCout += 1;
                    }
                }

                if (equipGemCout > 0)
                {
                    string Text = TMLocalization.Get("STR_DANGQIANZHUANGBEISHANGYI2612");

                    string[] btnNames = new string[] { TMLocalization.Get("STR_Common_Sure"), TMLocalization.Get("STR_Common_Cancel") };
                    DalbeNo.MessageBox(Text,
                    (GameObject s1) =>
                    {
                        DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 0 });

                        int bagCount = GoodsManager.LastBagCount();
                        // The removal is sent only when the value from LastBagCount is at least
                        // the gem count. Otherwise a shortage hint is shown. Cancelling the prompt
                        // does nothing.
                        if (bagCount >= equipGemCout)
                        {
                            GameInstance.Game.CMDSPRGEMREMOVEFROMEQUIP(ShowData.Id, -1);
                        }
                        else
                        {
                            Super.HintMainText(TMLocalization.Get("STR_BEIBAOKONGJIANBUZU2613"), 0, MainHintLogic.HintIconType.Goods);
                        }
                    },
                    (GameObject s1) =>
                    {
                    }, btnNames[0], btnNames[1]);
                }
                else
                {
                    // With zero gems counted, only a hint is shown.
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANZHUANGBEIMEIYOU2621"), 0, MainHintLogic.HintIconType.Goods);
                }
            };
            #endregion
        }

        // The money check runs only when goodVO is non-null and LieShaPrice is not negative. For
        // example, a price of 500 with Money1 at 300 opens the NeedJinbi guide and stops. A null
        // goodVO sends the request without any check.
        JianDingIcon.MouseLeftButtonUp = (s) =>
            {
                GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(ShowData.GoodsID);
                if (goodVO != null && Global.Data.roleData.Money1 < goodVO.LieShaPrice && goodVO.LieShaPrice >= 0)
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, null, string.Empty, string.Empty);
                    return;
                }
                GameInstance.Game.IDENTIFIEDRequest(ShowData.Id);
            };

        XiexiaIcon.MouseLeftButtonUp = (s) =>
            {
                // Category 500 is handled through the MingWen window. good is not null-checked.
                GoodVO good = ConfigVO<GoodVO>.Instance.GetData(ShowData.GoodsID);
                if (good.Categoriy == 500)
                {
                    MingWenLogic mingWenLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;

                    // XieXiaMingWenCMD is sent, and the tips closed, only while the MingWen window
                    // is open. If it is not open, the click does nothing.
                    if (mingWenLogic != null && mingWenLogic.isOpen())
                    {
                        GameInstance.Game.XieXiaMingWenCMD(ShowData.Id);
                        TipsCallBack(TipsOperationTypes.Close, 0, HandTypes.None);
                    }
                }
                else
                {
                    // All other categories are reported as Xiexia through TipsCallBack.
                    TipsCallBack(TipsOperationTypes.Xiexia, 0, HandTypes.None);
                }
            };

        chaiJieIcon.MouseLeftButtonUp = (s) =>
            {
                // The selection event is raised first, so the tips is notified even when the hints
                // below block the action.
                DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 0 });

                // Using == 1 blocks the request. Otherwise the goods must exist in ConfigGoods and
                // pass QualityEffectVO.CanAnaylyse. A missing entry shows the same quality hint.
                if (ShowData.Using == 1)
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZHENGZAISHIYONGDEZHUANG2622"), 0, MainHintLogic.HintIconType.Goods);
                }
                else
                {
                    var goodsInfo = ConfigGoods.GetGoodsXmlNodeByID(ShowData.GoodsID);
                    if (goodsInfo != null && QualityEffectVO.CanAnaylyse(goodsInfo.GoodsQuality))
                    {
                        GameInstance.Game.SendChaiJieEquip(ShowData.Id);
                    }
                    else
                    {
                        Super.HintMainText(TMLocalization.Get("STR_PINZHIBUZUBUNENG93"), 0, MainHintLogic.HintIconType.Goods);
                    }

                }

            };

        fuMoBtn.MouseLeftButtonUp = (s) =>
        {
            DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 0 });

            // SetCurEquip is called before Open, so the window has the item when it opens. An
            // already open window only receives the new item. A null instance leaves only the
            // selection event.
            EquipFuMoLogic fuMolog = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FuMO) as EquipFuMoLogic;
            if (fuMolog != null)
            {
                fuMolog.SetCurEquip(ShowData);
                if (!fuMolog.isOpen())
                {
                    fuMolog.Open();
                }

            }
        };

        //加工//
        NGUITools.SetActive(JiagongIcon.gameObject, false);
        // The two branches differ only in the feature checked: Qianghua when Using == 1,
        // MergeEquip otherwise. The ref overload fills the level, open flag and space values that
        // HintGongNengOpenCondition displays.
        JiagongIcon.MouseLeftButtonUp = (s) =>
            {
                if (ShowData.Using == 1)
                {
                    int recLevel = 0;
                    int isopen = 0;
                    int needspace = 0;

                    if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Qianghua, ref recLevel, ref isopen, ref needspace))
                    {
                        UIHelper.HintGongNengOpenCondition(GongNengIDs.Qianghua, recLevel, isopen, needspace);
                        return;
                    }

                    TipsCallBack(TipsOperationTypes.Jiagong, 0, HandTypes.None);

                    // If the bag window is open, it is closed through CloseByPublicUI and reopened
                    // before HeChengZhuangBei is shown. A closed bag is left alone.
                    BeiBaoLogic bag = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BeiBao) as BeiBaoLogic;
                    if (bag != null && bag.isOpen())
                    {
                        bag.CloseByPublicUI();
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BeiBao, true, false);
                    }

                    PlayZone.GetInstance().ShowUI(ChuanQiUI.HeChengZhuangBei, 0);
                }
                else
                {
                    int recLevel = 0;
                    int isopen = 0;
                    int needspace = 0;

                    if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MergeEquip, ref recLevel, ref isopen, ref needspace))
                    {
                        UIHelper.HintGongNengOpenCondition(GongNengIDs.MergeEquip, recLevel, isopen, needspace);
                        return;
                    }

                    TipsCallBack(TipsOperationTypes.Jiagong, 0, HandTypes.None);

                    // This is the same bag close-and-reopen step as the used-item branch, run
                    // after the Jiagong callback and before ShowUI.
                    BeiBaoLogic bag = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BeiBao) as BeiBaoLogic;
                    if (bag != null && bag.isOpen())
                    {
                        bag.CloseByPublicUI();
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BeiBao, true, false);
                    }

                    PlayZone.GetInstance().ShowUI(ChuanQiUI.HeChengZhuangBei, 0);
                }
            };
        if (huishouIcon != null)
        {
            // The huishou button only opens the PetRecover window. It applies no checks and raises
            // no tips callback.
            huishouIcon.MouseLeftButtonUp = s =>
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_PetRecover, true, false);
            };
        }
            // An empty BtnTag means a plain sell through the Chushou callback. Otherwise BtnTag
            // holds a DbID string that is parsed to look up the goods for a quick sale.
            BtnSell.MouseLeftButtonUp = (s) =>
        {
            if (BtnSell.BtnTag == "")
            {
                TipsCallBack(TipsOperationTypes.Chushou, 0, HandTypes.None);
            }
            else
            {
                // If the lookup finds no goods, for example because the tag does not parse to a
                // known id, the click does nothing.
                long DBID = LibExt.SafeToInt64(BtnSell.BtnTag);
                Server.Data.GoodsData ownerData = GoodsManager.GetGoodsDataByDbID(DBID);
                if (ownerData == null)
                {
                    return;
                }
                var goodVO = ConfigVO<GoodVO>.Instance.GetData(ownerData.GoodsID);

                if (ownerData != null)
                {
                    // Gems are counted on ShowData, while the sale itself uses ownerData from
                    // BtnTag. Six slots are checked, and entries above 10 count.
                    string[] cJewel = ShowData.Jewellist.Split('|');
                    int equipGemCout = 0;
                    for (int i = 1; i <= 6; ++i)
                    {
                        if (cJewel.Length < i) break;
                        if (Global.SafeConvertToInt64(cJewel[i - 1]) > 10)
                        {
                            equipGemCout += 1;
                        }
                    }

                    if (equipGemCout > 0)
                    {
                        string Text = TMLocalization.Get("STR_DANGQIANZHUANGBEISHANGYI2612");
                        string[] btnNames = new string[] { TMLocalization.Get("STR_Common_Sure"), TMLocalization.Get("STR_Common_Cancel") };
                        DalbeNo.MessageBox(Text,
                        (GameObject s1) =>
                        {
                            int bagCount = GoodsManager.LastBagCount();
                            // After the gems are removed, categories 9 and 10 quick-sell with type
                            // 3 and all others with type 2. BtnTag is passed unchanged. The tips
                            // closes only when this bag check passes.
                            if (bagCount >= equipGemCout)
                            {
                                GameInstance.Game.CMDSPRGEMREMOVEFROMEQUIP(ShowData.Id, -1);
                                if (goodVO.Categoriy == 9 || goodVO.Categoriy == 10)
                                {
                                    GameInstance.Game.SpriteOneKeyQuickSaleOut(3, BtnSell.BtnTag);
                                }
                                else
                                {
                                    GameInstance.Game.SpriteOneKeyQuickSaleOut(2, BtnSell.BtnTag);
                                }
                                TipsCallBack(TipsOperationTypes.Close, 0, HandTypes.None);
                            }
                            else
                            {
                                Super.HintMainText(TMLocalization.Get("STR_BEIBAOKONGJIANBUZU2613"), 0, MainHintLogic.HintIconType.Goods);
                            }


                        },
                        (GameObject s1) => { }, btnNames[0], btnNames[1]);
                        return;
                    }
                    else
                    {
                        // A positive InsureCount blocks the sale. Otherwise, when
                        // MessageBoxIsHint[1] is 0, any of these asks for confirmation: category 9
                        // or 10 with SuitID >= 4 or any zhuoyue attribute, SuitID >= 5 with two or
                        // more, SuitID < 5 with four or more, Forge_level >= 7, or AppendPropLev
                        // >= 20. For example, category 1, SuitID 3 with four attributes asks.
                        if (ownerData.InsureCount > 0)
                        {
                            Super.HintMainText(TMLocalization.Get("STR_YITOUBAOZHUANGBEIBU2624"), 0, MainHintLogic.HintIconType.Goods);
                        }
                        else if (((goodVO.Categoriy == 9 || goodVO.Categoriy == 10) && (goodVO.SuitID >= 4 || EquipManager.GetZhuoyueAttributeCount(ownerData) > 0)
                            && Super.MessageBoxIsHint[1] == 0) || ((goodVO.SuitID >= 5 && EquipManager.GetZhuoyueAttributeCount(ownerData) >= 2
                            || (goodVO.SuitID < 5 && EquipManager.GetZhuoyueAttributeCount(ownerData) >= 4) || ownerData.Forge_level >= 7 || ownerData.AppendPropLev >= 20) && Super.MessageBoxIsHint[1] == 0))
                        {
                            // In this path the tips closes only inside the confirm callback.
                            // Dismissing the box leaves it open.
                            DalbeNo.MessageBox(TMLocalization.Get("STR_CIWUPINBIJIAOGUI2625"), (GameObject sv) =>
                            {
                                if (goodVO.Categoriy == 9 || goodVO.Categoriy == 10)
                                {
                                    GameInstance.Game.SpriteOneKeyQuickSaleOut(3, BtnSell.BtnTag);
                                }
                                else
                                {
                                    GameInstance.Game.SpriteOneKeyQuickSaleOut(2, BtnSell.BtnTag);
                                }
                                TipsCallBack(TipsOperationTypes.Close, 0, HandTypes.None);
                            }, null, string.Empty, string.Empty);
                        }
                        else
                        {
                            // Categories 9 and 10 sell at once. Other categories with GoodsQuality
                            // >= 3 go through MessageBoxCanSelect first. The tips closes right
                            // away in every case, even while that box is still waiting.
                            if (goodVO.Categoriy == 9 || goodVO.Categoriy == 10)
                            {
                                GameInstance.Game.SpriteOneKeyQuickSaleOut(3, BtnSell.BtnTag);
                            }
                            else
                            {
                                if (goodVO.GoodsQuality >= 3)
                                {
                                    DalbeNo.MessageBoxCanSelect(TMLocalization.Get("STR_CIWUPINBIJIAOGUI2625"), delegate (GameObject g) { GameInstance.Game.SpriteOneKeyQuickSaleOut(2, BtnSell.BtnTag); });
                                }
                                else
                                {
                                    GameInstance.Game.SpriteOneKeyQuickSaleOut(2, BtnSell.BtnTag);
                                }
                            }
                            TipsCallBack(TipsOperationTypes.Close, 0, HandTypes.None);
                        }
                    }
                }
            }
        };

        // Fangru and Quhui are forwarded to TipsCallBack with no checks.
        FangruIcon.MouseLeftButtonUp = (s) =>
            {
                TipsCallBack(TipsOperationTypes.Fangru, 0, HandTypes.None);
            };

        QuhuiIcon.MouseLeftButtonUp = (s) =>
            {
                TipsCallBack(TipsOperationTypes.Quhui, 0, HandTypes.None);
            };

        #region  show
        if (m_ShowBtn != null)
        {
            m_ShowBtn.MouseLeftButtonUp = (s) =>
            {

                // The chat window instance is fetched before it is opened. If the window is
                // closed, it is opened and the same instance receives ProcessClickGoods. A null
                // instance means nothing happens.
                ChatUILogic chatui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChatUI) as ChatUILogic;
                if (chatui != null)
                {
                    if (chatui.isOpen())
                    {
                        chatui.ProcessClickGoods(ShowData);
                    }
                    else
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChatUI, true, false);
                        chatui.ProcessClickGoods(ShowData);
                    }
                }


            };
        }
        #endregion

        #region 交易所 交易
        m_BtnShangJia.MouseLeftButtonUp = delegate(GameObject sim)
        {
            // On a map where isKuaFuMap(-1) is true, listing is refused. A hint is shown and the
            // selection event is raised so the tips is dismissed.
            if (Global.isKuaFuMap(-1))
            {
                Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods);
                DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 0 });

                return;
            }

            // The sell window is opened only if its instance exists and is closed. The ShangJia
            // callback runs in every case past the map check, even when sellLogic is null.
            SellUILogic sellLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Trade_Sell) as SellUILogic;

            if (sellLogic != null && !sellLogic.isOpen()) // 若上架窗口没有打开
            {
                // 打开上架窗口
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_Trade_Sell, true, false);
            }

            TipsCallBack(TipsOperationTypes.ShangJia, 0, HandTypes.None);

        };


        #endregion

		// This handles the number keyboard result in e.ID. A value above MaxBuyNum opens a guide
		// for price indexes 0 or 4, 2 and 13 only. A value below 1 shows a hint. In both of those
		// cases BuyNum keeps its previous value.
		DPSelectedItemNum = new DPSelectedItemEventHandler((s, e) =>
		{
			int Result = e.ID;
			if (Result > MaxBuyNum)
			{
				if (PriceTypeIndex == 0 || PriceTypeIndex == 4)
				{	// 金币不足
					Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, null, string.Empty, string.Empty);
				}
				else if (PriceTypeIndex == 2)
				{
					Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao, null, string.Empty, string.Empty);
				}
				else if (PriceTypeIndex == 13)
				{
					Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedHunJing, null, string.Empty, string.Empty);
				}
			}
			else if (Result < 1)
			{
				Super.HintMainText(TMLocalization.Get("STR_SHURUDESHULIANGBU2627"), 0, MainHintLogic.HintIconType.Goods);
			}
			else
			{
				BuyNum = Result;
			}

			// The label is always rewritten from BuyNum. For example, with MaxBuyNum 20 and BuyNum
			// 5, entering 25 opens a guide and the label shows 5 again. RefreshPrice then
			// recomputes the price for it.
			FootBuyTxtNum.text = BuyNum.ToString();

			RefreshPrice();
		});

		UIEventListener.Get(FootBuyTxtNumContainer).onClick = delegate(GameObject s)
		{
			// Once BtnTag holds the JiaoYiShuoGouMai name, the count can no longer be edited
			// through the keyboard.
			if (BuyNumIcon.BtnTag == TipsOperationTypes.JiaoYiShuoGouMai.ToString())
			{
				return;
			}

			TMTools.OpenNumberKeyBoard(DPSelectedItemNum, FootBuyTxtNum);
		};

		BuyNumIcon.MouseLeftButtonUp = delegate(GameObject s)
		{
			//标记tips的所属是否是交易所
			if (m_goodsOwner == GoodsOwnerTypes.ZhanMengZhiHuan)
			{
				TipsCallBack(TipsOperationTypes.Goumai, 0, HandTypes.None);
				return;
			}
			else if (m_goodsOwner == GoodsOwnerTypes.JiaoYiShuo)
			{
				BuyNumIcon.BtnTag = TipsOperationTypes.JiaoYiShuoGouMai.ToString();
			}

			// The BaiTan gate applies only when the tag marks this as a JiaoYiShuo purchase.
			if (BuyNumIcon.BtnTag == TipsOperationTypes.JiaoYiShuoGouMai.ToString() && !GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BaiTan))
			{
				Super.HintMainText(TMLocalization.Get("STR_JIAOYIXINGZANWEIKAI131"), 0, MainHintLogic.HintIconType.Goods);
				return;
			}

			// 购买及收购数量
			int BuyNum = ConvertExt.SafeConvertToInt32(FootBuyTxtNum.text);

			// This BuyNum is a local parsed from the label text and shadows the field. Above
			// MaxBuyNum it also covers price indexes 11 and 8, which the keyboard handler does
			// not. For example, "3" with MaxBuyNum 10 is bought as Goumai or JiaoYiShuoGouMai with
			// 3.
			if (BuyNum > MaxBuyNum)
			{
				if (PriceTypeIndex == 0 || PriceTypeIndex == 4)
				{	// 金币不足
					Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, null, string.Empty, string.Empty);
				}
				else if (PriceTypeIndex == 2)
				{
					Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao, null, string.Empty, string.Empty);
				}
                else if (PriceTypeIndex == 11)
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYongZheJiFen, null, string.Empty, string.Empty);
                }
                else if (PriceTypeIndex == 8)
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedShengWang, null, string.Empty, string.Empty);
                }
                else if (PriceTypeIndex == 13)
				{
					Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedHunJing, null, string.Empty, string.Empty);
				}

			}
			else if (BuyNum > 0)
			{
				if (BuyNumIcon.BtnTag == TipsOperationTypes.JiaoYiShuoGouMai.ToString())
				{
					TipsCallBack(TipsOperationTypes.JiaoYiShuoGouMai, BuyNum, HandTypes.None);
				}
				else
				{
					TipsCallBack(TipsOperationTypes.Goumai, BuyNum, HandTypes.None);
				}
			}
			else
			{
				// Zero, a negative count or unparseable label text ends here with a hint.
				Super.HintMainText(TMLocalization.Get("STR_SHURUDESHULIANGBU2627"), 0, MainHintLogic.HintIconType.Goods);
			}

		};
		// Holding the icon calls AddNum every 0.1 seconds, starting after 0.1 seconds, until
		// release cancels it. The call is made by method-name string, so it depends on this
		// MonoBehaviour having a method named AddNum.
		UIEventListener.Get(AddIcon.gameObject).onPress = delegate(GameObject s, bool bPressed)
		{
			if (!AddIcon.isEnabled) return;
			if (bPressed)
			{
				InvokeRepeating("AddNum", 0.1f, 0.1f);
			}
			else
			{
				CancelInvoke("AddNum");
			}
		};

		// This mirrors the add icon, repeating SubNum by name while pressed.
		UIEventListener.Get(SubIcon.gameObject).onPress = delegate(GameObject s, bool bPressed)
		{
			if (!SubIcon.isEnabled) return;
			if (bPressed)
			{
				InvokeRepeating("SubNum", 0.1f, 0.1f);
			}
			else
			{
				CancelInvoke("SubNum");
			}
		};

		// The click adds one more step on top of any repeats already fired during the press, so a
		// short tap changes the count by one.
		UIEventListener.Get(AddIcon.gameObject).onClick = delegate(GameObject s)
		{
			if (AddIcon.isEnabled) AddNum();
		};

		UIEventListener.Get(SubIcon.gameObject).onClick = delegate(GameObject s)
		{
			if (SubIcon.isEnabled) SubNum();
		};


		// 投保按钮回调
		ToubaoBtn.MouseLeftButtonUp = (go) =>
		{

			// TouBaoNum is the insurance cap. An item that cannot be used is refused first. Then,
			// for example, with a cap of 3, an InsureCount of 3 shows a hint while 2 sends the
			// TouBao callback.
			int count = Global.SafeConvertToInt32(ConfigSystemParam.GetSystemParamByName("TouBaoNum"));

			if (!GoodsManager.CanUseGoods(ShowData.GoodsID))
			{
				Super.HintMainText(TMLocalization.Get("STR_WUFAPEIDAIDEZHUANG2628"), 0, MainHintLogic.HintIconType.Goods);
			}
			else if (count <= ShowData.InsureCount)
			{
				Super.HintMainText(TMLocalization.Get("STR_CIZHUANGBEITOUBAOSHU2629"), 0, MainHintLogic.HintIconType.Goods);
			}
			else
			{
				TipsCallBack(TipsOperationTypes.TouBao, 0, HandTypes.None);
			}
		};

		// 切换左右手图标
		SwitchHandIcon.MouseLeftButtonUp = (s) =>
		{
			// The hand toggles: YouShou asks SetSwitchHandIcon for position 0, and any other hand
			// asks for 1. Flag is read from _HandTypes after that call, so it carries whatever
			// value SetSwitchHandIcon left.
			int pos;
			if (_HandTypes == HandTypes.YouShou)
			{
				pos = 0;
			}
			else
			{
				pos = 1;
			}
			SetSwitchHandIcon(pos);

            DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = (int)DPSelectedItemIDType.IDTYPE_TIPS_SWITCH, Flag = (int)_HandTypes });
		};
        // Both number labels get a left anchor offset of 40 once, after all the handlers are
        // wired.
        txtNum.Label.leftAnchor.absolute = 40;
        txtNum1.Label.leftAnchor.absolute = 40;
	}
}
