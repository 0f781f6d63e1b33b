/*
 * Shows one friend request row. Setters write to the row's labels and toggle, and the text getters
 * read the labels back. Every write is skipped when its control is missing. Awake fills any
 * control the prefab left unlinked by finding a child named like the field. SelectedState and
 * RequestTime also keep their own values, while the text properties store nothing beyond the label
 * text.
 */
using System;
using UnityEngine;

/// <summary>
/// 好友申请列表的一行: who asked (name, job, level, power, when) and whether the row is ticked
/// for accepting or refusing.
/// </summary>
public class FriendRequestItem : MonoBehaviour
{
    public UIToggle chkSelected;
    public UITexture texBak;
    public UILabel lblRoleName;
    public UILabel lblOccupation;
    public UILabel lblRoleLevel;
    public UILabel lblZhanLi;
    public UILabel lblRequestTime;

    public int RoleID;

    private bool m_SelectedState = false;
    private int m_RequestTime = 0;

    /// <summary>
    /// Controls the prefab did not link are looked up under the row by their field names.
    /// </summary>
    private void Awake()
    {
        // ?? only tests the reference, so a control linked in the prefab is kept and only a null
        // one is looked up.
        chkSelected = chkSelected ?? Child<UIToggle>("chkSelected");
        texBak = texBak ?? Child<UITexture>("texBak");
        lblRoleName = lblRoleName ?? Child<UILabel>("lblRoleName");
        lblOccupation = lblOccupation ?? Child<UILabel>("lblOccupation");
        lblRoleLevel = lblRoleLevel ?? Child<UILabel>("lblRoleLevel");
        lblZhanLi = lblZhanLi ?? Child<UILabel>("lblZhanLi");
        lblRequestTime = lblRequestTime ?? Child<UILabel>("lblRequestTime");
    }

    private T Child<T>(string name) where T : Component
    {
        // Find matches direct children by name. The result is null when no child has that name or
        // the child lacks a T.
        Transform t = transform.Find(name);
        return t != null ? t.GetComponent<T>() : null;
    }

    public bool SelectedState
    {
        get { return m_SelectedState; }
        set
        {
            // The value is stored even without a toggle, so the getter returns what was last set
            // rather than what the toggle shows.
            m_SelectedState = value;
            if (chkSelected != null)
            {
                chkSelected.value = value;
            }
        }
    }

    public string RoleName
    {
        // With no label this returns empty, whatever was assigned.
        get { return lblRoleName != null ? lblRoleName.text : string.Empty; }
        set { SetText(lblRoleName, value); }
    }

    public string Occupation
    {
        get { return lblOccupation != null ? lblOccupation.text : string.Empty; }
        set { SetText(lblOccupation, value); }
    }

    public string RoleLevel
    {
        get { return lblRoleLevel != null ? lblRoleLevel.text : string.Empty; }
        set { SetText(lblRoleLevel, value); }
    }

    public string ZhanLi
    {
        get { return lblZhanLi != null ? lblZhanLi.text : string.Empty; }
        set { SetText(lblZhanLi, value); }
    }

    /// <summary>
    /// 申请时间, in seconds since 1970 (UTC), shown as local date and time.
    /// </summary>
    public int RequestTime
    {
        get { return m_RequestTime; }
        set
        {
            m_RequestTime = value;
            // The value counts seconds from midnight 1 January 1970 UTC and is then shifted to the
            // device's zone: 86400 is 1970-01-02 00:00 UTC, shown as 08:00 at UTC+8.
            DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(value).ToLocalTime();
            // Only minutes are shown, so any seconds in the value are dropped from the text.
            SetText(lblRequestTime, time.ToString("yyyy-MM-dd HH:mm"));
        }
    }

    private void SetText(UILabel label, string text)
    {
        if (label != null)
        {
            label.text = text;
        }
    }
}
