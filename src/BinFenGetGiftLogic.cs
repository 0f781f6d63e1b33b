/*
 * Shows the BinFen gift window. It lists the award goods from the shared static GetGiftData, shows
 * the activity dates, and shows the role's points against the gift's LimitValue. Open loads the
 * layout, and InitializeComponent binds the widgets and wires the claim and help buttons before
 * calling ShowData, which builds the icons and then RefreshTimes. NetDataCallBack runs
 * RefreshTimes again when new activity data arrives, so the claim button, tip icon and check marks
 * follow the server state.
 */
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;
using Server.Data;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;

public class BinFenGetGiftLogic : TMUIBase
{
    protected const string n_BtnGet = "BtnGet";
    protected const string n_TIME = "TIME";
    protected const string n_kuang = "kuang";
    protected const string n_item1 = "item1";
    protected const string n_HuoDongTipIcon = "HuoDongTipIcon";
    protected const string n_grid = "grid";
    protected const string n_PnlPanel = "PnlPanel";

    protected TMButton m_BtnGet;
    protected UILabel m_TIME;
    protected UILabel HuoDongTime;
    protected GameObject m_kuang;
    protected GameObject m_item1;
    protected GameObject m_HuoDongTipIcon;
    protected UIGrid m_grid;
    //QA
    private TMButton BtnHint;
    private GameObject HelpPanel;
    private GameObject HelpCollider;
    private UILabel HelpLb;

    /// <summary>
    /// Shared by every instance and read on each refresh; while it is null ShowData draws no icons
    /// and RefreshTimes returns at once.
    /// </summary>
    public static ColorfulGiftTable GetGiftData = null;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BinFen_GetGift;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        // Reopening an open window closes it first, so the layout is loaded and bound from scratch
        // each time.
        if (isOpen())
            Close();

        base.Open();
        LoadUIByPath(UIConst.UI_BINFENGETGIFT_PATH);
        OpenForm();
    }

    public override void Close()
    {
        // Coroutines run on the panel, so they are stopped before the base class tears the window
        // down.
        if (aTmUIPanel != null)
            aTmUIPanel.StopAllCoroutines();
        base.Close();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
        m_BtnGet = GetTMButton(n_BtnGet);
        m_TIME = GetLabel(n_TIME);
        m_kuang = GetGameObject(n_kuang);
        m_item1 = GetGameObject(n_item1);
        m_HuoDongTipIcon = GetGameObject(n_HuoDongTipIcon);
        m_HuoDongTipIcon.SetActive(false);
        m_grid = GetGrid(n_grid);

        HuoDongTime = GetLabel("HuoDongTime");

        m_BtnGet.MouseLeftButtonUp = OnBtnGetClick;

        HelpCollider = GetGameObject("HelpCollider");
        HelpPanel = GetGameObject("HelpPanel");
        BtnHint = GetTMButton("BtnHint");
        HelpLb = GetLabel("HelpLb");
        HelpLb.text = TMLocalization.Get("BINFEN_GETGIFT_HELPTXT");//活动规则
        BtnHint.MouseLeftButtonUp = (go) =>
            {
                HelpPanel.gameObject.SetActive(true);
            };
        UIEventListener.Get(HelpCollider).onClick = (go) =>
            {
                HelpPanel.gameObject.SetActive(false);
            };
       
        ShowData();
    }

    /// <summary>
    /// Builds one GoodsIcon under the grid for each non-null entry in AwardGoods. Each icon shows
    /// its goods tip on click and carries a UIDragScrollView so dragging it still scrolls the list,
    /// and the grid is repositioned after each one.
    /// </summary>
    private void ShowData ()
    {
        var ac=BinFenActivityLogic.HuiKuiVO;
        if (ac != null)
        {
            HuoDongTime.text = ac.StartTime.ToString("yyyy.MM.dd") + "-" + ac.EndTime.ToString("yyyy.MM.dd");
        }
        if (GetGiftData != null)
        {
            List<GoodsData> glst = GetGiftData.AwardGoods;
            if (glst != null && glst.Count > 0)
            {
                foreach (GoodsData gData in glst)
                {
                    if (gData != null)
                    {
                        GoodsIcon icon = GetGoodsIcon(gData);
                        icon.SetPartent(m_grid.transform);
                        icon.OnMouseButtonUp = delegate(GameObject s)
                        {
                            TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData, true);
                        };
                        icon.gameObject.AddComponent<UIDragScrollView>();
                        m_grid.Reposition();
                    }
                }
            }
            RefreshTimes();
        }
    }
    public void NetDataCallBack ()
    {
        RefreshTimes();
    }

    private void RefreshTimes ()
    {
        if (GetGiftData == null)
            return;
        if (BinFenActivityLogic.Instance.CurrentBinFenData != null &&GetGiftData!=null)
        {
            // The shown count is capped at the limit: with LimitValue 500, RolePoint 620 reads
            // 500/500 in green and RolePoint 120 reads 120/500 in red.
            m_TIME.text = Mathf.Min(GetGiftData.LimitValue, BinFenActivityLogic.Instance.CurrentBinFenData.RolePoint) + "/" + GetGiftData.LimitValue;
            if (BinFenActivityLogic.Instance.CurrentBinFenData.RolePoint >= GetGiftData.LimitValue)
            {
                m_TIME.color = Color.green;
            }
            else
            {
                m_TIME.color = Color.red;
            }
            // Claiming is possible only while AwardTaked is 0 and the points have reached the
            // limit.
            m_BtnGet.isEnabled = BinFenActivityLogic.Instance.CurrentBinFenData.AwardTaked == 0 && BinFenActivityLogic.Instance.CurrentBinFenData.RolePoint >= GetGiftData.LimitValue;
            // A taken award relabels the button and puts a check sprite on every goods icon in the
            // grid.
            if (BinFenActivityLogic.Instance.CurrentBinFenData.AwardTaked == 1)
            {
                m_BtnGet.Text = TMLocalization.Get("STR_TASK_DAILYTASK_ALREAD_GET");
                SetGetGoodsIcon(true);
            }
        }
        else
        {
            // Without current activity data the progress reads zero and the button stays disabled.
            m_TIME.text = "0" + "/" + GetGiftData.LimitValue;
            m_BtnGet.isEnabled = false;
        }
        // The tip icon mirrors the claim button, so it shows only while a claim is possible.
        if (m_BtnGet.isEnabled)
        {
            m_HuoDongTipIcon.SetActive(true);
        }
        else
        {
            m_HuoDongTipIcon.SetActive(false);
        }
    }

    /// <summary>
    /// Walks every grid child that holds a GoodsIcon; when hasGet is true it shows that icon's
    /// check sprite fully opaque, and otherwise it hides the sprite.
    /// </summary>
    private void SetGetGoodsIcon(bool hasGet)
    {
        if (m_grid != null && m_grid.transform.childCount > 0)
        {
            for (int i = 0; i < m_grid.transform.childCount; i++)
            {
                GoodsIcon childgi = m_grid.GetChild(i).GetComponent<GoodsIcon>();
                if (childgi != null)
                {
                    if (hasGet == true)
                    {
                        childgi.SelectSprite.gameObject.SetActive(true);
                        childgi.SelectSprite.alpha = 1.0f;
                        childgi.SelectSprite.spriteName = "XuanZhongDuiGou";
                    }
                    else
                    {
                        childgi.SelectSprite.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    private void OnBtnGetClick(GameObject go)
    {
        // Outside the activity time a hint is shown and no award request is sent.
        if (!BinFenActivityLogic.Instance.IsInBinFenTime())
        {
            Super.HintMainText(TMLocalization.Get("STR_HUODONGYIJIESHU521"), 0);
            return;
        }
        GameInstance.Game.GetBinFenAwardData();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        
    }
}
