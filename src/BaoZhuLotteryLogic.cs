/*
 * Firecracker lottery window with a draw button and labels for the total and today's draw counts.
 * The static total and activity flag belong to the config request sent by
 * sendGetFirecrackerLotteryTotalSize, so they exist before the window opens. setDestChouJiangId
 * records the drawn position and requests that award. showAwardGoodDialog clears the position,
 * shows the award as a goods hint and redraws the counts.
 */
using Server.Data;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 宝珠抽奖
/// </summary>
public class BaoZhuLotteryLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public BaoZhuLotteryLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BaoZhuLottery;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // Reopening an open window closes it first, so the layout load starts from a closed
        // window.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_BAOZHULOTTERY_PATH);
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
    /// 爆竹抽奖的命令 (the replies are registered under the same ids)
    /// </summary>
    private const int CMD_SPR_GET_FIRECRACKER_AWARD = 14993;
    private const int CMD_SPR_GET_FIRECRACKER_GET_AWARD = 14994;
    private const int CMD_SPR_GET_FIRECRACKER_GET_CONFIG_INFOR = 14996;

    /// <summary>
    /// 宝箱中爆竹的总数, 活动是否进行中 (from the config reply)
    /// </summary>
    public static int totalLotterySize = 0;
    public static bool isActiveing = false;

    private int m_DayLotterySize = 0;
    private int m_DestChouJiangId = -1;

    /// <summary>
    /// 请求爆竹总数和活动状态
    /// </summary>
    public static void sendGetFirecrackerLotteryTotalSize()
    {
        // The payload is the role id alone.
        GameInstance.Game.SendMessage((TCPGameServerCmds)CMD_SPR_GET_FIRECRACKER_GET_CONFIG_INFOR, Global.Data.roleData.RoleID.ToString());
    }

    /// <summary>
    /// The draw button is wired only after the layout loads, and the counts are drawn at once from
    /// the static values.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        TMButton lotteryBtn = GetTMButton("LotteryBtn");
        if (lotteryBtn != null)
        {
            lotteryBtn.MouseLeftButtonUp = OnLotteryBtnClick;
        }
        UpdateAllGood();
    }

    private void OnLotteryBtnClick(GameObject go)
    {
        // Outside the activity, a hint is shown and no request is sent.
        if (!isActiveing)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUSHIHUODONG5077"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        GameInstance.Game.SendMessage((TCPGameServerCmds)CMD_SPR_GET_FIRECRACKER_AWARD, Global.Data.roleData.RoleID.ToString());
    }

    /// <summary>
    /// 今日已抽次数
    /// </summary>
    public void SetDayLotterySize(int size)
    {
        m_DayLotterySize = size;
        UpdateAllGood();
    }

    /// <summary>
    /// 抽中的奖励位置: the award is then fetched.
    /// </summary>
    public void setDestChouJiangId(int destChouJiangId)
    {
        m_DestChouJiangId = destChouJiangId;
        // The payload is "role:position", for example "7:3".
        GameInstance.Game.SendMessage((TCPGameServerCmds)CMD_SPR_GET_FIRECRACKER_GET_AWARD, string.Format("{0}:{1}", Global.Data.roleData.RoleID, destChouJiangId));
    }

    /// <summary>
    /// 刷新次数和总数
    /// </summary>
    public void UpdateAllGood()
    {
        // Missing labels are skipped, so this is harmless before the layout has loaded.
        UILabel total = GetLabel("TotalSizeLabel");
        if (total != null)
        {
            total.text = totalLotterySize.ToString();
        }
        UILabel day = GetLabel("DaySizeLabel");
        if (day != null)
        {
            day.text = m_DayLotterySize.ToString();
        }
    }

    /// <summary>
    /// 显示获得的奖励 (award id, count) in the window
    /// </summary>
    public void showAwardGoodDialog(int awardId, int count)
    {
        // Clears the pending drawn position before showing the award.
        m_DestChouJiangId = -1;
        showAwardGoodDialog(awardId);
        UpdateAllGood();
    }

    /// <summary>
    /// 显示获得的奖励 (the award id is the goods)
    /// </summary>
    public static void showAwardGoodDialog(int awardId)
    {
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(awardId);
        if (vo != null)
        {
            // Shows the goods title with that goods' icon. An id without config data shows
            // nothing.
            Super.HintMainText(vo.Title, 0, MainHintLogic.HintIconType.Goods, awardId, 1);
        }
    }
}
