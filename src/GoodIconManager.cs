using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using UnityEngine;

/// <summary>
/// 物品图标池: 界面取用 (GetGoodsIcon) 和归还 (ReleaseGoodsIcon) 物品图标, 归还的图标清空后留着下次用
/// </summary>
public class GoodIconManager
{
    /// <summary>
    /// 物品图标的预设
    /// </summary>
    private const string GOODS_ICON_PREFAB = "MU2Prefabs/UI/BackPack/GoodIcon";

    /// <summary>
    /// 池里最多留的图标
    /// </summary>
    private const int MAX_POOL_SIZE = 200;

    private static Stack<GoodsIcon> m_Pool = new Stack<GoodsIcon>();

    private static GameObject m_PoolRoot;

    /// <summary>
    /// 取一个图标 (池里没有时新建)
    /// </summary>
    public static GoodsIcon GetGoodsIcon()
    {
        while (m_Pool.Count > 0)
        {
            GoodsIcon pooled = m_Pool.Pop();
            if (pooled != null)
            {
                pooled.gameObject.SetActive(true);
                return pooled;
            }
        }
        GoodsIcon icon = U3DUtils.NEW<GoodsIcon>(GOODS_ICON_PREFAB);
        if (icon != null)
        {
            icon.gameObject.SetActive(true);
        }
        return icon;
    }

    /// <summary>
    /// 还回图标: 清空并收进池 (池满时销毁)
    /// </summary>
    public static void ReleaseGoodsIcon(GoodsIcon icon)
    {
        if (icon == null)
        {
            return;
        }
        if (m_Pool.Count >= MAX_POOL_SIZE || m_Pool.Contains(icon))
        {
            if (!m_Pool.Contains(icon))
            {
                Object.Destroy(icon.gameObject);
            }
            return;
        }
        icon.ClearGoodsIcon();
        if (m_PoolRoot == null)
        {
            m_PoolRoot = new GameObject("GoodIconPool");
            m_PoolRoot.SetActive(false);
        }
        icon.transform.parent = m_PoolRoot.transform;
        icon.gameObject.SetActive(false);
        m_Pool.Push(icon);
    }
}
