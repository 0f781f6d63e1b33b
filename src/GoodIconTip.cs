/*
 * Shows item tooltips in a message-box-level window and picks a goods tip part or an equipment tip
 * part from the item's category, which GoodVOLogic reads from the goods ID. Each public ShowTip
 * overload checks its input, chooses a route, and calls ShowGoodsTipWindow or ShowEquipTipWindow.
 * Those methods load prefab parts on first use through LoadTips, parent them under the window
 * panel, set their depths with SetDepth, wire close and selection callbacks, and render the item.
 * For equipment not currently worn, the worn item in the matching slot is rendered in a second
 * equipment part beside the first, and a hand switch recomputes that comparison. Shared state
 * (_GoodData, _goodsOwner, HandValue, gdLeft, gdRight, IsWaitting and the static TipsSender) is
 * reset by the close methods, and IsWaitting holds back new tips until NotifyGetGoodsDataByDBID
 * delivers a chat item fetched from the server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AldaRix.UIEngine;
using AldaRix.GameFramework;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;

public class GoodIconTip : TMUIBase
{
    /// <summary>
    /// Prefab names handed to LoadTips, which puts them under the MU2Prefabs/UI/GoodIcon/ resource
    /// folder; each part is loaded once and then kept in its field.
    /// </summary>
    private const string n_GGoodTipsPart = "GGoodTipsPart";
    private const string n_GEquipTipsPart = "GEquipTipsPart";
    private const string n_GEquipResultTipsPart = "GEquipResultTipsPart";
    private const string n_PiliangUsePart = "PiliangUsePart";

    /// <summary>
    /// Static, so it is shared by every instance; both close methods set it back to null.
    /// </summary>
    public static IGoodTipSender TipsSender = null;
    /// <summary>
    /// Key read from the dictionary that GoodsManager.GetCompareAttributeInfo returns, to learn
    /// which hand the comparison targets; it is only read when the comparison result is to be
    /// shown.
    /// </summary>
    public static int HandKey = 122;

    /// <summary>
    /// Localized unit names built once, when the class is first initialized, so they use the
    /// language loaded at that moment. The array has 14 entries, the same count as PriceIconUnits,
    /// so any index that is valid for one is valid for the other.
    /// </summary>
    public static string[] PriceInfoUnits =
            {
                TMLocalization.Get("STR_Common_Gold"),     
                TMLocalization.Get("STR_JIFEN1058"),       
                TMLocalization.Get("STR_GUAJI_ZuanShi"),
                TMLocalization.Get("STR_FENZUAN2333"),     
                TMLocalization.Get("STR_Common_Gold"),     
                TMLocalization.Get("STR_JUNGONG6106"),            
                TMLocalization.Get("STR_ZHANMENGGONGXIAN2973"),   
                TMLocalization.Get("STR_MainUI_ChengJiu"),         
                TMLocalization.Get("STR_SHENGWANG1969"),		
                TMLocalization.Get("STR_ZHANHUNBI6107"),              
                TMLocalization.Get("STR_JINGLINGBI5424"),             
                TMLocalization.Get("STR_YONGSHIJIFEN6108"),           
                TMLocalization.Get("STR_ZHANCHANGBI6109"),           
                TMLocalization.Get("STR_HUNJING6110"),
            };

    /// <summary>
    /// Sprite names for the same 14 price units; two of the entries are empty strings.
    /// </summary>
    public static string[] PriceIconUnits =
            {
                "Gold",     
                "moneyJifen",       
                "Zuanshi",
                "Bangzuan",     
                "Bangjin",     
                "", 	//Hand               
                "Zhangong",     
                "Chengjiuyinji",      
                "Shengwangyinji",		
                "HuoBi_ZhanHunDaiBi",              
                "HuoBi_JingLingDaiBi",              
                "HuoBi_YongShiDaiBi",           
                "",           
                "HuoBi_HunJing",
            };

    /// <summary>
    /// Raised at the very end of Close with empty event arguments, after base.Close has run, so a
    /// subscriber sees the window already closed.
    /// </summary>
    public DPSelectedItemEventHandler DPCloseTipsPart;    
    private GGoodTips goodTipsPart;
    private GEquipTips equipTipsPart;
    private PiliangUsePart piliangUsePart;         
    /// <summary>
    /// Second equipment part, loaded from its own prefab, that renders the currently worn item next
    /// to the inspected one for comparison.
    /// </summary>
    private GEquipTips m_GEquipTipsPartResult;
    /// <summary>
    /// Set when a chat item has to be fetched from the server. While it is true, most ShowTip
    /// overloads and ShowRenWuZhuangBeiTip return at once. It is cleared by
    /// NotifyGetGoodsDataByDBID, by InitializeComponent and by both close methods.
    /// </summary>
    public bool IsWaitting = false;

    /// <summary>
    /// Item currently displayed. SetMingWenEffect reads it on close, and the hand-switch callbacks
    /// reuse it to recompute the comparison, so it must stay set for as long as a tip is open.
    /// </summary>
    private GoodsData _GoodData;
    private GoodsOwnerTypes _goodsOwner = GoodsOwnerTypes.None;
    /// <summary>
    /// Hand targeted by the current comparison, with -1 meaning none. ShowEquipTipWindow and the
    /// hand-switch callbacks write it; GetWearData and ShowWearEquipTipWindow read it to choose
    /// which worn weapon to show.
    /// </summary>
    public int HandValue = -1;  
    
    /// <summary>
    /// Worn left-hand and right-hand items for the inspected item's category. They are cached by
    /// GetWearData and ShowWearEquipTipWindow so the hand-switch callback can render the one that
    /// matches the chosen hand.
    /// </summary>
    GoodsData gdLeft;
    GoodsData gdRight;	  
    

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_GoodIconTip;
    }    

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
    }

    /// <summary>
    /// Reopening a window that is already open goes through Close first, so the close cleanup and
    /// DPCloseTipsPart run before the prefab layout is loaded again and the form is opened.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            this.Close();
        }
        base.Open();
        m_bIsFullScreenUI = false;
        
        this.LoadUIByPath(UIConst.UI_GOODICONTIPNEW_PATAH);
        this.OpenForm();
    }

    public override void Close()
    {
		// Stops the coroutines running on the panel, such as DelayShowEquipPart, so they cannot
		// toggle parts that belong to a window being closed.
		if (aTmUIPanel != null)
        {
			aTmUIPanel.StopAllCoroutines();
        }

        //需要在l主界面关闭前先关闭更小的界面
        if(goodTipsPart != null)
        {
            goodTipsPart.CloseBak(true);
        }
        if(equipTipsPart != null)
        {
            equipTipsPart.CloseBak();
        }

        // Called on every close, whichever part was showing, as long as the skill UI is open.
        if (SkillUILogic.Instance != null && SkillUILogic.Instance.isOpen())
        {
            SkillUILogic.Instance.ShowSkeletonModel();
        }
        base.Close();

        // The callback runs after base.Close, which is why subscribers see the closed state.
        if (DPCloseTipsPart != null)
        {
            DPCloseTipsPart(this,new DPSelectedItemEventArgs());  
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        if (bSuccess && aTmUIPanel != null)
        {
            // Moves the loaded panel 2000 units back along z and resets its scale; for example, a
            // local z of 0 becomes -2000 while x and y stay the same.
            aTmUIPanel.transform.localPosition = new Vector3(aTmUIPanel.transform.localPosition.x, aTmUIPanel.transform.localPosition.y, aTmUIPanel.transform.localPosition.z - 2000);
            aTmUIPanel.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// If loading fails, the window just closes. Otherwise, while the special stage is active and
    /// an NPC dialog is open, the panel is reparented under the special stage. The pending flag,
    /// the current item and the owner are then reset so each load starts without a stale tip.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if(!bSuccess)
        {
            Close();
            return;
        }

        
        if(GameAppRoot.m_MainGame.SpecialStage.gameObject.activeInHierarchy && PlayZone.GetInstance().NpcDialogPart!=null && PlayZone.GetInstance().NpcDialogPart.isOpen())
        {
            aTmUIPanel.transform.SetParent(GameAppRoot.m_MainGame.SpecialStage.transform);
        }
        IsWaitting = false;
        _GoodData = null;
        _goodsOwner = GoodsOwnerTypes.None;
    }

    public GEquipTips EquipTipPart
    {
        get { return equipTipsPart;}
    }

    public GGoodTips GoodTipsPart
    {
        get { return goodTipsPart; }
    }

    /// <summary>
    /// Needs equipTipsPart to exist already; the field is null until an equipment tip has been
    /// shown at least once.
    /// </summary>
    public void HideBtns()
    {
        equipTipsPart.Menus.SetActive(false);
    }

    #region 显示界面
    /// <summary>
    /// 包括物品，非武器，防具，饰品 显示Tips
    /// </summary>
    /// <param name="tipType"></param>
    /// <param name="goodsOwner"></param>
    /// <param name="goodData"></param>
    public void ShowTip(IGoodTipSender sender, TipTypes tipType, GoodsOwnerTypes goodsOwner, GoodsData goodData, bool isSelfData = true, RoleEquipData RoleEquipPartData = null, bool SelfBagOnly = true,bool uiBackground = true,bool IsBangDing=false)
    {
        // Returns early while a chat fetch is pending, so a later click cannot replace the tip
        // that NotifyGetGoodsDataByDBID is about to show; a null item shows nothing.
        if (IsWaitting)
        {
            return;
        }
        if (null == goodData)
        {
            return;
        }

        int GoodsCategoriy = GoodVOLogic.GetCategoriyByGoodsID(goodData.GoodsID);
        // Categories 0 to 32, except 7, or any mount equipment go to the equipment tip; category 7
        // falls through to the next checks and ends in the goods tip unless it is mount equipment.
        if ((GoodsCategoriy >= 0 && GoodsCategoriy < 33 && GoodsCategoriy != 7) 
            || EquipManager.IsMountEquip(goodData))
        {
            ShowEquipTipWindow(goodsOwner, goodData, null, isSelfData, RoleEquipPartData, icon: sender, SelfBagOnly: SelfBagOnly,uiBackground:uiBackground);
        }
        else if (GoodsCategoriy == 500 || (GoodsCategoriy >= 350 && GoodsCategoriy <= 369) || GoodsCategoriy == 720)
        {
            // Categories 500, 350 to 369 and 720 also use the equipment tip, with the same
            // arguments as the first branch.
            ShowEquipTipWindow(goodsOwner, goodData, null, isSelfData, RoleEquipPartData, icon: sender, SelfBagOnly: SelfBagOnly, uiBackground: uiBackground);
        }
        else
        {
            // Every other category uses the goods tip; this is the only branch in this overload
            // that passes IsBangDing on.
            ShowGoodsTipWindow(goodsOwner, goodData, icon: sender, SelfBagOnly: SelfBagOnly, uiBackground: uiBackground, IsBangDing: IsBangDing);
        }

    }

    /// <summary>
    /// Routes on tipType instead of the price or owner. ZhuangBeiBagTip uses the RenWu variants,
    /// which add no background and no worn-item comparison. YuansuBagTip shows nothing. Any other
    /// type uses the regular windows with a background.
    /// </summary>
    public void ShowRenWuZhuangBeiTip(IGoodTipSender sender, TipTypes tipType, GoodsOwnerTypes goodsOwner, GoodsData goodData,GameObject parent, bool SelfBagOnly = true)
    {
        if (IsWaitting)
        {
            return;
        }
        if (null == goodData)
        {
            return;
        }

        switch(tipType)
        {
            case TipTypes.ZhuangBeiBagTip:
                {
                    int GoodsCategoriy = GoodVOLogic.GetCategoriyByGoodsID(goodData.GoodsID);
                    // Unlike the first ShowTip overload, category 7 is not excluded here, so it
                    // goes to the equipment tip.
                    if ((GoodsCategoriy >= 0 && GoodsCategoriy < 33)
                         || EquipManager.IsMountEquip(goodData))
                    {
                        ShowRenWuEquipTipWindow(goodsOwner, goodData,parent, icon: sender, SelfBagOnly: SelfBagOnly);
                    }
                    else
                    {
                        // This creates goodTipsPart on demand if no goods tip was opened before.
                        ShowRenWuGoodsTipWindow(goodsOwner, goodData, parent, icon: sender, SelfBagOnly: SelfBagOnly);
                    }
                }
                break;
            // Nothing is rendered for this tip type; the call just ends.
            case TipTypes.YuansuBagTip:
                break;
            default:
                {
                    int GoodsCategoriy = GoodVOLogic.GetCategoriyByGoodsID(goodData.GoodsID);
                    if ((GoodsCategoriy >= 0 && GoodsCategoriy < 33)
                         || EquipManager.IsMountEquip(goodData))
                    {
                        // The default path always treats the data as the player's own and passes
                        // no role equipment data.
                        ShowEquipTipWindow(goodsOwner, goodData, null,true, null, icon: sender, SelfBagOnly: SelfBagOnly, uiBackground: true);
                    }
                    else
                    {
                        ShowGoodsTipWindow(goodsOwner, goodData, icon: sender, SelfBagOnly: SelfBagOnly, uiBackground: true);
                    }
                }
                break;
        }            
             
    }

    /// <summary>
    /// 包括物品，非武器，防具，饰品 显示Tips
    /// </summary>
    /// <param name="tipType"></param>
    /// <param name="goodsOwner"></param>
    public void ShowTip(IGoodTipSender sender, TipTypes tipType, GoodsOwnerTypes goodsOwner, GoodsPriceUnitTypes goodsPriceUnit, int price, int goodsID, long goodsDbID = -1, int roleID = -1, bool SelfBagOnly = true,bool IsBangDing=false)
    {
        // Resolves the item from IDs. The goodsID overload does not check IsWaitting, so it can
        // start a new fetch while another one is pending.
        GoodsData goodData=null;

        switch (goodsOwner)
        {
            case GoodsOwnerTypes.ChatGoods:
                // For a chat link to the local role's own item, the lookup goes first to the bag
                // by database ID and then to the pet equipment list.
                if (roleID == Global.Data.roleData.RoleID)
                {
                    goodData = GoodsManager.GetGoodsDataByDbID(goodsDbID, null);
                    if (null == goodData)
                    {
                        int i;
                        // The loop does not break, so if several entries share the database ID,
                        // the last match is the one kept.
                        for (i = 0; i < Global.Data.equipPet.Count; i++)
                        {
                            if (Global.Data.equipPet[i].Id == goodsDbID)
                            {
                                goodData = Global.Data.equipPet[i];
                            }
                        }
                    }
                    if (null == goodData)
                    {
                        // If the item is not found locally, it is requested from the server and
                        // the method returns. The tip is shown later by NotifyGetGoodsDataByDBID,
                        // which clears IsWaitting.
                        GameInstance.Game.SpriteGetGoodsByDbID(roleID, goodsDbID);
                        IsWaitting = true;
                        return;
                    }
                }
                else
                {
                    // Chat items belonging to another role are always fetched from the server,
                    // never looked up locally.
                    GameInstance.Game.SpriteGetGoodsByDbID(roleID, goodsDbID);
                    IsWaitting = true;
                    return;
                }
                break;
            default:
                {
                    // Every other owner is resolved by Super.GetShowGoodsDataBy from the database
                    // ID, the owner type and the goods ID.
                    goodData = Super.GetShowGoodsDataBy(goodsDbID, (int)goodsOwner, goodsID);
                }
                break;
        }

        int GoodsCategoriy = GoodVOLogic.GetCategoriyByGoodsID(goodData.GoodsID);
        // Only the GoodsText tip type renders anything; for any other type the method ends once
        // the item has been resolved.
        if (tipType == TipTypes.GoodsText)
        {
            string goodsPriceStr = null;
            // Stays null when the unit is None, so no price string is passed to the tip part.
            if (goodsPriceUnit != GoodsPriceUnitTypes.None)
            {
                goodsPriceStr = string.Format("{0},{1}", (int)goodsPriceUnit, price);//(int)箱子和黑市物品中价钱的单位可能有多种（银币，钻石，绑子，友情点，宠币等）,用,分开，前者是进制枚举，后者是对应的价格
            }
            // Here category 7 goes to the equipment route, and categories 350 to 369 do not take
            // the second equipment branch, unlike in the first ShowTip overload.
            if ((GoodsCategoriy >= 0 && GoodsCategoriy < 33)
                || EquipManager.IsMountEquip(goodData))
            {
                ShowEquipTipWindow(goodsOwner, goodData, goodsPriceStr, true, null,icon : sender, SelfBagOnly: SelfBagOnly, uiBackground: true);
            }
            else if (GoodsCategoriy == 500 || GoodsCategoriy == 720)
            {
                ShowEquipTipWindow(goodsOwner, goodData, goodsPriceStr, true, null, icon: sender, SelfBagOnly: SelfBagOnly, uiBackground: true);
            }
            else
            {
                ShowGoodsTipWindow(goodsOwner, goodData, goodsPriceStr, icon: sender, SelfBagOnly: SelfBagOnly, uiBackground: true);
            }
        }
    }

    public void ShowTip(GoodsData goodData, TipTypes tipType, GoodsOwnerTypes goodsOwner, int roleID, bool SelfBagOnly = true,bool IsBangDing=false)
    {
        // This overload passes a null sender, so the tip parts render without an icon source.
        if (IsWaitting)
        {
            return;
        }
        if (null == goodData)
        {
            return;
        }

        int GoodsCategoriy = GoodVOLogic.GetCategoriyByGoodsID(goodData.GoodsID);
        if ((GoodsCategoriy >= 0 && GoodsCategoriy < 33)
            || EquipManager.IsMountEquip(goodData))
        {
            ShowEquipTipWindow(goodsOwner, goodData, null, true, icon: null, SelfBagOnly: SelfBagOnly, uiBackground: true);
        }
        else
        {
            ShowGoodsTipWindow(goodsOwner, goodData, icon: null, SelfBagOnly: SelfBagOnly, uiBackground: true);
        }
    }

    /// <summary>
    /// 用于专卖店，神秘商店
    /// </summary>
    /// <param name="tipType"></param>
    /// <param name="goodsOwner"></param>
    public void ShowTip(IGoodTipSender sender, TipTypes tipType, GoodsOwnerTypes goodsOwner, int goodsPriceUnit, int price, GoodsData goodsData, bool SelfBagOnly = true, bool IsBangDing = false)
    {
        // Unlike the other overloads, this one does not check goodsData for null before reading
        // its GoodsID.
        if (IsWaitting)
        {
            return;
        }
        int GoodsCategoriy = GoodVOLogic.GetCategoriyByGoodsID(goodsData.GoodsID);
        string goodsPriceStr = null;
        // The unit arrives as a plain int and is not compared with None, so every call passes a
        // price string; for example, unit 3 and price 150 become "3,150".
        goodsPriceStr = string.Format("{0},{1}", goodsPriceUnit, price);//(int)箱子和黑市物品中价钱的单位可能有多种（银币，钻石，绑子，友情点，宠币等）,用,分开，前者是进制枚举，后者是对应的价格

        if (tipType == TipTypes.GoodsText)
        {
            if ((GoodsCategoriy >= 0 && GoodsCategoriy < 33)
                || EquipManager.IsMountEquip(goodsData))
            {
                ShowEquipTipWindow(goodsOwner, goodsData, goodsPriceStr, true, null, icon : sender, SelfBagOnly: SelfBagOnly, uiBackground: true);
            }
            else
            {
                ShowGoodsTipWindow(goodsOwner, goodsData, goodsPriceStr, icon: sender, SelfBagOnly: SelfBagOnly, uiBackground: true);
            }
        }
    }

    /// <summary>
    /// 用于求购，出售
    /// </summary>
    /// <param name="tipType"></param>
    /// <param name="goodsOwner"></param>
    public void ShowTip(IGoodTipSender sender, TipTypes tipType, GoodsOwnerTypes goodsOwner, GoodsPriceUnitTypes goodsPriceUnit, int price, GoodsData goodsData,int MaxBuyNum=0,bool SelfBagOnly=true,bool IsBangDing=false)
    {

        // The overload for buying and selling; only GoodsText renders, and the price string is
        // skipped when the unit is None.
        if (IsWaitting)
        {
            return;
        }
        int GoodsCategoriy = GoodVOLogic.GetCategoriyByGoodsID(goodsData.GoodsID);

        string goodsPriceStr = null;
        if (goodsPriceUnit != GoodsPriceUnitTypes.None)
        {
            goodsPriceStr = string.Format("{0},{1}", (int)goodsPriceUnit, price);
        }

        if (tipType == TipTypes.GoodsText)
        {

            // Only this first equipment branch and the goods branch pass MaxBuyNum on; the
            // category 500, 350 to 369 and 720 branch passes 0 instead.
            if ((GoodsCategoriy >= 0 && GoodsCategoriy < 33 && GoodsCategoriy != 7) || EquipManager.IsMountEquip(goodsData))
            {
                ShowEquipTipWindow(goodsOwner, goodsData, goodsPriceStr, true, null, MaxBuyNum, sender,SelfBagOnly: SelfBagOnly, uiBackground: true);
       
            }
            else if (GoodsCategoriy == 500 || (GoodsCategoriy >= 350 && GoodsCategoriy <= 369) || GoodsCategoriy == 720)
            {
                ShowEquipTipWindow(goodsOwner, goodsData, goodsPriceStr, true, null, 0, sender, SelfBagOnly: SelfBagOnly, uiBackground: true);
            }
            else
            {
                ShowGoodsTipWindow(goodsOwner, goodsData, goodsPriceStr, MaxBuyNum, sender, SelfBagOnly, uiBackground: true,IsBangDing:IsBangDing);
            }
        }
    }
    #endregion
    #region 武器，防具，饰品 Tips显示
    /// <summary>
    /// 防具，饰品 显示Tips
    /// </summary>
    /// <param name="goodsOwner"></param>
    private void ShowGoodsTipWindow(GoodsOwnerTypes goodsOwner, GoodsData GoodData, string priceInfo = null, int MaxBuyNum = 0, IGoodTipSender icon = null, bool SelfBagOnly = true, bool uiBackground = true,bool IsBangDing=false)
    {
        // Stored before the part is loaded, so SetMingWenEffect can read it during close even if
        // loading the part fails.
        _GoodData = GoodData;

        // The part is loaded once, parented under the window panel, and given depths relative to
        // the window; it starts inactive. Later calls reuse the same instance.
        if (goodTipsPart == null)
        {
            goodTipsPart = LoadTips<GGoodTips>(n_GGoodTipsPart);
            U3DUtils.AddChild(m_aTMPanel.gameObject, goodTipsPart.gameObject, false, false);
            SetDepth(m_nWindowDepth, goodTipsPart.m_allChildUIPanel);
            goodTipsPart.gameObject.SetActive(false);
        }

        // The handlers are assigned with = rather than +=, so a reused part keeps only the
        // callbacks from the latest show, and those capture this call's arguments.
        goodTipsPart.DPCloseTipsPart = (object sender, DPSelectedItemEventArgs e) =>
        {
            goodTipsPart.CloseBak(true);
            CloseGoodsTipWindow();
        };

        goodTipsPart.DPSelectedItem = (object sender, DPSelectedItemEventArgs e) =>
        {
            // IDType 12 opens the window from OpenWuPinShangJiaWindow for the item carried in
            // e.Tag. The check below then also runs, but it only matches when IDType is 0.
            if (e.IDType == 12)
            {
                GoodsData goodData = e.Tag as GoodsData;
                PlayZone.GetInstance().OpenWuPinShangJiaWindow(goodData);
            }

            // Closes only when both IDType and ID are 0.
            if ((e.IDType == 0) && (e.ID == 0))
            {
                CloseGoodsTipWindow();
            }
        };
        // The background is added before rendering, with uiBackground deciding whether it appears.
        goodTipsPart.AddBak(uiBackground);
        goodTipsPart.RenderTips(goodsOwner, GoodData, SelfBagOnly, priceInfo, MaxBuyNum, icon,IsBangDing);
    }

    /// <summary>
    /// Finds the worn item that the inspected item would be compared with. As a side effect it
    /// refreshes gdLeft and gdRight for weapons in categories 11 to 24 and for category 6. For a
    /// weapon whose actionName is 2, 3 or 5, the left hand is preferred and the right hand is the
    /// fallback. Otherwise handType 0 takes the left hand, 1 takes the right, and any other value
    /// defers to the HandValue field.
    /// </summary>
    private GoodsData GetWearData(GoodsData GoodData)
    {
        int GoodsCategoriy = GoodVOLogic.GetCategoriyByGoodsID(GoodData.GoodsID);
        GoodsData usingGoodData = null;
        int handValue = -1;

        // Categories 11 to 24 are treated as weapons and look up both hands by category.
        if (GoodsCategoriy >= 11 && GoodsCategoriy <= 24) //武器
        {
            int actionName = GoodVOLogic.GetGoodsActionNameByID(GoodData.GoodsID);
            int handType = ConfigVO<GoodVO>.Instance.GetData(GoodData.GoodsID).HandType;

            gdLeft = Super.FindUsingEuip(GoodsCategoriy, (int)HandTypes.Hand_Left); 
            gdRight = Super.FindUsingEuip(GoodsCategoriy, (int)HandTypes.Hand_Right); 

            //1、单手；2、双手 3、替换
            if (handType == 0)
            {
                switch (actionName)
                {
                    case 2:
                    case 3:
                    case 5:
                        if (gdLeft != null)
                            usingGoodData = gdLeft;
                        else
                            usingGoodData = gdRight; 
                        break;
                    default:
                        usingGoodData = gdLeft; 
                        break;
                }
            
            }
            else if (handType == 1)
            {
                switch (actionName)
                {
                    case 2:
                    case 3:
                    case 5:
                        if (gdLeft != null)
                            usingGoodData = gdLeft;
                        else
                            usingGoodData = gdRight;
                        break;
                    default:
                        usingGoodData = gdRight;
                        break;
                }
            }
            else
            {
                switch (actionName) //替换
                {
                    case 2:
                    case 3:
                    case 5:
                        if (gdLeft != null)
                            usingGoodData = gdLeft;
                        else
                            usingGoodData = gdRight;
                        break;
                    default:
                        // The local handValue is still -1 at this point, so the HandValue field
                        // chosen in ShowEquipTipWindow picks the hand; if that field is neither
                        // left nor right, the result stays null.
                        if (handValue == -1)
                        {
                            if (HandValue == (int)HandTypes.Hand_Left)
                            {
                                usingGoodData = gdLeft;
                            }
                            else if (HandValue == (int)HandTypes.Hand_Right)
                            {
                                usingGoodData = gdRight;
                            }
                        }
                        else
                        {
                            double dLeft = GoodsManager.GetGoodsDataZhanLi(gdLeft);
                            double dRight = GoodsManager.GetGoodsDataZhanLi(gdRight);
                            if (dLeft < dRight)
                            {
                                usingGoodData = gdLeft;
                            }
                            else
                            {
                                usingGoodData = gdRight;
                            }
                        }
                        break;
                }
            }
       
        }
        else if (GoodsCategoriy == 6)
        {
            gdLeft = Super.FindUsingEuip(GoodsCategoriy, (int)HandTypes.Hand_Left);
            gdRight = Super.FindUsingEuip(GoodsCategoriy, (int)HandTypes.Hand_Right);

            // Category 6 follows the same rule: the HandValue field picks the hand, and any other
            // value leaves the result null.
            if (handValue == -1)
            {
                if (HandValue == (int)HandTypes.Hand_Left)
                {
                    usingGoodData = gdLeft;
                }
                else if (HandValue == (int)HandTypes.Hand_Right)
                {
                    usingGoodData = gdRight;
                }
            }
            else
            {
                double dLeft = GoodsManager.GetGoodsDataZhanLi(gdLeft);
                double dRight = GoodsManager.GetGoodsDataZhanLi(gdRight);
                if (dLeft < dRight)
                {
                    usingGoodData = gdLeft;
                    handValue = (int)HandTypes.Hand_Left;
                }
                else
                {
                    usingGoodData = gdRight;
                    handValue = (int)HandTypes.Hand_Right;
                }

            }
        }
        else //防具和饰品
        {
            // Mount equipment scans the mounted list and takes the first entry whose configured
            // category matches; if the list is null, the result is null.
            if (EquipManager.IsMountEquip(GoodData))
            {
                if (Super.GData.MountUsingGoodsDataList != null)
                {
                    foreach (KeyValuePair<long, GoodsData> iter in Super.GData.MountUsingGoodsDataList)
                    {

                        GoodVO goodsVo = ConfigVO<GoodVO>.Instance.GetData(iter.Value.GoodsID);
                        if (goodsVo.Categoriy == GoodsCategoriy)
                        {
                            usingGoodData = iter.Value;
                            break;
                        }
                    }
                }
                    
            }
            else
            {
                // Any other category takes the single worn item that FindUsingEuip returns for
                // that category.
                GoodsData gd = Super.FindUsingEuip(GoodsCategoriy);
                usingGoodData = gd;
                handValue = 2;
            }
        }
        return usingGoodData;
    }

    /// <summary>
    /// Shows the main equipment tip and, when it applies, the worn item for comparison. The two
    /// parts are created on first use. The comparison dictionary and its hand are computed,
    /// callbacks are wired, the item is rendered, the worn item is placed beside it, and finally
    /// the switch-hand icon is set from the chosen hand and the occupation rules.
    /// </summary>
    private void ShowEquipTipWindow(GoodsOwnerTypes goodsOwner, GoodsData GoodData, string priceInfo = null,
        bool isSelfData = true,RoleEquipData RoleEquipPartData=null,int MaxBuyNum = 0, IGoodTipSender icon = null, bool SelfBagOnly = true, bool uiBackground = true)
    {                                              
        if (equipTipsPart == null)
        {
            equipTipsPart = LoadTips<GEquipTips>(n_GEquipTipsPart);
            U3DUtils.AddChild(m_aTMPanel.gameObject, equipTipsPart.gameObject, false, false);
            SetDepth(m_nWindowDepth, equipTipsPart.m_allChildUIPanel);
            equipTipsPart.gameObject.SetActive(false);
        }

        // The comparison part is a second GEquipTips built from its own prefab, so both tips can
        // be visible side by side.
        if (m_GEquipTipsPartResult == null)
        {
            m_GEquipTipsPartResult = LoadTips<GEquipTips>(n_GEquipResultTipsPart);
            U3DUtils.AddChild(m_aTMPanel.gameObject, m_GEquipTipsPartResult.gameObject, false, false);
            SetDepth(m_nWindowDepth, m_GEquipTipsPartResult.m_allChildUIPanel);
            m_GEquipTipsPartResult.gameObject.SetActive(false);
        }

        _goodsOwner = goodsOwner;
        _GoodData = GoodData;
        
        int handValue = 0;
        // GetCompareAttributeInfo returns the comparison dictionary and writes the chosen hand
        // into handValue by reference; that value later decides the switch-hand icon.
        Dictionary<int, int> tipsResultDict = GoodsManager.GetCompareAttributeInfo(GoodData, ref handValue, HandTypes.None,isSelfData,RoleEquipPartData);
        // The comparison is used only when IsShowTipsResultWindow agrees and the item is not being
        // worn (Using equals 0).
        bool tipsResultState = IsShowTipsResultWindow(tipsResultDict,goodsOwner,GoodData.GoodsID) && GoodData.Using == 0;
        // This local hides the HandValue field until it is copied back below; it stays -1 unless
        // the comparison is shown.
        int HandValue = -1;
        if (tipsResultState)
        {
            // TryGetValue writes 0 when HandKey is absent, so a shown comparison whose dictionary
            // lacks key 122 sets HandValue to 0, not -1.
            tipsResultDict.TryGetValue(HandKey, out HandValue);
        }
        this.HandValue = HandValue;
     
        equipTipsPart.DPCloseTipsPart = (object sender, DPSelectedItemEventArgs e) =>
        {
            equipTipsPart.CloseBak();
            CloseEquipsTipWindow();
        };

        // IDType 0 and 17 both close the window, 9 switches the compared hand to e.Flag, and 12
        // opens the window from OpenWuPinShangJiaWindow for e.Tag.
        equipTipsPart.DPSelectedItem = (object sender, DPSelectedItemEventArgs e) =>
        {
            if (e.IDType == 0)
            {
                CloseEquipsTipWindow();
            }
            else if (e.IDType == 17)
            {
                CloseEquipsTipWindow();
            }
            else if (e.IDType == 9)
            {
                // Clears the dictionary this lambda captured and reassigns the captured variable
                // to a fresh comparison for the hand in e.Flag; isSelfData and RoleEquipPartData
                // fall back to their defaults here.
                tipsResultDict.Clear();
                int _handValue = -1;
				tipsResultDict = GoodsManager.GetCompareAttributeInfo(this._GoodData, ref _handValue, (HandTypes)e.Flag);
				this.HandValue = e.Flag;
				// ChangeHand gets 0 for the left hand and 1 for any other flag, so a flag that is
				// neither hand is treated as right.
				GEquipTips.ChangeHand(tipsResultDict,e.Flag == (int)HandTypes.Hand_Left ? 0 :1);
                // Uses the worn item cached by the last GetWearData or ShowWearEquipTipWindow
                // call, so those must have run before the hand can be switched.
                GoodsData comData= e.Flag == (int)HandTypes.Hand_Left ? gdLeft:gdRight;
                if (comData != null)
                {
                    // The worn item is rendered, the inspected tip moves to x 165, and the worn
                    // tip moves to x -248, both at y -12 with their z kept. The background is
                    // moved out before repositioning and back in after.
                    m_GEquipTipsPartResult.RenderTips(goodsOwner, comData, SelfBagOnly);
                    equipTipsPart.MoveBakToOut();
                    equipTipsPart.gameObject.transform.localPosition = new Vector3(165, -12, equipTipsPart.gameObject.transform.localPosition.z);
                    m_GEquipTipsPartResult.gameObject.transform.localPosition = new Vector3(-248, -12, m_GEquipTipsPartResult.gameObject.transform.localPosition.z);
                    equipTipsPart.MoveBakToIn();
                    m_GEquipTipsPartResult.ResetTipsScroll();
                    m_GEquipTipsPartResult.ShowEquip(false);
                    equipTipsPart.ShowBasePropertyCompare(m_GEquipTipsPartResult.myBaseAttribute);
                    equipTipsPart.ShowEquip(false);
                    if (_goodsOwner == GoodsOwnerTypes.JiaoYiShuo)//玩家之间交易
                    {
                        m_GEquipTipsPartResult.FootIntro.SetActive(false);
                    }
                    // Both parts are turned off and on again after a short delay, so their enable
                    // logic runs once more with the new layout.
                    DelayShowEquip();
                    DelayShowResult();
                }
                else
                {
                    // When that hand holds nothing, the comparison is hidden and the main tip is
                    // recentred at (0, -12, 0).
                    m_GEquipTipsPartResult.ShowEquip(false);
                    equipTipsPart.MoveBakToOut();
                    equipTipsPart.gameObject.transform.localPosition = new Vector3(0, -12, 0);
                    equipTipsPart.MoveBakToIn();
                    DelayShowEquip();
                    m_GEquipTipsPartResult.gameObject.SetActive(false);
                    if (_goodsOwner == GoodsOwnerTypes.JiaoYiShuo)//玩家之间交易
                    {
                        m_GEquipTipsPartResult.FootIntro.SetActive(false);
                    }
                    equipTipsPart.ShowEquip(false);
                }
            }
            else if (e.IDType == 12)
            {
                PlayZone.GetInstance().OpenWuPinShangJiaWindow(e.Tag as GoodsData);
            }
        };

        // IDType 0 from the comparison part hides only that part and leaves the main tip open.
        m_GEquipTipsPartResult.DPSelectedItem = (object sender, DPSelectedItemEventArgs e) =>
        {
            if (e.IDType == 0)
            {
                m_GEquipTipsPartResult.gameObject.SetActive(false);
            }
        };

        equipTipsPart.AddBak(uiBackground);

        // The main tip is rendered with the local HandValue, which is -1 when no comparison is
        // shown.
        equipTipsPart.RenderTips(goodsOwner, GoodData, SelfBagOnly, priceInfo, HandValue, isSelfData, RoleEquipPartData, MaxBuyNum, icon);
        GoodVO goodsVO = ConfigVO<GoodVO>.Instance.GetData(GoodData.GoodsID);
        if (goodsVO != null)
        {
            // For categories 500 and 350 to 369, the footer of the comparison part is hidden.
            if (goodsVO.Categoriy == 500 || (goodsVO.Categoriy >= 350 && goodsVO.Categoriy <= 369))
            {
                m_GEquipTipsPartResult.FootIntro.SetActive(false);
            }
        }

        // Called here mainly to refresh gdLeft and gdRight, which the hand-switch callback reads.
        GoodsData wear = GetWearData(GoodData);
        GoodVO data  = null;
        if(wear !=null)
        {
            data = ConfigVO<GoodVO>.Instance.GetData(wear.GoodsID);
        }
        // A worn item (Using of 1 or more) shows only its own tip and returns before the worn-item
        // layout and the switch-hand icon are handled.
        if (GoodData.Using >= 1)
        {
            equipTipsPart.ShowEquip(true);
            return;
        }

        // System gifts and the MingWen owner types get no worn-item comparison.
        if (goodsOwner != GoodsOwnerTypes.SysGifts && goodsOwner != GoodsOwnerTypes.MingWenHuiShouLeft && goodsOwner != GoodsOwnerTypes.MingWenHuiShouRight && goodsOwner != GoodsOwnerTypes.MingWenLeft)
        {
            ShowWearEquipTipWindow(goodsOwner, GoodData);
        }
       

        // When the comparison part is not active, the main tip is recentred and its scroll reset.
        if (!m_GEquipTipsPartResult.gameObject.activeSelf)
        {
            equipTipsPart.gameObject.transform.localPosition = new Vector3(0, -12, 0);
            equipTipsPart.ResetTipsScroll();
        }

        ShowTipsResultWindow(tipsResultState, tipsResultDict,_GoodData);

        // Falls back to category 0 when the item has no configuration.
        int goodsCategoriy = (goodsVO == null) ? 0 : goodsVO.Categoriy;

        // For an item meant for another original occupation, the switch-hand icon is hidden and
        // the method ends if the category is below 33 and not 7 to 10, or if it is a fashion item
        // with ToOccupation of 0 or more. For example, category 12 for another occupation hides
        // the icon, while category 9 carries on.
        if (goodsVO != null && Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) != goodsVO.ToOccupation && goodsCategoriy >= 0)
        {
            if ((goodsCategoriy < 33 && goodsCategoriy != 9 && goodsCategoriy != 10 && goodsCategoriy != 7 && goodsCategoriy != 8) ||
                    ((int)goodsVO.ToOccupation >= 0 && GoodsManager.IsFashion((ItemCategories)goodsCategoriy)))
            {
                NGUITools.SetActive(equipTipsPart.SwitchHandIcon.gameObject, false);
                return;
            }
        }
        
        // In a player trade, the icon shows the label for the other hand: a right-hand result gets
        // one string and a left-hand result the other, and any other value hides it.
        if (goodsOwner == GoodsOwnerTypes.JiaoYiShuo)//玩家之间交易
        {
            if (handValue == (int)HandTypes.Hand_Right)
            {
                equipTipsPart.SwitchHandIcon.Text = TMLocalization.Get("STR_DUIBIZUOSHOU1323");
                NGUITools.SetActive(equipTipsPart.SwitchHandIcon.gameObject, true);
            }
            else if (handValue == (int)HandTypes.Hand_Left)
            {
                equipTipsPart.SwitchHandIcon.Text = TMLocalization.Get("STR_DUIBIYOUSHOU2674");
                NGUITools.SetActive(equipTipsPart.SwitchHandIcon.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(equipTipsPart.SwitchHandIcon.gameObject, false);
            }
        }
        else if (tipsResultState)
        {
            if (handValue == (int)HandTypes.Hand_Left || handValue == (int)HandTypes.Hand_Right)
            {
                if (handValue == (int)HandTypes.Hand_Left)
                {
                    equipTipsPart.SetSwitchHandIcon((int)HandTypes.Hand_Left);
                    GEquipTips.CompareTipLeftAndRight = (int)HandTypes.Hand_Left;
                }
                else if (handValue == (int)HandTypes.Hand_Right)
                {
                    equipTipsPart.SetSwitchHandIcon((int)HandTypes.Hand_Right);
                    GEquipTips.CompareTipLeftAndRight = (int)HandTypes.Hand_Right;
                }
            }            
            else
            {
                equipTipsPart.SetSwitchHandIcon(-1);
            }            
        }
        else
        {
            equipTipsPart.SetSwitchHandIcon(-1);
        }
    }


    //显示已穿物品的Tips
    private void ShowWearEquipTipWindow(GoodsOwnerTypes goodsOwner, GoodsData GoodData)
    {
        // Renders the worn item next to the inspected one, using the same hand rules as
        // GetWearData with two extra fallbacks. Category 9 returns with nothing changed by this
        // method.
        int GoodsCategoriy = GoodVOLogic.GetCategoriyByGoodsID(GoodData.GoodsID);
        if (GoodsCategoriy == 9)
        {
            return;
        }

        GoodsData usingGoodData = null;
        int handValue = -1;
        if (GoodsCategoriy >= 11 && GoodsCategoriy <= 24 && GoodsCategoriy != 9) //武器
        {
            int actionName = GoodVOLogic.GetGoodsActionNameByID(GoodData.GoodsID);
            int handType = ConfigVO<GoodVO>.Instance.GetData(GoodData.GoodsID).HandType;

            gdLeft = Super.FindUsingEuip(GoodsCategoriy, (int)HandTypes.Hand_Left);
            gdRight = Super.FindUsingEuip(GoodsCategoriy, (int)HandTypes.Hand_Right); 

            //1、单手；2、双手 3、替换
            if (handType == 0)
            {
                switch (actionName)
                {
                    case 2:
                    case 3:
                    case 5:
                        if (gdLeft != null)
                            usingGoodData = gdLeft;
                        else
                            usingGoodData = gdRight; 
                        break;
                    default:
                        usingGoodData = gdLeft; 
                        break;
                }
            }
            else if (handType == 1)
            {
                switch (actionName)
                {
                    case 2:
                    case 3:
                    case 5:
                        if (gdLeft != null)
                            usingGoodData = gdLeft;
                        else
                            usingGoodData = gdRight;
                        break;
                    default:
                        usingGoodData = gdRight;
                        break;
                }
            }
            else
            {
                switch (actionName) //替换
                {
                    case 2:
                    case 3:
                    case 5:
                        if (gdLeft != null)
                            usingGoodData = gdLeft;
                        else
                            usingGoodData = gdRight;
                        break;
                    default:
                        if (handValue == -1)
                        {
                            if (HandValue == (int)HandTypes.Hand_Left)
                            {
                                usingGoodData = gdLeft;
                            }
                            else if (HandValue == (int)HandTypes.Hand_Right)
                            {
                                usingGoodData = gdRight;
                            }
                            else if(HandValue == (int)HandTypes.Both_Hand)
                            {
                                if (gdRight != null)
                                {
                                    usingGoodData = gdRight;
                                }
                                else if (gdLeft != null)
                                {
                                    usingGoodData = gdLeft;
                                }
                            }       
                        }
                        else
                        {
                            double dLeft = GoodsManager.GetGoodsDataZhanLi(gdLeft);
                            double dRight = GoodsManager.GetGoodsDataZhanLi(gdRight);
                            if (dLeft < dRight)
                            {
                                usingGoodData = gdLeft;
                            }
                            else
                            {
                                usingGoodData = gdRight;
                            }                       
                        }
                        break;
                }
            }


        }
        else if (GoodsCategoriy == 6)
        {
            gdLeft = Super.FindUsingEuip(GoodsCategoriy, (int)HandTypes.Hand_Left);
            gdRight = Super.FindUsingEuip(GoodsCategoriy, (int)HandTypes.Hand_Right);

            if (handValue == -1)
            {
                if (HandValue == (int)HandTypes.Hand_Left)
                {
                    usingGoodData = gdLeft;
                }
                else if (HandValue == (int)HandTypes.Hand_Right)
                {
                    usingGoodData = gdRight;
                }
                else
                {
                    if (gdRight != null)
                    {
                        usingGoodData = gdRight;
                    }
                    else if (gdLeft != null)
                    {
                        usingGoodData = gdLeft;
                    }
                }
            }
            else
            {
                double dLeft = GoodsManager.GetGoodsDataZhanLi(gdLeft);
                double dRight = GoodsManager.GetGoodsDataZhanLi(gdRight);
                if (dLeft < dRight)
                {
                    usingGoodData = gdLeft;
                    handValue = (int)HandTypes.Hand_Left;
                }
                else
                {
                    usingGoodData = gdRight;
                    handValue = (int)HandTypes.Hand_Right;
                }
                
            }
        }
        else //防具和饰品
        {
            if (EquipManager.IsMountEquip(GoodData))
            {
                if (Super.GData.MountUsingGoodsDataList != null)
                {
                    foreach (KeyValuePair<long, GoodsData> iter in Super.GData.MountUsingGoodsDataList)
                    {

                        GoodVO goodsVo = ConfigVO<GoodVO>.Instance.GetData(iter.Value.GoodsID);
                        if (goodsVo.Categoriy == GoodsCategoriy)
                        {
                            usingGoodData = iter.Value;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Unlike GetWearData, the inspected item is passed to FindUsingEuip along with
                // hand -1.
                GoodsData gd = Super.FindUsingEuip(GoodsCategoriy, -1, GoodData);
                usingGoodData = gd;
                handValue = 2;
            }
        }

        GoodVO goodVo = ConfigVO<GoodVO>.Instance.GetData(GoodData.GoodsID);
        if (usingGoodData != null)
        {
            // The worn item is compared only for items with no occupation limit (_ToOccupation
            // below 0) or one matching the role's original occupation.
            if (goodVo._ToOccupation < 0 || (goodVo._ToOccupation >= 0 && goodVo._ToOccupation == (int)Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation)))
            {
                m_GEquipTipsPartResult.RenderTips(goodsOwner, usingGoodData, false);
                // The layout matches the hand-switch callback: the main tip sits at x 165 and the
                // worn tip at x -248, both at y -12.
                equipTipsPart.gameObject.transform.localPosition = new Vector3(165, -12, equipTipsPart.gameObject.transform.localPosition.z);
                m_GEquipTipsPartResult.gameObject.transform.localPosition = new Vector3(-248, -12, m_GEquipTipsPartResult.gameObject.transform.localPosition.z);
                m_GEquipTipsPartResult.ResetTipsScroll();
                m_GEquipTipsPartResult.ShowEquip(false);
                this.equipTipsPart.ShowBasePropertyCompare(m_GEquipTipsPartResult.myBaseAttribute);
                // Passes the worn tip's txtZhandouli text to SetZhanLiCompare, so the worn part
                // must be rendered first.
                equipTipsPart.SetZhanLiCompare(m_GEquipTipsPartResult.txtZhandouli.text);
                equipTipsPart.ShowEquip(false);

                DelayShowEquip();
                DelayShowResult();
            }
            else
            {
                // With no comparison, only the main tip is refreshed after the delay, and the
                // comparison area stays hidden.
                DelayShowEquip();
                equipTipsPart.ShowEquip(false);
            }
        }
        else
        {
            DelayShowEquip();
            equipTipsPart.ShowEquip(false);
        }
    }


    //任务装备物品显示tip
    private void ShowRenWuEquipTipWindow(GoodsOwnerTypes goodsOwner, GoodsData GoodData, GameObject parent, string priceInfo = null, IGoodTipSender icon = null, bool SelfBagOnly = true)
    {
        // A lighter equipment path compared with ShowEquipTipWindow. It adds no background, shows
        // no worn item, and its close handler does not call CloseBak. The tip is placed at the
        // origin rather than at y -12.
        if (equipTipsPart == null)
        {
            equipTipsPart = LoadTips<GEquipTips>(n_GEquipTipsPart);
            U3DUtils.AddChild(m_aTMPanel.gameObject, equipTipsPart.gameObject, false, false);
            SetDepth(m_nWindowDepth, equipTipsPart.m_allChildUIPanel);
            equipTipsPart.gameObject.SetActive(false);
        }

        if (m_GEquipTipsPartResult == null)
        {
            m_GEquipTipsPartResult = LoadTips<GEquipTips>(n_GEquipResultTipsPart);
            U3DUtils.AddChild(m_aTMPanel.gameObject, m_GEquipTipsPartResult.gameObject, false, false);
            SetDepth(m_nWindowDepth, m_GEquipTipsPartResult.m_allChildUIPanel);
            m_GEquipTipsPartResult.gameObject.SetActive(false);
        }

        _goodsOwner = goodsOwner;
        _GoodData = GoodData;

        int handValue = 0;
        // The comparison uses the default hand and data options of GetCompareAttributeInfo.
        Dictionary<int, int> tipsResultDict = GoodsManager.GetCompareAttributeInfo(GoodData, ref handValue);
        bool tipsResultState = IsShowTipsResultWindow(tipsResultDict,goodsOwner,GoodData.GoodsID) && GoodData.Using == 0;

        int HandValue = -1;
        if (tipsResultState)
        {
            tipsResultDict.TryGetValue(HandKey, out HandValue);
        }

        this.HandValue = HandValue;

        equipTipsPart.DPCloseTipsPart = (object sender, DPSelectedItemEventArgs e) =>
        {
            CloseEquipsTipWindow();
        };

        equipTipsPart.DPSelectedItem = (object sender, DPSelectedItemEventArgs e) =>
        {
            if (e.IDType == 0 || e.IDType == 17)
            {
                CloseEquipsTipWindow();
            }
            else if (e.IDType == 9)
            {
                // On a hand switch, only the comparison dictionary and HandValue are recomputed
                // and the tip is recentred at (0, -12, 0); no worn item is rendered.
                tipsResultDict.Clear();
                int _handValue = -1;
				tipsResultDict = GoodsManager.GetCompareAttributeInfo(_GoodData, ref _handValue, (HandTypes)e.Flag);
                this.HandValue = e.Flag;
                GEquipTips.ChangeHand(tipsResultDict, e.Flag == (int)HandTypes.Hand_Left ? 0 : 1);
                equipTipsPart.gameObject.transform.localPosition = new Vector3(0, -12, 0);
            }
        };

        // Rendered as the player's own data with no role equipment data and MaxBuyNum set to 0.
        equipTipsPart.RenderTips(goodsOwner, GoodData, SelfBagOnly, priceInfo, HandValue, true, null, 0, icon);
        equipTipsPart.gameObject.transform.localPosition = new Vector3(0, 0, 0);

        ShowTipsResultWindow(tipsResultState, tipsResultDict, _GoodData);
        if (tipsResultState)
        {
            if (handValue == (int)HandTypes.Hand_Left || handValue == (int)HandTypes.Hand_Right)
            {
                if (handValue == (int)HandTypes.Hand_Left)
                {
                    equipTipsPart.SetSwitchHandIcon((int)HandTypes.Hand_Left);
                    GEquipTips.CompareTipLeftAndRight = (int)HandTypes.Hand_Left;
                }
                else if (handValue == (int)HandTypes.Hand_Right)
                {
                    equipTipsPart.SetSwitchHandIcon((int)HandTypes.Hand_Right);
                    GEquipTips.CompareTipLeftAndRight = (int)HandTypes.Hand_Right;
                }
            }
            else
            {
                // This path resets the static CompareTipLeftAndRight to -1 whenever no hand is
                // chosen.
                equipTipsPart.SetSwitchHandIcon(-1);
                GEquipTips.CompareTipLeftAndRight = -1;
            }
        }
        else
        {
            equipTipsPart.SetSwitchHandIcon(-1);
            GEquipTips.CompareTipLeftAndRight = -1;
        }
    }
    

    private void ShowRenWuGoodsTipWindow(GoodsOwnerTypes goodsOwner, GoodsData GoodData, GameObject parent,string priceInfo = null, IGoodTipSender icon = null, bool SelfBagOnly = true)
    {
        // Goods variant without a background or the IDType 12 handler; its close handler does not
        // call CloseBak.
        _GoodData = GoodData;           

        if (goodTipsPart == null)
        {
            goodTipsPart = LoadTips<GGoodTips>(n_GGoodTipsPart);
            U3DUtils.AddChild(m_aTMPanel.gameObject, goodTipsPart.gameObject, false, false);
            SetDepth(m_nWindowDepth, goodTipsPart.m_allChildUIPanel);
            goodTipsPart.gameObject.SetActive(false);
        }

        goodTipsPart.DPCloseTipsPart = (object sender, DPSelectedItemEventArgs e) =>
        {
            CloseGoodsTipWindow();
        };

        goodTipsPart.DPSelectedItem = (object sender, DPSelectedItemEventArgs e) =>
        {
            if ((e.IDType == 0) && (e.ID == 0))
            {
                CloseGoodsTipWindow();
            }
        };

        goodTipsPart.RenderTips(goodsOwner, GoodData, SelfBagOnly, priceInfo, 0, icon);
    }


    private void ShowTipsResultWindow(bool tipsResultState, Dictionary<int, int> tipsResultDict,GoodsData data)
    {
    }

    /// <summary>
    /// 是否显示比较的结果窗体
    /// </summary>
    /// <param name="goodsOwner"></param>
    /// <returns></returns>
    private static bool IsShowTipsResultWindow(Dictionary<int, int> resultDict, GoodsOwnerTypes goodsOwner,int goodsID)
    {
        // Returns true only when all four checks pass: the dictionary holds the right-hand key,
        // the owner is the player's own bag or a player trade, the category is not 9 or 10, and
        // the role's original occupation equals the item's ToOccupation. If the item has no
        // configuration, occ stays None, so the result depends on whether the original occupation
        // is None. For example, a category 12 item in the player's own bag meant for another
        // occupation returns false.
        if (resultDict == null)
        {
            return false;
        }
        // The gate is the presence of the Hand_Right key, not HandKey.
        if (!resultDict.ContainsKey((int)HandTypes.Hand_Right))
        {
            return false;
        }
        switch (goodsOwner)
        {
            case GoodsOwnerTypes.SelfBag:  //自己包裹   
            case GoodsOwnerTypes.JiaoYiShuo:     //玩家交易
                {
                    Occupation occ = Occupation.None;
                    GoodVO goodsVO = ConfigVO<GoodVO>.Instance.GetData(goodsID);
                    if (goodsVO != null)
                    {
                        occ = goodsVO.ToOccupation;
                        if (goodsVO.Categoriy == 9 || goodsVO.Categoriy == 10)
                        {
                            return false;
                        }
                    }
                    if (Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) != occ) 
                    {
                        return false;
                    }
                    return true;
                }

            default:
                return false;
        }
    }
    #endregion
    #region 专属物品使用
    /// <summary>
    /// Loads the part on first use, stores the database ID and button type, places it at (-388, 40,
    /// 0) and activates it. InitPartSize is called only after activation. Its close handler and ID
    /// 0 both close the whole window, without resetting the item state.
    /// </summary>
    public void ShowPiliangUsePart(long dbID,TipUserBtnType btnType)
    {
        if (piliangUsePart == null)
        {
            piliangUsePart = LoadTips<PiliangUsePart>(n_PiliangUsePart);

            U3DUtils.AddChild(m_aTMPanel.gameObject, piliangUsePart.gameObject, false, false);

            SetDepth(m_nWindowDepth, piliangUsePart.m_allChildUIPanel);
            piliangUsePart.gameObject.SetActive(false);
        }

        piliangUsePart.DPCloseTipsPart = (object sender, DPSelectedItemEventArgs e) =>
        {
            ClosePiliangUseWindow();
        };
        piliangUsePart.DBID= dbID;
        piliangUsePart.MBtnType = btnType;

        piliangUsePart.DPSelectedItem = (object sender, DPSelectedItemEventArgs e) =>
        {
            if (e.ID == 0)
            {
                ClosePiliangUseWindow();
            }
        };

        piliangUsePart.gameObject.transform.localPosition = new Vector3(-388, 40, 0);
        piliangUsePart.gameObject.SetActive(true);

        piliangUsePart.InitPartSize();
    }

    // 物品播放动画
    public void PlayTween()
    {
        // Loads the part if needed so the tween can play even before ShowPiliangUsePart has run; a
        // part created here stays inactive.
        if (piliangUsePart == null)
        {
            piliangUsePart = LoadTips<PiliangUsePart>(n_PiliangUsePart);

            U3DUtils.AddChild(m_aTMPanel.gameObject, piliangUsePart.gameObject, false, false);

            SetDepth(m_nWindowDepth, piliangUsePart.m_allChildUIPanel);
            piliangUsePart.gameObject.SetActive(false);    
        }

        piliangUsePart.PlayTween();
    }
    
    #endregion

    #region 比较小于武器或防具
    /// <summary>
    /// Called when the server returns a chat item. IsWaitting is cleared first because the ShowTip
    /// overloads below would otherwise return at once. The action depends on
    /// ChatBoxHTMLLink.CurLinkTips.
    /// </summary>
    public void NotifyGetGoodsDataByDBID(GoodsData goodsData)
    {
        IsWaitting = false;
        if (ChatBoxHTMLLink.CurLinkTips == ChatBoxHTMLLink.EnumLinkTips.Normal)
        {
            // Normal links show the item as a chat item that is not the player's own, with
            // UIGlobal.ChatEquipData as the role equipment data.
            ShowTip(null, TipTypes.GoodsText, GoodsOwnerTypes.ChatGoods, goodsData, false,UIGlobal.ChatEquipData);
        }
        else if (ChatBoxHTMLLink.CurLinkTips == ChatBoxHTMLLink.EnumLinkTips.Sell)
        {
            // Sell links show the item as a trade priced in Zhuanshi at its SaleYuanBao value,
            // then set the link mode back to Normal.
            ShowTip(null, TipTypes.GoodsText, GoodsOwnerTypes.JiaoYiShuo, GoodsPriceUnitTypes.Zhuanshi, goodsData.SaleYuanBao, goodsData);
            ChatBoxHTMLLink.CurLinkTips = ChatBoxHTMLLink.EnumLinkTips.Normal;
        }
        else if (ChatBoxHTMLLink.CurLinkTips == ChatBoxHTMLLink.EnumLinkTips.Ask)
        {
            // Ask links show no tip. They open the sell-goods tips window if it is closed and
            // initialize its dialog if it is open afterwards, and they leave the link mode as Ask.
            SellGoodTipsUILogic sellLogic = SellGoodTipsUILogic.Instance;

            if (sellLogic != null && !sellLogic.isOpen())
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_Trade_SellGoodsTips, true, false, true, true);
            }
            if (sellLogic != null && sellLogic.isOpen())
            {
                sellLogic.InitSellDlg(null);
            }            
        }
        else
        {
            // Any other mode is handled like Normal and then reset to Normal.
            ShowTip(null, TipTypes.GoodsText, GoodsOwnerTypes.ChatGoods, goodsData, false, UIGlobal.ChatEquipData);
            ChatBoxHTMLLink.CurLinkTips = ChatBoxHTMLLink.EnumLinkTips.Normal;
        }     
    }

    #endregion

    #region 关闭界面
    public void CloseEquipsTipWindow()
    {
        // Must run before _GoodData is cleared, since SetMingWenEffect reads it. The state below
        // is reset only when an equipment part exists, but Close runs either way.
        SetMingWenEffect();
        if(null != equipTipsPart)
        {
            TipsSender = null;
            IsWaitting = false;//这一行不能屏蔽掉，可能会引起特效与tip不匹配
            _GoodData = null;
            _goodsOwner = GoodsOwnerTypes.None;
            HandValue = -1;
        }

        Close();
    }

	//符文镶嵌，显示没有镶嵌的影子特效
	private void SetMingWenEffect()
	{
        // Does nothing when no item is displayed.
        if (null == _GoodData)
        {
            return;
        }

        GoodVO goodsVo = ConfigVO<GoodVO>.Instance.GetData(_GoodData.GoodsID);
        // Only items in the MingWen category turn the effect group back on, and only while the
        // MingWen UI is open.
        if (goodsVo.Categoriy == (int)ItemCategories.MingWen)
        {
            MingWenLogic mwLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;
            if (mwLogic != null && mwLogic.isOpen())
            {
                mwLogic.m_MingWeiEffectGroup.SetActive(true);
            }
        }     
	}

    /// <summary>
    /// Resets the shared state without any condition and skips SetMingWenEffect, unlike
    /// CloseEquipsTipWindow.
    /// </summary>
    public void CloseGoodsTipWindow()
    {
        TipsSender = null;
        IsWaitting = false;
        _GoodData = null;
        _goodsOwner = GoodsOwnerTypes.None;
        HandValue = -1;
        Close();
    }

    private void ClosePiliangUseWindow()
    {
        // Closes the whole window without resetting the current item or hand.
        Close();
    }

    #endregion

    #region test
    #region 正常化
    /// <summary>
    /// Runs on the panel, so the StopAllCoroutines call in Close cancels it; without a panel
    /// nothing is scheduled.
    /// </summary>
    private void DelayShowEquip()
    {
        if (aTmUIPanel != null)
        {
			aTmUIPanel.StartCoroutine(DelayShowEquipPart());
        }

    }

    private IEnumerator DelayShowEquipPart()
    {
        // After a 0.01-second wait, deactivating and then reactivating the part makes Unity call
        // its OnDisable and OnEnable again.
        yield return new WaitForSeconds(0.01f);
        equipTipsPart.gameObject.SetActive(false);
        equipTipsPart.gameObject.SetActive(true);
    }

    private void DelayShowResult()
    {
        if (aTmUIPanel != null)
        {
            // Started through the base class StartCoroutine with a name, unlike DelayShowEquip,
            // and likewise skipped when there is no panel.
            StartCoroutine(DelayShowResultPart(), "GoodIconTip.DelayShowResultPart", false);
        }

    }

    private IEnumerator DelayShowResultPart()
    {
        // Same delayed off-and-on toggle as DelayShowEquipPart, applied to the comparison part.
        yield return new WaitForSeconds(0.01f);
        m_GEquipTipsPartResult.gameObject.SetActive(false);
        m_GEquipTipsPartResult.gameObject.SetActive(true);
    }
    #endregion
    //继承GEquipTips的OnEnable,因切换界面后，图标管理器中的图标始终未被释放,refrence= 0，所以这里重设图标的值，依次来降低图标的refrence，以达到刷新
    public void RefreshJianDingState()
    {
        // Acts only when an equipment part exists and its shown data has nIdentified equal to 1;
        // the icon is hidden before the part refreshes it.
        if(equipTipsPart != null && equipTipsPart.ShowData.nIdentified == 1)
        {
            equipTipsPart.JianDingIcon.gameObject.SetActive(false);
            equipTipsPart.RefreshJianDingState();
        }

    }
    #endregion
    //动态加载资源 
    public static T LoadTips<T>(string prefaName)
    {
        // Builds the resource path from the prefab name, so "GGoodTipsPart" becomes
        // "MU2Prefabs/UI/GoodIcon/GGoodTipsPart". A missing prefab returns default(T), which is
        // null for component types.
        Object tips = Resources.Load(string.Format("MU2Prefabs/UI/GoodIcon/{0}",prefaName));
        if (tips == null)
        {
            return default(T);
        }
        // Each call creates a new instance, which is why callers keep the result in a field and
        // reuse it.
        T goodTipIcon = (Object.Instantiate(tips) as GameObject).GetComponent<T>();

        return goodTipIcon;
    }

    /// <summary>
    /// Gives each child panel the window depth plus its relative depth; for example, window depth
    /// 300 with relative depth 5 gives 305. A null or empty array, null entries and entries without
    /// a panel are skipped.
    /// </summary>
    public static void SetDepth(int m_nWindowDepth, TMUIModulePanel.UIPanelaItem[] _uiPanel)
    {
        if (_uiPanel != null && _uiPanel.Length > 0)
        {
            for (int i = 0; i < _uiPanel.Length; i++)
            {
                if (_uiPanel[i] != null && _uiPanel[i].m_aUIPanel != null)
                {
                    _uiPanel[i].m_aUIPanel.depth = m_nWindowDepth + _uiPanel[i].RelativeDepth;
                }
            }
        }
    }
}
