/*
 * Experience bar for the player's role. Awake creates Slider and ExpLabel children when none were
 * assigned. RefreshTime reads the role's experience and looks up the requirement for the current
 * level. It scales that requirement by the factor for the current ChangeLifeCount, then sets
 * Percent, the slider and the label.
 */
using System;
using AldaRix.GameEngine.Logic;
using UnityEngine;

/// <summary>
/// 主角经验条：当前经验占本级升级经验的比例(按转生次数的系数放大)；RefreshTime 每次定时器到时重读；
/// 进度条和"经验/升级经验"的文字是它的子对象 Slider, ExpLabel
/// </summary>
public class RoleExpProgressBar : MonoBehaviour
{
    /// <summary>
    /// 进度条(可选)
    /// </summary>
    public UISlider slider;

    /// <summary>
    /// "经验/升级经验"(可选)
    /// </summary>
    public UILabel expLabel;

    /// <summary>
    /// 0..1
    /// </summary>
    public float Percent;

    public double Experience;

    public double MaxExperience;

    /// <summary>
    /// 没有预设连上进度条和文字时(代码里新建的经验条), 自己建出这两个子对象
    /// </summary>
    private void Awake()
    {
        if (slider == null)
        {
            slider = NewChild("Slider").AddComponent<UISlider>();
        }
        if (expLabel == null)
        {
            expLabel = NewChild("ExpLabel").AddComponent<UILabel>();
        }
    }

    private GameObject NewChild(string name)
    {
        GameObject go = new GameObject(name);
        // The child takes the parent's layer, sits at its origin and has unit scale so it matches
        // the bar.
        go.layer = gameObject.layer;
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }

    /// <summary>
    /// 重读主角经验并刷新显示
    /// </summary>
    public void RefreshTime()
    {
        if (Global.Data == null || Global.Data.roleData == null)
        {
            return;
        }

        Experience = Global.Data.roleData.Experience;
        MaxExperience = 0;
        long[] levelExp = Global.Data.LevelUpExperienceList;
        int level = Global.Data.roleData.Level;
        // A missing table, or a level outside it, leaves MaxExperience at 0.
        if (levelExp != null && level >= 0 && level < levelExp.Length)
        {
            MaxExperience = levelExp[level];
            double proportion = 0;
            // If there is no factor for this life count, the requirement is left unscaled.
            if (Global.Data.LevelUpExpProportionList != null && Global.Data.LevelUpExpProportionList.TryGetValue(Global.Data.roleData.ChangeLifeCount, out proportion))
            {
                MaxExperience *= proportion;
            }
        }

        // Example: 300 of 1000 with a factor of 1.5 gives a max of 1500, Percent 0.2 and the label
        // "300/1500". A max of 0 shows a full bar and only the experience.
        Percent = MaxExperience > 0 ? Mathf.Clamp01((float)(Experience / MaxExperience)) : 1f;

        if (slider != null)
        {
            slider.value = Percent;
        }
        if (expLabel != null)
        {
            expLabel.text = MaxExperience > 0 ? Experience + "/" + MaxExperience : Experience.ToString();
        }
    }
}
