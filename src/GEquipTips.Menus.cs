/*
 * Builds the action-button row of an item tip by deciding which buttons are visible and what their
 * clicks do, from the item's config record, its live state (equipped, bound, identified, gem list,
 * sale prices), whether game functions are open, and the mode of the shared backpack window.
 * SetMenus first hides every child of Menus, then runs a first branch for Own or SelfOnSale items
 * and a second if/else chain keyed mostly on the owner type, and ends with a tail shared by both.
 * Within each branch later SetActive calls override earlier ones, so the order of the checks
 * decides the final state. Click handlers are assigned with '=', so each call replaces the
 * handlers of the previous tip. Equipped Own items return early and skip the second chain and the
 * tail.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using System;
using UnityEngine;

public partial class GEquipTips : MonoBehaviour
{
    /// <summary>
    /// Takes the owner context, the item and a flag that switches Own, unequipped items between the
    /// general bag menu and the self-bag menu. It works through the component's button fields,
    /// GIcon, ShowData and BuyOnePrice.
    /// </summary>
    private void SetMenus(GoodsOwnerTypes goodsOwner, GoodsData goodsData, bool selfBagOnly)
    {
        // A null item returns before anything is hidden, so the buttons of the previous tip stay
        // as they were.
        if (goodsData == null)
        {
            return;
        }
        // Every button starts hidden, so each branch below only has to switch on what applies.
        NGUITools.SetActiveChildren(Menus.gameObject, false);
        if (EmptyBox != null)
        {
            NGUITools.SetActive(EmptyBox.gameObject, false);
        }
        m_BtnMaxNum.isEnabled = false;
        // The item's config record is looked up by GoodsID; its Categoriy, quality, suit,
        // occupation and sale status drive nearly every check below.
        GoodVO data = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
        // Set only in the Own branch and read only there.
        int categoriy;
        if (goodsOwner == GoodsOwnerTypes.Own)
        {
            categoriy = data.Categoriy;
            //拆解
            NGUITools.SetActive(chaiJieIcon.gameObject, QualityEffectVO.CanAnaylyse(data.GoodsQuality) && goodsData.RongLianLevel >= data.SuitID * 10 && goodsData.Using != 1 && data.Categoriy != 9 && data.Categoriy != 500 && data.Categoriy != 720);
            if (rongLianBtn != null)
            {
                NGUITools.SetActive(rongLianBtn.gameObject, false);
            }

            if (null != m_ShowBtn)
            {
                m_ShowBtn.gameObject.SetActive(true);
            }
            // Listing is offered for unbound items that are not in use (Using <= 0) once the
            // BaiTan function is open. The bag branch below may hide it again.
            if (m_BtnShangJia != null && goodsData.Binding == 0 && goodsData.Using <= 0 && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BaiTan, false))
            {
                m_BtnShangJia.gameObject.SetActive(true);
            }

            // The whole block runs only when all six button fields are assigned. The first four
            // buttons share one rule: category 0 to 32 excluding 9 and 10, or mount equipment, and
            // the item must be equipped (Using == 1). Each button also needs its own function to
            // be open.
            if (qiangHuaBtn != null && xiangQianBtn != null && zhaiChuBtn != null && ZhuiJia != null && JinJie != null && JingLian != null)
            {
                //强化按钮的显示问题
                NGUITools.SetActive(qiangHuaBtn.gameObject, ((data.Categoriy >= 0 && data.Categoriy <= 32 && data.Categoriy != 9 && data.Categoriy != 10) || EquipManager.IsMountEquip(data)) && goodsData.Using == 1 && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Qianghua, false));

                //注灵按钮的显示问题
                NGUITools.SetActive(ZhuiJia.gameObject, ((data.Categoriy >= 0 && data.Categoriy <= 32 && data.Categoriy != 9 && data.Categoriy != 10) || EquipManager.IsMountEquip(data)) && goodsData.Using == 1 && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.EquipZhuLing, false));

                //镜炼按钮显示问题
                NGUITools.SetActive(JingLian.gameObject, ((data.Categoriy >= 0 && data.Categoriy <= 32 && data.Categoriy != 9 && data.Categoriy != 10) || EquipManager.IsMountEquip(data)) && goodsData.Using == 1 && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.JingLian, false));

                //宝石显示问题
                NGUITools.SetActive(xiangQianBtn.gameObject, ((data.Categoriy >= 0 && data.Categoriy <= 32 && data.Categoriy != 9 && data.Categoriy != 10) || EquipManager.IsMountEquip(data)) && goodsData.Using == 1 && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BaoShiEquip, false));

                // Category 500 at quality 4 with MingWen open always shows the advance button;
                // every other item asks CanJinJie.
                if (data.Categoriy == 500 && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MingWen, false) && data.GoodsQuality == 4)
                {
                    NGUITools.SetActive(JinJie.gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(JinJie.gameObject, CanJinJie());
                }
                
                // Runs after the shared rule above, so category 500 items show the enhance button
                // even when that rule hid it.
                if (data.Categoriy == 500)
                {
                    NGUITools.SetActive(qiangHuaBtn.gameObject, true);
                }

                //摘宝石显示问题
                bool flag = false;
                if (goodsData != null)
                {
                    // Jewellist holds '|'-separated entries. The remove-gem button needs at least
                    // one entry whose converted value exceeds 10. For example, "0|15|0" sets the
                    // flag at the second entry and stops the loop.
                    string[] array = goodsData.Jewellist.Split(new char[]
                    {
                        '|'
                    });
                    // i runs from 1 to the entry count and reads entry i-1.
                    for (int i = 1; i <= array.Length; i++)
                    {
                        if (array.Length >= i)
                        {
                            string text = array[i - 1];
                            if (AldaRix.GameEngine.Logic.Global.SafeConvertToInt64(text) > 10L)
                            {
                                flag = true;
                                break;
                            }
                        }
                    }
                }
                // Besides a gem entry over 10, removal needs category 0 to 32 or mount equipment,
                // a category other than 9 and 10, and the BaoShiEquip function open.
                NGUITools.SetActive(zhaiChuBtn.gameObject, ((data.Categoriy >= 0 && data.Categoriy <= 32) || EquipManager.IsMountEquip(goodsData)) && (data.Categoriy != 9 && data.Categoriy != 10 && flag != false) && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BaoShiEquip, false));
            }

            // Equipped items get the unequip button, and categories 9 and 10 also get a view
            // button that reports CheckPet through TipsCallBack.
            if (goodsData.Using == 1)
            {
                if (categoriy == 9 || categoriy == 10)
                {
                    ChaKanIcon.MouseLeftButtonUp = delegate (GameObject s)
                    {
                        this.TipsCallBack(TipsOperationTypes.CheckPet, 0, HandTypes.None);
                    };
                    NGUITools.SetActive(ChaKanIcon.gameObject, true);
                }

                NGUITools.SetActive(XiexiaIcon.gameObject, true);
                // The early return below skips the final reposition, so the list is marked for
                // layout here.
                MenusList.repositionNow = true;
                // The footer and panel clip region are moved to fixed coordinates for the equipped
                // layout.
                FootIntro.transform.localPosition = new Vector2(8f, -57f);
                PropsPanel.baseClipRegion = new Vector4(186f, -187f, 391f, 547f);
                // Returning here skips the second branch chain and the shared tail: recycle label,
                // pet skill, footer visibility and the identify button.
                return;
            }
            else
            {
                // General bag menu: store and sell are shown first (sell not for categories 9 and
                // 720), then the checks that follow may override them.
                if (!selfBagOnly)
                {
                    NGUITools.SetActive(FangruIcon.gameObject, true);
                    NGUITools.SetActive(BtnSell.gameObject, data.Categoriy != 9 && data.Categoriy != 720);
                    if (goodsOwner == GoodsOwnerTypes.SelfStall)
                    {
                        NGUITools.SetActive(FangruIcon.gameObject, false);
                        NGUITools.SetActive(BtnSell.gameObject, false);
                        NGUITools.SetActive(m_BtnShangJia.gameObject, GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BaiTan, false));
                    }
                    // When the icon is flagged for sale display, the take-back button replaces
                    // store and sell.
                    if (this.GIcon != null && this.GIcon.ShowSallIcon == true)
                    {
                        NGUITools.SetActive(QuhuiIcon.gameObject, true);
                        NGUITools.SetActive(FangruIcon.gameObject, false);
                        NGUITools.SetActive(BtnSell.gameObject, false);
                    }

                    // The backpack window's mode is checked last, so it wins. Trade mode shows
                    // store instead of sell, and NpcGouMai or JinDanCangKu mode hides store.
                    CommonBackPackUILogic bag = CommonBackPackUILogic.CommonBackInstance;
                    if (bag != null && bag.isOpen())
                    {                        
                        if (bag.iBaoGuoMode == BaoGuoMode.JiaoYi)
                        {
                            NGUITools.SetActive(BtnSell.gameObject, false);
                            NGUITools.SetActive(FangruIcon.gameObject, true);
                        }

                        if (bag.iBaoGuoMode == BaoGuoMode.NpcGouMai || bag.iBaoGuoMode == BaoGuoMode.JinDanCangKu)
                        {
                            NGUITools.SetActive(FangruIcon.gameObject, false);
                        }
                    }
                    
                }
                else
                {
                    // Self-bag menu: categories 9 and 10 get a use button labelled as equip. Its
                    // click reports UsePet, or shows a hint and closes the tip while
                    // JingLingSystem is not open.
                    if (categoriy == 9 || categoriy == 10)
                    {
                        ShiYongIcon.MouseLeftButtonUp = delegate (GameObject s)
                        {
                            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.JingLingSystem, false))
                            {
                                Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIQI2611"), 0, MainHintLogic.HintIconType.Goods, -1,-1);
                                TipsCallBack(TipsOperationTypes.Close, 0, HandTypes.None);                               
                                return;
                            }

                            this.TipsCallBack(TipsOperationTypes.UsePet, 0, HandTypes.None);
                        };
                        NGUITools.SetActive(this.ShiYongIcon.gameObject, true);
                        ShiYongIcon.Label.text = TMLocalization.Get("STR_Common_Equip");//"装备"
                    }

                    // && binds tighter than ||, so wear is shown for identified items outside
                    // categories 9 and 10 when the item has no occupation, or when its occupation
                    // equals the role's and the category is not 7.
                    NGUITools.SetActive(BtnPeiDai.gameObject, categoriy != 9 && categoriy != 10 && goodsData.nIdentified == 1 && (data.ToOccupation != Occupation.None && categoriy != 7 && (int)data.ToOccupation == Global.Data.roleData.Occupation || data.ToOccupation == Occupation.None));
                    // Sell is hidden for categories 9 and 720, and recycle is shown only for those
                    // two categories.
                    NGUITools.SetActive(BtnSell.gameObject, categoriy != 9 && data.Categoriy != 720);
                    NGUITools.SetActive(huishouIcon.gameObject, data.Categoriy == 9 || data.Categoriy == 720);
                    // Destroy is shown only while the global tips flag is set. Nothing here hides
                    // it, because the opening hide already did.
                    if (Global.g_bIsTipsShowCuiHuiBtn)
                        m_BtnCuiHui.gameObject.SetActive(true);
                    // Category 7 replaces the smelt, disassemble, sell, list and wear settings
                    // above with a lone use button and a fresh click handler.
                    if (categoriy == 7)
                    {
                        NGUITools.SetActive(rongLianBtn.gameObject, false);//融炼按钮 
                        NGUITools.SetActive(chaiJieIcon.gameObject, false);//拆解按钮 
                        NGUITools.SetActive(BtnSell.gameObject, false);//出售按钮 
                        NGUITools.SetActive(m_BtnShangJia.gameObject, false);//上架按钮 
                        NGUITools.SetActive(BtnPeiDai.gameObject, false);//佩戴按钮 
                        NGUITools.SetActive(ShiYongIcon.gameObject, true);//使用
                        ShiYongIcon.Label.text = TMLocalization.Get("STR_Tips_ShiYong"); //"使用"
                        ShiYongIcon.MouseLeftButtonUp = (s) => { 
                        };
                    } 
                    else if (categoriy == 720)
                    {
                        NGUITools.SetActive(rongLianBtn.gameObject, false);
                        NGUITools.SetActive(chaiJieIcon.gameObject, false);
                        NGUITools.SetActive(BtnSell.gameObject, false);
                        bool isUsed = goodsData.Using == 1; //是否正在使用
                        bool isBinding = goodsData.Binding == 1; //是否绑定
                        NGUITools.SetActive(m_BtnShangJia.gameObject, GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BaiTan, false) && !isUsed && !isBinding);
                        NGUITools.SetActive(BtnPeiDai.gameObject, false);
                        NGUITools.SetActive(ShiYongIcon.gameObject, true);
                        NGUITools.SetActive(huishouIcon.gameObject, true);
                        ShiYongIcon.Label.text = TMLocalization.Get("STR_Tips_ShiYong");
                        // The use click first shows a hint while the Ornament function is closed,
                        // then stops if function 12103 is forbidden. Otherwise it opens the ShiPin
                        // fitting window and closes the tip.
                        ShiYongIcon.MouseLeftButtonUp = delegate (GameObject s)
                        {
                            //饰品功能还未开启
                            if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Ornament, false))
                            {
                                Super.HintMainText(TMLocalization.Get("STR_SHIPINXITONGHUANWEI146"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                                return;
                            }
                            if (Global.IsForbidFun(12103, true))
                            {
                                return;
                            }

                            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ShiPin_ZhuangPei, true, true, true, true, null);
                            TipsCallBack(TipsOperationTypes.Close, 0, HandTypes.None);
                        };
                    }
                }

                // Applies to both bag menus and runs after them. In trade mode only the store
                // button survives and every other action button is hidden.
                CommonBackPackUILogic CommonBackPackForm = CommonBackPackUILogic.CommonBackInstance;
                if (CommonBackPackForm != null && CommonBackPackForm.isOpen() && CommonBackPackForm.iBaoGuoMode == BaoGuoMode.JiaoYi)
                {
                    NGUITools.SetActive(FangruIcon.gameObject, true);
                    NGUITools.SetActive(BtnSell.gameObject, false);
                    NGUITools.SetActive(m_BtnShangJia.gameObject, false);
                    NGUITools.SetActive(BtnPeiDai.gameObject, false);
                    NGUITools.SetActive(JianDingIcon.gameObject, false);
                    NGUITools.SetActive(XiexiaIcon.gameObject, false);
                    NGUITools.SetActive(JiagongIcon.gameObject, false);
                    NGUITools.SetActive(QuhuiIcon.gameObject, false);
                    NGUITools.SetActive(m_BtnShangJia.gameObject, false);
                    NGUITools.SetActive(m_BtnCuiHui.gameObject, false);
                    NGUITools.SetActive(ChaKanIcon.gameObject, false);
                    NGUITools.SetActive(ToubaoBtn.gameObject, false);
                    NGUITools.SetActive(chaiJieIcon.gameObject, false);
                    NGUITools.SetActive(qiangHuaBtn.gameObject, false);
                    NGUITools.SetActive(JingLian.gameObject, false);
                    NGUITools.SetActive(ZhuiJia.gameObject, false);
                    NGUITools.SetActive(JinJie.gameObject, false);
                    NGUITools.SetActive(btnXiaJia.gameObject, false);
                    NGUITools.SetActive(rongLianBtn.gameObject, false);
                    NGUITools.SetActive(zhaiChuBtn.gameObject, false);
                    NGUITools.SetActive(fuMoBtn.gameObject, false);
                }

                // Only when no branch has shown the use button does it appear, and then only for
                // items that DuiHuanActivityVO accepts for exchange. Its click opens the FuLi
                // window and, if that window is open, jumps to OpenHappyDay.
                if(!ShiYongIcon.gameObject.activeSelf)
                {
                    ShiYongIcon.gameObject.SetActive(DuiHuanActivityVO.CanDuiHuan(goodsData.GoodsID));
                    if(ShiYongIcon.gameObject.activeSelf)
                    {
                        ShiYongIcon.MouseLeftButtonUp = delegate (GameObject s)
                        {
                            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FuLiLogic, true, true, true, true, null);
                            FuLiPartLogic fLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiLogic) as FuLiPartLogic;
                            if (fLogic != null && fLogic.isOpen())
                            {
                                fLogic.OpenHappyDay();
                            }
                       };
                    }

                }

            }
        }
        else if (goodsOwner == GoodsOwnerTypes.SelfOnSale)
        {
            // Items the player has on sale get the take-down button. The price label is hidden
            // first and is shown again only when a price is set.
            if (btnXiaJia != null)
            {
                NGUITools.SetActive(btnXiaJia.gameObject, true);
                txtSalePrice.gameObject.SetActive(false);
            }
            if (txtSalePrice != null)
            {
                // Gold price takes precedence. The diamond price is used only when SaleMoney1 is 0
                // or less, and with both at zero the label stays hidden.
                if (goodsData.SaleMoney1 > 0)
                {
                    txtSalePrice.text = goodsData.SaleMoney1.ToString();
                    if (xiaJiaSprite != null)
                    {
                        xiaJiaSprite.spriteName = "Gold";
                    }
                    txtSalePrice.gameObject.SetActive(true);
                }
                else if (goodsData.SaleYuanBao > 0)
                {
                    if (xiaJiaSprite != null)
                    {
                        xiaJiaSprite.spriteName = "Zuanshi";
                    }
                    txtSalePrice.text = goodsData.SaleYuanBao.ToString();
                    txtSalePrice.gameObject.SetActive(true);
                }
                //处理俄罗斯显示问题
                if (TMLocalization.CurLanguage == "ru")
                {
                    // In Russian the currency sprite beside the price is moved to a fixed
                    // position.
                    txtSalePrice.transform.parent.Find("Sprite").localPosition = new Vector3(-52, -10, 0);
                }
            }
            if (xiajiaNum != null)
            {
                // The count label is the localised prefix followed by GCount.
                xiajiaNum.text = TMLocalization.Get("STR_SHULIANG1292") + goodsData.GCount;
            }
        }
        // This starts a new chain that is evaluated for every owner type that gets here, including
        // Own items that are not equipped. The trade-shop total is BuyOnePrice times GCount, so 25
        // per unit for 4 units shows 100, always with the diamond sprite.
        if (goodsOwner == GoodsOwnerTypes.JiaoYiShuo)
        {
            BuyNumIcon.gameObject.SetActive(true);//设置出售数量的输入框
            if (txtSalePrice != null)
            {
                int price = this.BuyOnePrice * goodsData.GCount;
                txtSalePrice.text = price.ToString();
                if (xiaJiaSprite != null)
                {
                    xiaJiaSprite.spriteName = "Zuanshi";
                }
                txtSalePrice.gameObject.SetActive(true);
            }
            //处理俄罗斯显示问题
            if (TMLocalization.CurLanguage == "ru")
            {
                txtSalePrice.transform.parent.Find("Sprite").localPosition = new Vector3(-52, -10, 0);
            }
            if (xiajiaNum != null)
            {
                xiajiaNum.text = TMLocalization.Get("STR_SHULIANG1292") + goodsData.GCount;
            }
        }
        else if (goodsOwner == GoodsOwnerTypes.Exchange || goodsOwner == GoodsOwnerTypes.SelfPet || goodsOwner == GoodsOwnerTypes.SelfPet)
        {
            // Exchange and SelfPet items only get the take-back button.
            NGUITools.SetActive(QuhuiIcon.gameObject, true);
        }
        else if (goodsOwner == GoodsOwnerTypes.Lianlu)
        {
            NGUITools.SetActive(FangruIcon.gameObject, true);
        }
        else if (goodsOwner == GoodsOwnerTypes.LianLuChuanChen || goodsOwner == GoodsOwnerTypes.DaTianShi)
        {
            NGUITools.SetActive(QuhuiIcon.gameObject, true);
        }
        //摆摊显示
        else if (goodsOwner == GoodsOwnerTypes.SelfStall)
        {
            // Stall items can be listed when unbound (Binding <= 0), not time-limited, and BaiTan
            // is open.
            if (null != m_BtnShangJia 
                && 0 >= goodsData.Binding && !GoodsManager.IsTimeLimitGoods(goodsData))
            {
                NGUITools.SetActive(m_BtnShangJia.gameObject, GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BaiTan, false));
            }
        }
        else if (goodsOwner == GoodsOwnerTypes.ZhanMengZhiHuan)
        {
            // Alliance-exchange icons tagged "sell" get the list button. Otherwise they get the
            // quantity box, plus destroy when the role has a BHName and BHZhiWu is 0.
            if (this.GIcon != null && this.GIcon.Tag.ToString() == "sell")
            {
                m_BtnShangJia.gameObject.SetActive(GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.BaiTan, false));//上架按钮
            } else
            {
                BuyNumIcon.gameObject.SetActive(true);//设置出售数量的输入框
                m_BtnCuiHui.gameObject.SetActive(Global.Data.roleData.BHName != string.Empty && Global.Data.roleData.BHZhiWu == 0);//显示销毁按钮
            }
        }
        else if (goodsOwner == GoodsOwnerTypes.mallSale)
        {
            BuyNumIcon.gameObject.SetActive(true);
        }
        else if (goodsOwner == GoodsOwnerTypes.HunQi)
        {
            // HunQi tips hide the whole menu row and show only a select button whose label depends
            // on whether the icon's selection sprite is active.
            Menus.SetActive(false);
            if (BtnSelect != null)
            {
                BtnSelect.gameObject.SetActive(true);
                if(this.GIcon != null && this.GIcon.SelectSprite != null)
                {
                    BtnSelect.Label.text = this.GIcon.SelectSprite.gameObject.activeSelf ? TMLocalization.Get("STR_CHEXIAO2669") : TMLocalization.Get("STR_XUANZHONG2670"); //取消  //选中
                    // The state is read again at click time. An already selected icon raises
                    // DPSelectedItem with IDType 22 and any other raises it with IDType 21. Both
                    // then raise DPCloseTipsPart when it has subscribers.
                    BtnSelect.MouseLeftButtonUp = delegate (GameObject s)
                    {
                        if (this.GIcon.SelectSprite.gameObject.activeSelf)
                        {
                            DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 22 });
                            if (DPCloseTipsPart != null)
                            {
                                DPCloseTipsPart(this, new DPSelectedItemEventArgs());
                            }
                        }
                        else
                        {
                            DPSelectedItem(this, new DPSelectedItemEventArgs() { IDType = 21 });
                            if (DPCloseTipsPart != null)
                            {
                                DPCloseTipsPart(this, new DPSelectedItemEventArgs());
                            }
                        }
                    };
                }
            }
        }
        else if (goodsOwner == GoodsOwnerTypes.MingWenRight || ((goodsOwner == GoodsOwnerTypes.Own && data.Categoriy == 500) || (data.Categoriy >= 350 && data.Categoriy <= 369)))
        {
            // Same advance rule as in the Own branch, with a null check on the button.
            if (data.Categoriy == 500 && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MingWen, false) && data.GoodsQuality == 4)
            {
                if (JinJie != null)
                {
                    NGUITools.SetActive(JinJie.gameObject, true);
                }
            } 
            else if(JinJie != null)
            {
                NGUITools.SetActive(JinJie.gameObject, CanJinJie());
            }
            // The sell button follows the config SaleStatus: visible only when it equals 1.
            if(data.SaleStatus == 1)
            {
                BtnSell.gameObject.SetActive(true);
            } else
            {
                BtnSell.gameObject.SetActive(false);
            }
            
            // Wear is shown when the item has no occupation or its occupation equals the role's;
            // category 7 is not excluded here.
            NGUITools.SetActive(BtnPeiDai.gameObject, data.ToOccupation != Occupation.None && (int)data.ToOccupation == Global.Data.roleData.Occupation || data.ToOccupation == Occupation.None);

            // Categories 350 to 369 reuse the wear button: it equips from YuansuBag, removes from
            // YuanSuBody, and is hidden for any other owner.
            if(data.Categoriy >= 350 && data.Categoriy <= 369)
            {
                if (goodsOwner == GoodsOwnerTypes.YuansuBag)
                {
                    BtnPeiDai.transform.FindChild("Label").GetComponent<UILabel>().text = TMLocalization.Get("STR_Tips_PeiDai");
                }
                else if (goodsOwner == GoodsOwnerTypes.YuanSuBody)
                {
                    BtnPeiDai.transform.FindChild("Label").GetComponent<UILabel>().text = TMLocalization.Get("STR_Tips_XieXia");
                }
                else
                {
                    BtnPeiDai.gameObject.SetActive(false);
                }
            }
            
            // Category 500 clicks need MingWen open and function 351 not forbidden. If the MingWen
            // window instance exists, the item is fitted, after opening the window first when it
            // is closed, and the tip closes.
            BtnPeiDai.MouseLeftButtonUp = delegate (GameObject s)
            {
                if(data != null && data.Categoriy == 500)
                {
                    //铭文按钮
                    if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MingWen, false))
                    {
                        Super.HintMainText(TMLocalization.Get("STR_MINGWENXITONGHUANWEI2671"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                        return;
                    }

                    if (Global.IsForbidFun(351, true))
                    {
                        return;
                    }

                    MingWenLogic mMingWenLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;
                    if (mMingWenLogic != null)
                    {
                        if (mMingWenLogic.isOpen())
                        {
                            mMingWenLogic.ZhuangPeiMW(goodsData);
                            TipsCallBack(TipsOperationTypes.Close, 0, HandTypes.None);
                        }
                        else
                        {
                            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MingWenUI, true, true, true, true, null);
                            mMingWenLogic.ZhuangPeiMW(goodsData);
                            TipsCallBack(TipsOperationTypes.Close, 0, HandTypes.None);
                        }
                    }
                    
                }
                else if(data != null && data.Categoriy >= 350 && data.Categoriy <= 369)
                {
                    // Mode 1 is passed from the bag and mode 2 from the body; the tip closes
                    // either way, even for other owners.
                    if (goodsOwner == GoodsOwnerTypes.YuansuBag)
                    {
                        HeartOfElementsDataManager.HandleHeartOfElements(1, goodsData);
                    }
                    else if (goodsOwner == GoodsOwnerTypes.YuanSuBody)
                    {
                        HeartOfElementsDataManager.HandleHeartOfElements(2, goodsData);
                    }
                    TipsCallBack(TipsOperationTypes.Close, 0, HandTypes.None);
                }

            };

            // Category 500 also gets the recycle button, which hands the item to MingWenHuiShou.
            if (data != null && data.Categoriy == 500)
            {
                BtnMingWenHuiShou.gameObject.SetActive(true);
                BtnMingWenHuiShou.MouseLeftButtonUp = delegate (GameObject s)
                {
                    MingWenHuiShou(goodsData);
                };
            }
            // Categories 350 to 369 outside SysGifts and None turn the take-back button into an
            // upgrade button. It checks the MingWen function, opens the level-up window, passes
            // the item to it if it opened, and closes the tip.
            if (data != null && data.Categoriy >= 350 && data.Categoriy <= 369 && goodsOwner != GoodsOwnerTypes.SysGifts && goodsOwner != GoodsOwnerTypes.None)
            {
                QuhuiIcon.gameObject.SetActive(true);
                QuhuiIcon.transform.FindChild("Label").GetComponent<UILabel>().text = TMLocalization.Get("STR_SHENGJI276");
                QuhuiIcon.MouseLeftButtonUp = delegate (GameObject s)
                {
                    if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MingWen, false))
                    {
                        Super.HintMainText(TMLocalization.Get("STR_JINGLINGZHIXINGONGNENG104"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                        return;
                    }

                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ElementHeartLvUp, true, false, true, true, null);
                    ElementHeartLvUpLogic ehu = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ElementHeartLvUp) as ElementHeartLvUpLogic;

                    if (ehu != null && ehu.isOpen())
                    {
                        ehu.MainLogic(goodsData);
                    }

                    TipsCallBack(TipsOperationTypes.Close, 0, HandTypes.None);
                };
            }

        }
        else if(goodsOwner == GoodsOwnerTypes.MingWenLeft)
        {
            this.XiexiaIcon.gameObject.SetActive(true);
        }
        else if(goodsOwner == GoodsOwnerTypes.MingWenHuiShouLeft)
        {
            // The left recycle slot gets a take-back button that, once MingWen is open and 351 is
            // not forbidden, moves the item back to the backpack through the open MingWen window.
            this.MingWenQuHuiHuiShou.gameObject.SetActive(true);
            MingWenQuHuiHuiShou.MouseLeftButtonUp = delegate (GameObject s)
            {
                //铭文按钮
                if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.MingWen, false))
                {
                    Super.HintMainText(TMLocalization.Get("STR_MINGWENXITONGHUANWEI2671"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    return;
                }

                if(Global.IsForbidFun(351, true))
                {
                    return;
                }

                MingWenLogic mMingWenLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;
                if (mMingWenLogic != null && mMingWenLogic.isOpen())
                {
                    mMingWenLogic.SetMingWenToBackPack(goodsData);
                    TipsCallBack(TipsOperationTypes.Close, 0, HandTypes.None);
                }
                
            };
        }
        else if(goodsOwner == GoodsOwnerTypes.MingWenHuiShouRight)
        {
            BtnMingWenHuiShou.gameObject.SetActive(true);
            BtnMingWenHuiShou.MouseLeftButtonUp = delegate (GameObject s)
            {
                MingWenHuiShou(goodsData);
            };
        }

        // The recycle label text is reset on every call that gets this far, whatever branch ran.
        if (huishouIcon != null)
        {
            huishouIcon.Label.text = TMLocalization.Get("STR_Backpack_BtnRecycle");
        }
        //宠物技能相关的读表
        if (data.Categoriy == 9)
        {
            this.SetPetSkill();
        }
        else if (null != this.shouHuSkill)
        {
            this.shouHuSkill.SetActive(false);
        }

        // The footer is hidden for categories 9, 500, 720 and 350 to 369 and shown for all others.
        FootIntro.SetActive(data.Categoriy != 9);
        if(data.Categoriy == 500 || data.Categoriy == 720)
        {
            FootIntro.SetActive(false);
        } else if(data.Categoriy >= 350 && data.Categoriy <= 369)
        {
            FootIntro.SetActive(false);
        }


        // The lookup uses ShowData.Id rather than the goodsData argument. Identify is offered only
        // when the item is unidentified and the lookup found it.
        GoodsData itemInfo = GoodsManager.GetGoodsDataByDbID(this.ShowData.Id, null);       
        JianDingIcon.gameObject.SetActive(goodsData.nIdentified == 0 && itemInfo != null);
        // Marks the button list for layout after all the visibility changes.
        MenusList.repositionNow = true;
    }
}
