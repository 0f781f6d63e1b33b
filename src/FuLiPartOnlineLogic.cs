/*
 * Shows today's online minutes, the number of draws taken and the goods drawn, then offers a draw
 * button. All values are read from Global.Data by GetMeiRiZaiXianChouJiangNum, which runs on load
 * and again after each draw result. The minute count is the server's value plus the time passed
 * locally, so it is correct only when the panel is redrawn, not continuously.
 */
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 在线奖励: 今天在线的分钟, 抽了几次和抽到的物品; 在线够了抽奖 (541)
/// </summary>
public class FuLiPartOnlineLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_OnlineTime_Lbl = "OnlineTime_Lbl";
    private const string n_ChouJiangNum_Lbl = "ChouJiangNum_Lbl";
    private const string n_Goods_Lbl = "Goods_Lbl";
    private const string n_BtnChouJiang = "BtnChouJiang";

    private TMButton m_CloseBtn;

    public FuLiPartOnlineLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiZaiXian;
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
        LoadUIByPath(UIConst.UI_FULIPARTONLINE_PATH);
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
        GetTMButton(n_BtnChouJiang).MouseLeftButtonUp = delegate(GameObject go)
        {
            GameInstance.Game.SpriteGetEveryDayOnLineAwardGift();
        };
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        GetMeiRiZaiXianChouJiangNum();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 今日在线抽奖已抽到的步数
    /// </summary>
    public int m_ChouJiangStep;

    /// <summary>
    /// 最近一次抽到的结果 (服务器字段原样)
    /// </summary>
    public string[] m_LastResult;

    /// <summary>
    /// 按每日在线奖励的步数重算抽奖次数
    /// </summary>
    public void GetMeiRiZaiXianChouJiangNum()
    {
        // Without activity data, the draw count falls back to 0 and the goods list is empty.
        m_ChouJiangStep = Global.Data.MyHuoDongData != null ? Global.Data.MyHuoDongData.EveryDayOnLineAwardStep : 0;
        // 服务器给的今天在线秒数, 加上之后本地过去的时间
        long onlineSecs = Global.Data.roleData.DayOnlineSecond + (Mathf.CeilToInt(Time.time * 1000) - Global.g_nLoginTime2) / 1000;
        GetLabel(n_OnlineTime_Lbl).text = (onlineSecs / 60).ToString();
        GetLabel(n_ChouJiangNum_Lbl).text = m_ChouJiangStep.ToString();
        string goods = string.Empty;
        // The IDs are comma separated, and empty entries are skipped below.
        string[] ids = Global.Data.MyHuoDongData != null && Global.Data.MyHuoDongData.EveryDayOnLineAwardGoodsID != null ? Global.Data.MyHuoDongData.EveryDayOnLineAwardGoodsID.Split(',') : new string[0];
        for (int i = 0; i < ids.Length; i++)
        {
            if (ids[i].Length > 0)
            {
                // Names are joined with single spaces. For example, "101,,205" gives the name for
                // 101, then a space, then the name for 205.
                goods += (goods.Length > 0 ? " " : string.Empty) + GoodsManager.GetGoodsNameByID(Global.SafeConvertToInt32(ids[i]));
            }
        }
        GetLabel(n_Goods_Lbl).text = goods;
    }

    /// <summary>
    /// 在线抽奖的结果
    /// </summary>
    public void MeiZiZaiXianChouJiangWuPin(MUSocketConnectEventArgs e)
    {
        m_LastResult = e.fields;
        // The raw result is kept, but the labels are redrawn from Global.Data, not from these
        // fields.
        GetMeiRiZaiXianChouJiangNum();
    }
}
