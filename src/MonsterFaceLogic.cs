/*
 * Shows the name, level and life of the selected monster and of the selected boss, each in its own
 * panel, plus a boss ownership marker. Every property stores its value in a field and then pushes
 * it to the widget. FindWidgets looks the widgets up once per open and waits until the panel
 * exists, so setters called before load only keep the value. Boss life is drawn as stacked bars:
 * SetLifeInfo sets the maximum and bar count and shows the panel, and UpdateLife then turns a
 * current life into the top bar's fill and the count left.
 */
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 头像头顶
/// </summary>
public class MonsterFaceLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public MonsterFaceLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_MonsterFace;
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
        // Cleared on every open so FindWidgets looks the widgets up again in the newly loaded
        // panel instead of keeping the previous references.
        m_WidgetsFound = false;
        LoadUIByPath(UIConst.UI_MONSTERFACE_PATH);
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

    private UILabel m_MonsterNameLabel;
    private UILabel m_MonsterLevelLabel;
    private UISlider m_MonsterLifeBar;
    private UILabel m_BossNameLabel;
    private UILabel m_BossLevelLabel;
    private UISlider m_BossLifeBar;
    private UILabel m_BossBarCountLabel;
    private GameObject m_MonsterPanel;
    private GameObject m_BossPanel;
    private GameObject m_GuiShuObj;
    private GameObject m_GuiShuMineObj;

    private bool m_WidgetsFound = false;

    private void FindWidgets()
    {
        // Before the panel exists nothing is searched and the flag stays false, so a later call
        // tries again.
        if (m_WidgetsFound || aTmUIPanel == null)
        {
            return;
        }
        // The flag is set before the lookups, so widgets missing from the prefab stay null and are
        // not searched for again until the next open.
        m_WidgetsFound = true;
        m_MonsterPanel = GetGameObject("MonsterPanel");
        m_BossPanel = GetGameObject("BossPanel");
        m_MonsterNameLabel = GetLabel("MonsterName");
        m_MonsterLevelLabel = GetLabel("MonsterLevel");
        m_MonsterLifeBar = GetSlider("MonsterLifeBar");
        m_BossNameLabel = GetLabel("BossName");
        m_BossLevelLabel = GetLabel("BossLevel");
        m_BossLifeBar = GetSlider("BossLifeBar");
        m_BossBarCountLabel = GetLabel("BossBarCount");
        m_GuiShuObj = GetGameObject("GuiShu");
        m_GuiShuMineObj = GetGameObject("GuiShuMine");
    }

    #region 普通怪物

    private bool m_MonsterVisibility = false;
    private string m_MonsterName = string.Empty;
    private string m_MonsterLevel = string.Empty;
    private double m_MonsterLifePercent = 1;

    /// <summary>
    /// 选中的普通怪物
    /// </summary>
    public int MonsterRoleID = -1;

    public bool MonsterVisibility
    {
        get { return m_MonsterVisibility; }
        set
        {
            m_MonsterVisibility = value;
            FindWidgets();
            if (m_MonsterPanel != null)
            {
                m_MonsterPanel.SetActive(value);
            }
        }
    }

    public string MonsterName
    {
        get { return m_MonsterName; }
        set
        {
            // Null is stored as an empty string, so the getter never returns null; the other name
            // and level setters do the same.
            m_MonsterName = value ?? string.Empty;
            FindWidgets();
            if (m_MonsterNameLabel != null)
            {
                m_MonsterNameLabel.text = m_MonsterName;
            }
        }
    }

    public string MonsterLevel
    {
        get { return m_MonsterLevel; }
        set
        {
            m_MonsterLevel = value ?? string.Empty;
            FindWidgets();
            if (m_MonsterLevelLabel != null)
            {
                m_MonsterLevelLabel.text = m_MonsterLevel;
            }
        }
    }

    /// <summary>
    /// 血量比例 (0 到 1)
    /// </summary>
    public double MonsterLifePercent
    {
        get { return m_MonsterLifePercent; }
        set
        {
            // The value is clamped to 0..1, so 1.3 is shown as 1 and -0.2 as 0.
            m_MonsterLifePercent = value < 0 ? 0 : (value > 1 ? 1 : value);
            FindWidgets();
            if (m_MonsterLifeBar != null)
            {
                m_MonsterLifeBar.value = (float)m_MonsterLifePercent;
            }
        }
    }

    #endregion

    #region 首领

    private bool m_BossVisibility = false;
    private string m_BossName = string.Empty;
    private string m_BossLevel = string.Empty;

    /// <summary>
    /// 首领的最大血量和血条的条数
    /// </summary>
    private double m_BossMaxLife = 1;
    private int m_BossBarCount = 1;

    /// <summary>
    /// 选中的首领
    /// </summary>
    public int BossRoleID = -1;

    /// <summary>
    /// 选中首领的怪物编号 (精灵的 ExtensionID), 没有时为 -1
    /// </summary>
    public int BossMonsterID
    {
        get
        {
            // A BossRoleID of zero or less gives -1 without searching for the sprite, and so does
            // a sprite that is not found.
            GSprite sprite = BossRoleID > 0 ? ObjectsManager.FindSprite(BossRoleID) : null;
            return sprite != null ? sprite.ExtensionID : -1;
        }
    }

    public bool BossVisibility
    {
        get { return m_BossVisibility; }
        set
        {
            m_BossVisibility = value;
            FindWidgets();
            if (m_BossPanel != null)
            {
                m_BossPanel.SetActive(value);
            }
        }
    }

    public string BossName
    {
        get { return m_BossName; }
        set
        {
            m_BossName = value ?? string.Empty;
            FindWidgets();
            if (m_BossNameLabel != null)
            {
                m_BossNameLabel.text = m_BossName;
            }
        }
    }

    public string BossLevel
    {
        get { return m_BossLevel; }
        set
        {
            m_BossLevel = value ?? string.Empty;
            FindWidgets();
            if (m_BossLevelLabel != null)
            {
                m_BossLevelLabel.text = m_BossLevel;
            }
        }
    }

    /// <summary>
    /// 首领的血量上限和血条条数 (多条血条时一条为上限的 1/barCount)
    /// </summary>
    public void SetLifeInfo(double maxLife, int barCount, int level)
    {
        // Zero or negative inputs become 1, which keeps the per-bar division in UpdateLife from
        // dividing by zero.
        m_BossMaxLife = maxLife > 0 ? maxLife : 1;
        m_BossBarCount = barCount > 0 ? barCount : 1;
        BossLevel = level.ToString();
        BossVisibility = true;
    }

    /// <summary>
    /// 首领的当前血量: 显示当前这一条的比例和剩余条数
    /// </summary>
    public void UpdateLife(double life)
    {
        FindWidgets();
        double perBar = m_BossMaxLife / m_BossBarCount;
        // With max 3000 and 3 bars, perBar is 1000. Life 2500 gives barsLeft 3, inBar 500, fill
        // 0.5 and label "x3". Life 2000 gives barsLeft 2 and a full bar. Life 0 gives 0 bars and
        // an empty fill.
        int barsLeft = life <= 0 ? 0 : (int)System.Math.Ceiling(life / perBar);
        double inBar = life - (barsLeft - 1) * perBar;
        if (m_BossLifeBar != null)
        {
            m_BossLifeBar.value = barsLeft <= 0 ? 0f : (float)(inBar / perBar);
        }
        if (m_BossBarCountLabel != null)
        {
            // A boss with a single bar shows no count.
            m_BossBarCountLabel.text = m_BossBarCount > 1 ? "x" + barsLeft : string.Empty;
        }
    }

    /// <summary>
    /// 首领的归属: show 时显示, isMine 时归属自己
    /// </summary>
    public void SetGuiShu(bool show, bool isMine)
    {
        FindWidgets();
        if (m_GuiShuObj != null)
        {
            m_GuiShuObj.SetActive(show);
        }
        if (m_GuiShuMineObj != null)
        {
            // The own-ownership marker is shown only while the ownership marker itself is shown.
            m_GuiShuMineObj.SetActive(show && isMine);
        }
    }

    #endregion
}
