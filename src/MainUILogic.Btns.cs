/*
 * Click handlers of the main screen, attached in MainUILogic.InitializeComponent. Most only open a
 * window, either by its E_UIWindows_Type through DalbeNo.UI or through a PlayZone helper. A few
 * change state instead. The mini-map and top-button toggles call the main UI's Set... methods. The
 * show-other-players button flips and saves the system setting. The auto-fight icon starts or
 * cancels auto fighting depending on the current state.
 */
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;

/// <summary>
/// 主界面: 玩家按下的按钮打开的界面 (在 InitializeComponent 里挂上)
/// </summary>
public partial class MainUILogic : TMUIBase
{
    #region 右下角功能按钮 (RBotBtnsPart)

    /// <summary>
    /// 菜单: 打开入口界面(角色, 技能, 任务 ...)
    /// </summary>
    private void OnRightBot_BtnMenuClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_UIEntrance, true, true, true, true);
    }

    private void OnRightBot_BtnBeiBaoClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_NewBackPack, true, true);
    }

    private void OnRightBot_BtnShangChengClick(GameObject go)
    {
        PlayZone.GetInstance().ShowMallWindow();
    }

    private void OnRightBot_BtnZhiGouClick(GameObject go)
    {
        PlayZone.GetInstance().ShowZhiGouMallWindow();
    }

    private void OnRightBot_BtnFuLiClick(GameObject go)
    {
        PlayZone.GetInstance().ShowUI(ChuanQiUI.FuLi);
    }

    #endregion

    #region 右上角

    private void OnRTopBtn_HuoDongClick(GameObject go)
    {
        // The numeric value of UIActivityShowType.All is passed through as an ActivityPart_enum.
        PlayZone.GetInstance().ShowOnlineHuoDongWindow((ActivityPart_enum)ActityBaseUILogic.UIActivityShowType.All);
    }

    /// <summary>
    /// 收起或展开小地图
    /// </summary>
    private void OnRTopBtnOpenMapClick(GameObject go)
    {
        // The radar part's current state decides the direction: a visible mini-map is folded and a
        // hidden one is shown.
        SetMainUIMiniMapActive(!m_RTopRadarPart.activeSelf);
    }

    /// <summary>
    /// 点小地图: 打开区域地图
    /// </summary>
    private void OnRTopMapClick(GameObject go)
    {
        PlayZone.GetInstance().ShowWorldNavigationWindow();
    }

    /// <summary>
    /// 收起或展开右上角的按钮 (按钮的箭头翻转时为展开)
    /// </summary>
    private void OnRTopBtn_ChangeClick(GameObject go)
    {
        // The arrow sprite's flip holds the state. Not flipped horizontally passes true to
        // SetMainUITopBtnsActive; flipped passes false.
        SetMainUITopBtnsActive(m_RTopBtn_Change.target.flip != UIBasicSprite.Flip.Horizontally);
    }

    /// <summary>
    /// 屏蔽其他玩家: 同系统设置里的屏蔽玩家
    /// </summary>
    private void OnRTopBtnShowOtherClick(GameObject go)
    {
        // The order matters. The icon is refreshed from the new flag, the setting is saved, and
        // only then does the scene update other roles' visibility.
        Global.Data.SysSetting.HideOtherRoles = !Global.Data.SysSetting.HideOtherRoles;
        RefreshHideIcon();
        Global.SaveSystemSettings();
        Global.Data.GameScene.UpdateOtherRoleVisible();
    }

    /// <summary>
    /// 战力提升: 横幅显示主角的战力 (从0升到现在的战力)
    /// </summary>
    private void OnRTopBtn_TiShengClick(GameObject go)
    {
        // The window is opened first and then looked up. If it is not open afterwards, the
        // count-up is skipped.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ZhanLiTiSheng, true, false, true, true, null);
        ZhanDouLiUpLogic zhanLi = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ZhanLiTiSheng) as ZhanDouLiUpLogic;
        if (null != zhanLi && zhanLi.isOpen())
        {
            zhanLi.ZhanLiChangeTo(Global.Data.roleData.CombatForce, 0);
        }
    }

    private void OnRTopBtnJoinClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_Joining, true, false, true, true);
    }

    /// <summary>
    /// QQ, 微信特权和游戏中心启动的特权
    /// </summary>
    private void OnTeQuanClick(GameObject go)
    {
        SheJiaoTeQuanUILogic.OpenSheJiaoTeQuanHandler(false);
    }

    private void OnRightBot_TWGongGaoBtnClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_TW_GongGaoUI, true, true, true, true);
    }

    #endregion

    #region 活动图标

    /// <summary>
    /// 七日, 新服狂欢
    /// </summary>
    private void OnXinFuKuangHuanBtnClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_SevenDayActivity, true, true, true, true);
    }

    /// <summary>
    /// 首充: 按钮在首充礼包可领时显示, 打开首充礼包
    /// </summary>
    private void OnShouChongBtnClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FuLiGiftShouChong, true, true, true, true);
    }

    private void OnDailyChargeBtnClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_DailyCharge, true, true, true, true);
    }

    /// <summary>
    /// 红包: 打开世界红包列表 (1-世界)
    /// </summary>
    private void OnRedBagBtnClick(GameObject go)
    {
        // When function 180 is reported forbidden, the click does nothing.
        if (!Global.IsForbidFun(180, true))
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RedBagUI, true, true, true, true, 1);
        }
    }

    private void OnMountBtnClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_NewMountMain, true, true, true, true);
    }

    private void OnZhuanZhiBtnClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ZhuanZhiFuWen, true, true, true, true);
    }

    #endregion

    #region 左侧 聊天

    /// <summary>
    /// 攻击模式: 服务器改了模式后回复149 (CHGPKMODERespond)
    /// </summary>
    private void OnLeftAttackModelClick(int pkMode)
    {
        GameInstance.Game.ChangePKMode(pkMode);
    }

    private void OnRolePhotoClick(GameObject go)
    {
        PlayZone.GetInstance().ShowUI(ChuanQiUI.Charactor);
    }

    /// <summary>
    /// 挂机图标: 开始或结束挂机
    /// </summary>
    private void OnTightBotBtnGuajiIconClick(GameObject go)
    {
        // Toggles on the current auto-fight state; stopping passes 0 and true, starting passes -1.
        if (Global.IsAutoFighting())
        {
            Global.Data.GameScene.CancelAutoFight(0, true);
        }
        else
        {
            Global.Data.GameScene.StartAutoFight(-1);
        }
    }

    /// <summary>
    /// 聊天框: 打开聊天界面 (综合页)
    /// </summary>
    private void OnChatBoxClick(GameObject go)
    {
        PlayZone.GetInstance().ShowGameChatBoxWindow();
    }

    private void OnDuiWuChatBtnClick(GameObject go)
    {
        // Opens the chat window on its Team page instead of the default page used by
        // OnChatBoxClick.
        PlayZone.GetInstance().ShowGameChatBoxWindow((int)ChatUILogic.ENUM_ChatUI.Team);
    }

    #endregion
}
