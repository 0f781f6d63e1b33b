using UnityEngine;

/// <summary>
/// 主界面的神器技能按钮: 学会技能 (CanShow) 后显示
/// </summary>
public class ShenQiJiNengMgr : MonoBehaviour
{
    /// <summary>
    /// 神器技能
    /// </summary>
    public int skillId;

    /// <summary>
    /// 已学会, 按钮可以显示
    /// </summary>
    public bool CanShow = false;

    void Update()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject child = transform.GetChild(i).gameObject;
            if (child.activeSelf != CanShow)
            {
                child.SetActive(CanShow);
            }
        }
    }
}
