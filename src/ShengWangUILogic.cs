/*
 * A full-screen shield window driven by the role's reputation value and by
 * Global.Data.roleData.MyShieldData. After loading, OnUILoadFinish copies the reputation and the
 * shield's star into shengwang and index. It then runs ClearStar, UpdateModel, InitData and
 * InitPartData in that order: all stars off, the model for the shield level loaded, stars lit up
 * to index with level, reputation and cost labels, then the property text and equip buttons.
 * OpenNextDunPai and InitPartData(true) repeat this sequence after the shield data changes.
 * UpdateIsEquipStatus can be called on its own when only the equipped state changes.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 圣徽(声望)
/// </summary>
public class ShengWangUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ShengWangUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ShengWang;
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
        LoadUIByPath(UIConst.UI_SHENGWANG_PATH);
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
    /// 界面上的声望(打开时读角色参数，升星时由回复扣掉花费)
    /// </summary>
    public int shengwang;

    /// <summary>
    /// 当前显示的星(盾牌的 Star)
    /// </summary>
    public int index;

    /// <summary>
    /// 一阶的星数
    /// </summary>
    public const int MaxStar = 10;

    private Modal3DShow m_DunPaiModal;

    /// <summary>
    /// 打开时从角色数据取声望和星
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        shengwang = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.ShengWang);
        ShieldData shield = Global.Data.roleData.MyShieldData;
        // Without shield data the star count starts at 0, so no star lights up.
        index = shield != null ? shield.Star : 0;
        ClearStar();
        UpdateModel();
        InitData();
        InitPartData(false);
        // 声望的王冠
        GetTMButton("WangGuanBtn").MouseLeftButtonUp = delegate(GameObject go)
        {
            // The handler is assigned with = rather than added, so each load replaces it instead
            // of stacking another.
            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_WangGuan, true, false, true, true);
        };
    }

    /// <summary>
    /// 熄灭所有星(之后 InitData 按 index 点亮)
    /// </summary>
    public void ClearStar()
    {
        // Stars are objects named Star1 through Star10; any that are missing are skipped.
        for (int i = 1; i <= MaxStar; i++)
        {
            GameObject star = GetGameObject("Star" + i);
            if (star != null)
            {
                star.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 按盾牌的阶重新加载模型
    /// </summary>
    public void UpdateModel()
    {
        ShieldData shield = Global.Data.roleData.MyShieldData;
        // The Modal3DShow is looked up once and cached. If it is not found, the lookup is tried
        // again on the next call.
        if (m_DunPaiModal == null)
        {
            GameObject go = GetGameObject("DunPaiModal");
            m_DunPaiModal = go != null ? go.GetComponent<Modal3DShow>() : null;
        }
        if (m_DunPaiModal == null || shield == null)
        {
            return;
        }
        // The old model is cleared before the new one loads. For example, shield level 3 loads
        // "DunPai/3".
        m_DunPaiModal.Clear();
        UIHelper.LoadModelResource(m_DunPaiModal, "DunPai/" + shield.Level, 1f);
    }

    /// <summary>
    /// 点亮到 index 的星，显示阶、声望和下一星的花费
    /// </summary>
    public void InitData()
    {
        for (int i = 1; i <= MaxStar; i++)
        {
            GameObject star = GetGameObject("Star" + i);
            if (star != null)
            {
                // Star i is lit when i <= index. For example, index 4 lights Star1 to Star4 and
                // turns Star5 to Star10 off; an index of 10 or more lights all ten.
                star.SetActive(i <= index);
            }
        }
        ShieldData shield = Global.Data.roleData.MyShieldData;
        UILabel level = GetLabel("Level_Lbl");
        if (level != null)
        {
            level.text = shield != null ? shield.Level.ToString() : "0";
        }
        UILabel sw = GetLabel("ShengWang_Lbl");
        if (sw != null)
        {
            // Shows the shengwang field, not a fresh read of the role parameter, so it reflects
            // whatever the field was last set to.
            sw.text = shengwang.ToString();
        }
        UILabel need = GetLabel("NeedShengWang_Lbl");
        if (need != null)
        {
            need.text = GetNeedShengWang().ToString();
        }
    }

    /// <summary>
    /// 升下一星要的声望；没有下一星时为 0
    /// </summary>
    public int GetNeedShengWang()
    {
        ShieldData shield = Global.Data.roleData.MyShieldData;
        if (shield == null)
        {
            return 0;
        }
        // Rows are keyed by shield level and their items by star. The cost comes from the item
        // whose Star equals the shield's current Star: for example, level 2 star 5 reads item
        // Star=5 of row 2. A missing row or item gives 0.
        ShengWangVO vo = ConfigVO<ShengWangVO>.Instance.GetData(shield.Level);
        ShengWangItemVO item = null;
        if (vo != null && vo.AllItemVO != null && vo.AllItemVO.TryGetValue(shield.Star, out item))
        {
            return item.NeedShengWang;
        }
        return 0;
    }

    /// <summary>
    /// 刷新属性列表；created 为刚激活盾牌
    /// </summary>
    public void InitPartData(bool created)
    {
        ShieldData shield = Global.Data.roleData.MyShieldData;
        GameObject notOpen = GetGameObject("NotOpenObj");
        if (notOpen != null)
        {
            // NotOpenObj is shown when there is no shield or the shield is not open.
            notOpen.SetActive(shield == null || !shield.IsOpen);
        }
        UILabel props = GetLabel("Props_Lbl");
        if (props != null)
        {
            if (shield != null)
            {
                List<string> names = ShengWangVO.GetDunPaiPropsNameList(shield.Level, shield.Star);
                List<string> values = ShengWangVO.GetDunPaiPropsStrList(shield.Level, shield.Star);
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Both lists come from the same item in the same order, and the loop stops at the
                // shorter one, so names and values pair up by index. Each pair becomes one "name
                // value" line; a null list leaves the text empty.
                for (int i = 0; names != null && values != null && i < names.Count && i < values.Count; i++)
                {
                    sb.Append(names[i]).Append(' ').Append(values[i]).Append('\n');
                }
                props.text = sb.ToString();
            }
            else
            {
                props.text = string.Empty;
            }
        }
        UpdateIsEquipStatus();
        // created re-reads the star and reruns the full refresh. OnUILoadFinish passes false
        // because it has just done that itself.
        if (created)
        {
            index = shield != null ? shield.Star : 0;
            ClearStar();
            UpdateModel();
            InitData();
        }
    }

    /// <summary>
    /// 升阶成功：显示新一阶(step 为前进的阶数)，星从头开始
    /// </summary>
    public void OpenNextDunPai(bool playEffect, int step)
    {
        ShieldData shield = Global.Data.roleData.MyShieldData;
        // index is reset from the current shield data before the stars are redrawn.
        index = shield != null ? shield.Star : 0;
        ClearStar();
        UpdateModel();
        InitData();
        InitPartData(false);
        GameObject effect = GetGameObject("ShengJieEffect");
        if (effect != null && playEffect)
        {
            // Turning the effect off and then on restarts it even if it was already active.
            effect.SetActive(false);
            effect.SetActive(true);
        }
    }

    /// <summary>
    /// 装备/卸下按钮跟随盾牌的 IsEquip
    /// </summary>
    public void UpdateIsEquipStatus()
    {
        ShieldData shield = Global.Data.roleData.MyShieldData;
        // EquipBtn shows only for an open, unequipped shield, and UnEquipBtn only when the shield
        // is equipped, so at most one of the two is visible.
        bool equip = shield != null && shield.IsEquip;
        GameObject equipBtn = GetGameObject("EquipBtn");
        if (equipBtn != null)
        {
            equipBtn.SetActive(shield != null && shield.IsOpen && !equip);
        }
        GameObject unEquipBtn = GetGameObject("UnEquipBtn");
        if (unEquipBtn != null)
        {
            unEquipBtn.SetActive(equip);
        }
    }
}
