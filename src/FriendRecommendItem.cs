/*
 * Fills in any field not set in the inspector: the toggle is the first child toggle, and the
 * background is the child named texBak or, failing that, the first child sprite.
 */
using UnityEngine;

/// <summary>
/// 好友推荐/搜索结果列表的一行：选择框和背景条(界面会按列表宽度调它们的位置和宽度)
/// </summary>
public class FriendRecommendItem : MonoBehaviour
{
    /// <summary>
    /// 选择框
    /// </summary>
    public UIToggle chkSelected;

    /// <summary>
    /// 行背景
    /// </summary>
    public UISprite texBak;

    private void Awake()
    {
        if (chkSelected == null)
        {
            chkSelected = GetComponentInChildren<UIToggle>();
        }
        if (texBak == null)
        {
            Transform bak = transform.Find("texBak");
            if (bak != null)
            {
                texBak = bak.GetComponent<UISprite>();
            }
            if (texBak == null)
            {
                texBak = GetComponentInChildren<UISprite>();
            }
        }
    }
}
