/*
 * Runs the level-tip window that lists monsters still to be killed. Open sets the static Instance
 * and calls SpriteQueryCopyKillMonsterDict. SetMonsterList installs a dictionary, and
 * OnMonsterDead counts kills down, both redrawing through ShowMonsters. Close clears Instance, so
 * a non-null Instance means the window is open.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 等级提示
/// </summary>
public class LevelPTLogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static LevelPTLogic Instance;

    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public LevelPTLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_LevelPT;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        Instance = this;
        LoadUIByPath(UIConst.UI_LEVELPT_PATH);
        OpenForm();
        GameInstance.Game.SpriteQueryCopyKillMonsterDict();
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

    public override void Close()
    {
        Instance = null;
        base.Close();
    }

    /// <summary>
    /// 本层还要杀的怪物 (怪物ID, 数量)
    /// </summary>
    public Dictionary<int, int> m_MonsterList = new Dictionary<int, int>();

    public void SetMonsterList(Dictionary<int, int> monsters)
    {
        // A null argument becomes an empty dictionary, so OnMonsterDead can call TryGetValue
        // without a null check.
        m_MonsterList = monsters ?? new Dictionary<int, int>();
        ShowMonsters();
    }

    /// <summary>
    /// 每种怪物一行: 名字, 还要杀的数量
    /// </summary>
    private void ShowMonsters()
    {
        foreach (KeyValuePair<int, int> kv in m_MonsterList)
        {
            MonsterVO vo = ConfigVO<MonsterVO>.Instance.GetData(kv.Key);
            // Rows are found by the path MonsterGrid/Monster<id>/Name, so the layout needs a row
            // named for each monster id. The name is blank when MonsterVO has no entry.
            GetLabel("MonsterGrid/Monster" + kv.Key + "/Name").text = null != vo ? vo.SName : string.Empty;
            GetLabel("MonsterGrid/Monster" + kv.Key + "/Num").text = kv.Value.ToString();
        }
    }

    /// <summary>
    /// 怪物 monsterID 被杀: 要杀的数量减一
    /// </summary>
    public void OnMonsterDead(int monsterID)
    {
        int count;
        // Unknown ids and counts already at 0 are ignored, so counts never go negative; for
        // example, {101: 2} becomes {101: 1}, then {101: 0}, and stays there.
        if (m_MonsterList.TryGetValue(monsterID, out count) && count > 0)
        {
            m_MonsterList[monsterID] = count - 1;
            ShowMonsters();
        }
    }
}
