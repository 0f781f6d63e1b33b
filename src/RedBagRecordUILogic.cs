/*
 * Shows the player's own red packet record for one packet type. The type comes from SetParam or
 * from tabs 1 to 3. Loading hides the row template and asks the server for that type's record, and
 * each tab click asks again. RefreshUI fills the send totals, adds one cloned row per packet
 * picked and shows the summed picked amount.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 红包记录: 一种红包 (打开时红包界面的页签, 或这里的页签 Tab1..Tab3) 里自己发了几个、花了多少钻石, 抢到几个、共多少,
/// 每个抢到的红包 (发的人, 抢到多少)
/// </summary>
public class RedBagRecordUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_Tab = "Tab";
    private const string n_SendCount_Lbl = "SendCount_Lbl";
    private const string n_SendZuanShi_Lbl = "SendZuanShi_Lbl";
    private const string n_PickCount_Lbl = "PickCount_Lbl";
    private const string n_PickMoney_Lbl = "PickMoney_Lbl";
    private const string n_PickGrid = "PickGrid";
    private const string n_PickItem = "PickItem";
    private const string n_Name_Lbl = "Name_Lbl";
    private const string n_Money_Lbl = "Money_Lbl";

    private TMButton m_CloseBtn;

    /// <summary>
    /// 看的红包种类
    /// </summary>
    private int m_Type;

    public RedBagRecordUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_RedBagRecordUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void SetParam(object param)
    {
        // A non-int parameter is ignored and the previous type is kept.
        if (param is int)
        {
            m_Type = (int)param;
        }
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_REDBAGRECORD_PATH);
        OpenForm();
    }

    /// <summary>
    /// Each tab handler copies the loop counter into tabType; otherwise every lambda in the for
    /// loop would see the counter's final value, 4.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        for (int type = 1; type <= 3; type++)
        {
            int tabType = type;
            GetTMButton(n_Tab + type).MouseLeftButtonUp = delegate(GameObject go)
            {
                m_Type = tabType;
                GameInstance.Game.SpriteRedPacketMyRecordCmd(m_Type);
            };
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        GetGameObject(n_PickItem).SetActive(false);
        GameInstance.Game.SpriteRedPacketMyRecordCmd(m_Type);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    public RedPacketMyRecordData m_Record;

    public void RefreshUI(RedPacketMyRecordData record)
    {
        m_Record = record;
        // A null pick list counts as empty, which gives no rows, a pick count of 0 and a picked
        // total of 0.
        List<RedPacketPickBaseData> picks = record.PickList ?? new List<RedPacketPickBaseData>();
        GetLabel(n_SendCount_Lbl).text = record.SendCount.ToString();
        GetLabel(n_SendZuanShi_Lbl).text = record.SendZuanShi.ToString();
        GetLabel(n_PickCount_Lbl).text = picks.Count.ToString();
        GameObject grid = GetGameObject(n_PickGrid);
        TMTools.ClearAllChild(grid.transform);
        int money = 0;
        for (int i = 0; i < picks.Count; i++)
        {
            GameObject go = NGUITools.AddChild(grid, GetGameObject(n_PickItem));
            go.name = i.ToString();
            go.SetActive(true);
            GetLabel(n_Name_Lbl, go).text = picks[i].RoleData.RoleName;
            GetLabel(n_Money_Lbl, go).text = picks[i].PickMoneyCount.ToString();
            // The picked total is summed from the rows, not read from the record: picks of 30 and
            // 20 show a count of 2 and a total of 50.
            money += picks[i].PickMoneyCount;
        }
        grid.GetComponent<UIGrid>().Reposition();
        GetLabel(n_PickMoney_Lbl).text = money.ToString();
    }
}
