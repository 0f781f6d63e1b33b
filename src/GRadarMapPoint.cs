using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using UnityEngine;

/// <summary>
/// 小地图(雷达)上的一个点: 按类型(MapPointType)显示图标, 传送点另显示名字.
/// 用过的点放回池里, 下次从池里取
/// </summary>
public class GRadarMapPoint : MonoBehaviour
{
    /// <summary>
    /// 各类型的图标, 下标为 MapPointType
    /// </summary>
    private static readonly string[] PointSpriteNames = new string[]
    {
        "MapPoint_QiZhiGreen", "MapPoint_TeamRole", "MapPoint_NPC", "MapPoint_Boss",
        "MapPoint_Rarity", "MapPoint_Monster", "MapPoint_OtherRole", "MapPoint_None",
    };

    private static Stack<GRadarMapPoint> s_Pool = new Stack<GRadarMapPoint>();

    public UISprite sprite;
    public UILabel title;

    private Transform m_CachedTrans = null;
    private int m_PointType = MapPointType.None;

    void Awake()
    {
        if (null == sprite)
        {
            sprite = gameObject.GetComponent<UISprite>();
            if (null == sprite)
            {
                sprite = gameObject.AddComponent<UISprite>();
            }
        }
        if (null == title)
        {
            Transform titleTrans = transform.Find("Title");
            if (null == titleTrans)
            {
                titleTrans = new GameObject("Title").transform;
                titleTrans.parent = transform;
            }
            title = titleTrans.GetComponent<UILabel>();
            if (null == title)
            {
                title = titleTrans.gameObject.AddComponent<UILabel>();
            }
            title.enabled = false;
        }
    }

    public Transform cachedTrans
    {
        get
        {
            if (null == m_CachedTrans)
            {
                m_CachedTrans = transform;
            }
            return m_CachedTrans;
        }
    }

    /// <summary>
    /// 点的类型, 设置时换成这个类型的图标
    /// </summary>
    public int PointType
    {
        get { return m_PointType; }
        set
        {
            m_PointType = value;
            UpdateSpriteName(value);
        }
    }

    /// <summary>
    /// 点旁边显示的名字(传送点)
    /// </summary>
    public string Title
    {
        get { return null != title ? title.text : string.Empty; }
        set
        {
            if (null != title)
            {
                title.text = value;
            }
        }
    }

    /// <summary>
    /// 直接指定图标(传送点)
    /// </summary>
    public string Img
    {
        get { return null != sprite ? sprite.spriteName : string.Empty; }
        set
        {
            if (null != sprite)
            {
                sprite.spriteName = value;
            }
        }
    }

    /// <summary>
    /// 只换图标, 类型不变
    /// </summary>
    public void UpdateSpriteName(int pointType)
    {
        if (null != sprite && pointType >= 0 && pointType < PointSpriteNames.Length)
        {
            sprite.spriteName = PointSpriteNames[pointType];
        }
    }

    /// <summary>
    /// 从池里取一个点, 池空时新建
    /// </summary>
    public static GRadarMapPoint GetGRadarMapPoint()
    {
        while (s_Pool.Count > 0)
        {
            GRadarMapPoint point = s_Pool.Pop();
            if (null != point)
            {
                point.gameObject.SetActive(true);
                return point;
            }
        }
        return DalbeNo.NEW<GRadarMapPoint>("MainUI/GRadarMapPoint");
    }

    /// <summary>
    /// 点放回池里(隐藏, 名字清空)
    /// </summary>
    public static void ReleaseGRadarMapPoint(GRadarMapPoint point)
    {
        if (null == point)
        {
            return;
        }
        point.Title = string.Empty;
        if (null != point.title)
        {
            point.title.enabled = false;
        }
        point.gameObject.SetActive(false);
        s_Pool.Push(point);
    }
}
