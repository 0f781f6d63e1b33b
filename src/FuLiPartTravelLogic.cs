/*
 * Shows a full-screen list of exchanges, one row per QiJiZhiLvVO config entry. Each row shows the
 * goods the exchange costs, the goods it gives, and how many times it has been used against its
 * limit. When the prefab finishes loading, the row template is hidden and the server is asked for
 * the counts. The two Update methods store those counts in m_GainStates and rebuild every row from
 * the config. Each row's button sends an exchange request for its own id, and the grid is cleared
 * and rebuilt from scratch on every update.
 */
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 游历 (奇迹之旅): 各项兑换 (QiJiZhiLv.xml) 要的物品, 换得的物品, 已换的次数; 兑换 (3005)
/// </summary>
public class FuLiPartTravelLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_Award = "Award";
    private const string n_Item = "FuLiPartTravelItem";
    private const string n_Need_Lbl = "Need_Lbl";
    private const string n_Award_Lbl = "Award_Lbl";
    private const string n_Num_Lbl = "Num_Lbl";
    private const string n_BtnGet = "BtnGet";

    private TMButton m_CloseBtn;

    public FuLiPartTravelLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiTravel;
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
            // Closing an already open instance first lets Open always run the full load-and-query
            // sequence below.
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_FULIPARTTRAVEL_PATH);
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
        // The template row in the grid is hidden; RefreshItems clones it and activates each clone,
        // so only real rows show.
        GetGameObject(n_Item).SetActive(false);
        GameInstance.Game.SpriteQueryQiJiZhiLv();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 战力礼包各任务已领取的数量 (任务ID, 数量)
    /// </summary>
    public Dictionary<int, int> m_GainStates = new Dictionary<int, int>();

    /// <summary>
    /// 服务器上的物品兑换数据
    /// </summary>
    public int m_ServerGood;

    public void UpdateZhanLiGiftGainStates(Dictionary<int, int> states)
    {
        // A null map is replaced by an empty one, so every row then shows a count of 0.
        m_GainStates = states ?? new Dictionary<int, int>();
        RefreshItems();
    }

    public void UpdateZhanLiGiftGainState(int taskID, int num)
    {
        m_GainStates[taskID] = num;
        RefreshItems();
    }

    private void RefreshItems()
    {
        GameObject grid = GetGameObject(n_Award);
        GameObject template = GetGameObject(n_Item);
        TMTools.ClearAllChild(grid.transform);
        ListView<QiJiZhiLvVO> list = ConfigVO<QiJiZhiLvVO>.Instance.GetDataList();
        for (int i = 0; i < list.Count; i++)
        {
            int id = list[i].ID;
            int num;
            m_GainStates.TryGetValue(id, out num);
            GameObject go = NGUITools.AddChild(grid, template);
            go.name = id.ToString();
            go.SetActive(true);
            GetLabel(n_Need_Lbl, go).text = GoodsManager.GetGoodsListText(GoodsManager.GetDummyGoodsDataList(list[i].NeedGoods));
            GetLabel(n_Award_Lbl, go).text = GoodsManager.GetGoodsListText(GoodsManager.GetDummyGoodsDataList(list[i].AwardGoods));
            // For example, 2 used of MaxNum 5 shows "2/5" with the button enabled; at "5/5" the
            // button is disabled.
            GetLabel(n_Num_Lbl, go).text = string.Format("{0}/{1}", num, list[i].MaxNum);
            TMButton btnGet = GetTMButton(n_BtnGet, go);
            btnGet.isEnabled = num < list[i].MaxNum;
            // id is declared inside the loop, so each button's delegate keeps its own row id.
            btnGet.MouseLeftButtonUp = delegate(GameObject btn)
            {
                GameInstance.Game.SpriteQiJiZhiLvExchange(id);
            };
        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    public void RefreshServerGood(int? serverGood)
    {
        m_ServerGood = serverGood ?? 0;
    }
}
