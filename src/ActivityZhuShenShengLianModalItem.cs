/*
 * Shows one floor: the passed, fight and coming-soon flags follow the given state, the label takes
 * the floor's name, and the boss model loads into the Modal3DShow. The model reloads only when the
 * BossId changes, and m_BossID remembers which boss is loaded.
 */
using System;
using UnityEngine;

/// <summary>
/// 诸神圣殿的一层: 本层首领的模型和通关状态
/// </summary>
public class ActivityZhuShenShengLianModalItem : MonoBehaviour
{
    public Modal3DShow modal;

    public UILabel nameLabel;

    public GameObject passedFlag;

    public GameObject fightFlag;

    public GameObject commingSoonFlag;

    /// <summary>
    /// -1 means no boss is loaded, so the first real BossId always loads.
    /// </summary>
    private int m_BossID = -1;

    /// <summary>
    /// 显示层 vo 的首领 (BossId, ModelId 第三段为缩放) 和状态
    /// </summary>
    public void LoadModal(ActivityAllVO vo, ActivityZhuShenShengLianUILogic.StageState state)
    {
        if (modal == null)
        {
            // Falls back to a child Modal3DShow when none was assigned in the Inspector.
            modal = GetComponentInChildren<Modal3DShow>();
        }
        if (passedFlag != null)
        {
            passedFlag.SetActive(state == ActivityZhuShenShengLianUILogic.StageState.Passed);
        }
        if (fightFlag != null)
        {
            fightFlag.SetActive(state == ActivityZhuShenShengLianUILogic.StageState.Fight);
        }
        if (commingSoonFlag != null)
        {
            commingSoonFlag.SetActive(state == ActivityZhuShenShengLianUILogic.StageState.CommingSoon);
        }
        // The flags are set before this check, so a floor with no data still shows its state while
        // its model is cleared and m_BossID is reset.
        if (vo == null)
        {
            m_BossID = -1;
            if (modal != null)
            {
                modal.Clear();
            }
            return;
        }
        if (nameLabel != null)
        {
            nameLabel.text = vo.ActivityName;
        }
        // 同一首领不重复加载
        if (m_BossID == vo.BossId || modal == null)
        {
            return;
        }
        m_BossID = vo.BossId;
        modal.Clear();
        float scale = 1f;
        if (!string.IsNullOrEmpty(vo.ModelId))
        {
            // Only the third comma field is used: "x,y,2" gives fields[2] = "2". With fewer than
            // three fields the scale stays 1.
            string[] fields = vo.ModelId.Split(',');
            if (fields.Length > 2)
            {
                scale = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(fields[2]);
            }
        }
        UIHelper.LoadMonsterRes(modal, vo.BossId, scale, null);
    }
}
