/*
 * Wraps one tier tab. Init binds the toggle, label and sprites under the given object, stores the
 * tier and click callback, and shows the selection mask if the tab starts toggled. Toggle changes
 * go to the callback, which decides selection and calls SetSelected.
 */
using UnityEngine;
using AldaRix.GameEngine.Logic;

/// <summary>
/// 婚宴tab页
/// </summary>
public class WeddingPartyUITabItem
{
    #region UI

    protected const string n_tabBtn = "tabBtn";
    protected const string n_redImageSprite = "redImageSprite";
    protected const string n_tabName = "tabName";
    protected const string n_selectedMask = "selectedMask";

    protected UIToggle m_tabBtn;
    protected UISprite m_redImageSprite;
    protected UILabel m_tabName;
    protected UISprite m_selectedMask;
    #endregion
    private WeddingPartyType m_tabType;
    /// <summary>
    /// Called with this tab on every toggle state change.
    /// </summary>
    private System.Action<WeddingPartyUITabItem> m_ClickTabBtnCallBack;

    public void Init(GameObject parentObj, WeddingPartyType tabType, string tabNameStr,System.Action<WeddingPartyUITabItem> clickTabBtnCallBack,bool isToggled)
    {
        m_tabType = tabType;
        m_ClickTabBtnCallBack = clickTabBtnCallBack;

        m_tabBtn = Global.GetComponent<UIToggle>(parentObj, n_tabBtn);
        m_redImageSprite = Global.GetSprite(parentObj,n_redImageSprite);
        m_tabName = Global.GetLabel(parentObj,n_tabName);
        m_selectedMask = Global.GetSprite(parentObj, n_selectedMask);

        m_tabBtn.value = isToggled;
        m_tabBtn.onStateChange = OnToggleStateChange;

        m_tabName.text = tabNameStr;

        // The red marker is hidden at creation, and nothing in this class shows it.
        NGUITools.SetActive(m_redImageSprite.gameObject,false);
        m_selectedMask.alpha = isToggled ? 1 : 0;
    }

    private void OnToggleStateChange(bool state)
    {
        // The callback fires whatever the new state is, so the receiver has to ignore repeated or
        // off-state calls itself.
        if (m_ClickTabBtnCallBack != null) m_ClickTabBtnCallBack(this);
    }

    public WeddingPartyType GetTabType()
    {
        return m_tabType;
    }

    public void SetSelected(bool isSeleceted)
    {
        m_selectedMask.alpha = isSeleceted ? 1 : 0;
        
    }
}
