/*
 * Popup for opening a box item, whose id comes from SetParam, in one of three config-defined
 * modes, each free or paid. On load it reads the ShenShengMoHeVO rows, fills the cost icons and
 * labels for mode ids 1–3, and shows mode 1's rewards. It also counts the owned boxes in the bag
 * and spawns a 3D model under m_LeftMode. The toggles call GetGiftByType, which sets the cost,
 * currency and mode id that the once and ten buttons send through CMD_SPR_MOHE_OPEN after a
 * delayed call. OpenMoHeSuccess plays the open animation, updates the count and later rebuilds the
 * model.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using Server.Data;
using AldaRix.Common;

public class ShenShengMoHe : TMUIBase
{
    protected const string n_Close = "Close";
    protected const string n_ButtonOnce = "ButtonOnce";
    protected const string n_ButtonTen = "ButtonTen";
    protected const string n_Num = "Num";

    protected const string n_GouXuanLeft = "GouXuanLeft";
    protected const string n_GouXuanCenter = "GouXuanCenter";
    protected const string n_GouXuanRight = "GouXuanRight";

    protected const string n_LeftMode = "LeftMode";
    protected const string n_RightScrollView = "RightScrollView";
    protected const string n_Grid = "Grid";
    
    protected const string n_cost2 = "cost2";
    protected const string n_cost3 = "cost3";
    protected const string n_cost1 = "cost1";
    protected const string n_CloseClick = "OnClickClose";
    protected const string n_name = "name";

    protected const string n_Effect = "SSMH_Effect_01";

    protected const string n_LeftCost = "LeftCost";
    protected const string n_CenterCost = "CenterCost";
    protected const string n_RightCost = "RightCost";

    protected const string n_Des = "Des";

    protected TMButton m_Close;
    protected TMButton m_ButtonOnce;
    protected TMButton m_ButtonTen;
    protected UILabel m_Num;

    protected UIToggle m_GouXuanLeft;
    protected UIToggle m_GouXuanCenter;
    protected UIToggle m_GouXuanRight;

    protected GameObject m_LeftMode;
    protected UIScrollView m_RightScrollView;
    protected UIGrid m_Grid;
    protected UISprite m_cost2;
    protected UISprite m_cost3;
    protected UISprite m_cost1;
    protected GameObject OnClickClose;
    protected UILabel m_name;

    protected UILabel m_LeftCost;
    protected UILabel m_CenterCost;
    protected UILabel m_RightCost;

    protected UILabel m_Des;

    /// <summary>
    /// Item id of the box, taken from a GoodVO in SetParam. LoadPackMoHeNum sums the bag stacks of
    /// this id.
    /// </summary>
    private int goodId;
    /// <summary>
    /// Boxes owned: read from the bag at load, then replaced by the server result's num. When it is
    /// 0, playEffect closes the window.
    /// </summary>
    private int MoHeNum;
    /// <summary>
    /// ID of the selected config row, sent as openid.
    /// </summary>
    private int m_OpenType;
    /// <summary>
    /// Per-open cost of the selected mode. At 0 both buttons skip the balance check and the confirm
    /// box.
    /// </summary>
    private int costMoney;
    private MoneyTypes moneyType;

    public List<GoodsData> GoodList = new List<GoodsData>();
    public List<int> MoHeId = new List<int>();
    /// <summary>
    /// Config rows keyed by row id. The three toggles look up ids 1, 2 and 3.
    /// </summary>
    private DictionaryView<int, ShenShengMoHeVO> MoHeGiftData = new DictionaryView<int, ShenShengMoHeVO>();
    List<GoodsIcon> IconList = new List<GoodsIcon>();
    GoodsIcon icon;

    public UITexture mBak;

    AwardGoodsTipsUILogic Logic;
    MsgBoxUILogic MsgLogic;
    BaodianUILogic BaoDianWin;

    /// <summary>
    /// MeHeObj is a hidden template model. tempObj is the visible copy, destroyed and recloned
    /// after each successful open.
    /// </summary>
    GameObject MeHeObj;
    GameObject tempObj;

    bool ResetPos = false;

    //Effect
    private GameObject m_Effect;
    /// <summary>
    /// These effect objects are found under tempObj on the first playEffect and reused after that.
    /// </summary>
    private GameObject m_Effect_01;
    //SSMH
    private GameObject SSMH;

    void OnCloseClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// Requests one open of the selected mode.
    /// </summary>
    void OnButtonOnceClick(GameObject go)
    {
        MoHeInfo _MeHeInfo = new MoHeInfo();
        _MeHeInfo.openid = m_OpenType;
        _MeHeInfo.goodsid = goodId;
        _MeHeInfo.goodsnum = 1;
        // A free mode sends the request with no confirmation.
        if (costMoney == 0)
        {
            UIHelper.DelayInvoke(1, (e, h) =>
                {
                    GameInstance.Game.CMD_SPR_MOHE_OPEN(_MeHeInfo);
                });
            return;
        }else{
            // Only YuanBao is compared with the role's balance. A shortfall shows the YuanBao
            // guide window and sends nothing.
            if (moneyType == MoneyTypes.YuanBao && costMoney > Global.Data.roleData.UserMoney)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao,null,string.Empty,string.Empty);
                BaoDianWin = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaodianGuide) as BaodianUILogic;
            }
            else
            {
                // Unless this role's PlayerPrefs key holds 1, a confirm box showing currency and
                // cost comes first. Only its confirm callback sends the request.
                if (PlayerPrefs.GetInt(Global.Data.RoleID.ToString() + "HeartOfElementsZJZH") != 1)
                {
                    MsgLogic = DalbeNo.MessageBoxCanSelect(
                        TMLocalization.Get("STR_SHIFOUKAIQISHENSHENG452"),
                        delegate(GameObject g) { UIHelper.DelayInvoke(1, (e, h) => { GameInstance.Game.CMD_SPR_MOHE_OPEN(_MeHeInfo); }); },
                        delegate(GameObject g) { },
                        MsgBoxUILogic.MsgBoxBtnType.HeartOfElementsZJZH, (int)moneyType, costMoney);
                }
                else
                {
                    UIHelper.DelayInvoke(1, (e, h) => { GameInstance.Game.CMD_SPR_MOHE_OPEN(_MeHeInfo); });
                }
                return;
            }
        }
        return;
    }

    void OnButtonTenClick(GameObject go)
    {
        int num = 0;
        // Opens min(MoHeNum, 10). With 7 boxes goodsnum is 7, and a YuanBao check compares 7 ×
        // costMoney with the balance.
        if (MoHeNum > 10)
        {
            num = 10;
        }
        else
        {
            num = MoHeNum;
        }
        MoHeInfo _MeHeInfo = new MoHeInfo();
        _MeHeInfo.openid = m_OpenType;
        _MeHeInfo.goodsid = goodId;
        _MeHeInfo.goodsnum = num;
        if (costMoney == 0)
        {
            UIHelper.DelayInvoke(1, (e, h) =>
            {
                GameInstance.Game.CMD_SPR_MOHE_OPEN(_MeHeInfo);
            });
            return;
        }
        else
        {
            if (moneyType == MoneyTypes.YuanBao && costMoney * num > Global.Data.roleData.UserMoney)
            {
                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao, null, string.Empty, string.Empty);
            }
            else
            {
                if (PlayerPrefs.GetInt(Global.Data.RoleID.ToString() + "HeartOfElementsZJZH") != 1)
                {
                    MsgLogic = DalbeNo.MessageBoxCanSelect(
                        TMLocalization.Get("STR_SHIFOUKAIQISHENSHENG452"),
                        delegate(GameObject g) { UIHelper.DelayInvoke(1, (e, h) => { GameInstance.Game.CMD_SPR_MOHE_OPEN(_MeHeInfo); }); },
                        delegate(GameObject g) { },
                        MsgBoxUILogic.MsgBoxBtnType.HeartOfElementsZJZH, (int)moneyType, costMoney * num);
                }
                else
                {
                    UIHelper.DelayInvoke(1, (e, h) => { GameInstance.Game.CMD_SPR_MOHE_OPEN(_MeHeInfo); });
                }
                return;
            }
        }
        return;
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShenShengMoHe;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// Uses the UITexture on the OnClickClose object as the backdrop. It captures a blurred UI or
    /// scene image only while that texture is empty, so repeated calls don't capture again.
    /// </summary>
    public void AddBak(bool uiBackground = true)
    {
        if (mBak == null)
            mBak = OnClickClose.GetComponent<UITexture>();
        if (mBak.mainTexture == null)
        {
            if (uiBackground)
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
    /// Returns the texture to UIManage as a RenderTexture and clears it, so the next AddBak
    /// captures anew.
    /// </summary>
    public void CloseBak(bool isRunAction = true)
    {
        if (mBak && mBak.mainTexture)
        {
            UIManage.GetInstance().ReleaseBlurSceneBackground(mBak.mainTexture as RenderTexture);
            mBak.mainTexture = null;
        }
    }

    /// <summary>
    /// A window that is already open is closed before it is reopened.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
            Close();
        base.Open();
        
        LoadUIByPath(UIConst.UI_ShenShengMoHe);
        OpenForm();

    }
    /// <summary>
    /// Only GoodVO parameters change goodId. Any other type leaves the previous id.
    /// </summary>
    public override void SetParam(object param)
    {
        if (param is GoodVO)
        {
            GoodVO _vo = param as GoodVO;
            goodId = _vo.ID;
        }
    }
    /// <summary>
    /// Undoes what InitializeComponent set up: it clears PlayZone.dealy and releases the blurred
    /// backdrop.
    /// </summary>
    public override void Close()
    {
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StopAllCoroutines();
        }
        PlayZone.dealy = false;
        CloseBak();
        base.Close();
    }
    /// <summary>
    /// Binds the buttons directly and the toggles through UIEventListener clicks, then adds the
    /// backdrop and sets PlayZone.dealy, which Close resets.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_Close = GetTMButton(n_Close);
        m_ButtonOnce = GetTMButton(n_ButtonOnce);
        m_ButtonTen = GetTMButton(n_ButtonTen);
        m_Num = GetLabel(n_Num);

        m_GouXuanLeft = GetToggle(n_GouXuanLeft);
        m_GouXuanCenter = GetToggle(n_GouXuanCenter);
        m_GouXuanRight = GetToggle(n_GouXuanRight);

        m_LeftMode = GetGameObject(n_LeftMode);
        m_RightScrollView = GetUIScrollView(n_RightScrollView);
        m_Grid = GetGrid(n_Grid);
        m_cost2 = GetSprite(n_cost2);
        m_cost3 = GetSprite(n_cost3);
        m_cost1 = GetSprite(n_cost1);
        OnClickClose = GetGameObject(n_CloseClick);
        m_name = GetLabel(n_name);

        m_LeftCost = GetLabel(n_LeftCost);
        m_CenterCost = GetLabel(n_CenterCost);
        m_RightCost = GetLabel(n_RightCost);

        m_Des = GetLabel(n_Des);

        m_Close.MouseLeftButtonUp = new ButtonUpEventHandler(OnCloseClick);
        m_ButtonOnce.MouseLeftButtonUp = new ButtonUpEventHandler(OnButtonOnceClick);
        m_ButtonTen.MouseLeftButtonUp = new ButtonUpEventHandler(OnButtonTenClick);

        UIEventListener.Get(m_GouXuanLeft.gameObject).onClick = TogleLeftClick;
        UIEventListener.Get(m_GouXuanCenter.gameObject).onClick = TogleCenterClick;
        UIEventListener.Get(m_GouXuanRight.gameObject).onClick = TogleRightClick;

        AddBak();
        PlayZone.dealy = true;
    }

    /// <summary>
    /// Moves the two open buttons to fixed local positions.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_ButtonOnce.transform.localPosition = new Vector3(233, 90, 0);
        m_ButtonTen.transform.localPosition = new Vector3(408, 90, 0);
    }

    /// <summary>
    /// Config must load before the cost icons are set and mode 1 is selected. GetGiftByType(1) also
    /// sets costMoney, m_OpenType and moneyType, so the buttons act on mode 1 before any toggle is
    /// clicked.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        LoadSingleMoHeGiftData();
        SetCostMoneyIcon();
        if (MoHeGiftData != null)
        {
            DictionaryView<int, GoodsData> temp = GetGiftByType(1);
            Refresh(temp);
        }
        m_name.text = TMLocalization.Get("STR_SHENGYUMOHE453") + LoadPackMoHeNum();
        MoHeNum = LoadPackMoHeNum();
        LoadModel();
    }

    /// <summary>
    /// For each config row, maps OpenType to a currency sprite. Rows 1, 2 and 3 fill the left,
    /// center and right sprite and label. A cost label is written only when OpenCost is non-zero,
    /// and any row of type None writes the free text into the left label.
    /// </summary>
    void SetCostMoneyIcon()
    { 
        if(MoHeGiftData!=null){

            var rator = MoHeGiftData.GetEnumerator();
            while (rator.MoveNext())
            {
                int openType = rator.Current.Value.OpenType;
                int id = rator.Current.Value.ID;
                // Overwritten on every row, so it ends with the last enumerated row's currency.
                // OnUILoadFinish then resets it through GetGiftByType(1).
                moneyType = GetMoneyType(openType); 
                string iconName = string.Empty;

                if(moneyType == MoneyTypes.BindYuanBao){
                    iconName = UIHelper.GetCurrencyAtlasSpriteName(CostType.BYuanBao);
                }
                if(moneyType == MoneyTypes.YuanBao){
                    iconName = UIHelper.GetCurrencyAtlasSpriteName(CostType.YuanBao);
                }
                if(moneyType == MoneyTypes.YinLiang){
                    iconName = UIHelper.GetCurrencyAtlasSpriteName(CostType.JinBi);
                }
                if(moneyType==MoneyTypes.None){
                    iconName = string.Empty;
                    m_LeftCost.text = TMLocalization.Get("STR_MIANFEIKAIQI5");
                }

                if(id == 1){
                    m_cost1.spriteName = iconName;
                    if (rator.Current.Value.OpenCost !=0 )
                    {
                        m_LeftCost.text = rator.Current.Value.OpenCost.ToString();
                    }
                }
                if(id == 2){
                    m_cost2.spriteName = iconName;
                    if (rator.Current.Value.OpenCost != 0)
                    {
                        m_CenterCost.text = rator.Current.Value.OpenCost.ToString();
                    }
                }
                if(id == 3){
                    m_cost3.spriteName = iconName;
                    if (rator.Current.Value.OpenCost != 0)
                    {
                        m_RightCost.text = rator.Current.Value.OpenCost.ToString();
                    }
                }
            }
            rator.Dispose();
        }
    }

    /// <summary>
    /// 4 maps to BindYuanBao, 3 to YuanBao and 2 to YinLiang. 1 and every other value map to None.
    /// </summary>
    MoneyTypes GetMoneyType(int openType)
    {
        if (openType == 4)
        {
            return MoneyTypes.BindYuanBao;
        }
        else if (openType == 3)
        {
            return MoneyTypes.YuanBao;
        }
        else if (openType == 2)
        {
            return MoneyTypes.YinLiang;
        }
        else if (openType == 1)
        {
            return MoneyTypes.None;
        }
        return MoneyTypes.None;
    }

    void TogleLeftClick(GameObject go)
    {
        DictionaryView<int, GoodsData> temp = GetGiftByType(1);
        if (temp != null)
        {
            Refresh(temp);
        }
    }
    void TogleCenterClick(GameObject go)
    {
        DictionaryView<int, GoodsData> temp = GetGiftByType(2);
        if (temp != null)
        {
            Refresh(temp);
        }
    }
    void TogleRightClick(GameObject go)
    {
        DictionaryView<int, GoodsData> temp = GetGiftByType(3);
        if (temp != null)
        {
            Refresh(temp);
        }
    }

    /// <summary>
    /// Returns null when the id has no row. Otherwise it selects that row as the current mode,
    /// updating cost, mode id, currency and description, and builds its reward list.
    /// </summary>
    private DictionaryView<int, GoodsData> GetGiftByType(int id)
    {
        DictionaryView<int, GoodsData> GoodsList = null;
        if (MoHeGiftData != null)
        {
            if (MoHeGiftData.ContainsKey(id))
            {
                var moHeObj = MoHeGiftData[id];
                costMoney = moHeObj.OpenCost;
                m_OpenType = moHeObj.ID;
                moneyType = GetMoneyType(moHeObj.OpenType);
                if (moHeObj != null && moHeObj.RewardType == 1)
                {
                    m_Des.text = TMLocalization.Get("STR_KAIQIHOUHUODEYI454");
                    // Reward type 1 lists all of Goods1, plus those Goods2 entries whose GoodVO
                    // ToOccupation equals the role's occupation.
                    if (!string.IsNullOrEmpty(moHeObj.Goods1))
                    {
                        GoodsList = GoodsManager.ParseArray(moHeObj.Goods1, false);
                    }
                    if (!string.IsNullOrEmpty(moHeObj.Goods2))
                    {
                        var addGoodsList = GoodsManager.ParseArray(moHeObj.Goods2, false);
                        if (addGoodsList != null)
                        {
                            var rator = addGoodsList.GetEnumerator();
                            while (rator.MoveNext())
                            {
                                var data = ConfigVO<GoodVO>.Instance.GetData(rator.Current.Key);
                                if (data != null)
                                {
                                    if ((int)data.ToOccupation == Global.Data.roleData.Occupation)
                                    {
                                        GoodsList.Add(rator.Current.Key, rator.Current.Value);
                                    }
                                }
                            }
                            rator.Dispose();
                        }
                    }

                }
                if (moHeObj != null && moHeObj.RewardType == 2)
                {
                    m_Des.text = TMLocalization.Get("STR_KAIQIHOUSUIJIHUO455");
                    // Reward type 2 drops each '|' entry of Goods3 up to and including its first
                    // comma and rejoins the rest. "a,b,c|d,e" becomes "b,c|e|". An entry with no
                    // comma gives IndexOf -1, so Substring(0) keeps the whole entry.
                    var arr = moHeObj.Goods3.Split('|');
                    System.Text.StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < arr.Length; i++)
                    {
                        int tmp = arr[i].IndexOf(',');
                        sb.Append(arr[i].Substring(tmp + 1));
                        sb.Append("|");
                    }
                    GoodsList = GoodsManager.ParseArray(sb.ToString(), false);
                }
            }
        }
        return GoodsList;
    }

    /// <summary>
    /// Rebuilds the reward grid: it releases the old icons, clears the grid, adds one icon at 0.72
    /// scale for each entry, then lays out the grid and scrolls it back.
    /// </summary>
    public void Refresh(DictionaryView<int, GoodsData> dic)
    {
        if (dic == null)
        {
            return;
        }

        ReleaseGoodIcons();
        m_Grid.Clear();

        var rator = dic.GetEnumerator();
        while (rator.MoveNext())
        {
            GoodsIcon icon = GetGoodsIcon(rator.Current.Value);
            icon.SetPartent(m_Grid.transform);
            icon.goodsData = rator.Current.Value;
            icon.transform.localScale = new Vector3(0.72f, 0.72f, 0.72f);
            icon.transform.localPosition = new Vector3(0, -10, 0);
            // The delegate captures the icon declared inside the loop, so each click shows the tip
            // for its own item.
            icon.OnMouseButtonUp = delegate(GameObject e)
            {
                TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData, true);
            };
        }

        m_Grid.Reposition();
        m_RightScrollView.ResetPosition();
    }

    /// <summary>
    /// Sums GCount over every bag stack of goodId. With no stacks it returns 0.
    /// </summary>
    public int LoadPackMoHeNum()
    {
        List<GoodsData> objList = GoodsManager.GetGoodsDataListByID(goodId);
        int count = 0;
        if (objList != null)
        {
            for (int i = 0; i < objList.Count; i++)
            {
                count = count + objList[i].GCount;
            }
            return count;
        }
        else
        {
            return 0;
        }
    }

    private void LoadSingleMoHeGiftData()
    {

        if (MoHeGiftData != null)
            MoHeGiftData = ConfigVO<ShenShengMoHeVO>.Instance.GetData();
    }

    /// <summary>
    /// Called with the server's open result. A null result skips the animation and count update,
    /// but the delayed model rebuild is still scheduled.
    /// </summary>
    public void OpenMoHeSuccess(Server.Data.OpenMoHeResult rest)
    {
        if (rest != null)
        {
            playEffect(true);
            MoHeNum = rest.num;
            m_name.text = TMLocalization.Get("STR_SHENGYUMOHE453") + MoHeNum;
        }
        // After the delay, stops the effects, destroys the current copy and clones a fresh one
        // from the template with the same position, scale and rotation as LoadModel.
        UIHelper.DelayInvoke(2, (e, h) =>
        {
            playEffect(false);
            NGUITools.DestroyImmediate(tempObj);
            if (MeHeObj != null)
            {
                tempObj = NGUITools.AddChild(m_LeftMode, MeHeObj);
                tempObj.transform.localPosition = MeHeObj.transform.localPosition;
                tempObj.transform.localScale = new Vector3(350f, 350f, 350f);
                tempObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                tempObj.gameObject.SetActive(true);
            }
        });

        
    }

    /// <summary>
    /// Sets the Animator bools Stand and Die to opposite values and turns both effects on or off
    /// together. With MoHeNum at 0 it closes the window instead.
    /// </summary>
    void playEffect(bool play){
        if (MoHeNum == 0)
        {
            Close();
            return;
        }

        if (m_LeftMode != null)
        {
            if (tempObj != null)
            {
                if (SSMH == null)
                {
                    SSMH = tempObj.transform.FindChild("SSMH").gameObject;
                }
                if (SSMH != null)
                {
                    Animator ani = SSMH.GetComponent<Animator>();
                    ani.SetBool("Stand", !play);
                    ani.SetBool("Die", play);
                }

                if (m_Effect == null)
                {
                    m_Effect = tempObj.transform.FindChild("SSMH/Dummy001/SSMH_Die_Effect").gameObject;
                }
                if (m_Effect_01 == null)
                {
                    m_Effect_01 = tempObj.transform.FindChild("SSMH/SSMH_Die_Effect01").gameObject;
                }
                if (m_Effect != null)
                { 
                    m_Effect.gameObject.SetActive(play);
                }
                if (m_Effect_01 != null)
                {
                    m_Effect_01.gameObject.SetActive(play);
                }
            }
        }
    }

    /// <summary>
    /// UIModelShow builds the template, which stays hidden. A visible copy at the same local
    /// position, scale 350 and zero rotation is what playEffect animates.
    /// </summary>
    void LoadModel()
    {
        MeHeObj = UISceneManager.Instance.UIModelShow("UITeXiao/Prefabs_new/SSMH/SSMH", m_LeftMode, new Vector3(370, -90, 0), new Vector3(350f, 350f, 350f));
        MeHeObj.gameObject.SetActive(false);
        tempObj = NGUITools.AddChild(m_LeftMode, MeHeObj);
        tempObj.transform.localPosition = MeHeObj.transform.localPosition;
        tempObj.transform.localScale = new Vector3(350f, 350f, 350f);
        tempObj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        tempObj.gameObject.SetActive(true);
    }
}
