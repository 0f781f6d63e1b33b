using Server.Data;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 众神宝藏
/// </summary>
public class ThearchyUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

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
        Moneys[goodsID] = count;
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
    }

    /// <summary>
    /// 抽奖结果(失败的也会来，m_retCode 小于 0)
    /// </summary>
    public void ResponseDraw(MsgDrawGoodsList result)
    {
        if (result != null && result.m_retCode >= 0)
        {
            LastDraw = result;
        }
    }

    /// <summary>
    /// 抽奖记录
    /// </summary>
    public void RefreshRecord(MsgGodTreasureDrawRecordRsp record)
    {
        DrawRecord = record;
    }

    /// <summary>
    /// 排行奖励
    /// </summary>
    public void SetRankAward(MsgGodTreasureRankAwarddRsp award)
    {
        RankAward = award;
    }
}
