using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 列表项基类: a row or cell script of a window's list, with the window's shared helpers.
/// </summary>
public class TMItemUIBase : MonoBehaviour
{
    /// <summary>
    /// 销毁时: a row clears what it registered.
    /// </summary>
    public virtual void OnDestroy()
    {
    }

    /// <summary>
    /// 设置头像, as TMUIBase.SetHeadIconTex.
    /// </summary>
    protected void SetHeadIconTex(GameObject go, Occupation occupation, string openid, string headIconURL, int width = 80, int height = 80, int border = 5, bool useNetHead = true, bool showFrame = false, bool grayWhenNone = false)
    {
        TMUIBase.SetHeadIconTex(go, occupation, openid, headIconURL, width, height, border, useNetHead, showFrame, grayWhenNone);
    }
}
