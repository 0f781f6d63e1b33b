using UnityEngine;

/// <summary>
/// 文字菜单的一项: 点击时以 MenuItemID 调用 MenuItemClick
/// </summary>
public class GTxtMenuItem : MonoBehaviour
{
    public delegate void MenuItemClickHandler(object sender, object e);

    public UILabel textLabel;

    public GameObject bak;

    public int MenuItemID;

    public MenuItemClickHandler MenuItemClick;

    public string MenuItemText
    {
        get { return textLabel != null ? textLabel.text : string.Empty; }
        set
        {
            if (textLabel == null)
            {
                textLabel = GetComponentInChildren<UILabel>();
            }
            if (textLabel != null)
            {
                textLabel.text = value;
            }
        }
    }

    /// <summary>
    /// 选中底图
    /// </summary>
    public bool BakVisible
    {
        get { return bak != null && bak.activeSelf; }
        set
        {
            if (bak != null)
            {
                bak.SetActive(value);
            }
        }
    }

    void OnClick()
    {
        BakVisible = true;
        if (MenuItemClick != null)
        {
            MenuItemClick(this, MenuItemID);
        }
    }
}
