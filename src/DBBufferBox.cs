/*
 * Keeps one icon per buff of the player's role in a single box that is created hidden on first use
 * if none exists yet. RefreshDataList rebuilds every icon from Global.Data.roleData.BuffDataList,
 * while AddIcon, RefreshData and RemoveBuff change one buff at a time. They find an icon's buff
 * through the BuffData kept in the icon's Tag. All of them share m_Items, the list of live icons,
 * and set grid.repositionNow after a change so the grid lays the icons out again.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;

/// <summary>
/// 主界面上自己的 Buff 列表框: 每个 Buff 一个图标 (Buff/DBBufferBoxItem)
/// </summary>
public class DBBufferBox : MonoBehaviour
{
    /// <summary>
    /// Whichever box ran Awake last; _Instance returns it, or builds a hidden one when it is
    /// missing.
    /// </summary>
    private static DBBufferBox m_Instance;

    /// <summary>
    /// 唯一的 Buff 框; 主界面还没有创建它时建一个隐藏的
    /// </summary>
    public static DBBufferBox _Instance
    {
        get
        {
            // Unity's == also counts a destroyed component as null, so a box destroyed with its
            // scene is replaced here.
            if (m_Instance == null)
            {
                GameObject go = new GameObject("DBBufferBox");
                // The object is inactive before AddComponent, so Unity holds back Awake until it
                // is first activated; that is why m_Instance is assigned on the next line.
                go.SetActive(false);
                m_Instance = go.AddComponent<DBBufferBox>();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// 图标的父节点, 没有时为自己
    /// </summary>
    public UIGrid grid;

    /// <summary>
    /// Icons in creation order; the loops below skip null entries before they read Tag or destroy
    /// anything.
    /// </summary>
    private List<GStillIcon> m_Items = new List<GStillIcon>();

    void Awake()
    {
        m_Instance = this;
    }

    void OnDestroy()
    {
        // The static is cleared only while it still points at this box, so destroying an older
        // duplicate leaves the current box registered.
        if (m_Instance == this)
        {
            m_Instance = null;
        }
    }

    public bool Visibility
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 清除所有图标
    /// </summary>
    public void RemoveAllItem()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            if (m_Items[i] != null)
            {
                // Object.Destroy takes effect at the end of the frame, so the list is cleared at
                // once instead of waiting for the objects to go.
                Object.Destroy(m_Items[i].gameObject);
            }
        }
        m_Items.Clear();
    }

    /// <summary>
    /// 按角色的 Buff 列表重建图标
    /// </summary>
    public void RefreshDataList()
    {
        RemoveAllItem();
        // A missing link anywhere in this chain leaves the box empty, because the old icons were
        // already removed above.
        if (Global.Data == null || Global.Data.roleData == null || Global.Data.roleData.BuffDataList == null)
        {
            return;
        }
        List<BuffData> buffs = Global.Data.roleData.BuffDataList;
        for (int i = 0; i < buffs.Count; i++)
        {
            CreateIcon(buffs[i]);
        }
        if (grid != null)
        {
            grid.repositionNow = true;
        }
    }

    /// <summary>
    /// 新加了一个 Buff
    /// </summary>
    public void AddIcon(BuffData buff)
    {
        if (buff == null)
        {
            return;
        }
        // Any icon with the same BuffID is dropped first, so at most one icon exists per buff and
        // adding a buff twice replaces its icon.
        RemoveBuff(buff.BuffID);
        CreateIcon(buff);
        if (grid != null)
        {
            grid.repositionNow = true;
        }
    }

    /// <summary>
    /// Buff 的数据变了 (时间延长等)
    /// </summary>
    public void RefreshData(BuffData buff)
    {
        if (buff == null)
        {
            return;
        }
        for (int i = 0; i < m_Items.Count; i++)
        {
            // Swapping Tag keeps the icon object and its place in the grid; a buff whose time was
            // extended only gets the new data.
            BuffData old = m_Items[i] != null ? m_Items[i].Tag as BuffData : null;
            if (old != null && old.BuffID == buff.BuffID)
            {
                m_Items[i].Tag = buff;
                return;
            }
        }
        // A buff that has no icon yet goes through AddIcon, which also runs CreateIcon's checks on
        // it.
        AddIcon(buff);
    }

    /// <summary>
    /// Buff buffID 消失了
    /// </summary>
    public void RemoveBuff(int buffID)
    {
        // Walking backwards lets RemoveAt drop every match, duplicates included, without skipping
        // the element that slides into index i.
        for (int i = m_Items.Count - 1; i >= 0; i--)
        {
            BuffData old = m_Items[i] != null ? m_Items[i].Tag as BuffData : null;
            if (old != null && old.BuffID == buffID)
            {
                Object.Destroy(m_Items[i].gameObject);
                m_Items.RemoveAt(i);
            }
        }
        if (grid != null)
        {
            grid.repositionNow = true;
        }
    }

    private void CreateIcon(BuffData buff)
    {
        BuffInfoVO buffInfo = BuffInfoVO.GetBuffInfoVO(buff);
        // A buff with no info entry, or whose BuffIcon is -1, gets no icon, so it is neither shown
        // nor kept in m_Items.
        if (buffInfo == null || buffInfo.BuffIcon == -1)
        {
            return;
        }
        GStillIcon icon = U3DUtils.NEW<GStillIcon>("Buff/DBBufferBoxItem");
        if (icon == null)
        {
            return;
        }
        icon.ShowText = true;
        icon.ShowCDMask = false;
        icon.BodyURL = PathUtils.GetSkillBuffIconString(buffInfo.BuffIcon);
        icon.IconType = GStillIcon.GSillIconType.Buff;
        icon.Tag = buff;
        icon.TipType = 5;
        // The icon goes under grid when one is set, and under the box itself otherwise; only icons
        // that loaded are added to m_Items.
        U3DUtils.AddChild(grid != null ? grid.gameObject : gameObject, icon.gameObject, true, false);
        m_Items.Add(icon);
    }
}
