/*
 * Part of an item-tooltip component: it declares the inspector-bound widgets and private state
 * used across the class, and manages a blurred backdrop on the OnClickClose object. AddBak finds
 * the backdrop's UITexture if needed and fills it with a blurred capture, but only when it has no
 * texture yet. CloseBak hands that texture back to UIManage and clears it, so the two calls are
 * meant to be paired. MoveBakToOut saves the backdrop's current parent and reparents it under the
 * UI camera; MoveBakToIn restores the saved parent, so it relies on MoveBakToOut having run first.
 */
using System.Collections.Generic;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using Server.Data;

public partial class GEquipTips : MonoBehaviour
{
    public UISprite Bak;
    public GButton CloseBtn;

    public DPSelectedItemEventHandler DPSelectedItem;
    public DPSelectedItemEventHandler DPCloseTipsPart;
    bool IsSelfData = false;
    RoleEquipData m_RoleDataEquipDta;

    public string myBaseAttribute;
    public UITexture mBak;
    public GameObject OnClickClose;
	public TMButton BtnPeiDai;
    public TMButton BtnMingWenHuiShou;
    public TMButton BtnSelect;
    public TMButton BtnSell;
    public TMButton ChaKanIcon;
	public TMButton chaiJieIcon;
    public GameObject EmptyBox;
    public TMButton FangruIcon;
    public TMButton fuMoBtn;
	public UISprite IconScrollBar;
    public TMButton JingLian;
    public TMButton JinJie;
    public TMButton JianDingIcon;
    public TMButton JiagongIcon;
    public TMButton MingWenQuHuiHuiShou;
    public GameObject Menus;
    public UITable MenusList;
    public TMButton m_BtnShangJia;
    public TMButton m_BtnCuiHui;
	public TMButton m_BtnMaxNum;
    public TMButton qiangHuaBtn;
    public TMButton QuhuiIcon;
    public TMButton rongLianBtn;
    public TMButton ShiYongIcon;
    public TMButton ToubaoBtn;
    public TMButton XiexiaIcon;
    public TMButton xiangQianBtn;
    public TMButton zhaiChuBtn;  //摘除宝石功能
    public TMButton ZhuiJia;
    public TMButton BuyNumIcon;
    public UIButton AddIcon;
    public UIButton SubIcon;
    public TMButton btnXiaJia;
    public UISprite xiaJiaSprite;
    public UISprite UpOrDown;
    public UILabel xiajiaNum;
    public UILabel EquipType;
    private GoodsIcon GIcon;
    public GameObject m_KeDuLine;
    public TMButton m_ShowBtn;
    public TMButton huishouIcon;
    public TextBlock txtTitle;
    public TextBlock txtTitle1;
    public TextBlock txtNum;
    public TextBlock txtNum1;
    public TextBlock txtZhandouli;
    public TextBlock txtPeidaiMode;
    public TextBlock txtLevel;
    public TextBlock txtOcc;
    public TextBlock txtSex;
    public TextBlock txtType;
    public TextBlock txtZhuansheng;
    public TextBlock txtSuitID;
    public TextBlock txtTiaojian;
    public GoodsIcon goodIcon;
    public ShowNetImage equipSprite;
    public UISprite ZhandouliCompareFlag;
    public TMButton SwitchHandIcon;
    public GoodsData ShowData;
    public TextBlock toubaoTimes;
    public ShowNetImage SprTitleBak;
    public UILabel isBind;
    public GameObject isEquip;
    public UILabel jieShuLab;
    public UILabel txtZhuiJiaLv;
    public UILabel txtZhuiJiaLv1;
    public Transform Body;
    [HideInInspector]
    public UIPanel PropsPanel;
    public UITable PropsList;
    public GameObject PropsBase;
    public GameObject PropsJingLian;
    public GameObject PropsZhuijia;
    public GameObject PropsZhuansheng;
    public GameObject PropsZhuoyue;
    public GameObject PropsXingxun;
    public GameObject PropsTaozhuang;
    public GameObject PropsTaozhuangInfo;
    public GameObject PropsBaoShi;
    public UITable baoShiTable;
    public GameObject PropsAddSkill;
    public GameObject PropsRongLian;
    public TextBlock txtBaseValue;
    public TextBlock txtBaoShiValue;
    public TextBlock txtZhuanshengNum;
    public TextBlock txtZhuanshengValue;
    public TextBlock txtZhuoyueName;
    public TextBlock txtZhuoyueValue;
    public TextBlock txtXingxunValue;
    public TextBlock txtTaozhuangValue;
    public TextBlock txtTaozhuangInfoValue;
    public UILabel txtTaoZhuangTitle;
    public TextBlock txtAddSkill;
    public TextBlock txtRongLian;

    public GameObject QianghuaProgressBar;
    Dictionary<int, int> baseDir = new Dictionary<int, int>();
    Dictionary<int, double> rongLianDir = new Dictionary<int, double>();
    public UISprite[] m_StarList;
    public UISlider petSlider;
    public UISprite[] m_StarListBack;
    public UILabel JingDuZhi;

    public GameObject m_Changes;
    HandTypes _HandTypes = HandTypes.None;
    public GameObject[] ChangeValues;
    List<int> needAddTag = new List<int>() { 1, 2 };
    public JingLingSkillItem skillItem1;
    public JingLingSkillItem skillItem2;
    public GameObject shouHuSkill;
    public UISprite petZizhi;
    Dictionary<int, MagicInfoVO> petSkillDir = new Dictionary<int, MagicInfoVO>();
    public GameObject MingWenEWai;
    public GameObject MingWenSuitProp;
    public GameObject uselimit;  //配戴需求
    public GameObject ShiPinJinJieProp;
    public GameObject m_JianDingObj;  //鉴定属性
    public Transform Foot;
    public GameObject FootIntro;
    public TextBlock FootIntroTxtNum;
    public GameObject FootBuy;
    public TextBlock txtSalePrice;
    public UILabel txtSalePriceName;
    public UISprite IconSprite;
    public UILabel FootBuyTxtNum;

    public UILabel AwakenLabel;

    public GameObject FootBuyTxtNumContainer;
    /// <summary>
    /// Static, so one value is shared by every tooltip instance; it starts at -1 until other code
    /// sets it.
    /// </summary>
    public static int CompareTipLeftAndRight=-1;
    DPSelectedItemEventHandler DPSelectedItemNum;
    int BuyNum;
    int BuyOnePrice;
    int PriceTypeIndex;

    int MaxBuyNum;
	long m_nDBID;

    UIScrollView PropsDraggablePanel;
    bool ShowTopOrBottomBar = false;
    bool NeedRefreshBarState = false;
    int LateUpdateCount = 0;
    public TextBlock[] ConstTexts;

    GoodsOwnerTypes m_goodsOwner;

    public TMUIModulePanel.UIPanelaItem[] m_allChildUIPanel;
    Transform onClickOldParent;


    /// <summary>
    /// Holds eleven localized numerals, index 0 through 10. The lookups run once, when the class is
    /// first initialized, so the strings keep the language that was active at that moment.
    /// </summary>
    static string[] ChineseNum = {TMLocalization.Get ("STR_LING2664"),TMLocalization.Get ("STR_YI1988"),TMLocalization.Get ("STR_ER1989"),TMLocalization.Get ("STR_SAN1990"),TMLocalization.Get ("STR_SI1991"),TMLocalization.Get ("STR_WU1992"),TMLocalization.Get ("STR_LIU1993"),TMLocalization.Get ("STR_QI2665"),TMLocalization.Get ("STR_BA2666"),TMLocalization.Get ("STR_JIU2667"),TMLocalization.Get ("STR_SHI2668")};


		private Dictionary<int, Dictionary<int, float> > LevelUpXmlData;



	public void CloseBak()
	{
		// Unity's implicit bool check treats a missing or destroyed component as false, so nothing
		// is released when there is no backdrop or it was already cleared.
		if(mBak && mBak.mainTexture)
		{
			// The capture goes back through UIManage before the reference is dropped, so the next
			// AddBak call sees a null texture and requests a fresh one.
			UIManage.GetInstance ().ReleaseBlurSceneBackground(mBak.mainTexture as RenderTexture,true);
			mBak.mainTexture = null;
		}
	}
	
	public void AddBak(bool uiback =true)
	{
		// mBak may be left unassigned in the inspector; in that case the UITexture on OnClickClose
		// is used and cached for later calls.
		if (mBak == null) {
			mBak = OnClickClose.GetComponent<UITexture>();
		}
		// Only an empty backdrop gets a new capture, so calling AddBak repeatedly neither replaces
		// the current texture nor requests a second one.
		if(mBak.mainTexture==null)
		{
			// With the default uiback = true the UI is blurred; passing false blurs the scene
			// instead.
			if (uiback) {
				mBak.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
			} else {
				mBak.mainTexture = UIManage.GetInstance().GetBlurSceneBackground();
			}
		}
		
	}

	public void MoveBakToOut()
	{
		// The parent is saved so MoveBakToIn can put the backdrop back. If this runs twice in a
		// row, the UI camera itself becomes the saved parent.
		onClickOldParent = OnClickClose.transform.parent;
		OnClickClose.transform.parent = UIManage.GetInstance().UICamera.transform;
	}

	public void MoveBakToIn()
	{
		// If MoveBakToOut never ran, onClickOldParent is null and Unity turns the backdrop into a
		// root object.
		OnClickClose.transform.parent = onClickOldParent;
	}
    
    float startY;
    PetStarVO curStar;
}
