/*
 * Full-screen HunQi window. After the prefab loads, it lists every unworn equipment item in the
 * pack and asks the server for the role's HunQi data. The RongLian button sends all listed items
 * in one level-up command. RefreshRoleHunQi shows type, level and exp, and looks up Suit and Star
 * by level. HunQiUpCallBack shows a hint and, on success, refreshes both the HunQi data and the
 * item list.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

/// <summary>
/// 魂器
/// </summary>
public class HunQiLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public HunQiLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HunQiSystem;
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
        LoadUIByPath(UIConst.UI_HUNQI_PATH);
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

    protected override void OnUILoadFinish(bool bSuccess)
    {
        GetTMButton("RongLianBtn").MouseLeftButtonUp = OnRongLianBtnClick;
        RefreshEquips();
        // The request carries only the role id as a decimal string.
        SendMessage(TCPGameServerCmds.CMD_SPR_GET_HUNQI_DATA, Global.Data.roleData.RoleID.ToString());
    }

    /// <summary>
    /// 魂器的类型、等级和经验
    /// </summary>
    public int m_HunQiType;
    public int m_Level;
    public int m_Exp;

    /// <summary>
    /// 界面上可融炼的装备 (背包里没穿的)
    /// </summary>
    private List<GoodsData> m_Equips = new List<GoodsData>();

    /// <summary>
    /// 魂器的数据 (result: 升级的结果, 查询时为0)
    /// </summary>
    public void RefreshRoleHunQi(int hunQiType, int level, int exp, int result)
    {
        m_HunQiType = hunQiType;
        m_Level = level;
        m_Exp = exp;
        GetLabel("Level_Lbl").text = level.ToString();
        GetLabel("Exp_Lbl").text = exp.ToString();
        // The HunQiVO row is keyed by level; example: level 3 with no row in the table shows 0 for
        // both Suit and Star.
        HunQiVO vo = ConfigVO<HunQiVO>.Instance.GetData(level);
        GetLabel("Suit_Lbl").text = null != vo ? vo.Suit.ToString() : "0";
        GetLabel("Star_Lbl").text = null != vo ? vo.Star.ToString() : "0";
    }

    /// <summary>
    /// 魂器升级(融炼装备)的结果
    /// </summary>
    public void HunQiUpCallBack(int result, int hunQiType, int level, int exp)
    {
        // Any nonzero result only shows the failure hint; the stored data and the item list stay
        // as they were.
        if (result != 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        Super.HintMainText(TMLocalization.Get("STR_RONGLIANCHENGGONGHUNQI4170"), 0, MainHintLogic.HintIconType.Goods);
        RefreshRoleHunQi(hunQiType, level, exp, result);
        // After a success, the list is rebuilt from the current pack data.
        RefreshEquips();
    }

    /// <summary>
    /// 背包里没穿的装备, 一件一行
    /// </summary>
    public void RefreshEquips()
    {
        m_Equips.Clear();
        List<GoodsData> list = Global.Data.roleData.GoodsDataList;
        // A null goods list leaves the equipment list empty.
        for (int i = 0; null != list && i < list.Count; i++)
        {
            // An item is kept only when it is not worn (Using 0 or less), lies in the pack site
            // and GoodsManager recognizes it as equipment.
            if (list[i].Using <= 0 && list[i].Site == (int)GoodsSite.GoodsSite_PACK && GoodsManager.IsEquip(list[i].GoodsID))
            {
                m_Equips.Add(list[i]);
            }
        }
        GameObject grid = GetGameObject("EquipGrid");
        GameObject template = GetGameObject("EquipItem");
        // The template is hidden so only its clones show; each clone is activated after it is
        // copied.
        template.SetActive(false);
        TMTools.ClearAllChild(grid.transform);
        for (int i = 0; i < m_Equips.Count; i++)
        {
            GameObject go = NGUITools.AddChild(grid, template);
            // Each clone is named after the item's Id, the same id the RongLian command sends.
            go.name = m_Equips[i].Id.ToString();
            go.SetActive(true);
            GetLabel("Name_Lbl", go).text = GoodsManager.GetGoodsNameByID(m_Equips[i].GoodsID);
        }
        // Reposition lays the new children out on the grid.
        grid.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// 融炼: 把列出的装备都融进魂器 (CMD_SPR_HUNQI_LVL_UP "RoleID:DbID,DbID,")
    /// </summary>
    private void OnRongLianBtnClick(GameObject go)
    {
        // Example: role 5 with listed items 11 and 12 gives "5:11,12," before
        // GoodsManager.GetRealHunQiCmd gets it.
        string str = Global.Data.roleData.RoleID + ":";
        for (int i = 0; i < m_Equips.Count; i++)
        {
            str += m_Equips[i].Id + ",";
        }
        str = GoodsManager.GetRealHunQiCmd(str);
        // Nothing is sent when the result is empty or is only "RoleID:", e.g. "5:" when no item is
        // listed.
        if (!string.IsNullOrEmpty(str) && !str.Equals(Global.Data.roleData.RoleID + ":"))
        {
            SendMessage(TCPGameServerCmds.CMD_SPR_HUNQI_LVL_UP, str);
        }
    }
}
