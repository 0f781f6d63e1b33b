/*
 * Drives the god-treasure window. Once the layout loads, it shows the two currency counts from the
 * role data and requests the pool, the record and the rank. Replies arrive through the public
 * methods RefreshUI, ResponseDraw, RefreshRecord and SetRankAward; each one keeps the message and
 * fills its grid. A successful draw refreshes the currencies and asks for the record and rank
 * again, because a draw changes both. Rows are reused by name through Row, so repeated replies
 * update the existing rows instead of stacking new ones.
 */
using Server.Data;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 众神宝藏: the pool's goods (PoolGrid), one or ten draws for god keys (DrawOneBtn, DrawTenBtn) and what the
/// last draw gave (ResultLabel), the draws' record (RecordGrid), the rank by draws with each rank's award
/// (RankGrid), the keys and the elite the role has (Money_334, Money_333); ShenDianBtn opens the temple's shop.
/// Rows are cloned from the hidden PoolItem, RecordItem and RankItem.
/// </summary>
public class ThearchyUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    // 奖池, 抽奖("RoleID:次数"), 排行, 记录: 请求与回复同一命令号
    private const int CMD_GODTREASURE_QUERY = 10224;
    private const int CMD_GODTREASURE_DRAW = 10225;
    private const int CMD_GODTREASURE_RANK = 10232;
    private const int CMD_GODTREASURE_RECORD = 10233;

    private TMButton m_CloseBtn;

    public ThearchyUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_Thearchy;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// Closes first if already open, so opening again reloads the layout from scratch.
    /// </summary>
    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_THEARCHY_PATH);
        OpenForm();
    }

    /// <summary>
    /// The draw buttons only send the request; the results come back later through ResponseDraw.
    /// The templates are hidden so that only their clones show.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        GetTMButton("DrawOneBtn").MouseLeftButtonUp = (GameObject go) => Draw(1);
        GetTMButton("DrawTenBtn").MouseLeftButtonUp = (GameObject go) => Draw(10);
        GetTMButton("ShenDianBtn").MouseLeftButtonUp = (GameObject go) =>
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ShenDian, true, false, true, true);
        };
        GetGameObject("PoolItem").SetActive(false);
        GetGameObject("RecordItem").SetActive(false);
        GetGameObject("RankItem").SetActive(false);
    }

    /// <summary>
    /// Shows the counts already held in the role data right away, then requests the three lists.
    /// The replies fill the grids later.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshMoney((int)MoneyTypes.GodTreasureKey, Global.Data.roleData.ThearchyKey);
        RefreshMoney((int)MoneyTypes.GodTreasureElite, Global.Data.roleData.ThearchyElite);
        Request(CMD_GODTREASURE_QUERY);
        Request(CMD_GODTREASURE_RECORD);
        Request(CMD_GODTREASURE_RANK);
    }

    /// <summary>
    /// The payload is just the role ID as text.
    /// </summary>
    private void Request(int cmd)
    {
        GameInstance.Game.SendData(Global.Data.RoleID.ToString(), cmd);
    }

    private void Draw(int times)
    {
        // For example, role 12345 drawing ten times sends "12345:10".
        GameInstance.Game.SendData(string.Format("{0}:{1}", Global.Data.RoleID, times), CMD_GODTREASURE_DRAW);
    }

    /// <summary>
    /// 一列行: grid 下的第 i 行(名字为 i), 没有时从 item 复制
    /// </summary>
    private GameObject Row(string grid, string item, int i)
    {
        Transform parent = GetGameObject(grid).transform;
        // Rows are found by the index used as their name, which is why the name is reassigned
        // below.
        Transform old = parent.Find(i.ToString());
        GameObject row = old != null ? old.gameObject : NGUITools.AddChild(parent.gameObject, GetGameObject(item));
        row.name = i.ToString();
        // Clones copy the hidden template's inactive state, so each row must be activated.
        row.SetActive(true);
        return row;
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 服务器给的奖池、最近一次抽奖结果、抽奖记录和排行奖励(界面打开期间保留)
    /// </summary>
    public MsgGodTreasureGetDrawPoolRsp DrawPool;
    public MsgDrawGoodsList LastDraw;
    public MsgGodTreasureDrawRecordRsp DrawRecord;
    public MsgGodTreasureRankAwarddRsp RankAward;

    /// <summary>
    /// 显示的货币：物品ID -> 数量
    /// </summary>
    public Dictionary<int, int> Moneys = new Dictionary<int, int>();

    /// <summary>
    /// 某种货币(物品ID，如 334 众神钥匙)的数量变了
    /// </summary>
    public void RefreshMoney(int goodsID, int count)
    {
        // The count is stored even when no label shows it.
        Moneys[goodsID] = count;
        // For example, goodsID 334 looks for "Money_334"; if that label is missing, the shared
        // "Money_Lbl" is used.
        UILabel lbl = GetLabel("Money_" + goodsID);
        if (lbl == null)
        {
            lbl = GetLabel("Money_Lbl");
        }
        if (lbl != null)
        {
            lbl.text = count.ToString();
        }
    }

    /// <summary>
    /// 奖池
    /// </summary>
    public void RefreshUI(MsgGodTreasureGetDrawPoolRsp pool)
    {
        DrawPool = pool;
        // A null goods list draws no rows, but the grid is still repositioned.
        for (int i = 0; pool.m_goodsList != null && i < pool.m_goodsList.Count; i++)
        {
            // Each good is wrapped in a one-item list so the list formatter can format it on its
            // own.
            GetLabel("GoodsLabel", Row("PoolGrid", "PoolItem", i)).text = GoodsManager.GetGoodsListText(new List<GoodsData>() { pool.m_goodsList[i] });
        }
        GetGrid("PoolGrid").Reposition();
    }

    /// <summary>
    /// 抽奖结果(失败的也会来，m_retCode 小于 0)
    /// </summary>
    public void ResponseDraw(MsgDrawGoodsList result)
    {
        // A null or failed result (m_retCode < 0) is ignored, so LastDraw and the result label
        // keep the previous draw.
        if (result != null && result.m_retCode >= 0)
        {
            LastDraw = result;
            GetLabel("ResultLabel").text = GoodsManager.GetGoodsListText(result.m_goodsList);
            // These counts come from the role data, so they are only correct if the role data
            // already reflects the draw.
            RefreshMoney((int)MoneyTypes.GodTreasureKey, Global.Data.roleData.ThearchyKey);
            RefreshMoney((int)MoneyTypes.GodTreasureElite, Global.Data.roleData.ThearchyElite);
            Request(CMD_GODTREASURE_RECORD);
            Request(CMD_GODTREASURE_RANK);
        }
    }

    /// <summary>
    /// 抽奖记录
    /// </summary>
    public void RefreshRecord(MsgGodTreasureDrawRecordRsp record)
    {
        DrawRecord = record;
        // A null reply or a null record list leaves the grid as it was and only repositions it.
        for (int i = 0; record != null && record.m_records != null && i < record.m_records.Count; i++)
        {
            GetLabel("RecordLabel", Row("RecordGrid", "RecordItem", i)).text = string.Format("{0}: {1}", record.m_records[i].roleName, GoodsManager.GetGoodsNameByID(record.m_records[i].goodsId));
        }
        GetGrid("RecordGrid").Reposition();
    }

    /// <summary>
    /// 排行奖励
    /// </summary>
    public void SetRankAward(MsgGodTreasureRankAwarddRsp award)
    {
        RankAward = award;
        for (int i = 0; award.m_roleNames != null && i < award.m_roleNames.Count; i++)
        {
            // Rank rows are named from 1, so the first name goes to row "1".
            GameObject row = Row("RankGrid", "RankItem", i + 1);
            GetLabel("NameLabel", row).text = award.m_roleNames[i];
            // m_drawTimes is read in step with m_roleNames and must be at least as long.
            GetLabel("TimesLabel", row).text = award.m_drawTimes[i].ToString();
            // The award list may be shorter than the names; rows past its end get empty text.
            GetLabel("AwardLabel", row).text = award.m_awards != null && i < award.m_awards.Count ? GoodsManager.GetGoodsListText(new List<GoodsData>() { award.m_awards[i] }) : string.Empty;
        }
        GetGrid("RankGrid").Reposition();
    }
}
