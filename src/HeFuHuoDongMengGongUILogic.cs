/*
 * Shows the guild-contribution merge activity: after its UI loads, it fills a description label
 * from localization and a time label built from HeFuHuoDongDataManager's merge start time and the
 * BangPai activity's end time.
 */
using System;
using AldaRix.UIEngine;
using Server;
using AldaRix.Common;

public class HeFuHuoDongMengGongUILogic : TMUIBase
{
    #region 个人信息显示描述

    protected const string n_HuoDongTime = "HuoDongTime";
    protected const string n_HuoDongDesc = "HuoDongDesc";

    protected UILabel m_HuoDongTime;
    protected UILabel m_HuoDongDesc;

    #endregion

    public HeFuHuoDongMengGongUILogic()
    {
    }

    #region override

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeFuHuoDong_MengGongUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }
    /// <summary>
    /// 通过 资源加载
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }
        base.Open();

        LoadUIByPath(UIConst.UI_HeFuHuoDongMengGong_PATH);
        OpenForm();
    }

    public override void Close()
    {
        // Coroutines run on the panel are stopped before the base close.
        if (aTmUIPanel != null)
        {
            aTmUIPanel.StopAllCoroutines();
        }

        base.Close();
    }

    #endregion

    #region 初始UI

    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            this.Close();
            return;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        m_HuoDongTime = GetLabel(n_HuoDongTime);
        m_HuoDongDesc = GetLabel(n_HuoDongDesc);

        InitUI();
    }

    void InitUI()
    {
        m_HuoDongDesc.text = TMLocalization.Get("STR_HeFuHuoDong_BangGong").Replace("\\n", "\n");
        DateTime startTime = HeFuHuoDongDataManager.Instance.HeFuStartTime;
        DateTime endtTime = HeFuHuoDongDataManager.Instance.GetHeFuActivityEndTime(HeFuHuoDongType.BangPai);
        // The localized format gets six arguments: start year, month and day, then end year, month
        // and day.
        string time = string.Format(TMLocalization.Get("STR_NIANYUERINIANYUERI356"), 
            startTime.Year,startTime.Month,startTime.Day,endtTime.Year,endtTime.Month,endtTime.Day);
        m_HuoDongTime.text = time;
    }

    #endregion
}
