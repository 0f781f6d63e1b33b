/*
 * Shows the exchange activity's time range and one row per exchange, with the goods needed and the
 * goods received. Opening the panel hides the row template and requests config 5. InitItemList
 * receives the reply, passes its config to DuiHuanActivityVO.AddData, and then builds rows from
 * DuiHuanActivityVO.GetDataList. The rows therefore reflect that list after the call, not config
 * directly.
 */
using Server.Data;
using AldaRix.Common;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 欢乐日: 活动的时间和各项兑换 (服务器的兑换表, NOTIFY_CONFIG 5): 要的物品, 换得的物品
/// </summary>
public class FuLiPartHappyDayLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_Time_Lbl = "Time_Lbl";
    private const string n_Grid = "Grid";
    private const string n_Item = "FuLiPartHappyDayItem";
    private const string n_Need_Lbl = "Need_Lbl";
    private const string n_NewGoods_Lbl = "NewGoods_Lbl";

    private TMButton m_CloseBtn;

    public FuLiPartHappyDayLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiItemHappyDay;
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
        LoadUIByPath(UIConst.UI_FULIPARTHAPPYDAY_PATH);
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
        // Hiding the template means only clones appear, and the grid shows its prefab content
        // until InitItemList runs.
        GetGameObject(n_Item).SetActive(false);
        GameInstance.Game.CMD_SPR_NOTIFY_CONFIG(5);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 欢乐日兑换配置
    /// </summary>
    public ClientConfigExchange m_Config;

    public void InitItemList(ClientConfigExchange config)
    {
        m_Config = config;
        // 时间: "2,开始,结束" (或 "1,开服第几天,到第几天")
        string[] time = config.Time.Split(',');
        // For example, "2,start,end" shows "start - end". Any string that does not split into
        // exactly three parts leaves the label empty.
        GetLabel(n_Time_Lbl).text = time.Length == 3 ? time[1] + " - " + time[2] : string.Empty;
        // AddData has to run before GetDataList below so that the rows are read after this config
        // has been passed in.
        DuiHuanActivityVO.AddData(config.config);
        GameObject grid = GetGameObject(n_Grid);
        GameObject template = GetGameObject(n_Item);
        TMTools.ClearAllChild(grid.transform);
        ListView<DuiHuanActivityVO> list = DuiHuanActivityVO.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = NGUITools.AddChild(grid, template);
            go.name = list[i].ID.ToString();
            go.SetActive(true);
            // Each row shows two lists built from the row's goods strings: the goods needed on the
            // left and the goods received on the right.
            GetLabel(n_Need_Lbl, go).text = GoodsManager.GetGoodsListText(GoodsManager.GetDummyGoodsDataList(list[i].NeedGoods));
            GetLabel(n_NewGoods_Lbl, go).text = GoodsManager.GetGoodsListText(GoodsManager.GetDummyGoodsDataList(list[i].NewGoods));
        }
        grid.GetComponent<UIGrid>().Reposition();
    }
}
