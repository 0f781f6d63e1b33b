/*
 * A help window that, when opened, loads its layout and fills one label with two localized help
 * strings joined end to end. Clicking the close background closes it. Close stops the panel's
 * coroutines before the base close runs.
 */
using System.Text;
using AldaRix.UIEngine;
using UnityEngine;

public class ShenGeJueXingHelpUI : TMUIBase
{
    protected const string n_AttributeLabelItem = "AttributeLabelItem";
    protected const string n_closeBg = "closeBg";

    protected UILabel m_AttributeLabelItem;
    protected GameObject m_closeObj;
    public ShenGeJueXingHelpUI() { }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShenGeJueXingHelpUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        // An already open window is closed first, so the layout is loaded again from a closed
        // state rather than stacked on the old one.
        if (isOpen())
        {
            Close();
        }
        base.Open();

        LoadUIByPath(UIConst.UI_ShenGeJueXingHelpUI_PATH);
        OpenForm();
    }

    public override void Close()
    {
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StopAllCoroutines();
        }

        base.Close();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }

        m_AttributeLabelItem = GetLabel(n_AttributeLabelItem);
        m_closeObj = GetGameObject(n_closeBg);

        StringBuilder sb = new StringBuilder();
        sb.Append(TMLocalization.Get("STR_ShenGeJueXing_HelpDes"));
        sb.Append(TMLocalization.Get("STR_ShenGeJueXing_HelpDes1"));
        m_AttributeLabelItem.text = sb.ToString();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Relies on m_closeObj having been found by name in InitializeComponent.
        UIEventListener.Get(m_closeObj).onClick = OnCloseBgClick;

    }

    private void OnCloseBgClick(GameObject go)
    {
        Close();
    }


}
