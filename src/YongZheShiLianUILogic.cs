/*
 * Full-screen window that shows the current layer, a preview of the next layer's rewards and the
 * remaining resets. Its buttons route to YongZheShiLianManager requests and to the rank and shop
 * windows. Open asks the server for fresh data while the prefab loads, InitializeComponent caches
 * the named child widgets, and OnUILoadFinish wires handlers, sets the help text and calls
 * RefreshUI. Every figure shown is read from YongZheShiLianManager.Inst, so RefreshUI has to run
 * again after that data changes. The class carries an Obsolete attribute that points to
 * ActivityWarriorTestUILogic.
 */
using System;
using AldaRix.UIEngine;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameFramework.Logic;


/// <summary>
/// 勇者试炼UI控制类
/// </summary>
[Obsolete("新版活动UI逻辑 ActivityWarriorTestUILogic", false)]
public class YongZheShiLianUILogic : TMUIBase
{
    /// <summary>
    /// Names of child nodes in the prefab, looked up one by one in InitializeComponent, so they
    /// must match the prefab's node names.
    /// </summary>
    const string n_EnterBtn = "EnterBtn";
    const string n_EnterBtn1 = "EnterBtn1";
    const string n_EnterBtn2 = "EnterBtn2";
    const string n_QuitBtn1 = "QuitBtn1";
    const string n_QuitBtn2 = "QuitBtn2";
    const string n_Btn_CloseHelp = "Btn_CloseHelp";
    const string n_Btn_Help = "Btn_Help";
    const string n_Close_Button = "Close_Button";
    const string n_Btn_Rank = "Btn_Rank";
    const string n_Btn_Shop = "Btn_Shop";
    const string n_Btn_Reset = "Btn_Reset";
    const string n_Btn_Add = "Btn_Add";

    const string n_TitleName = "TitleName";
    const string n_DetailStr = "DetailStr";
    const string n_VIPLb = "VIPLb";
    const string n_BossRefreshLb = "BossRefreshLb";
    const string n_JiangLiLb = "JiangLiLb";
    const string n_EnterBtnLb = "EnterBtnLb";
    const string n_ResourceCountLb = "ResourceCountLb";
    const string n_TipContent1 = "TipContent1";
    const string n_TipLb1 = "TipLb1";
    const string n_ZuanShiCountLb1 = "ZuanShiCountLb1";
    const string n_EnterBtnLb1 = "EnterBtnLb1";
    const string n_QuitBtnLb1 = "QuitBtnLb1";
    const string n_TipContent2 = "TipContent2";
    const string n_TipLb2 = "TipLb2";
    const string n_ZuanShiCountLb2 = "ZuanShiCountLb2";
    const string n_EnterBtnLb2 = "EnterBtnLb2";
    const string n_QuitBtnLb2 = "QuitBtnLb2";
    const string n_Lbl_ActivityLeftTime = "Lbl_ActivityLeftTime";
    const string n_Lbl_ActivityLeftTimeTitle = "Lbl_ActivityLeftTimeTitle";
    const string n_BossNumLb = "BossNumLb";

    const string n_TitleLb2 = "TitleLb2";
    const string n_ResetTimesLb = "ResetTimesLb";
    const string n_Lbl_ActivityHelp = "Lbl_ActivityHelp";

    const string n_Tips1 = "Tips1";
    const string n_Tips2 = "Tips2";
    const string n_BgCollider = "BgCollider";
    const string n_HelpPart = "HelpPart";
    const string n_GoodsList = "GoodsList";
    const string n_BgNetImg = "BgNetImg";
    
    

    /// <summary>
    /// Widget references filled by InitializeComponent, which stay unset until the prefab has
    /// loaded.
    /// </summary>
    TMButton m_EnterBtn;
    TMButton m_EnterBtn1;
    TMButton m_EnterBtn2;
    TMButton m_QuitBtn1;
    TMButton m_QuitBtn2;
    TMButton m_Btn_CloseHelp;
    TMButton m_Btn_Help;
    TMButton m_Close_Button;
    TMButton m_Btn_Rank;
    TMButton m_Btn_Shop;
    TMButton m_Btn_Reset;
    TMButton m_Btn_Add;

    UILabel m_TitleName;
    UILabel m_DetailStr;
    UILabel m_VIPLb;
    UILabel m_BossRefreshLb;
    UILabel m_JiangLiLb;
    UILabel m_EnterBtnLb;

    UILabel m_ResourceCountLb;
    UILabel m_TipContent1;
    UILabel m_TipLb1;
    UILabel m_ZuanShiCountLb1;
    UILabel m_EnterBtnLb1;
    UILabel m_QuitBtnLb1;
    UILabel m_TipContent2;
    UILabel m_TipLb2;
    UILabel m_ZuanShiCountLb2;
    UILabel m_EnterBtnLb2;
    UILabel m_QuitBtnLb2;
    UILabel m_Lbl_ActivityLeftTime;
    UILabel m_Lbl_ActivityLeftTimeTitle;
    UILabel m_BossNumLb;

    UILabel m_TitleLb2;
    UILabel m_ResetTimesLb;
    UILabel m_Lbl_ActivityHelp;

    GameObject m_Tips1;
    GameObject m_Tips2;
    GameObject m_BgCollider;
    GameObject m_HelpPart;
    UIGrid m_GoodsList;
    ShowNetImage m_BgNetImg;
    
    #region 初始化
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_YongZheShiLian;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        // Marks the window as full screen before base.Open runs.
        m_bIsFullScreenUI = true;

        if (isOpen())
        {
            // Reopening goes through Close first, which also clears the reward grid.
            Close();		// 如果界面已打开，先关掉，再打开
        }
        base.Open();

        // The data request goes out before the prefab load, and RespondServerInfo handles the
        // reply.
        YongZheShiLianManager.RequestServerInfo();

        LoadUIByPath(UIConst.UI_YONGZHESHILIANUI_PATH);
        this.OpenForm();
    }

    public override void Close()
    {
        // The grid is null if the prefab never loaded, hence the check before clearing the reward
        // icons.
        if (m_GoodsList != null)
        {
            m_GoodsList.ClearListBox();
        }
        base.Close();
    }

    /// <summary>
    /// On a failed load the window closes instead of caching widgets. Otherwise each field is
    /// fetched with the matching name constant, one lookup per field.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            this.Close();
            return;
        }
        m_EnterBtn = GetTMButton(n_EnterBtn);
        m_EnterBtn1 = GetTMButton(n_EnterBtn1);
        m_EnterBtn2 = GetTMButton(n_EnterBtn2);
        m_QuitBtn1 = GetTMButton(n_QuitBtn1);
        m_QuitBtn2 = GetTMButton(n_QuitBtn2);
        m_Btn_CloseHelp = GetTMButton(n_Btn_CloseHelp);
        m_Btn_Help = GetTMButton(n_Btn_Help);
        m_Close_Button = GetTMButton(n_Close_Button);
        m_Btn_Rank = GetTMButton(n_Btn_Rank);
        m_Btn_Shop = GetTMButton(n_Btn_Shop);
        m_Btn_Reset = GetTMButton(n_Btn_Reset);
        m_Btn_Add = GetTMButton(n_Btn_Add);

        m_TitleName = GetLabel(n_TitleName);
        m_DetailStr = GetLabel(n_DetailStr);
        m_VIPLb = GetLabel(n_VIPLb);
        m_BossRefreshLb = GetLabel(n_BossRefreshLb);
        m_JiangLiLb = GetLabel(n_JiangLiLb);
        m_EnterBtnLb = GetLabel(n_EnterBtnLb);
        m_ResourceCountLb = GetLabel(n_ResourceCountLb);
        m_TipContent1 = GetLabel(n_TipContent1);
        m_TipLb1 = GetLabel(n_TipLb1);
        m_ZuanShiCountLb1 = GetLabel(n_ZuanShiCountLb1);
        m_EnterBtnLb1 = GetLabel(n_EnterBtnLb1);
        m_QuitBtnLb1 = GetLabel(n_QuitBtnLb1);
        m_TipContent2 = GetLabel(n_TipContent2);
        m_TipLb2 = GetLabel(n_TipLb2);
        m_ZuanShiCountLb2 = GetLabel(n_ZuanShiCountLb2);
        m_EnterBtnLb2 = GetLabel(n_EnterBtnLb2);
        m_QuitBtnLb2 = GetLabel(n_QuitBtnLb2);
        m_Lbl_ActivityLeftTime = GetLabel(n_Lbl_ActivityLeftTime);
        m_Lbl_ActivityLeftTimeTitle = GetLabel(n_Lbl_ActivityLeftTimeTitle);
        m_BossNumLb = GetLabel(n_BossNumLb);

        m_TitleLb2 = GetLabel(n_TitleLb2);
        m_ResetTimesLb = GetLabel(n_ResetTimesLb);

        m_Lbl_ActivityHelp = GetLabel(n_Lbl_ActivityHelp);

        m_Tips1 = GetGameObject(n_Tips1);
        m_Tips2 = GetGameObject(n_Tips2);
        m_BgCollider = GetGameObject(n_BgCollider);
        m_HelpPart = GetGameObject(n_HelpPart);
        m_GoodsList = GetGrid(n_GoodsList);
        m_BgNetImg = GetNetImage(n_BgNetImg);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Handlers and text are set before RefreshUI fills the labels and rewards.
        InitCtrl();
        InitTextInPrefabs();
        RefreshUI();
    }

    private void InitCtrl()
    {
        // Only these eight buttons get click handlers.
        m_EnterBtn.MouseLeftButtonUp = new ButtonUpEventHandler(OnEnterBtnClick);
        m_Btn_CloseHelp.MouseLeftButtonUp = new ButtonUpEventHandler(OnBtn_CloseHelpClick);
        m_Btn_Help.MouseLeftButtonUp = new ButtonUpEventHandler(OnBtn_HelpClick);
        m_Close_Button.MouseLeftButtonUp = new ButtonUpEventHandler(OnClose_ButtonClick);
        m_Btn_Rank.MouseLeftButtonUp = new ButtonUpEventHandler(OnBtn_RankClick);
        m_Btn_Shop.MouseLeftButtonUp = new ButtonUpEventHandler(OnBtn_ShopClick);
        m_Btn_Reset.MouseLeftButtonUp = new ButtonUpEventHandler(OnBtn_ResetClick);
        m_Btn_Add.MouseLeftButtonUp = new ButtonUpEventHandler(OnBtn_AddClick);
        
    }

    private void  OnEnterBtnClick(GameObject go)
    {        
        // Checks run in order: with no leader the click is ignored, and while fighting or outside
        // a safe region a hint is shown and no request is sent.
        LeaderSprite leader = Global.Data.GameScene.Leader;
        if (leader == null)
            return;
        //boss战中
        if (leader.IsFighting)
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUZHANDOUZHUANGTAI5178"), 0);
            return;
        }
        if (!leader.IsInSafeRegion)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUKE5179"), 0);
            return;
        }
        
        // The outcome arrives in RespondEnterFuBen, which shows a hint only for refusal codes.
        YongZheShiLianManager.RequestEnterFuBen();
    }

    private void OnBtn_RankClick(GameObject go)
    {
        // Passes true for the rank window and false for the activity base window and this window.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_Rank_ShiLian, true, true, true, true, null);
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic, false, false, true, true, null);
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_YongZheShiLian, false, false, true, true, null);
        RankShiLianUILogic mRanking = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Rank_ShiLian) as RankShiLianUILogic;
        if (mRanking != null && mRanking.isOpen())
        {
            // When the rank window closes, both windows are passed true again, but only if the
            // public top UI is missing or closed.
            mRanking.OnClosed = () =>
            {
                PublicTopUILogic mTopUILogic = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
                if (mTopUILogic == null || !mTopUILogic.isOpen())
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic, true, false, true, true, null);
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_YongZheShiLian, true, false, true, true, null);
                }
            };
        }
    }

    private void OnBtn_ShopClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GameStore_ShiLian, true, true, true, true, null);
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic, false, false, true, true, null);
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_YongZheShiLian, false, false, true, true, null);

        // The base store window is also passed true after the trial shop window.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_BaseStore, true, false, true, true, null);
    }

    private void OnClose_ButtonClick(GameObject go)
    {
        Close();
    }

    private void OnBtn_CloseHelpClick(GameObject go)
    {
        m_HelpPart.SetActive(false);
    }

    private void OnBtn_HelpClick(GameObject go)
    {
        m_HelpPart.SetActive(true);
    }

    private void OnBtn_ResetClick(GameObject go)
    {
        if (YongZheShiLianManager.Inst.Data != null)
        {
            int nTotalTimes = YongZheShiLianManager.GetTotalResetTimesByVipLv(Global.Data.roleData.VIPLevel);
            // With a total of 3 and 1 used, 2 remain and the reset goes ahead; 0 or fewer shows
            // the used-up hint. Nothing happens while Data is null.
            int nTimes = nTotalTimes - YongZheShiLianManager.Inst.ResetTimes;
            if (nTimes > 0)
            {
                // With IsDead at 0 a confirmation box comes first and the request is sent from its
                // callback; otherwise the request is sent at once.
                if (YongZheShiLianManager.Inst.Data.IsDead == 0)
                {
                    DalbeNo.MessageBox(TMLocalization.Get("STR_ChongZhi_MUBIAO"), (dialog) =>
                    {
                        YongZheShiLianManager.RequestReset();
                    });
                }
                else
                {
                    YongZheShiLianManager.RequestReset();
                }
            }
            else
            {
                Super.HintMainText(TMLocalization.Get("STR_ZHONGZHICISHUYIYONG5180"), 0);
            }
        }
    }

    private void OnBtn_AddClick(GameObject go)
    {
    }

    private void InitTextInPrefabs()
    {
        m_Lbl_ActivityHelp.text = TMLocalization.Get("STR_ShiLina_ShuoMing");
    }  

    public void RefreshUI()
    {
        m_VIPLb.text = string.Format(TMLocalization.Get("STR_DIGUAN5181"), YongZheShiLianManager.Inst.CurLevel);
        //是否已经挑战过最后层
        bool isLastLayer = YongZheShiLianManager.Inst.CurLevel >= YongZheShiLianManager.MAX_LEVEL;

        if (isLastLayer)
        {
            m_EnterBtn.Text =TMLocalization.Get("STR_YITONGGUAN5182");
            m_EnterBtn.isEnabled = false;
            m_GoodsList.Clear();
            m_TitleLb2.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            m_EnterBtn.Text = TMLocalization.Get("STR_ACTIVITY_ENTER");
            m_EnterBtn.isEnabled = true;

            m_TitleLb2.transform.parent.gameObject.SetActive(true);
            // Previews the next layer: with CurLevel 3 the title shows 4 and the items come from
            // reward table key 4.
            m_TitleLb2.text = string.Format(TMLocalization.Get("STR_DIGUANJIANGLIYULAN5183"), YongZheShiLianManager.Inst.CurLevel + 1);
            int[] goodArr = YongZheShiLianManager.Inst.GetRewardItemsByLayer(YongZheShiLianManager.Inst.CurLevel + 1);
            if (goodArr != null)
            {
                AddAwardGoods(goodArr);
            }
        }

        int vipTimes = YongZheShiLianManager.GetTotalResetTimesByVipLv(Global.Data.roleData.VIPLevel);
        int leftTimes = vipTimes - YongZheShiLianManager.Inst.ResetTimes;
        // A total of 3 with 1 used shows "2/3" in green, and 3 used shows "0/3" in red.
        m_BossNumLb.text = string.Format("{0}/{1}", leftTimes, vipTimes);
        m_BossNumLb.color = leftTimes <= 0 ? DalbeNo.HexToColorEx(0xFFFF0000) : DalbeNo.HexToColorEx(0xFF008000);

        // This label shows the best layer reached, MaxLevel.
        m_Lbl_ActivityLeftTime.text = YongZheShiLianManager.Inst.MaxLevel.ToString();
        m_ResetTimesLb.text = string.Empty;
    }

    void AddAwardGoods(int[] list)
    {
        // The grid is cleared first, so icons from an earlier call do not pile up.
        m_GoodsList.Clear();
        for (int i = 0; i < list.Length; i++)
        {
            GoodsIcon icon = GoodIconManager.GetGoodsIcon();
            GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(list[i]);
            // Every id gets an icon, but only ids with a GoodVO config entry get a click handler
            // that shows a tip.
            if (vo != null)
            {
                icon.GoodsId = list[i];
                // icon is declared inside the loop, so each lambda captures its own icon.
                icon.OnMouseButtonUp = s => { TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData); };
            }
            else
            {
                icon.GoodsId = list[i];
            }
            m_GoodsList.AddChild(icon.transform);
        }
    }

    #endregion
}
