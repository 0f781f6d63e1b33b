/*
 * Shows a full-screen window that lists every mount skin from the DuiHuanMountsVO table with its
 * required mount level and whether it is owned or in use. m_MountData is read from role data when
 * the layout loads, replaced by NotifeMountData or re-read by UseMounts, and each of these
 * rebuilds the list through RefreshSkins. Row buttons send exchange or take-skin commands to the
 * server. The static CheckMountSkinHongDian applies the same ownership test without the window.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.Common;
using System.Collections.Generic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 坐骑皮肤
/// </summary>
public class NewMountSkinLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public NewMountSkinLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_NewMountSkin;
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
        LoadUIByPath(UIConst.UI_NEWMOUNTSKIN_PATH);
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

    protected override void OnUILoadFinish(bool bSuccess)
    {
        m_MountData = Global.Data.roleData.mountsDataV2;
        RefreshSkins();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 坐骑的数据 (皮肤)
    /// </summary>
    public MountsDataV2 m_MountData;

    /// <summary>
    /// 有还没拥有、坐骑等级已够兑换的坐骑皮肤
    /// </summary>
    public static bool CheckMountSkinHongDian()
    {
        // Missing role data or mount data means no red dot.
        MountsDataV2 mount = Global.Data.roleData != null ? Global.Data.roleData.mountsDataV2 : null;
        if (mount == null)
        {
            return false;
        }
        ListView<DuiHuanMountsVO> list = ConfigVO<DuiHuanMountsVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            DuiHuanMountsVO vo = list[i];
            // Skips rows that are not skins and skins already owned; a null SkinIDs list counts as
            // owning nothing.
            if (!vo.IsMountSkin() || (mount.SkinIDs != null && mount.SkinIDs.Contains(vo.ID)))
            {
                continue;
            }
            // True at the first unowned skin whose Level is at most the mount's level. With mount
            // level 5, a level 5 skin qualifies and a level 6 skin does not.
            if (vo.Level <= mount.Level)
            {
                return true;
            }
        }
        return false;
    }

    public void NotifeMountData(MountsDataV2 data)
    {
        m_MountData = data;
        RefreshSkins();
    }

    /// <summary>
    /// 换了使用的皮肤
    /// </summary>
    public void UseMounts()
    {
        m_MountData = Global.Data.roleData.mountsDataV2;
        RefreshSkins();
    }

    /// <summary>
    /// 坐骑的等级和表里的皮肤, 一个一行: 名字, 兑换要的坐骑等级; 没有的兑换, 有的换上或卸下, 用着的有标记
    /// </summary>
    private void RefreshSkins()
    {
        // With no mount data the level shows 0 and every skin shows as not owned.
        int level = m_MountData != null ? m_MountData.Level : 0;
        GetLabel("MountLevel_Lbl").text = level.ToString();
        GameObject grid = GetGameObject("SkinGrid");
        GameObject template = GetGameObject("SkinItem");
        template.SetActive(false);
        TMTools.ClearAllChild(grid.transform);
        ListView<DuiHuanMountsVO> list = ConfigVO<DuiHuanMountsVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            DuiHuanMountsVO vo = list[i];
            if (!vo.IsMountSkin())
            {
                continue;
            }
            // Copied to a local so that each row's delegates capture that row's ID.
            int skinID = vo.ID;
            bool owned = m_MountData != null && m_MountData.SkinIDs != null && m_MountData.SkinIDs.Contains(skinID);
            // Only an owned skin can be marked as in use.
            bool usingSkin = owned && m_MountData.UsingSkinID == skinID;
            GameObject go = NGUITools.AddChild(grid, template);
            go.name = skinID.ToString();
            go.SetActive(true);
            GetLabel("Name_Lbl", go).text = vo.Name;
            GetLabel("Level_Lbl", go).text = vo.Level.ToString();
            GetGameObject("Using", go).SetActive(usingSkin);
            TMButton duiHuan = GetTMButton("DuiHuanBtn", go);
            // Exchange shows only for unowned skins and Take only for owned ones, so each row
            // shows exactly one of the two.
            duiHuan.gameObject.SetActive(!owned);
            duiHuan.MouseLeftButtonUp = delegate(GameObject btn)
            {
                GameInstance.Game.CMD_SPR_MOUNTLIST_EXCHANGE(skinID);
            };
            TMButton take = GetTMButton("TakeBtn", go);
            take.gameObject.SetActive(owned);
            // usingSkin is fixed when the row is built, so the list must be rebuilt after a skin
            // change (UseMounts does this) for the toggle to send the right ID.
            take.MouseLeftButtonUp = delegate(GameObject btn)
            {
                // 用着的卸下(0), 别的换上
                GameInstance.Game.CMD_SPR_MOUNTLIST_TAKESKIN(usingSkin ? 0 : skinID);
            };
        }
        grid.GetComponent<UIGrid>().Reposition();
    }
}
