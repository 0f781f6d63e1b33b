/*
 * A scene component that exposes itself through a static singleton while it is alive. It records
 * temporary skills by bar slot and forwards each addition or reset to the main UI, which does the
 * actual bar layout. Changes are forwarded only while the main UI is open.
 */
using System.Collections.Generic;
using AldaRix.GameEngine;
using UnityEngine;

/// <summary>
/// 主界面的操作条(技能栏)：技能栏本身在主界面上，这里管临时加上的技能，并让主界面重排技能栏。
/// singleton 为当前的操作条。
/// </summary>
public class UICtrlBar : MonoBehaviour
{
    public static UICtrlBar singleton;

    /// <summary>
    /// 临时技能：技能栏位置 -> 技能ID
    /// </summary>
    public Dictionary<int, int> TempSkills = new Dictionary<int, int>();

    private void Awake()
    {
        // The instance that woke most recently becomes the singleton.
        singleton = this;
    }

    private void OnDestroy()
    {
        // Clears the reference only if no newer instance has taken over.
        if (singleton == this)
        {
            singleton = null;
        }
    }

    /// <summary>
    /// 在技能栏第 index 个位置临时放上技能 skillID
    /// </summary>
    public void AddTempSkill(int index, int skillID)
    {
        // A slot given twice keeps the last skill. The record is kept even when the main UI is
        // closed and nothing is forwarded.
        TempSkills[index] = skillID;
        MainUILogic main = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (main != null && main.isOpen())
        {
            main.AddLearnedSkill(skillID);
        }
    }

    /// <summary>
    /// 去掉临时技能，技能栏按角色的技能重新放置
    /// </summary>
    public void ResetSkillBar()
    {
        TempSkills.Clear();
        MainUILogic main = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (main != null && main.isOpen())
        {
            main.ResetSkillBar();
        }
    }
}
