/*
 * Lists a lottery pool's goods, each with an equal share. SetParam picks the pool type before
 * opening, Open loads the prefab, and InitializeComponent hides the row template. OnUILoadFinish
 * then maps the type to a ChouJiangType id and takes the first DigType row whose level and rebirth
 * ranges contain the role's. That row's '|'-separated goods go to ShowPool, which clones one row
 * for each.
 */
using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 概率预览: the goods of the pool the window is opened for (the type: UIConst.Probability_Dragon/_Sprite/_ShiPin),
/// from DigType.xml's row for the role's level and rebirth; one row each (ItemGrid, rows cloned from the hidden
/// ItemPrefab) with its share of the pool (RateLabel)
/// </summary>
public class ProbabilityUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    /// <summary>
    /// 奖池的类型
    /// </summary>
    private char m_Type = UIConst.Probability_Dragon;

    public ProbabilityUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_PROBABILITY;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void SetParam(object param)
    {
        // Any other parameter keeps the type from the previous open, which is Probability_Dragon
        // at first.
        if (param is char)
        {
            m_Type = (char)param;
        }
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_PROBABILITY_PATH);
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
        GetGameObject("ItemPrefab").SetActive(false);
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The dragon type, and any type not matched below, falls back to TypeTwo.
        int digType = (int)ChouJiangType.TypeTwo;
        if (m_Type == UIConst.Probability_Sprite)
        {
            digType = (int)ChouJiangType.TypeOne;
        }
        else if (m_Type == UIConst.Probability_ShiPin)
        {
            digType = (int)ChouJiangType.Shipin;
        }
        ListView<DigTypeVO> list = ConfigVO<DigTypeVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            DigTypeVO vo = list[i];
            // Both ends of each range are inclusive, and only the first matching row is shown;
            // with no match the grid stays empty.
            if (vo.ID == digType && Global.Data.roleData.Level >= vo.MinLevel && Global.Data.roleData.Level <= vo.MaxLevel
                && Global.Data.roleData.ChangeLifeCount >= vo.MinZhuanSheng && Global.Data.roleData.ChangeLifeCount <= vo.MaxZhuanSheng)
            {
                ShowPool(vo.Goods.Split('|'));
                return;
            }
        }
    }

    /// <summary>
    /// 奖池的物品, 每件的份额相同
    /// </summary>
    private void ShowPool(string[] goods)
    {
        UIGrid grid = GetGrid("ItemGrid");
        for (int i = 0; i < goods.Length; i++)
        {
            GameObject row = NGUITools.AddChild(grid.gameObject, GetGameObject("ItemPrefab"));
            row.name = i.ToString();
            row.SetActive(true);
            GetLabel("GoodsLabel", row).text = GoodsManager.GetGoodsListText(UIHelper.ParseRewardGoodsList(goods[i]));
            // Every row gets 100 / count percent, so 3 goods show 33.33%; '0.##' drops trailing
            // zeros, so 4 goods show 25%.
            GetLabel("RateLabel", row).text = string.Format("{0:0.##}%", 100f / goods.Length);
        }
        grid.Reposition();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }
}
