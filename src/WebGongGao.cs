/*
 * Shows itself when InitData runs, sets the title to the localized common notice string and hooks
 * the close button. It never hides itself; the owner learns of a close only through the
 * DPSelectedItem delegate, which receives the stored type as ID.
 */
using AldaRix.GameFramework.Logic;
using UnityEngine;

/// <summary>
/// 游戏中的公告面板: InitData 按公告类型显示, 点关闭按钮(子对象 CloseBtn)时向拥有者报告 IDType -10.
/// 标题在子对象 Title 上.
/// </summary>
public class WebGongGao : MonoBehaviour
{
    public const int CloseIDType = -10;

    public DPSelectedItemEventHandler DPSelectedItem;

    /// <summary>
    /// This stays 0 until InitData is called.
    /// </summary>
    private int m_Type = 0;

    public int Type
    {
        get { return m_Type; }
    }

    public bool Visibility
    {
        get { return gameObject.activeSelf; }
        // Reads and sets the active state of the GameObject itself.
        set { gameObject.SetActive(value); }
    }

    public void InitData(int type)
    {
        m_Type = type;
        Visibility = true;

        Transform title = transform.Find("Title");
        UILabel titleLabel = null != title ? title.GetComponent<UILabel>() : null;
        if (null != titleLabel)
        {
            titleLabel.text = TMLocalization.Get("STR_Common_GongGao");
        }

        Transform closeBtn = transform.Find("CloseBtn");
        if (null != closeBtn)
        {
            // The handler is assigned with = rather than +=, so calling InitData again does not
            // stack handlers.
            UIEventListener.Get(closeBtn.gameObject).onClick = OnCloseClick;
        }
    }

    private void OnCloseClick(GameObject go)
    {
        // When no delegate is set, a close click does nothing.
        if (null != DPSelectedItem)
        {
            DPSelectedItemEventArgs e = new DPSelectedItemEventArgs();
            e.IDType = CloseIDType;
            e.ID = m_Type;
            DPSelectedItem(this, e);
        }
    }
}
