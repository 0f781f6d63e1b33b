/*
 * A top-level, non-fullscreen window that holds a feature icon id for a fixed flight time and then
 * closes itself. Open first closes a copy that is already open, then publishes this window through
 * Instance, which Close clears again. SetIcon restarts the timer. Update adds each frame's time
 * and, once FLY_TIME is reached, hides the panel and closes.
 */
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 飞行图片
/// </summary>
public class GFyingImageExUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static GFyingImageExUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public GFyingImageExUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_GFyingImage;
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
        LoadUIByPath(UIConst.UI_GFYINGIMAGEEX_PATH);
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

    public override void Close()
    {
        // Instance is cleared before base.Close runs, so it already reads null while the window is
        // closing.
        Instance = null;
        base.Close();
    }

    /// <summary>
    /// 飞图已飞完, 界面还开着但不显示
    /// </summary>
    public bool isHide = false;

    /// <summary>
    /// 正在飞的功能图标 (SystemOpenVO 的 ID)
    /// </summary>
    public int m_IconID = -1;

    private const float FLY_TIME = 2f;

    private float m_FlyTime = 0f;

    public void SetIcon(int id)
    {
        m_IconID = id;
        isHide = false;
        m_FlyTime = 0f;
    }

    /// <summary>
    /// 飞完后隐藏
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (isHide)
        {
            return;
        }
        // Example: with FLY_TIME 2 and frames of 0.5 seconds, the fourth Update reaches 2.0 and
        // closes the window; isHide then stops the counting until SetIcon is called again.
        m_FlyTime += deltaTime;
        if (m_FlyTime >= FLY_TIME)
        {
            isHide = true;
            if (aTmUIPanel != null)
            {
                aTmUIPanel.gameObject.SetActive(false);
            }
            Close();
        }
    }
}
