/*
 * Pop-up that shows a notice text and the goods listed in a NotifyMsgWithGoodsData. InitData
 * stores the data, opens the window if needed, binds OkBtn, sets the text from param1 and rebuilds
 * the goods grid. Pressing OK closes the window and then raises DPSelectedItem. HideText only
 * hides the text label.
 */
using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 获得物品提示
/// </summary>
public class AwardGoodsTipsUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public AwardGoodsTipsUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_AwardGoodsTipsUILogic;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_AWARDGOODSTIPS_PATH);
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
    }

    private void OnCloseBtnClick(GameObject go)
    {
        // Unlike OK, closing through CloseBtn never raises DPSelectedItem.
        Close();
    }

    private const string n_TextLabel = "TextLabel";
    private const string n_OkBtn = "OkBtn";

    /// <summary>
    /// 确定后的回调 (the next award tip is shown from it)
    /// </summary>
    public DPSelectedItemEventHandler DPSelectedItem;

    private NotifyMsgWithGoodsData m_Data;

    /// <summary>
    /// 获得物品提示的内容
    /// </summary>
    public void InitData(NotifyMsgWithGoodsData data)
    {
        m_Data = data;
        // InitData may be called on a closed window; an open one is refilled in place without
        // reloading.
        if (!isOpen())
        {
            Open();
        }
        TMButton okBtn = GetTMButton(n_OkBtn);
        if (okBtn != null)
        {
            // Assigned with =, not +=, so repeated InitData calls keep one handler.
            okBtn.MouseLeftButtonUp = OnOkBtnClick;
        }
        UILabel label = GetLabel(n_TextLabel);
        if (label != null)
        {
            label.gameObject.SetActive(true);
            // Null data or a null param1 shows an empty string.
            label.text = data != null && data.param1 != null ? data.param1 : string.Empty;
        }
        ShowGoods();
    }

    private const string n_Grid = "Grid";
    private const string n_Item = "Item";

    /// <summary>
    /// 每件获得的物品一行(以序号为名): 名字和数量
    /// </summary>
    private void ShowGoods()
    {
        UIGrid grid = GetGrid(n_Grid);
        GameObject item = GetGameObject(n_Item);
        if (grid == null || item == null)
        {
            return;
        }
        // Old rows are destroyed before the null check, so data without goods leaves the grid
        // empty.
        NGUITools.DestroyGameObjectChild(grid.gameObject);
        if (m_Data == null || m_Data.goodsDataList == null)
        {
            return;
        }
        for (int i = 0; i < m_Data.goodsDataList.Count; i++)
        {
            GoodsData goods = m_Data.goodsDataList[i];
            GameObject go = NGUITools.AddChild(grid.gameObject, item);
            // Rows are named by list index; three goods give rows 0, 1 and 2.
            go.name = i.ToString();
            go.SetActive(true);
            GetLabel("Name_Lbl", go).text = GoodsManager.GetGoodsNameByID(goods.GoodsID);
            GetLabel("Num_Lbl", go).text = goods.GCount.ToString();
        }
        grid.repositionNow = true;
    }

    private void OnOkBtnClick(GameObject go)
    {
        // Closing before the callback means a handler that calls InitData finds the window closed
        // and opens it fresh, and this press does not close the new tip.
        Close();
        if (DPSelectedItem != null)
        {
            DPSelectedItem(this, new DPSelectedItemEventArgs());
        }
    }

    /// <summary>
    /// 隐藏提示文字 (another window covers the tip)
    /// </summary>
    public void HideText()
    {
        UILabel label = GetLabel(n_TextLabel);
        if (label != null)
        {
            label.gameObject.SetActive(false);
        }
    }
}
