/*
 * Full-screen elite boss window. Open sets the static Instance and requests the boss data, and
 * Close clears it, so the window is reachable through Instance only while it is open. NotifyResult
 * stores the dictionary and fills one row per entry from the activity and monster tables.
 */
using Server.Data;
using System.Collections.Generic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 精英Boss
/// </summary>
public class JingYingBossUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static JingYingBossUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public JingYingBossUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_JingYingBoss;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            // Close runs before base.Open, so Instance is cleared there and set again below.
            Close();
        }
        base.Open();
        Instance = this;
        LoadUIByPath(UIConst.UI_JINGYINGBOSS_PATH);
        OpenForm();
        GameInstance.Game.SpriteGetBossInfoDictData();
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
        CloseByPublicUI(null, false);
    }

    public override void Close()
    {
        Instance = null;
        base.Close();
    }

    /// <summary>
    /// 精英首领 (首领ID, 数据)
    /// </summary>
    public Dictionary<int, BossData> m_BossDict = new Dictionary<int, BossData>();

    /// <summary>
    /// 每个首领一行 (键是活动表的行): 首领的名字, 提醒要求的等级 (BossInfo.xml), 击败者和下次出现的时间
    /// </summary>
    public void NotifyResult(Dictionary<int, BossData> bossDict, bool isWorldBoss)
    {
        // A null dictionary is stored as empty, which fills no rows.
        m_BossDict = bossDict ?? new Dictionary<int, BossData>();
        foreach (KeyValuePair<int, BossData> kv in m_BossDict)
        {
            ActivityAllVO vo = ConfigVO<ActivityAllVO>.Instance.GetData(kv.Key);
            if (null == vo)
            {
                // An entry with no activity row is skipped, and its labels stay as they were.
                continue;
            }
            // Rows are addressed by key; example: key 7 writes to BossGrid/Boss7, so the prefab
            // needs a row named for every key.
            string row = "BossGrid/Boss" + kv.Key + "/";
            MonsterVO monster = ConfigVO<MonsterVO>.Instance.GetData(vo.BossId);
            // A boss id with no monster row shows an empty name.
            GetLabel(row + "Name").text = null != monster ? monster.SName : string.Empty;
            GetLabel(row + "Level").text = ConfigMisc.GetBossUnionLevel(vo.BossId, 0).ToString();
            GetLabel(row + "Killer").text = kv.Value.KillMonsterName;
            GetLabel(row + "NextTime").text = kv.Value.NextTime;
        }
    }
}
