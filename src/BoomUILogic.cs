/*
 * Shows a small top-level window with the server and player max levels, the WorldExpAdd value and
 * a button that opens the BaseActivityUIlogic window. After the layout loads, OnUILoadFinish fills
 * the fixed localized labels and the data labels from Global.Data, then sends SpriteBoomCmd
 * through GameInstance.Game. RefreshUI is public, so the data labels can be filled again later.
 * Clicking the background or the close button closes the window, and Close clears the four
 * background textures before the base close runs.
 */
using AldaRix.UIEngine;
using UnityEngine;
using Server.Data;
using AldaRix.GameEngine.Logic;
using ProtoBuf;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;

public class BoomUILogic : TMUIBase
{
    //GoButton
    protected const string n_GoButton = "GoButton";

    //CloseBtn
    protected const string n_CloseBtn = "CloseBtn";

    //TitleLabel
    protected const string n_TitleLabel = "TitleLabel";

    //OpenLevelLabel
    protected const string n_OpenLevelLabel = "OpenLevelLabel";

    //MaxLevelLabel
    protected const string n_MaxLevelLabel = "MaxLevelLabel";

    //TipsLabel
    protected const string n_TipsLabel = "TipsLabel";

    //OpenLevelText
    protected const string n_OpenLevelText = "OpenLevelText";

    //MaxLevelText
    protected const string n_MaxLevelText = "MaxLevelText";

    //AddExpText
    protected const string n_AddExpText = "AddExpText";

    //ButtonLabel
    protected const string n_ButtonLabel = "ButtonLabel";

    //AddExpLabel
    protected const string n_AddExpLabel = "AddExpLabel";

    //AddExpTextExt
    protected const string n_AddExpTextExt = "AddExpTextExt";

    //BackGroundRight
    protected const string n_BackGroundRight = "BackGroundRight";

    //BackGroundLeft
    protected const string n_BackGroundLeft = "BackGroundLeft";

    //BackGroundEffect
    protected const string n_BackGroundEffect = "BackGroundEffect";

    //BackGroundHead
    protected const string n_BackGroundHead = "BackGroundHead";




    //Bg
    protected const string n_Bg = "Bg";

    protected TMButton m_GoButton;

    protected TMButton m_CloseBtn;

    protected UILabel m_TitleLabel;

    protected UILabel m_OpenLevelLabel;

    protected UILabel m_MaxLevelLabel;

    protected UILabel m_TipsLabel;

    protected UILabel m_OpenLevelText;

    protected UILabel m_MaxLevelText;

    protected UILabel m_AddExpText;

    protected UILabel m_ButtonLabel;

    protected UILabel m_AddExpLabel;

    protected UILabel m_AddExpTextExt;

    protected UITexture m_BackGroundRight;

    protected UITexture m_BackGroundLeft;

    protected UITexture m_BackGroundEffect;

    protected UITexture m_BackGroundHead;

    protected GameObject m_Bg;

    /// <summary>
    /// On a KuaFu map the click is refused with a hint; RefreshUI also hides the button there.
    /// </summary>
    private void OnGoButtonClick(GameObject go)
    {
        if (Global.isKuaFuMap(-1, true))
        {
            Super.HintMainText(DalbeNo.GetStringByLocalization("STR_ERROR_ISKUAFU"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic, true, true, true, true);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BoomUI;
    }
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }


    protected override void OnUILoadFinish(bool bSuccess)
    {
        InitStaticText();
        RefreshUI();
        GameInstance.Game.SpriteBoomCmd();
    }


    public override void Close()
    {
        // Each background texture reference is dropped before closing, and the null checks cover a
        // close that happens before binding.
        if (m_BackGroundRight != null) m_BackGroundRight.mainTexture = null;
        if (m_BackGroundLeft != null) m_BackGroundLeft.mainTexture = null;
        if (m_BackGroundEffect != null) m_BackGroundEffect.mainTexture = null;
        if (m_BackGroundHead != null) m_BackGroundHead.mainTexture = null;
        base.Close();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_GoButton = GetTMButton(n_GoButton);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        m_TitleLabel = GetLabel(n_TitleLabel);
        m_OpenLevelLabel = GetLabel(n_OpenLevelLabel);
        m_MaxLevelLabel = GetLabel(n_MaxLevelLabel);
        m_TipsLabel = GetLabel(n_TipsLabel);
        m_OpenLevelText = GetLabel(n_OpenLevelText);
        m_MaxLevelText = GetLabel(n_MaxLevelText);
        m_AddExpText = GetLabel(n_AddExpText);
        m_ButtonLabel = GetLabel(n_ButtonLabel);
        m_AddExpLabel = GetLabel(n_AddExpLabel);
        m_AddExpTextExt = GetLabel(n_AddExpTextExt);
        m_BackGroundRight = GetUITexture(n_BackGroundRight);
        m_BackGroundLeft = GetUITexture(n_BackGroundLeft);
        m_BackGroundEffect = GetUITexture(n_BackGroundEffect);
        m_BackGroundHead = GetUITexture(n_BackGroundHead);


        m_Bg = GetGameObject(n_Bg);
        UIEventListener.Get(m_Bg).onClick = OnCloseBtnClick;//窗口关闭
        m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        m_GoButton.MouseLeftButtonUp = OnGoButtonClick;
    }

    public override void Open()
    {
        // The window is marked non-fullscreen before base.Open runs, and an open window is closed
        // first.
        m_bIsFullScreenUI = false;
        if (isOpen()) Close();
        base.Open();
        LoadUIByPath(UIConst.UI_BOOMUI_PATH);
        OpenForm();
    }

    private void InitStaticText()
    {
        m_TitleLabel.text = DalbeNo.GetStringByLocalization("STR_BOOM_TITLE");
        m_OpenLevelLabel.text = DalbeNo.GetStringByLocalization("STR_BOOM_OPENLEVEL");
        m_MaxLevelLabel.text = DalbeNo.GetStringByLocalization("STR_BOOM_MAXLEVEL");
        m_TipsLabel.text = DalbeNo.GetStringByLocalization("STR_BOOM_TIPS");
        m_AddExpLabel.text = DalbeNo.GetStringByLocalization("STR_BOOM_ADDEXP");
        m_ButtonLabel.text = DalbeNo.GetStringByLocalization("STR_BOOM_BUTTONLABEL");
    }

    public void RefreshUI()
    {
        if (Global.Data != null)
        {
            m_OpenLevelText.text = Global.SetLevel(Global.Data.ServerMaxLevel, true, true);
            m_MaxLevelText.text = Global.SetLevel(Global.Data.PlayerMaxLevel, true, true);
            // A value of 100 or less shows the none text with no suffix. A larger value is shown
            // as is with a percent sign, so 150 shows as 150%.
            if (Global.Data.WorldExpAdd <= 100)
            {
                m_AddExpText.text = DalbeNo.GetStringByLocalization("STR_BOOM_ADDNONE");
                m_AddExpTextExt.text = string.Empty;
            }
            else
            {
                m_AddExpText.text = Global.Data.WorldExpAdd.ToString();
                m_AddExpTextExt.text = "%";
            }
        }
        // This check runs even when Global.Data is null, so the go button is hidden on a KuaFu map
        // in every case.
        bool kuafuResult = Global.isKuaFuMap(-1, true);
        m_GoButton.gameObject.SetActive(!kuafuResult);
    }


    public static int GetWorldExpBuffID()
    {
        // 10001 is the default. A positive WorldExpBuffID system parameter replaces it, while zero
        // or a negative value keeps the default.
        int worldBuff = 10001;
        int buffID = ConfigSystemParam.GetSystemParamIntNumByName("WorldExpBuffID");
        if (buffID > 0) worldBuff = buffID;
        return worldBuff;
    }

}
