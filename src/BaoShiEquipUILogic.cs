using Server.Data;
using AldaRix.GameEngine.Logic;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 宝石镶嵌
/// </summary>
public class BaoShiEquipUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public BaoShiEquipUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_EquipBaoShi;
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
        LoadUIByPath(UIConst.UI_BAOSHIEQUIP_PATH);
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
    /// 可镶嵌宝石: the role wears equipment and has a gem in the bag (type: BaoShiEquipType, None for
    /// any).
    /// </summary>
    public static bool CanEquipBaoShi(int type = BaoShiEquipType.None)
    {
        if (Global.Data == null || Global.Data.roleData == null || Global.Data.roleData.GoodsDataList == null)
        {
            return false;
        }
        if (Global.Data.RoleUsingGoodsDataList == null || Global.Data.RoleUsingGoodsDataList.Count == 0)
        {
            return false;
        }
        List<GoodsData> bag = Global.Data.roleData.GoodsDataList;
        for (int i = 0; i < bag.Count; i++)
        {
            if (bag[i] == null || bag[i].Using == 1)
            {
                continue;
            }
            GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(bag[i].GoodsID);
            if (vo != null && (vo.Categoriy == (int)ItemCategories.Gem || vo.Categoriy == (int)ItemCategories.EquipGem))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 当前装备可镶嵌
    /// </summary>
    public bool CanEquipGem()
    {
        return isOpen() && CanEquipBaoShi();
    }

    /// <summary>
    /// 宝石镶嵌的装备位 (the goods' equipment category)
    /// </summary>
    public static int GetBaoShiEquipPosFromGoodsData(bool isMountEquip, GoodsData gd)
    {
        if (gd == null)
        {
            return 0;
        }
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
        return vo != null ? vo.Categoriy : 0;
    }

    /// <summary>
    /// 宝石属性: the gem's first attribute (name, value) and its second (name, value). With a colour the
    /// values are coloured; separator follows the names; withAdd false leaves the second empty.
    /// </summary>
    public static void GetOneAttribVal(int goodsID, out string proName, out string proValue, out string addName, out string addValue, string color = "", string separator = "", bool withAdd = true)
    {
        proName = string.Empty;
        proValue = string.Empty;
        addName = string.Empty;
        addValue = string.Empty;
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        if (vo == null || vo.EquipProps == null)
        {
            return;
        }
        int found = 0;
        for (int i = 0; i < vo.EquipProps.Length && found < 2; i++)
        {
            if (vo.EquipProps[i] == 0)
            {
                continue;
            }
            RoleTipVO tip = ConfigVO<RoleTipVO>.Instance.GetData(i);
            string name = (tip != null ? tip.Name : i.ToString()) + separator;
            string value = (tip != null && tip.Type != 1) ? "+" + (vo.EquipProps[i] * 100) + "%" : "+" + (int)vo.EquipProps[i];
            if (!string.IsNullOrEmpty(color))
            {
                value = color + value + "[-]";
            }
            if (found == 0)
            {
                proName = name;
                proValue = value;
            }
            else if (withAdd)
            {
                addName = name;
                addValue = value;
            }
            found++;
        }
    }
}
