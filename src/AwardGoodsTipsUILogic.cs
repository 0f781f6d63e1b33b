using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 获得物品提示
/// </summary>
public class AwardGoodsTipsUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public AwardGoodsTipsUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_AwardGoodsTipsUILogic;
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
        LoadUIByPath(UIConst.UI_AWARDGOODSTIPS_PATH);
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

    private const string n_TextLabel = "TextLabel";
    private const string n_OkBtn = "OkBtn";

    /// <summary>
    /// 确定后的回调 (the next award tip is shown from it)
    /// </summary>
    public DPSelectedItemEventHandler DPSelectedItem;

    private NotifyMsgWithGoodsData m_Data;

    /// <summary>
    /// 获得物品提示的内容
    /// </summary>
    public void InitData(NotifyMsgWithGoodsData data)
    {
        m_Data = data;
        if (!isOpen())
        {
            Open();
        }
        TMButton okBtn = GetTMButton(n_OkBtn);
        if (okBtn != null)
        {
            okBtn.MouseLeftButtonUp = OnOkBtnClick;
        }
    }

    private void OnOkBtnClick(GameObject go)
    {
        Close();
        if (DPSelectedItem != null)
        {
            DPSelectedItem(this, new DPSelectedItemEventArgs());
        }
    }

    /// <summary>
    /// 隐藏提示文字 (another window covers the tip)
    /// </summary>
    public void HideText()
    {
        UILabel label = GetLabel(n_TextLabel);
        if (label != null)
        {
            label.gameObject.SetActive(false);
        }
    }
}
