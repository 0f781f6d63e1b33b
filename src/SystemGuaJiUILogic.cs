/*
 * Tracks what the player gains during system-run idle play by comparing snapshots rather than
 * counting events. StartCollect records bag counts and experience, CollectItems recomputes gains
 * as the difference from the current state, and NotifyResult takes a final reading, ends the
 * session and shows a hint. The state is static, so it lives on while the window is closed; the
 * window only displays the latest totals when it loads or is refreshed.
 */
using AldaRix.GameEngine;
using Server.Data;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using System.Text;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 系统挂机
/// </summary>
public class SystemGuaJiUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public SystemGuaJiUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_SystemGuaJiUI;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_SYSTEMGUAJI_PATH);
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
        Close();
    }

    /// <summary>
    /// 系统托管进行中
    /// </summary>
    public static bool IsSystemGuaJi = false;

    /// <summary>
    /// 托管开始时背包各物品的数量(物品ID -> 数量)
    /// </summary>
    private static Dictionary<int, int> s_StartGoods = null;

    /// <summary>
    /// 托管期间得到的物品(物品ID -> 数量)
    /// </summary>
    public static Dictionary<int, int> CollectedGoods = new Dictionary<int, int>();

    /// <summary>
    /// 托管开始经验
    /// </summary>
    private static double s_StartExp = 0;

    /// <summary>
    /// 托管期间得到的经验
    /// </summary>
    public static double CollectedExp = 0;

    private static Dictionary<int, int> CountBagGoods()
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        List<GoodsData> list = Global.Data.roleData.GoodsDataList;
        if (list == null)
        {
            return dic;
        }
        for (int i = 0; i < list.Count; i++)
        {
            // Entries with Using above zero are left out of the count, so they never show up as
            // gains.
            if (list[i].Using > 0)
            {
                continue;
            }
            int count = 0;
            dic.TryGetValue(list[i].GoodsID, out count);
            // Several bag entries with the same GoodsID add up; stacks of 20 and 5 give 25.
            dic[list[i].GoodsID] = count + list[i].GCount;
        }
        return dic;
    }

    /// <summary>
    /// 开始记录托管收获
    /// </summary>
    public static void StartCollect()
    {
        IsSystemGuaJi = true;
        s_StartGoods = CountBagGoods();
        s_StartExp = Global.Data.roleData.Experience;
        CollectedGoods.Clear();
        CollectedExp = 0;
    }

    /// <summary>
    /// 定时调用：托管中时按背包与开始时的差算出得到的物品
    /// </summary>
    public static void CollectItems()
    {
        if (!IsSystemGuaJi || Global.Data == null || Global.Data.roleData == null)
        {
            return;
        }
        // If the session flag was set without a snapshot, the first call takes the snapshot and
        // reports no gains yet.
        if (s_StartGoods == null)
        {
            StartCollect();
            return;
        }
        Dictionary<int, int> now = CountBagGoods();
        // Gains are rebuilt from scratch on each call, not added to, so repeated calls never
        // double count.
        CollectedGoods.Clear();
        foreach (var kv in now)
        {
            int before = 0;
            s_StartGoods.TryGetValue(kv.Key, out before);
            // Only increases are kept; a start count of 10 and a current count of 14 gives 4,
            // while 10 then 6 gives no entry.
            if (kv.Value > before)
            {
                CollectedGoods[kv.Key] = kv.Value - before;
            }
        }
        // Clamped at 0, so experience that falls below its starting value shows as no gain.
        CollectedExp = System.Math.Max(0, Global.Data.roleData.Experience - s_StartExp);
    }

    /// <summary>
    /// 托管结束：提示 text(args 填入 {0}…)，打开的托管界面刷新
    /// </summary>
    public static void NotifyResult(int state, string text, string[] args)
    {
        // The final reading happens while IsSystemGuaJi is still true; after the flag is cleared,
        // CollectItems returns at once and the totals stay frozen.
        CollectItems();
        IsSystemGuaJi = false;
        s_StartGoods = null;
        if (!string.IsNullOrEmpty(text))
        {
            // Each element of args fills its own placeholder in text; with no args, text is shown
            // as it is and its braces are not parsed.
            string msg = (args != null && args.Length > 0) ? string.Format(text, args) : text;
            Super.HintMainText(msg);
        }
        SystemGuaJiUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SystemGuaJiUI) as SystemGuaJiUILogic;
        if (ui != null && ui.isOpen())
        {
            // UpdateData calls CollectItems again, but the flag is already off, so it returns and
            // the frozen totals are shown.
            ui.UpdateData();
        }
    }

    /// <summary>
    /// 刷新托管的收获显示
    /// </summary>
    public void UpdateData()
    {
        CollectItems();
        if (!isOpen())
        {
            return;
        }
        UILabel exp = GetLabel("Exp_Lbl");
        if (exp != null)
        {
            // Experience is shown cut down to a whole number.
            exp.text = ((long)CollectedExp).ToString();
        }
        UILabel goods = GetLabel("Goods_Lbl");
        if (goods != null)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var kv in CollectedGoods)
            {
                sb.Append(GoodVOLogic.GetGoodsNameByID(kv.Key)).Append(" x").Append(kv.Value).Append('\n');
            }
            goods.text = sb.ToString();
        }
        UILabel state = GetLabel("State_Lbl");
        if (state != null)
        {
            // The state text shows only while a session runs.
            state.text = IsSystemGuaJi ? TMLocalization.Get("STR_GUAJIZHONG") : string.Empty;
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Refreshing on load fills labels that did not exist when UpdateData last ran.
        UpdateData();
    }
}
