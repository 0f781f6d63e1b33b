/*
 * Full-screen window that shows the role held in Super.GData.OtherRoleData once its prefab has
 * loaded. It fills the name, level and combat force labels, then clones the Item template once per
 * equipped goods into EquipGrid. InitData stores equipment props in a static field shared by every
 * instance.
 */
using Server.Data;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 查看其他玩家
/// </summary>
public class OtherRoleUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public OtherRoleUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_OtherRole;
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
        LoadUIByPath(UIConst.UI_OTHERROLE_PATH);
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
    /// 查看的角色的装备属性
    /// </summary>
    public static EquipPropsData equipPropsData;

    public void InitData(EquipPropsData data)
    {
        equipPropsData = data;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        ShowRole();
    }

    private const string n_EquipGrid = "EquipGrid";
    private const string n_Item = "Item";

    /// <summary>
    /// 查看的角色(OTHER_ROLE_DATA): 名字, 等级, 战斗力, 穿戴的装备每件一行(以DbID为名)
    /// </summary>
    private void ShowRole()
    {
        RoleData role = Super.GData.OtherRoleData;
        if (role == null)
        {
            // With no role data, every label keeps its prefab text.
            return;
        }
        GetLabel("RoleName_Lbl").text = role.RoleName;
        GetLabel("Level_Lbl").text = role.Level.ToString();
        GetLabel("CombatForce_Lbl").text = role.CombatForce.ToString();
        UIGrid grid = GetGrid(n_EquipGrid);
        GameObject item = GetGameObject(n_Item);
        if (grid == null || item == null)
        {
            return;
        }
        // Rows from earlier displays are destroyed first, so reopening does not stack duplicate
        // rows.
        NGUITools.DestroyGameObjectChild(grid.gameObject);
        if (role.GoodsDataList == null)
        {
            return;
        }
        for (int i = 0; i < role.GoodsDataList.Count; i++)
        {
            GoodsData goods = role.GoodsDataList[i];
            // Only goods with Using above 0 get a row. For example, three goods with Using 1, 0
            // and 2 produce two rows.
            if (goods.Using <= 0)
            {
                continue;
            }
            GameObject go = NGUITools.AddChild(grid.gameObject, item);
            go.name = goods.Id.ToString();
            // The clone is activated explicitly, because it copies whatever active state the
            // template has.
            go.SetActive(true);
            GetLabel("Name_Lbl", go).text = UIHelper.FormatGoodsName(goods, false);
        }
        // The grid is asked to lay out the newly added rows.
        grid.repositionNow = true;
    }
}
