/*
 * Creates and drives a small launch-source icon. CreateInstance attaches a sprite, a box collider
 * and a click listener to a new child. Every property setter and Init then calls Refresh, which
 * picks the sprite by platform, sizes it, tints it white or gray by LunchFromCenter, and matches
 * the collider to the icon. Clicks show a hint text chosen by platform and launch state, only
 * while EnableClick is on.
 */
using AldaRix.GameFramework.Logic;
using Msdk;
using UnityEngine;

/// <summary>
/// 游戏中心启动标志: 从手Q/微信游戏中心(或腾讯视频)启动的玩家头像旁的图标, 启动时亮, 否则灰;
/// 可点击时点击提示启动特权
/// </summary>
public class LunchFromGameCenterComponent : MonoBehaviour
{
    public enum LunchType
    {
        QQ,
        WX,
        TencentVideo
    }

    public enum ItemSize
    {
        Small,
        Normal
    }

    /// <summary>
    /// Side length in pixels of the square icon for ItemSize.Small; NormalSize is the side length
    /// for Normal.
    /// </summary>
    private const int SmallSize = 32;

    private const int NormalSize = 48;

    private UISprite m_Icon;

    private BoxCollider m_Collider;

    /// <summary>
    /// Defaults give a Normal-sized platform icon that is gray and not clickable until the setters
    /// change it.
    /// </summary>
    private LunchType m_Platform = LunchType.QQ;

    private ItemSize m_Size = ItemSize.Normal;

    private bool m_LunchFromCenter;

    private bool m_EnableClick;

    /// <summary>
    /// 在 parent 下建一个启动标志
    /// </summary>
    public static LunchFromGameCenterComponent CreateInstance(GameObject parent)
    {
        if (parent == null)
        {
            return null;
        }
        // The sprite and collider are both added before Refresh, so the first Refresh already
        // sizes and tints them.
        GameObject go = NGUITools.AddChild(parent, null);
        go.name = "LunchFromGameCenter";
        LunchFromGameCenterComponent component = go.AddComponent<LunchFromGameCenterComponent>();
        component.m_Icon = go.AddComponent<UISprite>();
        component.m_Collider = go.AddComponent<BoxCollider>();
        // The click listener is always attached. Whether a click does anything is decided in
        // OnClick by m_EnableClick.
        UIEventListener.Get(go).onClick = component.OnClick;
        component.Refresh();
        return component;
    }

    /// <summary>
    /// 按登录平台: 微信是微信游戏中心, 其他是手Q游戏中心
    /// </summary>
    public void Init(ePlatform platform)
    {
        // Only ePlatform_Weixin maps to LunchType.WX, and every other platform falls back to QQ.
        // LunchType.TencentVideo can be set only through the LunchType overload.
        Init(platform == ePlatform.ePlatform_Weixin ? LunchType.WX : LunchType.QQ);
    }

    public void Init(LunchType type)
    {
        m_Platform = type;
        Refresh();
    }

    public LunchType Platform
    {
        get { return m_Platform; }
    }

    public ItemSize size
    {
        get { return m_Size; }
        set
        {
            m_Size = value;
            Refresh();
        }
    }

    /// <summary>
    /// 是否从游戏中心启动(亮/灰)
    /// </summary>
    public bool LunchFromCenter
    {
        get { return m_LunchFromCenter; }
        set
        {
            m_LunchFromCenter = value;
            Refresh();
        }
    }

    public bool EnableClick
    {
        get { return m_EnableClick; }
        set
        {
            m_EnableClick = value;
            Refresh();
        }
    }

    private void Refresh()
    {
        if (m_Icon != null)
        {
            switch (m_Platform)
            {
                case LunchType.WX:
                    m_Icon.spriteName = "QiDong_WX";
                    break;
                case LunchType.TencentVideo:
                    m_Icon.spriteName = "QiDong_TencentVideo";
                    break;
                default:
                    m_Icon.spriteName = "QiDong_QQ";
                    break;
            }
            // For example, Small gives a 32 by 32 icon and Normal a 48 by 48 icon. The same size
            // is then copied to the collider.
            int length = m_Size == ItemSize.Small ? SmallSize : NormalSize;
            m_Icon.width = length;
            m_Icon.height = length;
            // White marks a launch from the center; gray marks any other launch.
            m_Icon.color = m_LunchFromCenter ? Color.white : Color.gray;
        }
        if (m_Collider != null)
        {
            // Disabling the collider stops the icon receiving clicks at all. OnClick still checks
            // the flag again.
            m_Collider.enabled = m_EnableClick;
            if (m_Icon != null)
            {
                m_Collider.size = new Vector3(m_Icon.width, m_Icon.height, 0f);
            }
        }
    }

    private void OnClick(GameObject go)
    {
        if (!m_EnableClick)
        {
            return;
        }
        // Each platform has a pair of hint keys: one for a launch from the center, one for the
        // not-launched case.
        switch (m_Platform)
        {
            case LunchType.WX:
                Super.HintMainText(TMLocalization.Get(m_LunchFromCenter ? "STR_WEIXINQIDONGTEQUAN" : "STR_WEIXINQIDONGTEQUANWEIKAIQI"));
                break;
            case LunchType.TencentVideo:
                Super.HintMainText(TMLocalization.Get(m_LunchFromCenter ? "STR_TENGXUNSHIPINQIDONGTEQUAN" : "STR_TENGXUNSHIPINQIDONGTEQUANWEIKAIQI"));
                break;
            default:
                Super.HintMainText(TMLocalization.Get(m_LunchFromCenter ? "STR_QQQIDONGTEQUAN" : "STR_QQQIDONGTEQUANWEIKAIQI"));
                break;
        }
    }
}
