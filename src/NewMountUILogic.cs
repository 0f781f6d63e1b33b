/*
 * Shows a full-screen mount window with the mount level and a level-up button. InitializeComponent
 * wires the buttons and calls RefreshUI, which writes the level and sets the button through
 * UpButtonRefresh. IsCanLevelUp decides the button state: the mount must exist, be below the
 * MountMaxLevel parameter, and the bag must hold enough of the item named in MountsExpGoods.
 * Clicking sends command 1989 with the role ID. The static checks work without the window being
 * open.
 */
using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using System;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 坐骑
/// </summary>
public class NewMountUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public NewMountUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_NewMountMain;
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
        LoadUIByPath(UIConst.UI_NEWMOUNT_PATH);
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
        TMButton upBtn = GetTMButton("UpBtn");
        if (upBtn != null)
        {
            upBtn.MouseLeftButtonUp = OnUpBtnClick;
        }
        RefreshUI();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 坐骑升级: 回复 1989 (CMD_SPR_MOUNTSV2_NEWLEVELUP_Respond) 带新的等级
    /// </summary>
    private void OnUpBtnClick(GameObject go)
    {
        // The payload is just the role ID formatted as text.
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), CMD_SPR_MOUNTSV2_NEWLEVELUP);
    }

    private const int CMD_SPR_MOUNTSV2_NEWLEVELUP = 1989;

    /// <summary>
    /// 一键升级 / 一键升阶进行中
    /// </summary>
    public bool IsAutoUp = false;
    public bool IsAutoUpGrade = false;

    /// <summary>
    /// 升级 / 升阶的请求已发出, 等服务器回复
    /// </summary>
    public bool isLockUp = false;
    public bool isLockUpGrade = false;

    /// <summary>
    /// 正在看坐骑皮肤
    /// </summary>
    public bool m_IsSelectSkin = false;

    /// <summary>
    /// 升级消耗 (系统参数 MountsExpGoods "物品ID,数量", 取第一项) 和等级上限 (MountMaxLevel)
    /// </summary>
    private static bool GetLevelUpCost(out int goodsID, out int count)
    {
        // Outputs are zeroed first, so every false return leaves 0 and 0.
        goodsID = 0;
        count = 0;
        string cost = ConfigSystemParam.GetSystemParamByName("MountsExpGoods", true);
        if (string.IsNullOrEmpty(cost))
        {
            return false;
        }
        // Only the first '|' entry counts; for example, "1001,5|1002,3" gives goodsID 1001 and
        // count 5.
        string[] fields = cost.Split('|')[0].Split(',');
        if (fields.Length < 2)
        {
            return false;
        }
        goodsID = Global.SafeConvertToInt32(fields[0]);
        count = Global.SafeConvertToInt32(fields[1]);
        // Fails when the ID parses to 0 or less, whatever the count.
        return goodsID > 0;
    }

    private static MountsDataV2 MountData
    {
        // Checks both Global.Data and roleData, so the static checks return false-like results
        // before role data exists.
        get { return (Global.Data != null && Global.Data.roleData != null) ? Global.Data.roleData.mountsDataV2 : null; }
    }

    /// <summary>
    /// 坐骑还没启用 (可以激活) 的红点
    /// </summary>
    public static bool CheckMountBaseHongDian()
    {
        MountsDataV2 mount = MountData;
        // The red dot shows only when a mount exists (MountID above 0) and IsUse is false.
        return mount != null && mount.MountID > 0 && !mount.IsUse;
    }

    /// <summary>
    /// 坐骑可以升级: 没到等级上限且升级材料够
    /// </summary>
    public static bool IsCanLevelUp()
    {
        MountsDataV2 mount = MountData;
        if (mount == null || mount.MountID <= 0)
        {
            return false;
        }
        int maxLevel = ConfigSystemParam.GetSystemParamIntNumByName("MountMaxLevel");
        // A MountMaxLevel of 0 or less means no cap. With a cap of 50, level 50 cannot level up.
        if (maxLevel > 0 && mount.Level >= maxLevel)
        {
            return false;
        }
        int goodsID;
        int count;
        return GetLevelUpCost(out goodsID, out count) && GoodsManager.GetTotalGoodsCountByID(goodsID) >= count;
    }

    /// <summary>
    /// 重新显示坐骑
    /// </summary>
    public void RefreshUI()
    {
        MountsDataV2 mount = MountData;
        UILabel level = GetLabel("MountLevel_Lbl");
        if (level != null)
        {
            // Shows empty text when there is no mount.
            level.text = (mount != null && mount.MountID > 0) ? mount.Level.ToString() : string.Empty;
        }
        UpButtonRefresh(false);
    }

    /// <summary>
    /// 切换坐骑 / 皮肤的显示
    /// </summary>
    public void SetSelectSkin(bool selectSkin, bool refresh = true)
    {
        // Passing refresh false lets a caller change the flag without redrawing.
        m_IsSelectSkin = selectSkin;
        if (refresh)
        {
            RefreshUI();
        }
    }

    /// <summary>
    /// 升级按钮: 满级或材料不够时不可用 (isPlay 时播放升级特效)
    /// </summary>
    public void UpButtonRefresh(bool isPlay = false)
    {
        TMButton upBtn = GetTMButton("UpBtn");
        if (upBtn != null)
        {
            // Disabled while a level-up request is pending (isLockUp) or when IsCanLevelUp fails.
            upBtn.isEnabled = !isLockUp && IsCanLevelUp();
        }
        if (isPlay)
        {
            GameObject effect = GetGameObject("UpEffect");
            if (effect != null)
            {
                // Switching the effect off and then on makes it activate again even if it was
                // already active.
                effect.SetActive(false);
                effect.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 升级后的经验提示: 新旧坐骑、经验和失败次数的变化
    /// </summary>
    public void ShowExpTips(MountsDataV2 mount, int oldID, int oldExp, int oldFail)
    {
        if (mount == null)
        {
            return;
        }
        // For the same mount ID the gain is the StarExp difference, so 40 to 65 shows +25. A new
        // mount shows its whole StarExp, and a gain of zero or less shows nothing.
        int addExp = mount.MountID == oldID ? mount.StarExp - oldExp : mount.StarExp;
        if (addExp > 0)
        {
            Super.HintMainText(string.Format("+{0}", addExp));
        }
    }

    /// <summary>
    /// 升阶特效播完 (delay 秒) 后调用 onFinish
    /// </summary>
    public void UpdgradeFinish(EventHandler onFinish, float delay)
    {
        if (onFinish == null)
        {
            return;
        }
        // A null onFinish is ignored; otherwise it runs once, after delay seconds, via
        // UIHelper.DelayInvokeOnlyOnce.
        UIHelper.DelayInvokeOnlyOnce(delay, onFinish);
    }

    /// <summary>
    /// 升阶成功: 新的阶
    /// </summary>
    public void ShowUpGradeTip(int rank)
    {
        // Shows a fixed localized hint; rank does not change the text.
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
    }
}
