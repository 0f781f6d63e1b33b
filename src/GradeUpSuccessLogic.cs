/*
 * A top-level window, not full-screen, that shows a title, one row per upgraded attribute with its
 * before and after values, and an optional hint. Open loads the prefab, and InitializeComponent
 * wires up the close button. Callers then push content through ShowData and SetHintTxt. Both store
 * the values in public fields and write them into labels looked up by name. Nothing in this class
 * re-applies the stored values later, so they only appear if the labels and grid already exist
 * when these methods are called.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.Common;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 升阶成功
/// </summary>
public class GradeUpSuccessLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public GradeUpSuccessLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_GrapeUpSuccess;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        // If the window is already open, it is closed first so that base.Open always starts from a
        // closed window.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_GRADEUPSUCCESS_PATH);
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
        Close();
    }

    /// <summary>
    /// 标题、各项提升 (序号, 数据) 和显示方式
    /// </summary>
    public string m_Title = string.Empty;
    public DictionaryView<int, GradeUpData> m_Datas;
    public int m_ShowType;
    public string m_HintTxt = string.Empty;

    public void ShowData(string title, DictionaryView<int, GradeUpData> datas, int showType = 0)
    {
        m_Title = title ?? string.Empty;
        m_Datas = datas;
        m_ShowType = showType;
        UILabel titleLabel = GetLabel("TitleLabel");
        if (titleLabel != null)
        {
            titleLabel.text = m_Title;
        }
        ShowRows();
    }

    private const string n_Grid = "Grid";
    private const string n_Item = "Item";

    /// <summary>
    /// 每项提升一行(以序号为名): 属性名, 之前和之后的值
    /// </summary>
    private void ShowRows()
    {
        UIGrid grid = GetGrid(n_Grid);
        GameObject item = GetGameObject(n_Item);
        if (grid == null || item == null)
        {
            return;
        }
        // Old rows are destroyed before the null check, so calling ShowData with null datas leaves
        // an empty grid rather than the previous rows.
        NGUITools.DestroyGameObjectChild(grid.gameObject);
        if (m_Datas == null)
        {
            return;
        }
        foreach (KeyValuePair<int, GradeUpData> pair in m_Datas)
        {
            // Each row is a clone of the Item template. SetActive(true) makes the clone visible
            // even when the template is inactive.
            GameObject go = NGUITools.AddChild(grid.gameObject, item);
            go.name = pair.Key.ToString();
            go.SetActive(true);
            GetLabel("Name_Lbl", go).text = pair.Value.AttName;
            GetLabel("Before_Lbl", go).text = pair.Value.BeforeVal;
            GetLabel("After_Lbl", go).text = pair.Value.AffterVal;
        }
        // Asks the grid to lay out its new children on its next update.
        grid.repositionNow = true;
    }

    public void SetHintTxt(string text)
    {
        m_HintTxt = text ?? string.Empty;
        UILabel hintLabel = GetLabel("HintLabel");
        if (hintLabel != null)
        {
            hintLabel.text = m_HintTxt;
        }
    }
}
