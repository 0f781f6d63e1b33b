/*
 * Decides which action buttons and info panels of the item tooltip are visible for one item. The
 * choice depends on the owner context (goodsOwner), the item's ConfigVO<GoodVO> row, function-open
 * and forbid checks, and which other windows are open. It first hides every child of Menus, then
 * turns controls on in layers: a category 50 early exit, fashion buttons, one branch per owner
 * type, a category 400 hide-all, countdown and extra fashion panels, and finally a MenusList
 * relayout. The chat click handlers and the fashion checks near the end read the field _goodsData.
 * The other steps read the goodsData argument, and openTimeLimit is set for timed items.
 */
using Server.Data;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;

public partial class GGoodTips : MonoBehaviour
{
    /// <summary>
    /// Later steps can override earlier ones, so the order of the blocks matters. For example, the
    /// category 400 block hides buttons that the owner branch turned on. When selfBagOnly is true,
    /// the bag branch skips the FangruIcon and CommonBackPackUILogic mode adjustments.
    /// </summary>
    private void SetMenus(GoodsOwnerTypes goodsOwner, GoodsData goodsData, bool selfBagOnly)
    {
        // Starts at 0. The SelfStall and Guide branches load it from the config row and compare it
        // right away.
        int categoriy = 0;
        // Resets every child of Menus to hidden, so a button is visible only if some later step
        // turns it on. Without this, visibility set by an earlier call would persist on the
        // GameObjects.
        NGUITools.SetActiveChildren(this.Menus.gameObject, false);
        // These two panels are reset separately because only the category 90 paths below turn them
        // back on.
        this.XiangQianXuQiu.gameObject.SetActive(false);
        this.BaoShiPoint.gameObject.SetActive(false);
        // This row may be null, so every use of data below first checks it. It is reused by the
        // category 400 override, the countdown text and the m_LianLing check.
        GoodVO data = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
        // For category 50 the only possible control is ChushouIcon, and only for SelfBag. The
        // return also skips the MenusList reposition at the end.
        if (data != null && data.Categoriy == 50)
        {
            if (goodsOwner == GoodsOwnerTypes.SelfBag && this.ChushouIcon != null)
            {
                NGUITools.SetActive(this.ChushouIcon.gameObject, true);
            }
            return;
        }
        // Fashion items get extra buttons. Each one needs category other than 273,
        // WaiGuanQiangHuaSystem opened, and function 364 not forbidden.
        if (data != null && GoodsManager.IsFashion(data))
        {
            // m_HuiShou is offered only when the fashion item sits unequipped in the fashion
            // system or in the bag.
            if (goodsOwner == GoodsOwnerTypes.SelfFashionSystemNoEquip || goodsOwner == GoodsOwnerTypes.SelfBag)
            {
                if (data != null && data.Categoriy != 273 && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.WaiGuanQiangHuaSystem, false, false) && !AldaRix.GameEngine.Logic.Global.IsForbidFun(364, false) && this.m_HuiShou != null)
                {
                    NGUITools.SetActive(this.m_HuiShou.gameObject, true);
                }
            }
            // The equipped case gets m_QiangHua and the share button instead.
            if (goodsOwner == GoodsOwnerTypes.SelfFashionSystemEquip && data != null && data.Categoriy != 273 && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.WaiGuanQiangHuaSystem, false, false) && !AldaRix.GameEngine.Logic.Global.IsForbidFun(364, false))
            {
                if (this.m_QiangHua != null)
                {
                    NGUITools.SetActive(this.m_QiangHua.gameObject, true);
                }
                if (this.m_ShowBtn != null)
                {
                    // IsFashion(data) is already true inside this branch, so m_ShowBtn always
                    // becomes visible here.
                    this.m_ShowBtn.gameObject.SetActive(GoodsManager.IsFashion(data));
                    // Plain assignment replaces any previous handler, so repeated calls never
                    // stack clicks. The handler reads this._goodsData when clicked, not the
                    // goodsData argument.
                    this.m_ShowBtn.MouseLeftButtonUp = delegate(GameObject s)
                    {
                        // If GetUIInstanceByType returns no ChatUILogic, the click does nothing.
                        ChatUILogic chatUILogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChatUI) as ChatUILogic;
                        if (chatUILogic != null)
                        {
                            if (chatUILogic.isOpen())
                            {
                                chatUILogic.ProcessClickGoods(this._goodsData);
                            }
                            else
                            {
                                // When the chat window is not open, DalbeNo.UI is called with the
                                // chat window type before the goods are forwarded.
                                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChatUI, true, true, true, true, null);
                                chatUILogic.ProcessClickGoods(this._goodsData);
                            }
                        }
                    };
                }
            }
        }
        // Goods ID 3504 in the own bag shows BtnFaHongBao and hides ChushouIcon. The bag branch
        // below later sets ChushouIcon again from CanSaleOutGoods, and that later line decides its
        // final state.
        if (data != null && data.ID == 3504 && goodsOwner == GoodsOwnerTypes.SelfBag)
        {
            if (this.BtnFaHongBao != null)
            {
                NGUITools.SetActive(this.BtnFaHongBao.gameObject, true);
            }
            if (this.ChushouIcon != null)
            {
                NGUITools.SetActive(this.ChushouIcon.gameObject, false);
            }
        }
        // EmptyBtn is hidden for every item that gets past the category 50 exit.
        NGUITools.SetActive(this.EmptyBtn, false);
        // Own bag and YuansuBag share the richest menu. Most buttons are turned on here and then
        // narrowed by later checks inside the branch.
        if (goodsOwner == GoodsOwnerTypes.SelfBag || goodsOwner == GoodsOwnerTypes.YuansuBag)
        {
            // The split button needs a stack of more than one. A GCount of 1 leaves it hidden from
            // the reset.
            if (goodsData.GCount > 1)
            {
                NGUITools.SetActive(this.m_ChaiFen.gameObject, true);
            }
            GoodVO data2 = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
            // m_BtnShangJia needs unbound goods (Binding 0), BaiTan opened, and a category other
            // than 710.
            if (this.m_BtnShangJia != null && goodsData.Binding == 0 && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BaiTan, false, false) && data2.Categoriy != 710)
            {
                this.m_BtnShangJia.gameObject.SetActive(true);
            }
            if (this.m_ShowBtn != null)
            {
                // Non-fashion items get m_ShowBtn hidden here, and its handler is still assigned.
                this.m_ShowBtn.gameObject.SetActive(GoodsManager.IsFashion(data2));
                this.m_ShowBtn.MouseLeftButtonUp = delegate(GameObject s)
                {
                    ChatUILogic chatUILogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChatUI) as ChatUILogic;
                    if (chatUILogic != null)
                    {
                        if (chatUILogic.isOpen())
                        {
                            chatUILogic.ProcessClickGoods(this._goodsData);
                        }
                        else
                        {
                            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChatUI, true, true, true, true, null);
                            chatUILogic.ProcessClickGoods(this._goodsData);
                        }
                    }
                };
            }
            // ShiyongIcon starts from direct-use ability, but not while the P2P trade window is
            // open. Otherwise it is shown when GlUI is positive. The fashion, 120/122, DuiHuan,
            // JiaoYi and category 400 steps can still change it.
            if (GoodsManager.CanDirectUseGoods(goodsData.GoodsID, false))
            {
                P2PTradeUILogic p2PTradeUILogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_P2PTrade) as P2PTradeUILogic;
                if (p2PTradeUILogic == null || !p2PTradeUILogic.isOpen())
                {
                    NGUITools.SetActive(this.ShiyongIcon.gameObject, true);
                }
                categoriy = data2.Categoriy;
            }
            else
            {
                int number = data2.GlUI;
                if (number > 0)
                {
                    NGUITools.SetActive(this.ShiyongIcon.gameObject, true);
                }
            }
            // Fashion overrides the previous ShiyongIcon state. With _ToOccupation -1 it is shown
            // for everyone. With _ToOccupation 2 and a role Occupation of 1 it is hidden, even if
            // direct use had shown it.
            if (GoodsManager.IsFashion(data2))
            {
                int occupation = data2._ToOccupation;
                if (occupation > -1)
                {
                    NGUITools.SetActive(this.ShiyongIcon.gameObject, AldaRix.GameEngine.Logic.Global.Data.roleData.Occupation == occupation);
                }
                else
                {
                    NGUITools.SetActive(this.ShiyongIcon.gameObject, true);
                }
            }
            // Categories 120 and 122 re-check direct use, so they can turn ShiyongIcon back on
            // after the fashion step.
            if (data2.Categoriy == 120 || data2.Categoriy == 122)
            {
                if (GoodsManager.CanDirectUseGoods(goodsData.GoodsID, false))
                {
                    NGUITools.SetActive(this.ShiyongIcon.gameObject, true);
                }
            }
            // ChushouIcon and txtSalePrice both follow CanSaleOutGoods. This overrides the hide
            // done for ID 3504 above.
            this.ChushouIcon.gameObject.SetActive(AldaRix.GameFramework.Logic.Super.CanSaleOutGoods(goodsData));
            this.txtSalePrice.gameObject.SetActive(AldaRix.GameFramework.Logic.Super.CanSaleOutGoods(goodsData));
            // m_BtnCuiHui depends only on the global flag, not on the item.
            this.m_BtnCuiHui.gameObject.SetActive(AldaRix.GameEngine.Logic.Global.g_bIsTipsShowCuiHuiBtn);
            // && binds tighter than ||, so this reads as: a non-common pet fragment, or category
            // 90 or 110, and in every case not IsZuoQiSuiPian. A common pet fragment of another
            // category stays hidden. A category 110 item that is not IsZuoQiSuiPian is shown.
            this.btnHeCheng.gameObject.SetActive((PetDataController.IsPetSuiPian(goodsData.GoodsID) && !PetDataController.IsCommonSuiPian(goodsData.GoodsID) || (data2.Categoriy == 90 || data2.Categoriy == 110)) && !AldaRix.GameFramework.Logic.Super.IsZuoQiSuiPian(goodsData.GoodsID));
            if (this.btnXiangQian != null)
            {
                this.btnXiangQian.gameObject.SetActive(data2.Categoriy == 90 && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BaoShiEquip, false, false));
            }
            // GoodsProperty's y position depends on the kind of item. It is -64 for category 90,
            // -20 for non-mount fashion, and 18 for everything else.
            if (data2.Categoriy == 90)
            {
                this.GoodsProperty.gameObject.transform.localPosition = new Vector2(188f, -64f);
                BaoShiVO baoShiVO = BaoShiVO.GetBaoShiVO(data2.ID);
                if (baoShiVO != null)
                {
                    // The label is first built as InsertLv followed by a localized suffix. With
                    // IsMultiLanguage it is replaced by the format string, with InsertLv filling
                    // {0}.
                    this.XiangQianXuQiu.transform.FindChild("txtInfo").GetComponent<UILabel>().text = baoShiVO.InsertLv + TMLocalization.Get("STR_JIEYISHANGZHUANGBEI2705");
                    if (AldaRix.GameEngine.Logic.Context.IsMultiLanguage)
                    {
                        this.XiangQianXuQiu.transform.FindChild("txtInfo").GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_JIEYISHANGZHUANGBEI77"), baoShiVO.InsertLv);
                    }
                    this.XiangQianXuQiu.gameObject.SetActive(true);
                    // The point label is a localized prefix plus GemStonePointVO's value for this
                    // ID. The panel stays hidden when function 359 is forbidden.
                    this.BaoShiPoint.transform.FindChild("txtInfo").GetComponent<UILabel>().text = TMLocalization.Get("STR_BAOSHIDIANSHU156") + GemStonePointVO.GetPointByGoodId(data2.ID);
                    this.BaoShiPoint.gameObject.SetActive(!AldaRix.GameEngine.Logic.Global.IsForbidFun(359, false));
                }
                else
                {
                    this.XiangQianXuQiu.gameObject.SetActive(false);
                    this.BaoShiPoint.gameObject.SetActive(false);
                }
            }
            else if (GoodsManager.IsFashion(data2) && !GoodsManager.IsFashionZuoQi(data2) && !string.IsNullOrEmpty(data2.ToTypeProperty))
            {
                this.ProcessShiZhuangTips(data2);
                this.GoodsProperty.gameObject.transform.localPosition = new Vector2(188f, -20f);
            }
            else
            {
                if (GoodsManager.IsFashion(data2) && !GoodsManager.IsFashionZuoQi(data2))
                {
                    this.GoodsProperty.gameObject.transform.localPosition = new Vector2(188f, -20f);
                }
                else
                {
                    this.GoodsProperty.gameObject.transform.localPosition = new Vector2(188f, 18f);
                }
                this.XiangQianXuQiu.gameObject.SetActive(false);
            }
            // DuiHuan items let CanDuiHuan decide ShiyongIcon, overriding every earlier
            // ShiyongIcon step in this branch.
            if (DuiHuanActivityVO.IsHappyDayItem(goodsData.GoodsID))
            {
                this.ShiyongIcon.gameObject.SetActive(DuiHuanActivityVO.CanDuiHuan(goodsData.GoodsID));
            }
            // FangruIcon is offered for every category except 340. It is then withdrawn when the
            // shared backpack is open in certain modes.
            if (!selfBagOnly)
            {
                if (data2.Categoriy != 340)
                {
                    NGUITools.SetActive(this.FangruIcon.gameObject, true);
                }
                CommonBackPackUILogic commonBackInstance = CommonBackPackUILogic.CommonBackInstance;
                if (commonBackInstance != null && commonBackInstance.isOpen())
                {
                    // In JiaoYi mode every action button set above is hidden again.
                    if (commonBackInstance.iBaoGuoMode == BaoGuoMode.JiaoYi)
                    {
                        NGUITools.SetActive(this.m_ChaiFen.gameObject, false);
                        NGUITools.SetActive(this.ChushouIcon.gameObject, false);
                        NGUITools.SetActive(this.FootBuy, false);
                        NGUITools.SetActive(this.ShiyongIcon.gameObject, false);
                        NGUITools.SetActive(this.m_BtnShangJia.gameObject, false);
                        NGUITools.SetActive(this.btnXiangQian.gameObject, false);
                        if (this.btnHeCheng != null)
                        {
                            this.btnHeCheng.gameObject.SetActive(false);
                        }
                    }
                    // In ChuShou, NpcGouMai and JinDanCangKu modes only FangruIcon is withdrawn.
                    if (commonBackInstance.iBaoGuoMode == BaoGuoMode.ChuShou || commonBackInstance.iBaoGuoMode == BaoGuoMode.NpcGouMai || commonBackInstance.iBaoGuoMode == BaoGuoMode.JinDanCangKu)
                    {
                        NGUITools.SetActive(this.FangruIcon.gameObject, false);
                    }
                }
            }
        }
        else if (goodsOwner == GoodsOwnerTypes.JiaoYiShuo)
        {
            this.BuyNumIcon.gameObject.SetActive(true);
            this.m_BtnMaxNum.disabledSprite = "short_button03";
            this.m_BtnMaxNum.isEnabled = false;
            this.AddIcon.disabledColor = new Color32(128, 128, 128, 255);
            this.AddIcon.isEnabled = false;
            this.SubIcon.disabledColor = new Color32(128, 128, 128, 255);
            this.SubIcon.isEnabled = false;
            this.m_BtnMaxNum.Label.color = Color.grey;
            this.BuyNumIcon.transform.localPosition = new Vector3(-21f, -6f, 0f);
            this.Bak.SetDimensions(377, 556);
            GoodVO data3 = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
            // Same category 90 panel setup as the bag branch, guarded here by a null check on the
            // config row.
            if (data3 != null && data3.Categoriy == 90)
            {
                this.GoodsProperty.gameObject.transform.localPosition = new Vector2(188f, -64f);
                BaoShiVO baoShiVO2 = BaoShiVO.GetBaoShiVO(data3.ID);
                if (baoShiVO2 != null)
                {
                    this.XiangQianXuQiu.transform.FindChild("txtInfo").GetComponent<UILabel>().text = baoShiVO2.InsertLv + TMLocalization.Get("STR_JIEYISHANGZHUANGBEI2705");
                    if (AldaRix.GameEngine.Logic.Context.IsMultiLanguage)
                    {
                        this.XiangQianXuQiu.transform.FindChild("txtInfo").GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_JIEYISHANGZHUANGBEI77"), baoShiVO2.InsertLv);
                    }
                    this.XiangQianXuQiu.gameObject.SetActive(true);
                    this.BaoShiPoint.transform.FindChild("txtInfo").GetComponent<UILabel>().text = TMLocalization.Get("STR_BAOSHIDIANSHU156") + GemStonePointVO.GetPointByGoodId(data3.ID);
                    this.BaoShiPoint.gameObject.SetActive(!AldaRix.GameEngine.Logic.Global.IsForbidFun(359, false));
                }
                else
                {
                    this.XiangQianXuQiu.gameObject.SetActive(false);
                    this.BaoShiPoint.gameObject.SetActive(false);
                }
            }
        }
        else if (goodsOwner == GoodsOwnerTypes.NPCSale || goodsOwner == GoodsOwnerTypes.mallSale)
        {
            this.BuyNumIcon.gameObject.SetActive(true);
            this.m_BtnMaxNum.isEnabled = true;
            this.m_BtnMaxNum.gameObject.SetActive(true);
            this.BuyNumIcon.transform.localPosition = new Vector3(-21f, -6f, 0f);
            this.Bak.SetDimensions(377, 556);
        }
        else if (goodsOwner == GoodsOwnerTypes.Exchange || goodsOwner == GoodsOwnerTypes.SelfPet)
        {
            NGUITools.SetActive(this.QuhuiIcon.gameObject, true);
            GoodVO data4 = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
            if (data4.Categoriy == 90)
            {
                this.GoodsProperty.gameObject.transform.localPosition = new Vector2(188f, -64f);
                BaoShiVO baoShiVO3 = BaoShiVO.GetBaoShiVO(data4.ID);
                if (baoShiVO3 != null)
                {
                    this.XiangQianXuQiu.transform.FindChild("txtInfo").GetComponent<UILabel>().text = baoShiVO3.InsertLv + TMLocalization.Get("STR_JIEYISHANGZHUANGBEI2705");
                    if (AldaRix.GameEngine.Logic.Context.IsMultiLanguage)
                    {
                        this.XiangQianXuQiu.transform.FindChild("txtInfo").GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_JIEYISHANGZHUANGBEI77"), baoShiVO3.InsertLv);
                    }
                    this.XiangQianXuQiu.gameObject.SetActive(true);
                    this.BaoShiPoint.transform.FindChild("txtInfo").GetComponent<UILabel>().text = TMLocalization.Get("STR_BAOSHIDIANSHU156") + GemStonePointVO.GetPointByGoodId(data4.ID);
                    this.BaoShiPoint.gameObject.SetActive(!AldaRix.GameEngine.Logic.Global.IsForbidFun(359, false));
                }
                else
                {
                    this.XiangQianXuQiu.gameObject.SetActive(false);
                    this.BaoShiPoint.gameObject.SetActive(false);
                }
            }
        }
        else if (goodsOwner == GoodsOwnerTypes.SelfOnSale)
        {
            if (this.btnXiaJia != null)
            {
                NGUITools.SetActive(this.btnXiaJia.gameObject, true);
                // txtSalePrice is hidden here and shown again below, so its final state is visible
                // whenever the field exists.
                this.txtSalePrice.gameObject.SetActive(false);
            }
            // FindChild can return null, so the sprite is checked before each use.
            Transform transform = this.txtSalePrice.transform.FindChild("Sprite");
            // SaleMoney1 takes precedence. With SaleMoney1 0 and SaleYuanBao 50, the text is "50"
            // and the sprite is "Zuanshi". When both are 0, the text and sprite keep their
            // previous values.
            if (goodsData.SaleMoney1 > 0)
            {
                if (this.txtSalePrice_1 != null)
                {
                    this.txtSalePrice_1.text = goodsData.SaleMoney1.ToString();
                }
                if (transform != null && transform.GetComponent<UISprite>() != null)
                {
                    transform.GetComponent<UISprite>().spriteName = "Gold";
                }
            }
            else if (goodsData.SaleYuanBao > 0)
            {
                if (this.txtSalePrice_1 != null)
                {
                    this.txtSalePrice_1.text = goodsData.SaleYuanBao.ToString();
                }
                if (transform != null && transform.GetComponent<UISprite>() != null)
                {
                    transform.GetComponent<UISprite>().spriteName = "Zuanshi";
                }
            }
            if (this.txtSalePrice != null)
            {
                this.txtSalePrice.gameObject.SetActive(true);
            }
            GoodVO data5 = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
            if (data5 != null && data5.Categoriy == 90)
            {
                this.GoodsProperty.gameObject.transform.localPosition = new Vector2(188f, -64f);
                BaoShiVO baoShiVO4 = BaoShiVO.GetBaoShiVO(data5.ID);
                if (baoShiVO4 != null)
                {
                    this.XiangQianXuQiu.transform.FindChild("txtInfo").GetComponent<UILabel>().text = baoShiVO4.InsertLv + TMLocalization.Get("STR_JIEYISHANGZHUANGBEI2705");
                    if (AldaRix.GameEngine.Logic.Context.IsMultiLanguage)
                    {
                        this.XiangQianXuQiu.transform.FindChild("txtInfo").GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_JIEYISHANGZHUANGBEI77"), baoShiVO4.InsertLv);
                    }
                    this.XiangQianXuQiu.gameObject.SetActive(true);
                    this.BaoShiPoint.transform.FindChild("txtInfo").GetComponent<UILabel>().text = TMLocalization.Get("STR_BAOSHIDIANSHU156") + GemStonePointVO.GetPointByGoodId(data5.ID);
                    this.BaoShiPoint.gameObject.SetActive(!AldaRix.GameEngine.Logic.Global.IsForbidFun(359, false));
                }
                else
                {
                    this.XiangQianXuQiu.gameObject.SetActive(false);
                    this.BaoShiPoint.gameObject.SetActive(false);
                }
            }
        }
        else if (goodsOwner == GoodsOwnerTypes.SelfStall)
        {
            if (null != this.m_BtnShangJia && goodsData.Binding <= 0 && !GoodsManager.IsTimeLimitGoods(goodsData))
            {
                GoodVO data6 = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
                if (data6 != null)
                {
                    categoriy = data6.Categoriy;
                    if (categoriy != 50 && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BaiTan, false, false) && data6.Categoriy != 710)
                    {
                        NGUITools.SetActive(this.m_BtnShangJia.gameObject, true);
                    }
                }
                else
                {
                    NGUITools.SetActive(this.m_BtnShangJia.gameObject, false);
                }
            }
            GoodVO data7 = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
            if (data7 != null && data7.Categoriy == 90)
            {
                this.GoodsProperty.gameObject.transform.localPosition = new Vector2(188f, -64f);
                BaoShiVO baoShiVO5 = BaoShiVO.GetBaoShiVO(data7.ID);
                if (baoShiVO5 != null)
                {
                    this.XiangQianXuQiu.transform.FindChild("txtInfo").GetComponent<UILabel>().text = baoShiVO5.InsertLv + TMLocalization.Get("STR_JIEYISHANGZHUANGBEI2705");
                    if (AldaRix.GameEngine.Logic.Context.IsMultiLanguage)
                    {
                        this.XiangQianXuQiu.transform.FindChild("txtInfo").GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_JIEYISHANGZHUANGBEI77"), baoShiVO5.InsertLv);
                    }
                    this.XiangQianXuQiu.gameObject.SetActive(true);
                    this.BaoShiPoint.transform.FindChild("txtInfo").GetComponent<UILabel>().text = TMLocalization.Get("STR_BAOSHIDIANSHU156") + GemStonePointVO.GetPointByGoodId(data7.ID);
                    this.BaoShiPoint.gameObject.SetActive(!AldaRix.GameEngine.Logic.Global.IsForbidFun(359, false));
                }
                else
                {
                    this.XiangQianXuQiu.gameObject.SetActive(false);
                    this.BaoShiPoint.gameObject.SetActive(false);
                }
            }
        }
        else if (goodsOwner == GoodsOwnerTypes.Guide)
        {
            if (GoodsManager.CanDirectUseGoods(goodsData.GoodsID, false))
            {
                NGUITools.SetActive(this.ShiyongIcon.gameObject, true);
            }
            else
            {
                GoodVO data8 = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
                if (data8 != null)
                {
                    categoriy = data8.Categoriy;
                    if (categoriy == 301 || categoriy == 302)
                    {
                        NGUITools.SetActive(this.ShiyongIcon.gameObject, true);
                    }
                }
                else
                {
                    NGUITools.SetActive(this.ShiyongIcon.gameObject, false);
                }
            }
        }
        else if (goodsOwner == GoodsOwnerTypes.SysGifts)
        {
            if (this.DaoJiShi != null)
            {
                this.DaoJiShi.SetActive(false);
            }
            GoodVO data9 = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
            if (data9 != null)
            {
                if (data9.Categoriy == 90)
                {
                    BaoShiVO baoShiVO6 = BaoShiVO.GetBaoShiVO(data9.ID);
                    this.GoodsProperty.gameObject.transform.localPosition = new Vector2(188f, -64f);
                    if (baoShiVO6 != null)
                    {
                        this.XiangQianXuQiu.transform.FindChild("txtInfo").GetComponent<UILabel>().text = baoShiVO6.InsertLv + TMLocalization.Get("STR_JIEYISHANGZHUANGBEI2705");
                        if (AldaRix.GameEngine.Logic.Context.IsMultiLanguage)
                        {
                            this.XiangQianXuQiu.transform.FindChild("txtInfo").GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_JIEYISHANGZHUANGBEI77"), baoShiVO6.InsertLv);
                        }
                        this.XiangQianXuQiu.gameObject.SetActive(true);
                        this.BaoShiPoint.transform.FindChild("txtInfo").GetComponent<UILabel>().text = TMLocalization.Get("STR_BAOSHIDIANSHU156") + GemStonePointVO.GetPointByGoodId(data9.ID);
                        this.BaoShiPoint.gameObject.SetActive(!AldaRix.GameEngine.Logic.Global.IsForbidFun(359, false));
                    }
                    else
                    {
                        this.XiangQianXuQiu.gameObject.SetActive(false);
                        this.BaoShiPoint.gameObject.SetActive(false);
                    }
                }
                else if (GoodsManager.IsFashion(data9) && !string.IsNullOrEmpty(data9.ToTypeProperty))
                {
                    this.ProcessShiZhuangTips(data9);
                }
                else
                {
                    this.GoodsProperty.gameObject.transform.localPosition = new Vector2(188f, 18f);
                    this.XiangQianXuQiu.gameObject.SetActive(false);
                }
            }
        }
        else if (goodsOwner == GoodsOwnerTypes.OtherRole)
        {
            if (this.DaoJiShi != null)
            {
                this.DaoJiShi.SetActive(false);
            }
            GoodVO data10 = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
            if (data10 != null && data10.Categoriy == 90)
            {
                BaoShiVO baoShiVO7 = BaoShiVO.GetBaoShiVO(data10.ID);
                this.GoodsProperty.gameObject.transform.localPosition = new Vector2(188f, -64f);
                if (baoShiVO7 != null)
                {
                    this.XiangQianXuQiu.transform.FindChild("txtInfo").GetComponent<UILabel>().text = baoShiVO7.InsertLv + TMLocalization.Get("STR_JIEYISHANGZHUANGBEI2705");
                    if (AldaRix.GameEngine.Logic.Context.IsMultiLanguage)
                    {
                        this.XiangQianXuQiu.transform.FindChild("txtInfo").GetComponent<UILabel>().text = string.Format(TMLocalization.Get("STR_JIEYISHANGZHUANGBEI77"), baoShiVO7.InsertLv);
                    }
                    this.XiangQianXuQiu.gameObject.SetActive(true);
                    this.BaoShiPoint.transform.FindChild("txtInfo").GetComponent<UILabel>().text = TMLocalization.Get("STR_BAOSHIDIANSHU156") + GemStonePointVO.GetPointByGoodId(data10.ID);
                    this.BaoShiPoint.gameObject.SetActive(!AldaRix.GameEngine.Logic.Global.IsForbidFun(359, false));
                }
                else
                {
                    this.XiangQianXuQiu.gameObject.SetActive(false);
                    this.BaoShiPoint.gameObject.SetActive(false);
                }
            }
        }
        // Category 400 runs after the owner branches, so it hides the price, FootIntroTxtNum and
        // the action buttons for any owner.
        if (data != null && data.Categoriy == 400)
        {
            this.FootIntroTxtNum.gameObject.SetActive(false);
            this.txtSalePrice.gameObject.SetActive(false);
            NGUITools.SetActive(this.m_ChaiFen.gameObject, false);
            NGUITools.SetActive(this.ChushouIcon.gameObject, false);
            NGUITools.SetActive(this.FootBuy, false);
            NGUITools.SetActive(this.ShiyongIcon.gameObject, false);
            NGUITools.SetActive(this.m_BtnShangJia.gameObject, false);
            NGUITools.SetActive(this.btnXiangQian.gameObject, false);
        }
        // Uses the field _goodsData, not the argument. The countdown text comes from
        // CalcFashionLeftTime, which also reports through the ref flag whether to recolor the
        // value.
        if (GoodsManager.IsFashion(this._goodsData))
        {
            if (null != this.DaoJiShi)
            {
                this.DaoJiShi.SetActive(true);
                this.DaoJiShiLbl.text = TMLocalization.Get("STR_XIANSHI113");
                bool active = false;
                this.DaoJishiValue.text = FashionClothItem.CalcFashionLeftTime(goodsData, data, ref active);
                if (active)
                {
                    this.DaoJishiValue.color = DalbeNo.HexToColorEx(16338767u);
                }
                // openTimeLimit becomes true only when the item has a positive Time and a
                // non-empty GainTime. Nothing here sets it back to false.
                if (data != null && data.Time > 0 && !string.IsNullOrEmpty(goodsData.GainTime))
                {
                    this.openTimeLimit = true;
                }
            }
            // Unequipped fashion in the fashion system always gets the share button, with the same
            // chat handler.
            if (goodsOwner == GoodsOwnerTypes.SelfFashionSystemNoEquip && this.m_ShowBtn != null)
            {
                this.m_ShowBtn.gameObject.SetActive(true);
                this.m_ShowBtn.MouseLeftButtonUp = delegate(GameObject s)
                {
                    ChatUILogic chatUILogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChatUI) as ChatUILogic;
                    if (chatUILogic != null)
                    {
                        if (chatUILogic.isOpen())
                        {
                            chatUILogic.ProcessClickGoods(this._goodsData);
                        }
                        else
                        {
                            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ChatUI, true, true, true, true, null);
                            chatUILogic.ProcessClickGoods(this._goodsData);
                        }
                    }
                };
            }
            GoodVO data11 = ConfigVO<GoodVO>.Instance.GetData(this._goodsData.GoodsID);
            // FuLing panels need category other than 273, Fashion opened, and function 353 not
            // forbidden. The button update is limited to owned fashion contexts.
            if (data11 != null && data11.Categoriy != 273 && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Fashion, false, false) && !AldaRix.GameEngine.Logic.Global.IsForbidFun(353, false))
            {
                if (this.fashionFuLingRoot != null)
                {
                    this.fashionFuLingRoot.SetActive(true);
                }
                if (goodsData != null)
                {
                    this.updateFashionFuLingPropertyUI();
                }
                if (goodsOwner == GoodsOwnerTypes.SelfBag || goodsOwner == GoodsOwnerTypes.SelfFashionSystemEquip || goodsOwner == GoodsOwnerTypes.SelfFashionSystemNoEquip)
                {
                    this.updateFashionFuLingButton();
                }
            }
        }
        // Time-limited gift packages reuse the same countdown display and computation as fashion.
        if (GoodsManager.IsTimeLimitGiftPackage(this._goodsData) && null != this.DaoJiShi)
        {
            this.DaoJiShi.SetActive(true);
            this.DaoJiShiLbl.text = TMLocalization.Get("STR_XIANSHI113");
            bool active2 = false;
            this.DaoJishiValue.text = FashionClothItem.CalcFashionLeftTime(goodsData, data, ref active2);
            if (active2)
            {
                this.DaoJishiValue.color = DalbeNo.HexToColorEx(16338767u);
            }
            if (data != null && data.Time > 0 && !string.IsNullOrEmpty(goodsData.GainTime))
            {
                this.openTimeLimit = true;
            }
        }
        // The && chain stops at the first failing check, so IsSpirtGoods runs only for SelfBag
        // with m_LianLing present. Unlike the other forbid checks here, function 367 is checked
        // with true as its second argument.
        if (this.m_LianLing != null && goodsOwner == GoodsOwnerTypes.SelfBag && !AldaRix.GameEngine.Logic.Global.IsForbidFun(367, true) && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.GodHead, false, false) && GoodsSpiritVO.IsSpirtGoods(data.ID))
        {
            this.m_LianLing.gameObject.SetActive(true);
        }
        // Set after all toggles so MenusList lays out only the buttons that ended up visible. The
        // category 50 early return skips this step.
        this.MenusList.repositionNow = true;
    }
}
