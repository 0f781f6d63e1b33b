/*
 * Shows the investment panel: a total, a buy button, and one row per FuLiTouZiVO config entry with
 * a level, a reward and a claim button. Opening the panel sends a query, and the reply is expected
 * through OnGetInvestInfo. That method stores whether the role has invested and then calls
 * OnGetAwardInfo, which rebuilds the rows from the claimed-bit mask. OnGetAwardInfo can also be
 * called alone after a claim, and it reuses the stored m_Invested.
 */
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 投资礼包: 投资的人数, 投资 (1676); 各档 (FuLiTouZi.xml) 的等级和奖励, 到了等级的领取 (1677)
/// </summary>
public class FuLiGiftTouZiLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_TotalInvest_Lbl = "TotalInvest_Lbl";
    private const string n_BtnBuy = "BtnBuy";
    private const string n_Award = "Award";
    private const string n_Item = "FuLiGiftTouZiItem";
    private const string n_Level_Lbl = "Level_Lbl";
    private const string n_Award_Lbl = "Award_Lbl";
    private const string n_BtnGet = "BtnGet";
    private const string n_Done = "yiwancheng";

    private TMButton m_CloseBtn;

    public FuLiGiftTouZiLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiGiftTouZi;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_FULIGIFTTOUZI_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        GetTMButton(n_BtnBuy).MouseLeftButtonUp = delegate(GameObject go)
        {
            GameInstance.Game.SpriteBuyInvest();
        };
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The row template is hidden once here, so only clones made later show.
        GetGameObject(n_Item).SetActive(false);
        GameInstance.Game.SpriteQueryInvestInfo();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 投资总额和已领取奖励的位标记
    /// </summary>
    public int m_TotalInvestNum;
    public int m_AwardBitMask;

    /// <summary>
    /// 已经投资了
    /// </summary>
    public bool m_Invested;

    /// <summary>
    /// 投资的信息: 投资了没有, 投资的人数, 已领的位
    /// </summary>
    public void OnGetInvestInfo(bool invested, int totalInvestNum, int awardBitMask)
    {
        m_Invested = invested;
        OnGetAwardInfo(totalInvestNum, awardBitMask);
    }

    public void OnGetAwardInfo(int totalInvestNum, int awardBitMask)
    {
        m_TotalInvestNum = totalInvestNum;
        m_AwardBitMask = awardBitMask;
        GetLabel(n_TotalInvest_Lbl).text = totalInvestNum.ToString();
        // When OnGetAwardInfo is called alone, this uses m_Invested from the last OnGetInvestInfo
        // call, or false if there was none.
        GetTMButton(n_BtnBuy).gameObject.SetActive(!m_Invested);
        GameObject grid = GetGameObject(n_Award);
        GameObject template = GetGameObject(n_Item);
        TMTools.ClearAllChild(grid.transform);
        ListView<FuLiTouZiVO> list = ConfigVO<FuLiTouZiVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            // The row is named after the config ID, and the claim sends that ID, not the row
            // position. The local copy gives each closure its own value.
            int id = list[i].ID;
            // Bit id of the mask marks a claimed row. For example, with id 3 and mask 8 (binary
            // 1000) the row counts as gained.
            bool gained = (awardBitMask & (1 << id)) != 0;
            GameObject go = NGUITools.AddChild(grid, template);
            go.name = id.ToString();
            go.SetActive(true);
            GetLabel(n_Level_Lbl, go).text = list[i].Level.ToString();
            GetLabel(n_Award_Lbl, go).text = GoodsManager.GetGoodsListText(GoodsManager.GetDummyGoodsDataList(list[i].AwardGoods));
            TMButton btnGet = GetTMButton(n_BtnGet, go);
            btnGet.gameObject.SetActive(!gained);
            // An unclaimed row can be clicked only once the role's level reaches the row's level.
            // Claimed rows hide the button and show the done marker instead.
            btnGet.isEnabled = Global.Data.roleData.Level >= list[i].Level;
            btnGet.MouseLeftButtonUp = delegate(GameObject btn)
            {
                GameInstance.Game.SpriteGetInvestAward(id);
            };
            GetGameObject(n_Done, go).SetActive(gained);
        }
        grid.GetComponent<UIGrid>().Reposition();
    }
}
