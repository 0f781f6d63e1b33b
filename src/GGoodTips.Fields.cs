/*
 * Holds the goods tooltip's controls, callbacks and display state, and wires them once in Awake.
 * Each control keeps any reference already set on the prefab; only a null one is looked up by a
 * child path under the tip, and it stays null if nothing is there. Button clicks become
 * TipsOperationTypes values passed to TipsCallBack, and the close area raises DPCloseTipsPart. A
 * blurred background texture is borrowed by AddBak and returned by CloseBak, and each pair of
 * calls must use the same uiback flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using Server.Data;

/// <summary>
/// 物品提示: 界面上的控件和显示状态
/// </summary>
public partial class GGoodTips : MonoBehaviour
{
    #region 控件

    /// <summary>
    /// Fields left empty on the prefab are filled in Awake from the child at the listed path;
    /// fields that are set on the prefab are never replaced.
    /// </summary>
    public UISprite Bak;
    public GameObject OnClickClose;
    /// <summary>
    /// mBak is not looked up in Awake. When it is unset, AddBak takes the UITexture on
    /// OnClickClose, so the close area also carries the blurred background.
    /// </summary>
    public UITexture mBak;
    public ShowNetImage newBak;
    public UISprite SprTitleBak;
    public UISprite IconSprite;
    public UISprite gIcon;
    public GoodsIcon GIcon;
    public ShowNetImage newGoodIcon;

    public TextBlock txtTitle;
    public TextBlock txtLevel;
    public TextBlock txtOcc;
    public TextBlock txtType;
    public TextBlock txtInfo;
    public TextBlock txtInfoFashion1;
    public TextBlock txtInfoFashion2;
    public TextBlock FootIntroTxtNum;
    public TextBlock[] ConstTexts;
    public UILabel txtNum_1;
    public UISprite txtNum_Bak;
    public UILabel txtSalePrice_1;
    public UILabel BangDing;
    public UILabel m_CannotSell;
    public UILabel m_AwareLab;
    public UILabel lableFulingProper;
    public UILabel lableNoFuLingTitle;
    public UILabel DaoJiShiLimitedTimeLabel;
    public UILabel FootBuyNumber;
    public UILabel JiaoYiNumber;
    public UILabel m_shenGeJueXingItemCanResetNum;

    public GameObject Menus;
    public UITable MenusList;
    public GameObject EmptyBtn;
    public TMButton ShiyongIcon;
    public TMButton ChushouIcon;
    public TMButton FangruIcon;
    public TMButton QuhuiIcon;
    public TMButton BuyNumIcon;
    public UIButton AddIcon;
    public UIButton SubIcon;
    public TMButton m_BtnMaxNum;
    public TMButton m_BtnShangJia;
    public TMButton m_BtnCuiHui;
    public TMButton m_ShowBtn;
    public TMButton btnXiaJia;
    public TMButton btnXiangQian;
    public TMButton btnHeCheng;
    public TMButton m_ChaiFen;
    public TMButton m_QiangHua;
    public TMButton m_LianLing;
    public TMButton m_HuiShou;
    public TMButton m_FuLing;
    public TMButton BtnFaHongBao;
    public TMButton money1;
    public TMButton money2;
    public GameObject _MoneyType;
    public UISprite _MoneyBak;

    public Transform Body;
    public Transform Foot;
    public Transform BottomTrans;
    public GameObject FootBuy;
    public Transform GoodsProperty;
    public Transform BaoShiPoint;
    public Transform XiangQianXuQiu;
    public GameObject fashionFuLingRoot;
    public UISlider FashionSliderStar;
    public UIGrid m_AwardGrid;
    public UIPanel ScrollPanel;
    public BoxCollider DragColider;
    public GameObject DaoJiShi;
    public TMUIModulePanel.UIPanelaItem[] m_allChildUIPanel;

    /// <summary>
    /// 为true时 GetGoodsIcon 取到的图标记在 ManagerIcons 里
    /// </summary>
    public bool ManagerGoodsIcon = true;
    public List<GoodsIcon> ManagerIcons = new List<GoodsIcon>();

    #endregion

    #region 回调

    /// <summary>
    /// 点了提示上的按钮(使用, 出售等)
    /// </summary>
    public DPSelectedItemEventHandler DPSelectedItem;

    /// <summary>
    /// 提示关闭
    /// </summary>
    public DPSelectedItemEventHandler DPCloseTipsPart;

    #endregion

    #region 状态

    // 正在显示的物品和它的所有者
    public GoodsData _goodsData;
    private GoodsOwnerTypes _goodsOwner;
    private int goodsID;
    /// <summary>
    /// This field is static, so its value is shared by every GGoodTips instance rather than kept
    /// per tip.
    /// </summary>
    private static int LastGoodsID = -1;
    private int goodsNum;

    // 拆分的数量
    private int CaifenNum = 1;
    private int MaxCaifenNum = 1;

    // 倒计时(解封或到期)
    private UILabel DaoJiShiLbl;
    private UILabel DaoJishiValue;
    private UILabel labelTimeKey;
    private UILabel labelEndTime;
    private bool openTimeLimit = false;
    private bool isLimitedTimeGood = false;
    private float secondStartTime = 0;
    private double _canUseLastTime = 0.0;

    // 延迟刷新的协程
    private IEnumerator curIter;

    // 合并成"最小-最大"显示的属性: 3/4, 5/6, 7/8, 9/10 这几对
    private static readonly int[] keys = new int[] { 3, 4, 5, 6, 7, 8, 9, 10 };

    #endregion

    #region 初始化

    /// <summary>
    /// 预设上的控件 (按字段名的子物体, 按钮在Menus下) 接到字段上, 已经接好的不动; 按钮点击交给TipsCallBack
    /// </summary>
    void Awake()
    {
        // Child and ChildObject search with Transform.FindChild, which takes a slash-separated
        // path relative to this transform and does not search deeper on its own, so a bare name
        // only matches a direct child of the tip.
        Bak = Child(Bak, "Bak");
        newBak = Child(newBak, "newBak");
        OnClickClose = ChildObject(OnClickClose, "OnClickClose");
        SprTitleBak = Child(SprTitleBak, "SprTitleBak");
        IconSprite = Child(IconSprite, "IconSprite");
        gIcon = Child(gIcon, "gIcon");
        newGoodIcon = Child(newGoodIcon, "newGoodIcon");
        txtTitle = Child(txtTitle, "txtTitle");
        txtLevel = Child(txtLevel, "txtLevel");
        txtOcc = Child(txtOcc, "txtOcc");
        txtType = Child(txtType, "txtType");
        txtInfo = Child(txtInfo, "Body/Info/txtInfo");
        txtInfoFashion1 = Child(txtInfoFashion1, "txtInfoFashion1");
        txtInfoFashion2 = Child(txtInfoFashion2, "txtInfoFashion2");
        FootIntroTxtNum = Child(FootIntroTxtNum, "FootIntroTxtNum");
        // An array left empty in the inspector counts as unset. Its two entries are still created,
        // and each can be null when that child is missing.
        if (ConstTexts == null || ConstTexts.Length == 0)
        {
            ConstTexts = new TextBlock[] { Child<TextBlock>(null, "ConstText0"), Child<TextBlock>(null, "ConstText1") };
        }
        txtNum_1 = Child(txtNum_1, "txtNum_1");
        txtNum_Bak = Child(txtNum_Bak, "txtNum_Bak");
        txtSalePrice_1 = Child(txtSalePrice_1, "txtSalePrice_1");
        txtSalePrice = Child(txtSalePrice, "txtSalePrice");
        priceAll = Child(priceAll, "priceAll");
        FootBuyTxtNum = Child(FootBuyTxtNum, "FootBuyTxtNum");
        BangDing = Child(BangDing, "BangDing");
        m_CannotSell = Child(m_CannotSell, "m_CannotSell");
        m_AwareLab = Child(m_AwareLab, "m_AwareLab");
        lableFulingProper = Child(lableFulingProper, "lableFulingProper");
        lableNoFuLingTitle = Child(lableNoFuLingTitle, "lableNoFuLingTitle");
        DaoJiShiLimitedTimeLabel = Child(DaoJiShiLimitedTimeLabel, "DaoJiShiLimitedTimeLabel");
        FootBuyNumber = Child(FootBuyNumber, "FootBuyNumber");
        JiaoYiNumber = Child(JiaoYiNumber, "JiaoYiNumber");
        m_shenGeJueXingItemCanResetNum = Child(m_shenGeJueXingItemCanResetNum, "m_shenGeJueXingItemCanResetNum");
        Body = Child(Body, "Body");
        Foot = Child(Foot, "Foot");
        BottomTrans = Child(BottomTrans, "BottomTrans");
        FootBuy = ChildObject(FootBuy, "FootBuy");
        GoodsProperty = Child(GoodsProperty, "GoodsProperty");
        BaoShiPoint = Child(BaoShiPoint, "BaoShiPoint");
        XiangQianXuQiu = Child(XiangQianXuQiu, "XiangQianXuQiu");
        fashionFuLingRoot = ChildObject(fashionFuLingRoot, "fashionFuLingRoot");
        FashionSliderStar = Child(FashionSliderStar, "FashionSliderStar");
        m_AwardGrid = Child(m_AwardGrid, "Award/m_AwardGrid");
        ScrollPanel = Child(ScrollPanel, "ScrollPanel");
        DragColider = Child(DragColider, "DragColider");
        // 倒计时: 第0个子物体是标题, 第1个是数值(按这个顺序先找到)
        DaoJiShi = ChildObject(DaoJiShi, "DaoJiShi");
        ChildObject(null, "DaoJiShi/DaoJiShiTxt");
        ChildObject(null, "DaoJiShi/DaoJiShiValue");
        _MoneyType = ChildObject(_MoneyType, "_MoneyType");
        _MoneyBak = Child(_MoneyBak, "_MoneyBak");
        money1 = Child(money1, "_MoneyType/money1");
        money2 = Child(money2, "_MoneyType/money2");
        EmptyBtn = ChildObject(EmptyBtn, "EmptyBtn");

        // 按钮都在Menus下(SetMenus先全部隐藏再按物品打开)
        Menus = ChildObject(Menus, "Menus");
        // MenusList is the UITable on the same Menus object, so it is null when Menus carries no
        // table.
        MenusList = Child(MenusList, "Menus");
        ShiyongIcon = Child(ShiyongIcon, "Menus/ShiyongIcon");
        ChushouIcon = Child(ChushouIcon, "Menus/ChushouIcon");
        FangruIcon = Child(FangruIcon, "Menus/FangruIcon");
        QuhuiIcon = Child(QuhuiIcon, "Menus/QuhuiIcon");
        BuyNumIcon = Child(BuyNumIcon, "Menus/BuyNumIcon");
        AddIcon = Child(AddIcon, "Menus/BuyNumIcon/AddIcon");
        SubIcon = Child(SubIcon, "Menus/BuyNumIcon/SubIcon");
        m_BtnMaxNum = Child(m_BtnMaxNum, "Menus/m_BtnMaxNum");
        m_BtnShangJia = Child(m_BtnShangJia, "Menus/m_BtnShangJia");
        m_BtnCuiHui = Child(m_BtnCuiHui, "Menus/m_BtnCuiHui");
        m_ShowBtn = Child(m_ShowBtn, "Menus/m_ShowBtn");
        btnXiaJia = Child(btnXiaJia, "Menus/btnXiaJia");
        btnXiangQian = Child(btnXiangQian, "Menus/btnXiangQian");
        btnHeCheng = Child(btnHeCheng, "Menus/btnHeCheng");
        m_ChaiFen = Child(m_ChaiFen, "Menus/m_ChaiFen");
        m_QiangHua = Child(m_QiangHua, "Menus/m_QiangHua");
        m_LianLing = Child(m_LianLing, "Menus/m_LianLing");
        m_HuiShou = Child(m_HuiShou, "Menus/m_HuiShou");
        m_FuLing = Child(m_FuLing, "Menus/m_FuLing");
        BtnFaHongBao = Child(BtnFaHongBao, "Menus/BtnFaHongBao");

        // Assigning onClick replaces any handler already on this listener. The close area only
        // raises DPCloseTipsPart with empty arguments and does not hide the tip itself, so the
        // subscriber has to close it.
        UIEventListener.Get(OnClickClose).onClick = delegate(GameObject go)
        {
            if (DPCloseTipsPart != null)
            {
                DPCloseTipsPart(this, new DPSelectedItemEventArgs());
            }
        };
        // This button and the ones after it are used without null checks, so the prefab must
        // provide them. Each click forwards one fixed TipsOperationTypes value.
        ShiyongIcon.MouseLeftButtonUp = delegate(GameObject go)
        {
            TipsCallBack(TipsOperationTypes.Peidai);
        };
        ChushouIcon.MouseLeftButtonUp = delegate(GameObject go)
        {
            TipsCallBack(TipsOperationTypes.Chushou);
        };
        FangruIcon.MouseLeftButtonUp = delegate(GameObject go)
        {
            TipsCallBack(TipsOperationTypes.Fangru);
        };
        QuhuiIcon.MouseLeftButtonUp = delegate(GameObject go)
        {
            TipsCallBack(TipsOperationTypes.Quhui);
        };
        // 上架: 同装备提示, 深渊里不能上架; 交易行的出售打开着, 物品交给上架
        m_BtnShangJia.MouseLeftButtonUp = delegate(GameObject go)
        {
            // When this check is true, a hint is shown and the click stops there, so nothing
            // reaches TipsCallBack.
            if (Global.isKuaFuMap(-1))
            {
                Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods);
                return;
            }
            SellUILogic sellLogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_Trade_Sell) as SellUILogic;
            // The sell window is opened only when its instance exists and is closed. If
            // GetUIInstanceByType returns null, no window opens, but ShangJia is still forwarded
            // below.
            if (sellLogic != null && !sellLogic.isOpen())
            {
                DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_Trade_Sell, true, false);
            }
            TipsCallBack(TipsOperationTypes.ShangJia);
        };
        // 购买: 买得起的数量(MaxBuyNum)之内交给图标, 多了打开缺的那种钱的获取指引
        BuyNumIcon.MouseLeftButtonUp = delegate(GameObject go)
        {
            // Example: with MaxBuyNum 5, a BuyNum of 6 opens a guide instead of buying, a BuyNum
            // of 3 forwards 3, and a BuyNum of 0 does nothing. Price types 0 and 4 share the
            // NeedJinbi guide and type 2 gets the NeedYuanBao one. Any other type that is over the
            // limit does nothing.
            if (BuyNum > MaxBuyNum)
            {
                if (PriceTypeIndex == 0 || PriceTypeIndex == 4)
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedJinbi, null, string.Empty, string.Empty);
                }
                else if (PriceTypeIndex == 2)
                {
                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao, null, string.Empty, string.Empty);
                }
            }
            else if (BuyNum > 0)
            {
                // 交易行的物品按钮标记为交易行购买
                TipsCallBack(BuyNumIcon.BtnTag == TipsOperationTypes.JiaoYiShuoGouMai.ToString() ? TipsOperationTypes.JiaoYiShuoGouMai : TipsOperationTypes.Goumai, BuyNum);
            }
        };
        // 炼灵: 器灵物品炼成灵力
        m_LianLing.MouseLeftButtonUp = delegate(GameObject go)
        {
            // The request goes out for the shown goods' Id, and the tip closes at once without
            // waiting for a reply, so _goodsData must be set before this button is clicked.
            GodHeadLianLingManager.RequestGoodLianLing(_goodsData.Id);
            TipsCallBack(TipsOperationTypes.Close);
        };
        UIEventListener.Get(AddIcon.gameObject).onClick = delegate(GameObject go)
        {
            // The count changes only while the button reports itself as enabled; a click on a
            // disabled button is ignored.
            if (AddIcon.isEnabled) AddNum();
        };
        UIEventListener.Get(SubIcon.gameObject).onClick = delegate(GameObject go)
        {
            if (SubIcon.isEnabled) SubNum();
        };
    }

    /// <summary>
    /// Returns current untouched when it is already set. Otherwise it returns the T component on
    /// the child at path, or null when either the child or that component is missing.
    /// </summary>
    private T Child<T>(T current, string path) where T : Component
    {
        if (current != null)
        {
            return current;
        }
        Transform child = transform.FindChild(path);
        return child != null ? child.gameObject.GetComponent<T>() : null;
    }

    /// <summary>
    /// Follows the same rule as Child, but returns the child's GameObject itself.
    /// </summary>
    private GameObject ChildObject(GameObject current, string path)
    {
        if (current != null)
        {
            return current;
        }
        Transform child = transform.FindChild(path);
        return child != null ? child.gameObject : null;
    }

    #endregion

    #region 背景

    /// <summary>
    /// 释放模糊背景, uiback与AddBak时一致
    /// </summary>
    public void CloseBak(bool uiback = true)
    {
        // The implicit bool checks of UnityEngine.Object treat a missing texture component and a
        // missing texture alike. The texture is cleared after it is released, so a second CloseBak
        // does nothing and a later AddBak fetches a new one.
        if (mBak && mBak.mainTexture)
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(mBak.mainTexture as RenderTexture, uiback);
            mBak.mainTexture = null;
        }
    }

    /// <summary>
    /// 没有背景时取一张模糊背景: uiback为true时取界面的, 否则取场景的
    /// </summary>
    public void AddBak(bool uiback = true)
    {
        if (mBak == null && null != OnClickClose)
        {
            mBak = OnClickClose.GetComponent<UITexture>();
        }
        // Only an empty slot is filled, so repeated AddBak calls keep the texture that is already
        // there and fetch nothing new.
        if (null != mBak && mBak.mainTexture == null)
        {
            if (uiback)
            {
                mBak.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
            }
            else
            {
                mBak.mainTexture = UIManage.GetInstance().GetBlurSceneBackground();
            }
        }
    }

    /// <summary>
    /// 内容变了(如附灵后)重新取背景
    /// </summary>
    public void RefrushBak(bool uiback = true)
    {
        // The order matters: AddBak skips while a texture is still set, so without CloseBak first
        // the old background would stay.
        CloseBak(uiback);
        AddBak(uiback);
    }

    #endregion
}
