using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;

/// <summary>
/// 主界面上自己的 Buff 列表框: 每个 Buff 一个图标 (Buff/DBBufferBoxItem)
/// </summary>
public class DBBufferBox : MonoBehaviour
{
    private static DBBufferBox m_Instance;

    /// <summary>
    /// 唯一的 Buff 框; 主界面还没有创建它时建一个隐藏的
    /// </summary>
    public static DBBufferBox _Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject go = new GameObject("DBBufferBox");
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

    private List<GStillIcon> m_Items = new List<GStillIcon>();

    void Awake()
    {
        m_Instance = this;
    }

    void OnDestroy()
    {
        if (m_Instance == this)
        {
            m_Instance = null;
        }
    }

    public bool Visibility
    {
        get { return gameObject.activeSelf; }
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
        if (Global.Data == null || Global.Data.roleData == null || Global.Data.roleData.BuffDataList == null)
        {
            return;
        }
        GameObject parent = grid != null ? grid.gameObject : gameObject;
        List<BuffData> buffs = Global.Data.roleData.BuffDataList;
        for (int i = 0; i < buffs.Count; i++)
        {
            BuffInfoVO buffInfo = BuffInfoVO.GetBuffInfoVO(buffs[i]);
            if (buffInfo == null)
            {
                continue;
            }
            GStillIcon icon = U3DUtils.NEW<GStillIcon>("Buff/DBBufferBoxItem");
            if (icon == null)
            {
                continue;
            }
            icon.ShowText = true;
            icon.ShowCDMask = false;
            icon.BodyURL = PathUtils.GetSkillBuffIconString(buffInfo.BuffIcon);
            icon.IconType = GStillIcon.GSillIconType.Buff;
            icon.Tag = buffs[i];
            icon.TipType = 5;
            U3DUtils.AddChild(parent, icon.gameObject, true, false);
            m_Items.Add(icon);
        }
        if (grid != null)
        {
            grid.repositionNow = true;
        }
    }
}
