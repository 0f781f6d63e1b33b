/*
 * Runs the month card page inside the FuLiLogic window: it shows the card's award counts and
 * price, lets the player buy the card or claim its award, and turns five tiles into shortcuts to
 * other screens. InitializeComponent binds widgets by name, SetInfo fills labels from config and
 * the single ZhiGou item of type 2, and SetButtonState picks the buy, claim or claimed layout.
 * That layout is read from the packed MonthCardInfo role value plus a per-role PlayerPrefs marker
 * that PaySuccessCallBack writes and SetButtonState deletes once the value turns positive. The
 * tiles sit on a drag panel whose stop angles come from posAngel, and UpdateShow bends them
 * sideways as the scroll panel's clipping moves.
 */
using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.Common;
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Network;

public class FuLiPartYueKaLogic : TMUIBase
{
	/// <summary>
	/// Names of children in the UI loaded from UIConst.UI_FULI_YUEKA; InitializeComponent finds
	/// each widget by one of these, so a constant has to change along with the child it names.
	/// </summary>
	protected const string n_dangqiandengji = "dangqiandengji";

	protected const string n_yuekagoumailab = "yuekagoumailab";

	protected const string n_yuekagoumaiNum = "yuekagoumaiNum";

	protected const string n_yuekalinglab = "yuekalinglab";

	protected const string n_yuekalingNum = "yuekalingNum";

	protected const string n_yuekayouxiao = "yuekayouxiao";

	protected const string n_yuekabtnlabell = "yuekabtnlabell";

	protected const string n_btnYueKaGet = "BtnYueKaGet";

	protected const string n_btnZhongShenKaGet = "BtnZhongShenKaGet";

	protected const string n_btnYueKaBuy = "BtnYueKaBuy";


	protected const string n_yuekagoumai = "yuekagoumai";

	protected const string n_yuekameiri = "yuekameiri";

	protected const string n_btnYueKaLab = "btnYueKaLab";

	protected const string n_yilingquYueKa = "yilingquYueKa";


	/// <summary>
	/// Tiles bg0 to bg4 are wired in ResgBtnListen out of index order: bg2 goes to DailyTask and
	/// bg3 to JinJiChang.
	/// </summary>
	protected const string n_Bg0 = "bg0";

	protected const string n_Bg1 = "bg1";

	protected const string n_Bg2 = "bg2";

	protected const string n_Bg3 = "bg3";

	protected const string n_Bg4 = "bg4";

	protected const string n_Grid = "Container";

	protected const string n_Center = "center";

	protected const string n_scrollview = "Scroll View";

	private const string n_dragArena = "dragArena";

	protected UILabel TiShi;

	protected UILabel month_goulide;

	protected UILabel getjinzuan_yueka;

	protected UILabel month_meirilingqu;

	protected UILabel getzuanshi_yueka;

	protected UILabel times_yueka;

	protected UILabel m_yuekabtnlabell;

	protected UILabel m_btnYueKaLab;

	/// <summary>
	/// After SetButtonState at most one of these buttons is visible: buy while MonthCardInfo is 0,
	/// claim while it is positive with last digit 0, and neither once that digit is above 0.
	/// </summary>
	protected TMButton btn_lingqu_yueka;

	protected TMButton btn_buy_yueka;

	protected GameObject received_yueka;

	protected GameObject buy_yueka_jinzuan;

	protected GameObject m_yilingquYueKa;

	protected GameObject m_BtnA;

	protected GameObject m_BtnB;

	protected GameObject m_BtnC;

	protected GameObject m_BtnD;

	protected GameObject m_BtnE;

    protected GameObject m_Grid;

    private static ButtonUpEventHandler dbm;

    /// <summary>
    /// Set by OnEnterUI and read by UpdateShow for pixelSizeAdjustment; OnEnterUI hooks UpdateShow
    /// only after assigning it, so the hooked callback always has it.
    /// </summary>
    UIRoot root;

    public UICenterOnChild coc;

    public Camera mCa;

    public Transform mCurTransform;

    public Transform centerTrans;

    public UIScrollView sv;

    /// <summary>
    /// Children of Container in sibling order, rebuilt on every InitializeComponent;
    /// RefreshStaticInfo indexes entries 0 to 4, so Container needs at least five children there.
    /// </summary>
    public List<Transform> itemList = new List<Transform>();

    /// <summary>
    /// Serves both as the screen distance that maps to curve input 1 and as the scale of the
    /// curve's output; at 0 UpdateShow skips the curve and puts every tile at x = 0.
    /// </summary>
    public int centerOffX = 180;

    /// <summary>
    /// Climbs from 0 at input 0 to its peak of 0.3 at input 0.5 and falls back to 0 at input 1, so
    /// the sideways shift is largest halfway out and zero on the center line.
    /// </summary>
    public AnimationCurve offSetXAnimationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(0.5f, 0.3f, 0, 0), new Keyframe(1f, 0f, 0f, 1f));
    private VerticleDragPanel dragPanel;

    /// <summary>
    /// Maps tile index to drag angle, filled in InitializeComponent from index 0 at 100 down to
    /// index 4 at 0 in steps of 25; the drag-end callbacks look the index up by angle, so the
    /// angles must stay distinct.
    /// </summary>
    private Dictionary<int, int> posAngel = new Dictionary<int, int>();

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiPartYueKa;
    }


    protected override void OnUILoadFinish(bool bSuccess)
    {
    }


    public override void Close()
    {
        zhiGouItemVO = null;

        base.Close();
    }

    /// <summary>
    /// This page only opens inside the FuLiLogic window: when that window is missing or closed, the
    /// page type goes into FuLiBaseLogic.DefaultEnum, the parent is opened instead, and nothing is
    /// loaded here.
    /// </summary>
    public override void Open()
    {
        FuLiPartLogic uIInstanceByType = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiLogic) as FuLiPartLogic;
        if (uIInstanceByType == null || !uIInstanceByType.isOpen())
        {
            FuLiBaseLogic.DefaultEnum = (int)UIWinowsType();
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FuLiLogic, true, true, true, true, null);

            return;
        }
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();

        LoadUIByPath(UIConst.UI_FULI_YUEKA);

        OpenForm();
    }



    #region 加载UI
    /// <summary>
    /// Binds widgets by name, starts with buy shown and claim hidden, fills posAngel and itemList,
    /// then wires buttons. SetInfo has to run before Requst because SetButtonState builds the price
    /// from the zhiGouItemVO that SetInfo selects. With Context.IsTaiWan a copy of TiShi is added
    /// as its child at local (0, 24), with its UILocalize off so the assigned STR_Falv2 text is not
    /// replaced. Last, the center's parent panel gets a clip region centered at (350, 0), 394 wide
    /// and 266 high.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);

        TiShi = GetLabel(n_dangqiandengji);
        month_goulide = GetLabel(n_yuekagoumailab);
        getjinzuan_yueka = GetLabel(n_yuekagoumaiNum);
        month_meirilingqu = GetLabel(n_yuekalinglab);
        getzuanshi_yueka = GetLabel(n_yuekalingNum);
        times_yueka = GetLabel(n_yuekayouxiao);
        m_yuekabtnlabell = GetLabel(n_yuekabtnlabell);
        m_btnYueKaLab = GetLabel(n_btnYueKaLab);
        btn_lingqu_yueka = GetTMButton(n_btnYueKaGet);
        btn_buy_yueka = GetTMButton(n_btnYueKaBuy);
        received_yueka = GetGameObject(n_yuekameiri);
        buy_yueka_jinzuan = GetGameObject(n_yuekagoumai);

        m_yilingquYueKa = GetGameObject(n_yilingquYueKa);

        m_BtnA = GetGameObject(n_Bg0);
        m_BtnB = GetGameObject(n_Bg1);
        m_BtnC = GetGameObject(n_Bg2);
        m_BtnD = GetGameObject(n_Bg3);
        m_BtnE = GetGameObject(n_Bg4);


        btn_lingqu_yueka.gameObject.SetActive(false);
        btn_buy_yueka.gameObject.SetActive(true);
        received_yueka.SetActive(true);
        buy_yueka_jinzuan.SetActive(true);

        m_Grid = GetGameObject(n_Grid);
        dragPanel = m_Grid.GetComponent<VerticleDragPanel>(); 

        sv = GetUIScrollView(n_scrollview);
         centerTrans = GetGameObject(n_Center).transform;
        posAngel[0] = 100;
        posAngel[1] = 75;
        posAngel[2] = 50;
        posAngel[3] = 25;
        posAngel[4] = 0;
        itemList.Clear();
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            Transform tmpChild = m_Grid.transform.GetChild(i);

            if (tmpChild != null)
            {
                itemList.Add(tmpChild);
            }
        }
        ResgBtnListen();
        SetInfo();
        Requst();
        if (Context.IsTaiWan)
        {
            GameObject copy = NGUITools.AddChild(TiShi.gameObject, TiShi.gameObject);
            copy.transform.localPosition = new Vector3(0, 24);
            if (copy != null)
            {
                UILabel tip = copy.gameObject.GetComponent<UILabel>();
                if (tip != null)
                {
                    if (tip.GetComponent<UILocalize>())
                    {
                        tip.GetComponent<UILocalize>().enabled = false;
                    }
                    tip.text = TMLocalization.Get("STR_Falv2");
                    tip.color = Color.white;
                    tip.fontSize = 18;
                }
            }
        }
        centerTrans.parent.GetComponent<UIPanel>().baseClipRegion = new Vector4(350, 0, 394, 266);
    }
    /// <summary>
    /// The single ZhiGou item of type 2 picked by SetInfo; it supplies the purchase request and the
    /// price, and SetInfo leaves it untouched unless that type has exactly one item.
    /// </summary>
    ZhiGouItemVO zhiGouItemVO;

    private void UpdateShow(UIPanel p = null)
    {
        for (int i = 0; i < itemList.Count; i++)
            {
                mCurTransform = itemList[i].transform;
                // Only the y part of this screen-space offset is used, so vertical distance from
                // center sets each tile's sideways shift.
                Vector3 off = GetPointPosition(centerTrans.position) - GetPointPosition(mCurTransform.position);
                float s = 0;
                if (centerOffX != 0)
                {
                    // Example with centerOffX 180 and pixelSizeAdjustment 1: off.y of 90 gives
                    // input 0.5, the curve gives 0.3, so s = 54 and the tile moves to x = -54.
                    s = offSetXAnimationCurve.Evaluate(Mathf.Abs(off.y * root.pixelSizeAdjustment / centerOffX)) * centerOffX;
            }
            mCurTransform.localPosition = new Vector3(-s, mCurTransform.localPosition.y);
        }
    }
    private Vector3 GetPointPosition(Vector3 pointPos)
    {
        return mCa.WorldToScreenPoint(pointPos);
    }
    /// <summary>
    /// Finds the UIRoot above go and takes the first camera beneath it, hooks UpdateShow to the
    /// scroll panel's clip moves, then runs it once so the tiles are bent before any scrolling.
    /// </summary>
    public void OnEnterUI(GameObject go)
    {
        root = NGUITools.FindInParents<UIRoot>(go);
        sv.panel.onClipMove = new UIPanel.OnClippingMoved(UpdateShow);
        root = NGUITools.FindInParents<UIRoot>(go);
        List<Camera> cameraList = NGUITools.FindInChildren<Camera>(root.gameObject);
        if (cameraList != null)
        {
            mCa = cameraList[0];
        }
        UpdateShow(null);
    }
    public void SetCirclePos()
    {      
        int pos = 0;
        dragPanel.dragEndBack = (s) =>{
            int round = Mathf.RoundToInt(s.z);
            foreach (var item in posAngel)
            {
                if (item.Value == round)
                {
                    pos = item. Key;
                }
            }
        };
        // The callback above runs only at a later drag end, so pos is still 0 here and the target
        // set is z = -100.
        if(dragPanel!=null && posAngel.ContainsKey(pos))
        dragPanel.SetTarget(new Vector3(0, 0, -posAngel[pos]));
    }
    private void RefreshStaticInfo()
    {
        if (dragPanel != null && dragPanel.circlRota != null)
            dragPanel.circlRota.enabled = false;
        for (int i = 0; i < 5; i++)
        {
            // Copying i gives each click lambda its own index; a lambda capturing i itself would
            // see its final value 5.
            int index = i;
            UIEventListener.Get(itemList[index].gameObject).onClick = (s) => {
                if (dragPanel != null  && (dragPanel.panelState != VerticleDragPanel.PanelState.None))
                    return;
                if(dragPanel!=null && posAngel.ContainsKey(index))
                dragPanel.MoveToTarget(new Vector3(0, 0, posAngel[index]), 0.2f);
            };
        }
        int pos = 0;
        // pos is captured once per RefreshStaticInfo call and survives between drag ends, so an
        // end angle with no match reuses the last matched index, or 0 before any match.
        dragPanel.dragEndBack = (s) => {
            // Example: an end angle of 49.6 rounds to 50, matches index 2, and the target becomes
            // z = -50.
            int round = Mathf.RoundToInt(s.z);
            foreach (var item in posAngel)
            {
                if (item.Value == round)
                {
                    pos = item.Key;
                }
            }
            if (dragPanel != null && posAngel.ContainsKey(pos))
                dragPanel.SetTarget(new Vector3(0, 0, -posAngel[pos]));
        };
    }
    private void ResgBtnListen()
    { 
        btn_buy_yueka.MouseLeftButtonUp = delegate(GameObject e)
        {
            if (Global.isKuaFuMap()) { Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));return; }
            MUDebug.Log("SEND YUEKA BUY");

            if (zhiGouItemVO == null) return;
            GameInstance.Game.SendZhiGouStateRequest(zhiGouItemVO.ProductID, zhiGouItemVO.Value, zhiGouItemVO.StraightBuyID);
        };

        btn_lingqu_yueka.MouseLeftButtonUp = delegate(GameObject e)
        {
            if (Global.isKuaFuMap()) { Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626")); return; }
            MUDebug.Log("SEND YUEKA GET");
            GameInstance.Game.SpriteGetMonthCardAwardCard();
        };
        UIEventListener.Get(m_BtnA).onClick = JinBiFuBen;
        UIEventListener.Get(m_BtnB).onClick = JinYanFuBen;
        UIEventListener.Get(m_BtnD).onClick = JinJiChang;
        UIEventListener.Get(m_BtnC).onClick = DailyTask;
        UIEventListener.Get(m_BtnE).onClick = GeRenFuBen;
    }
    /// <summary>
    /// Each shortcut handler checks a GongNengIDs feature gate, which shows a hint when closed,
    /// then a ForbidFunEnum flag, which returns with no hint, before opening its screen with this
    /// window's type.
    /// </summary>
    private void JinBiFuBen(GameObject go)
    {
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.JingYanFuben))
        {
            Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"));
            return;
        }

        if (Global.IsForbidFun((int)ForbidFunEnum.RiChangFuBen_Jingyan))
        {
            return;
        }


        // The target screen is opened first; if it is open afterwards its tab is switched with
        // JumpTo(1), otherwise index 1 is handed over through the static SetIndex.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RiChangFuBenUI, true, true,UIWinowsType(), 0);
        RiChangFuBenBaseUILogic mRiChangFuBenBaseUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RiChangFuBenUI) as RiChangFuBenBaseUILogic;
        if (mRiChangFuBenBaseUILogic != null && mRiChangFuBenBaseUILogic.isOpen())
        {
            mRiChangFuBenBaseUILogic.JumpTo(1);
            return;
        }
        RiChangFuBenBaseUILogic.SetIndex(1);
    }
    private void JinYanFuBen(GameObject go)
    {
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.RiChangFuBen))
        {
            Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"));
            return;
        }

        if (Global.IsForbidFun((int)ForbidFunEnum.RiChangFuBen_Jueji))
        {
            return;
        }

        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RiChangFuBenUI, true, true, UIWinowsType(), 0);
        RiChangFuBenBaseUILogic mRiChangFuBenBaseUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RiChangFuBenUI) as RiChangFuBenBaseUILogic;
        if (mRiChangFuBenBaseUILogic != null && mRiChangFuBenBaseUILogic.isOpen())
        {
            mRiChangFuBenBaseUILogic.JumpTo(2);
            return;
        }
        RiChangFuBenBaseUILogic.SetIndex(2);
    }
    /// <summary>
    /// Opens the task screen with the ZunGuiFuLi parameter only when TaskManager finds a
    /// RiChangRenWu PaoHuan task; otherwise it shows a hint.
    /// </summary>
    private void DailyTask(GameObject go)
    {
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.RiChangRenWu))
        {
            Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"));
            return;
        }
        if (Global.IsForbidFun((int)ForbidFunEnum.Everyday_task))
        {
            return;
        }
        if (TaskManager.FindPaoHuanTask(TaskManager.PaoHuanYongQuan.RiChangRenWu))
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TaskUI, true, true, UIWinowsType(), 0, param: "ZunGuiFuLi");
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANMEIYOUJIEQU384"));
        }

    }
    private void JinJiChang(GameObject go)
    {
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.JingJiChang))
        {
            Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"));
            return;
        }

        if (Global.IsForbidFun((int)ForbidFunEnum.BasePvP))
        {
            return;
        }

        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_JingJiChang, true, true, UIWinowsType(), 0);
    }
    private void GeRenFuBen(GameObject go)
    {
        if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.ShiWangDian))
        {
            Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"));
            return;
        }
        if (Global.IsForbidFun((int)ForbidFunEnum.PrivateFubenCopy))
        {
            return;
        }
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaseFuBenUIlogic, true, true, UIWinowsType(), 0);
    }
    #endregion

    /// <summary>
    /// On success it shows a hint and, unless MonthCardInfo is already positive, stores zhigouID
    /// under MonthCardBuyID plus the role ID and refreshes the buttons, which then show buy
    /// disabled with the STR_GOUMAIZHONG529 text. A failed payment is only logged.
    /// </summary>
    public void PaySuccessCallBack(bool success, int zhigouID, string jsonMsg)
    {
        MUDebug.Log("SEND YUEKA SUCCESS"+success+":"+ zhigouID);
        if (success)
        {
            Super.HintMainText(TMLocalization.Get("STR_GOUMAICHENGGONG4755"));
            // MonthCardInfo packs cardID times 10 plus flag; a missing or non-positive entry reads
            // as 0, which SetButtonState treats as the buy state.
            int monthCardID = Global.Data.roleData.RoleCommonUseIntPamams.ContainsKey((int)PlayerCommonInt.MonthCardInfo) && Global.Data.roleData.RoleCommonUseIntPamams[(int)PlayerCommonInt.MonthCardInfo] > 0 ? Global.Data.roleData.RoleCommonUseIntPamams[(int)PlayerCommonInt.MonthCardInfo] : 0;
            if (monthCardID > 0)
            {
                return;
            }
            PlayerPrefs.SetInt("MonthCardBuyID" + Global.Data.RoleID, zhigouID);
                            PlayerPrefs.Save();
                            SetButtonState();
        }
    }

    private void SetInfo()
    {
        int monthCardID = Global.Data.roleData.RoleCommonUseIntPamams.ContainsKey((int)PlayerCommonInt.MonthCardInfo) && Global.Data.roleData.RoleCommonUseIntPamams[(int)PlayerCommonInt.MonthCardInfo] > 0 ? Global.Data.roleData.RoleCommonUseIntPamams[(int)PlayerCommonInt.MonthCardInfo] : 0;

        // Example: MonthCardInfo 301 gives cardID 30; with 0, config row 1 is read and the day
        // label falls back to 30.
        int cardID = monthCardID / 10;
        int zuanShiAward = 0;
        int jinZuan = 0;
        MonthCardVO monthCard = ConfigVO<MonthCardVO>.Instance.GetData(cardID > 0 ? cardID : 1);
        if (monthCard != null)
        {
            zuanShiAward = monthCard.BandZuanShiAward;
        }
        DictionaryView<int, ZhiGouItemVO> zhiGouItems = ZhiGouVO.GetZhiGouVOByType(2);
        // Only a type with exactly one entry is used; with none or several, zhiGouItemVO keeps its
        // previous value and the second count stays 0.
        if (zhiGouItems != null && zhiGouItems.Count == 1)
        {
            foreach (var item in zhiGouItems)
            {
                zhiGouItemVO = item.Value;
                if (zhiGouItemVO != null && zhiGouItemVO.Goods != null && zhiGouItemVO.Goods.Contains(","))
                {
                    // Example: Goods a,200 splits into a and 200, so jinZuan becomes 200; a
                    // non-numeric second field leaves it at 0.
                    string[] goods = zhiGouItemVO.Goods.Split(',');
                    int.TryParse(goods[1], out jinZuan);
                }
            }
        }
        getzuanshi_yueka.text = zuanShiAward.ToString();
        getjinzuan_yueka.text = jinZuan.ToString();
        m_btnYueKaLab.text = string.Format(Global.GetLang(Context.IsDNY ? "NT$ {0}" : TMLocalization.Get("STR_YUAN10")), (zhiGouItemVO == null ? "45" : zhiGouItemVO.jiage));
        times_yueka.text = string.Format(TMLocalization.Get("STR_TIANYOUXIAO6054"), (cardID > 0 ? cardID : 30));
    }

    public void Requst()
    {
        SetButtonState();
    }

    void OnEnable()
    {
        Requst();
    }

    /// <summary>
    /// Chooses the layout: a positive MonthCardInfo deletes the PlayerPrefs marker and shows claim,
    /// or only the claimed marker when flag is above 0; a value of 0 shows buy, enabled only while
    /// no marker is stored.
    /// </summary>
    public void SetButtonState()
    {
        int monthCardID = Global.Data.roleData.RoleCommonUseIntPamams.ContainsKey((int)PlayerCommonInt.MonthCardInfo) && Global.Data.roleData.RoleCommonUseIntPamams[(int)PlayerCommonInt.MonthCardInfo] > 0 ? Global.Data.roleData.RoleCommonUseIntPamams[(int)PlayerCommonInt.MonthCardInfo] : 0;
        
        int flag = monthCardID % 10;
        
        int cardID = monthCardID / 10;
        times_yueka.text = string.Format(TMLocalization.Get("STR_TIANYOUXIAO6054"), (cardID > 0 ? cardID : 30));
        // GetInt returns 0 for an absent key, which counts as no pending purchase.
        int buyYueKaID = PlayerPrefs.GetInt("MonthCardBuyID" + Global.Data.RoleID);
        if (monthCardID > 0)
        {
            if (buyYueKaID > 0)
            {
                PlayerPrefs.DeleteKey("MonthCardBuyID" + Global.Data.RoleID);
                PlayerPrefs.Save();
            }

            m_btnYueKaLab.text = string.Format(TMLocalization.Get("STR_YUAN10"), (zhiGouItemVO == null ? "45" : zhiGouItemVO.jiage));

            btn_buy_yueka.gameObject.SetActive(false);
            btn_lingqu_yueka.gameObject.SetActive(true);
            received_yueka.SetActive(true);
            m_yilingquYueKa.SetActive(false);
            if (flag > 0)
            {
                btn_buy_yueka.gameObject.SetActive(false);
                btn_lingqu_yueka.gameObject.SetActive(false);
                received_yueka.SetActive(true);
                m_yilingquYueKa.SetActive(true);
            }
        }
        else
        {
            // A stored marker disables buy and replaces the price with the STR_GOUMAIZHONG529 text
            // until MonthCardInfo turns positive.
            btn_buy_yueka.isEnabled = (buyYueKaID <= 0);
            m_btnYueKaLab.text = (buyYueKaID <= 0 ? string.Format(TMLocalization.Get("STR_YUAN10"), (zhiGouItemVO == null ? "45" : zhiGouItemVO.jiage)) : TMLocalization.Get("STR_GOUMAIZHONG529"));
            btn_buy_yueka.gameObject.SetActive(true);
            btn_lingqu_yueka.gameObject.SetActive(false);
            received_yueka.SetActive(true);
            buy_yueka_jinzuan.SetActive(true);
            m_yilingquYueKa.SetActive(false);
        }
    }
}
