/*
 * A full-screen window that shows the role's current rune page, slot and luck value, with a close
 * button and an activate button. Open closes any open copy first, publishes itself in Instance,
 * loads the layout and opens the form. When loading finishes, OnUILoadFinish hooks the activate
 * button and calls InitBook, which reads both values from the role data. Activation is handed to
 * SpriteUpdateMerlinBook. ProccessFuWenLuckyValue adds to the stored luck value, and Close clears
 * Instance.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 梅兰之书
/// </summary>
public class MeiLanBookUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static MeiLanBookUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public MeiLanBookUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_MeiLanBook;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // An already open window is closed before reopening, so Instance and the loaded layout are
        // set up once per Open.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        Instance = this;
        LoadUIByPath(UIConst.UI_MEILANBOOK_PATH);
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
        CloseByPublicUI(null, false);
    }

    public override void Close()
    {
        // Instance is cleared before the base close runs, so it is already null once the window is
        // closing.
        Instance = null;
        base.Close();
    }

    /// <summary>
    /// 一页的符文数
    /// </summary>
    public const int FuWenPerPage = 36;

    /// <summary>
    /// 激活失败一次加的幸运值
    /// </summary>
    public const int LuckyPerFail = 1;

    /// <summary>
    /// 当前的符文和幸运值
    /// </summary>
    public int m_FuWenID;
    public int m_LuckyValue;

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The activate button can only be hooked after the layout has loaded. The book is then
        // filled straight away from the role data.
        GetTMButton("JiHuoBtn").MouseLeftButtonUp = OnJiHuoBtnClick;
        InitBook();
    }

    /// <summary>
    /// 激活下一个符文
    /// </summary>
    private void OnJiHuoBtnClick(GameObject go)
    {
        GameInstance.Game.SpriteUpdateMerlinBook();
    }

    /// <summary>
    /// 换了一页符文: 重新读角色的符文和幸运值, 显示当前页(页*100+格)和这一页激活了的格
    /// </summary>
    public void InitBook()
    {
        m_FuWenID = Global.Data.roleData.MeiLanFuWenId;
        m_LuckyValue = Global.Data.roleData.MeiLanLuckyValue;
        // m_FuWenID packs page*100+slot. For example, 305 gives page 3 and slot 5, while 0 gives
        // page 1 (not 0) and slot 0, so nothing is lit.
        int page = m_FuWenID > 0 ? m_FuWenID / 100 : 1;
        int slot = m_FuWenID % 100;
        GetLabel("Page_Lbl").text = page.ToString();
        GetLabel("FuWen_Lbl").text = slot.ToString();
        GetLabel("Lucky_Lbl").text = m_LuckyValue.ToString();
        for (int i = 1; i <= FuWenPerPage; i++)
        {
            // A cell is lit when its number is at most slot. With slot 5, FuWen1 to FuWen5 are lit
            // and FuWen6 to FuWen36 are hidden. Every FuWenN/Lit path must exist in the layout.
            GetGameObject("FuWen" + i + "/Lit").SetActive(i <= slot);
        }
    }

    /// <summary>
    /// 激活失败: 幸运值增加
    /// </summary>
    public void ProccessFuWenLuckyValue()
    {
        // Adds LuckyPerFail to the role data and mirrors the sum into m_LuckyValue. Lucky_Lbl is
        // only rewritten when InitBook runs again.
        Global.Data.roleData.MeiLanLuckyValue += LuckyPerFail;
        m_LuckyValue = Global.Data.roleData.MeiLanLuckyValue;
    }
}
