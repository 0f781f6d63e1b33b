/*
 * A panel that is not full screen and shows team members' damage plus the fort's health, the wave
 * and the role's own damage. Callers push data through Init, NotifyDamageValue,
 * refreshDamageValue, refreshNextTime and MiJiFubenOver, which store it in public fields.
 * RefreshUI copies those fields into labels only after OnUILoadFinish reports a successful load,
 * so data pushed earlier is kept and shown once loading ends.
 */
using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using System.Text;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 组队副本伤害统计
/// </summary>
public class ZuduiFubenDamageBox : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ZuduiFubenDamageBox()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_ZuDuiDamageBox;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_ZUDUIFUBENDAMAGEBOX_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 伤害面板的根(秘境守护副本里任务框展开时藏起来)
    /// </summary>
    public GameObject g_ParUI;

    /// <summary>
    /// 显示这个面板的场景类型
    /// </summary>
    public SceneUIClasses SceneUIClass;

    /// <summary>
    /// 各角色的伤害，按伤害从高到低
    /// </summary>
    public List<RoleDamage> DamageList = new List<RoleDamage>();

    /// <summary>
    /// 秘境守护：要塞血量、波次、伤害、掉落与奖励
    /// </summary>
    public int FortLifeMax;
    public int FortLifeNow;
    public int MonsterAmount;
    public int Wave;
    public int DamageValue;
    public string DropIds = string.Empty;
    public int LingJingAward;
    public int YuanSuAddAmount;

    /// <summary>
    /// 下一波的剩余时间文字
    /// </summary>
    public string NextTimeText = string.Empty;

    /// <summary>
    /// 副本已结束
    /// </summary>
    public bool IsFubenOver = false;

    /// <summary>
    /// Only OnUILoadFinish sets this flag. While it is false, RefreshUI and refreshNextTime skip
    /// every label lookup, and a failed load keeps it false for good.
    /// </summary>
    private bool m_Loaded = false;

    /// <summary>
    /// 进入 sceneUIClass 类型的场景时设置面板
    /// </summary>
    public void Init(SceneUIClasses sceneUIClass)
    {
        SceneUIClass = sceneUIClass;
        IsFubenOver = false;
        // Clearing here drops totals from an earlier run. The fort, wave and damage fields are not
        // reset, so they keep their last values until refreshDamageValue is called again.
        DamageList.Clear();
        RefreshUI();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        m_Loaded = bSuccess;
        g_ParUI = GetGameObject("ParUI");
        // When the layout has no ParUI child, the panel's own object is used instead.
        if (g_ParUI == null && aTmUIPanel != null)
        {
            g_ParUI = aTmUIPanel.gameObject;
        }
        RefreshUI();
    }

    /// <summary>
    /// 队员的伤害更新了
    /// </summary>
    public void NotifyDamageValue(List<RoleDamage> list)
    {
        DamageList.Clear();
        if (list != null)
        {
            DamageList.AddRange(list);
            // The list is copied, not kept, and sorted highest first, so 300 and 500 become 500
            // then 300. List.Sort is not stable, so members with equal damage may swap places
            // between updates.
            DamageList.Sort((a, b) => b.DamageValue.CompareTo(a.DamageValue));
        }
        RefreshUI();
    }

    /// <summary>
    /// 秘境守护的战况
    /// </summary>
    public void refreshDamageValue(int fortLifeMax, int fortLifeNow, int amount, int wave, int damageValue, string dropIds, int lingJingAward, int yuanSuAddAmount)
    {
        FortLifeMax = fortLifeMax;
        FortLifeNow = fortLifeNow;
        MonsterAmount = amount;
        Wave = wave;
        DamageValue = damageValue;
        DropIds = dropIds ?? string.Empty;
        LingJingAward = lingJingAward;
        YuanSuAddAmount = yuanSuAddAmount;
        RefreshUI();
    }

    /// <summary>
    /// 下一波的倒计时文字
    /// </summary>
    public void refreshNextTime(string text)
    {
        NextTimeText = text ?? string.Empty;
        // RefreshUI never writes NextTime_Lbl, so only this method sets it. Text pushed before the
        // load is stored but not shown until the next call to this method.
        UILabel lbl = m_Loaded ? GetLabel("NextTime_Lbl") : null;
        if (lbl != null)
        {
            lbl.text = NextTimeText;
        }
    }

    /// <summary>
    /// 秘境副本结束：停止倒计时
    /// </summary>
    public void MiJiFubenOver()
    {
        IsFubenOver = true;
        // Clears the countdown label through the same path as a normal countdown update.
        refreshNextTime(string.Empty);
    }

    private void RefreshUI()
    {
        if (!m_Loaded)
        {
            return;
        }
        UILabel list = GetLabel("Damage_Lbl");
        if (list != null)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < DamageList.Count; i++)
            {
                // Writes one line per member, ranked from 1, for example "1. Name  500" followed
                // by a newline.
                sb.Append(i + 1).Append(". ").Append(DamageList[i].RoleName).Append("  ").Append(DamageList[i].DamageValue).Append('\n');
            }
            list.text = sb.ToString();
        }
        UILabel fort = GetLabel("FortLife_Lbl");
        if (fort != null)
        {
            // A FortLifeMax of 0, as before any refreshDamageValue call, leaves the label empty.
            // Otherwise it shows something like "300/1000".
            fort.text = FortLifeMax > 0 ? string.Format("{0}/{1}", FortLifeNow, FortLifeMax) : string.Empty;
        }
        UILabel wave = GetLabel("Wave_Lbl");
        if (wave != null)
        {
            wave.text = Wave > 0 ? Wave.ToString() : string.Empty;
        }
        UILabel damage = GetLabel("MyDamage_Lbl");
        if (damage != null)
        {
            // Unlike the fort and wave labels, the role's own damage is shown even when it is 0.
            damage.text = DamageValue.ToString();
        }
    }
}
