/*
 * Face frame for a selected other role. It publishes itself as the static Inst on Awake and clears
 * Inst when destroyed, and it shows or hides its team mark.
 */
using UnityEngine;

/// <summary>
/// 选中的其他玩家的头像框；同时只有一个，Inst 为当前显示的那个
/// </summary>
public class ObjectRoleFacePart : MonoBehaviour
{
    public static ObjectRoleFacePart Inst;

    /// <summary>
    /// 正在显示的角色
    /// </summary>
    public int RoleID = -1;

    /// <summary>
    /// 组队标记
    /// </summary>
    public GameObject teamMark;

    public bool IsTeam;

    private void Awake()
    {
        Inst = this;
        if (teamMark == null)
        {
            // The child named Team is looked up only when no mark was assigned in the inspector.
            Transform t = transform.Find("Team");
            if (t != null)
            {
                teamMark = t.gameObject;
            }
        }
    }

    private void OnDestroy()
    {
        // Inst is cleared only if it still points here, so destroying an older frame does not drop
        // a newer one.
        if (Inst == this)
        {
            Inst = null;
        }
    }

    /// <summary>
    /// 显示或隐藏组队标记
    /// </summary>
    public void RefreshTeamState(bool isTeam)
    {
        IsTeam = isTeam;
        if (teamMark != null)
        {
            teamMark.SetActive(isTeam);
        }
    }
}
