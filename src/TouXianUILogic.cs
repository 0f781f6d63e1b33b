/*
 * A full-screen window that shows the role's current advancement name, title image and level cap,
 * plus static checks on whether the role can advance now. CheckCanZhuanZhi reads the global role
 * data and the ZhuanZhiVO tables. CheckCanHintZhuanZhi adds the condition that this window is not
 * open, for the bottom hint bar. The backpack and level change hooks both lead to
 * RefreshZhuanZhiHint, which asks the hint queue, if open, to refresh its button and red dot.
 * RefreshUI runs once the layout has loaded and does nothing while the window is closed.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 头衔
/// </summary>
public class TouXianUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public TouXianUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_TouXian;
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
        LoadUIByPath(UIConst.UI_TOUXIAN_PATH);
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
        // Closes through the shared public-UI path rather than plain Close, unlike the preview
        // popup.
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 可以转职：还有下一转，且等级已到下一转要的等级（本转的上限）
    /// </summary>
    public static bool CheckCanZhuanZhi()
    {
        // Without loaded role data nothing can be checked, so the answer is simply no.
        if (Global.Data == null || Global.Data.roleData == null)
        {
            return false;
        }
        int occ = Global.Data.roleData.Occupation;
        int zhuanZhiLv = Global.Data.roleData.ZhuanZhiLv;
        // At or past the last advancement for this occupation there is no next step to take.
        if (zhuanZhiLv >= ZhuanZhiVO.GetMaxZhuanZhiLv(occ))
        {
            return false;
        }
        // The level needed is the value ZhuanZhiVO gives for the next step. For example, at step 1
        // with a step-2 value of 150, a level-150 role may advance and a level-149 role may not. A
        // value of 0 or less blocks advancing.
        int maxLevel = ZhuanZhiVO.GetMaxLvByZhuanZhiLv(occ, zhuanZhiLv + 1);
        return maxLevel > 0 && Global.Data.roleData.Level >= maxLevel;
    }

    /// <summary>
    /// 下方提示栏显示转职按钮：可以转职，且头衔界面没开着
    /// </summary>
    public static bool CheckCanHintZhuanZhi()
    {
        if (!CheckCanZhuanZhi())
        {
            return false;
        }
        // The lookup can come back null when no instance of this window exists, which counts the
        // same as closed.
        TouXianUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TouXian) as TouXianUILogic;
        return ui == null || !ui.isOpen();
    }

    /// <summary>
    /// 职业 occupation 第 zhuanZhiLv 转的头衔图
    /// </summary>
    public static string GetZhiYeTitleTextureName(int occupation, int zhuanZhiLv)
    {
        // The occupation is mapped to its original ID first, so every occupation that maps to the
        // same ID uses the same image for a given step.
        int occ = (int)Global.CalcOriginalOccupationID(occupation);
        return PathUtils.GetGameResImageURL(string.Format("Images/ZhiYeTitle/zhiye_{0}_{1}.png", occ, zhuanZhiLv));
    }

    /// <summary>
    /// 背包变了(转职可能要的物品)：刷新转职提示
    /// </summary>
    public static void OnBackPackDataChange()
    {
        RefreshZhuanZhiHint();
    }

    /// <summary>
    /// 主角等级或转职变了：刷新转职提示
    /// </summary>
    public static void OnPlayerLevelChange()
    {
        RefreshZhuanZhiHint();
    }

    private static void RefreshZhuanZhiHint()
    {
        HintQueueUILogic hint = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
        // Only an open hint queue is refreshed; when it is closed, nothing is updated here.
        if (hint != null && hint.isOpen())
        {
            hint.RefreshZhuanZhiHintActive();
            hint.RefreshZhuanZhiRedPoint();
        }
    }

    /// <summary>
    /// 刷新头衔(转职后)
    /// </summary>
    public void RefreshUI()
    {
        // Called on load finish and after advancing; a closed window has no widgets to fill.
        if (!isOpen())
        {
            return;
        }
        UILabel name = GetLabel("ZhuanZhiName_Lbl");
        if (name != null)
        {
            name.text = ZhuanZhiVO.GetZhuanZhiName(Global.Data.roleData.Occupation, Global.Data.roleData.ZhuanZhiLv);
        }
        ShowNetImage title = GetNetImage("ZhiYeTitle");
        if (title != null)
        {
            title.ShowImage(GetZhiYeTitleTextureName(Global.Data.roleData.Occupation, Global.Data.roleData.ZhuanZhiLv));
        }
        UILabel maxLevel = GetLabel("MaxLevel_Lbl");
        if (maxLevel != null)
        {
            // Shows the cap for the current step, while CheckCanZhuanZhi compares against the
            // value for the next step.
            maxLevel.text = ZhuanZhiVO.GetMaxLvByZhuanZhiLv(Global.Data.roleData.Occupation, Global.Data.roleData.ZhuanZhiLv).ToString();
        }
        GameObject btn = GetGameObject("ZhuanZhiBtn");
        if (btn != null)
        {
            // The advance button is visible only when CheckCanZhuanZhi allows it.
            btn.SetActive(CheckCanZhuanZhi());
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshUI();
    }
}
