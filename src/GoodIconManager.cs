/*
 * Pools GoodsIcon objects so that item icon widgets are reused instead of recreated. GetGoodsIcon
 * pops the most recently released icon, or instantiates the prefab and binds its child controls.
 * ReleaseGoodsIcon clears an icon, parks it inactive under a hidden root object and pushes it
 * back. The pool and the root are static and shared by every caller.
 */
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
        // Null entries are popped and discarded until a usable icon turns up or the pool is empty.
        while (m_Pool.Count > 0)
        {
            GoodsIcon pooled = m_Pool.Pop();
            if (pooled != null)
            {
                pooled.gameObject.SetActive(true);
                return pooled;
            }
        }
        // Reached only when the pool holds no usable icon. If instantiation fails the result is
        // null, and callers receive that null.
        GoodsIcon icon = U3DUtils.NEW<GoodsIcon>(GOODS_ICON_PREFAB);
        if (icon != null)
        {
            InitGoodsIcon(icon);
            icon.gameObject.SetActive(true);
        }
        return icon;
    }

    /// <summary>
    /// 新建的图标: 预设上的控件 (按字段名的子物体) 接到图标的字段上, 已经接好的不动
    /// </summary>
    private static void InitGoodsIcon(GoodsIcon icon)
    {
        // Each field is bound only while still unset, so references already set on the prefab are
        // kept. A missing child leaves its field null.
        if (icon.GoodImg == null)
        {
            icon.GoodImg = Child<ShowNetImage>(icon, "GoodImg");
        }
        if (icon.BackgroundSprite == null)
        {
            icon.BackgroundSprite = Child<UISprite>(icon, "BackgroundSprite");
        }
        if (icon.BindingSprite == null)
        {
            icon.BindingSprite = Child<UISprite>(icon, "BindingSprite");
        }
        if (icon.CanNotUseSprite == null)
        {
            icon.CanNotUseSprite = Child<UISprite>(icon, "CanNotUseSprite");
        }
        if (icon.ZhanLiSprite == null)
        {
            icon.ZhanLiSprite = Child<UISprite>(icon, "ZhanLiSprite");
        }
        if (icon.SelectSprite == null)
        {
            icon.SelectSprite = Child<UISprite>(icon, "SelectSprite");
        }
        if (icon.ZheZhao == null)
        {
            icon.ZheZhao = Child<UISprite>(icon, "ZheZhao");
        }
        if (icon.EnhanceLevel == null)
        {
            icon.EnhanceLevel = Child<UILabel>(icon, "EnhanceLevel");
        }
        if (icon.GoodsNum == null)
        {
            icon.GoodsNum = Child<UILabel>(icon, "GoodsNum");
        }
        if (icon.G_ZhuJiaTxt == null)
        {
            icon.G_ZhuJiaTxt = Child<UILabel>(icon, "G_ZhuJiaTxt");
        }
        if (icon.jianDing == null)
        {
            icon.jianDing = Child<UISprite>(icon, "jianDing");
        }
        if (icon.effectRoot == null)
        {
            icon.effectRoot = icon.transform.FindChild("effectRoot");
        }
        if (icon.listener == null)
        {
            icon.listener = UIEventListener.Get(icon.gameObject);
        }
        if (icon.Collider == null)
        {
            icon.Collider = icon.gameObject.GetComponent<BoxCollider>();
        }
    }

    private static T Child<T>(GoodsIcon icon, string name) where T : Component
    {
        Transform child = icon.transform.FindChild(name);
        return child != null ? child.gameObject.GetComponent<T>() : null;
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
        // A full pool or an icon already in the pool ends here. In the full case the object is
        // destroyed; in the duplicate case the pooled icon is left as is, so it is never pushed
        // twice.
        if (m_Pool.Count >= MAX_POOL_SIZE || m_Pool.Contains(icon))
        {
            if (!m_Pool.Contains(icon))
            {
                Object.Destroy(icon.gameObject);
            }
            return;
        }
        // Cleared before pooling, so the next GetGoodsIcon hands out an icon without the previous
        // item's data.
        icon.ClearGoodsIcon();
        if (m_PoolRoot == null)
        {
            m_PoolRoot = new GameObject("GoodIconPool");
            // The root is created on the first release and kept inactive, so the icons parked
            // under it stay hidden.
            m_PoolRoot.SetActive(false);
        }
        icon.transform.parent = m_PoolRoot.transform;
        icon.gameObject.SetActive(false);
        m_Pool.Push(icon);
    }
}
