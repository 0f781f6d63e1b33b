using AldaRix.GameFramework.Logic;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 图鉴
/// </summary>
public class TuJianUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public TuJianUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_TuJian;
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
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_TUJIAN_PATH);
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

    /// <summary>
    /// 最近一次提交后变化的图鉴(图鉴ID -> 新的提交数)
    /// </summary>
    public Dictionary<int, int> LastChanged = new Dictionary<int, int>();

    /// <summary>
    /// 提交图鉴的结果：changed 为数量变了的图鉴
    /// </summary>
    public void NotifySubmitResult(Dictionary<int, int> changed)
    {
        LastChanged.Clear();
        if (changed != null)
        {
            foreach (var kv in changed)
            {
                LastChanged[kv.Key] = kv.Value;
            }
        }
        if (LastChanged.Count > 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
            GameObject effect = GetGameObject("SubmitEffect");
            if (effect != null)
            {
                effect.SetActive(false);
                effect.SetActive(true);
            }
        }
    }
}
