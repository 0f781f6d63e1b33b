/*
 * Shows sweep results by replaying a queue of per-map awards. SetData loads the queue and zeroes
 * the totals, and StartCount either drains the queue at once or turns counting on, after which
 * Update takes up to StepPerCount awards every StepInterval seconds. Each award moves ShownStep to
 * that map's step and adds its exp, money, lingLi and item counts to the running totals, then the
 * four labels are rewritten. Close stops counting and empties the queue.
 */
using Server.Data;
using System.Collections.Generic;
using System;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 扫荡结果
/// </summary>
public class SweepResultUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public SweepResultUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_SweepResult;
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
        LoadUIByPath(UIConst.UI_SWEEPRESULT_PATH);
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
    /// 扫荡一关(一个副本地图)的奖励
    /// </summary>
    public class AwardData
    {
        public int mapID;
        /// <summary>
        /// Each key holds a list of GoodsData, and ShowOneStep sums the counts in that list into
        /// TotalGoods under the same key.
        /// </summary>
        public Dictionary<int, List<GoodsData>> goodsDataDic = new Dictionary<int, List<GoodsData>>();
        public long exp;
        public long money;
        public long lingLi;
    }

    /// <summary>
    /// 副本地图ID -> 显示的第几关；为 null 时用失落之塔的层数
    /// </summary>
    public Func<int, int> GetStepByFuBenID;

    /// <summary>
    /// 每一跳显示几关
    /// </summary>
    public int StepPerCount = 5;

    /// <summary>
    /// 每一跳的间隔(秒)
    /// </summary>
    public float StepInterval = 0.3f;

    private Queue<AwardData> m_AwardQueue = new Queue<AwardData>();
    private bool m_Counting = false;
    private float m_Timer = 0f;

    /// <summary>
    /// 已显示的关数和累计的奖励
    /// </summary>
    public int ShownStep;
    public long TotalExp;
    public long TotalMoney;
    public long TotalLingLi;
    public Dictionary<int, int> TotalGoods = new Dictionary<int, int>();

    /// <summary>
    /// 要依次显示的各关奖励
    /// </summary>
    public void SetData(Queue<AwardData> queue)
    {
        // A null queue becomes an empty one, so later dequeues never touch null; a non-null queue
        // is kept by reference, not copied.
        m_AwardQueue = queue ?? new Queue<AwardData>();
        ShownStep = 0;
        TotalExp = 0;
        TotalMoney = 0;
        TotalLingLi = 0;
        TotalGoods.Clear();
        m_Counting = false;
    }

    /// <summary>
    /// 开始一跳一跳地累计；animate 为 false 时立即显示全部
    /// </summary>
    public void StartCount(bool animate)
    {
        if (!animate)
        {
            // Without animation, every award is applied in this one call and the labels are set
            // once.
            while (m_AwardQueue.Count > 0)
            {
                ShowOneStep();
            }
            RefreshLabels();
            return;
        }
        m_Counting = true;
        // Starting the timer at StepInterval makes the next Update show a step right away instead
        // of waiting a full interval.
        m_Timer = StepInterval;
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (!m_Counting)
        {
            return;
        }
        m_Timer += deltaTime;
        if (m_Timer < StepInterval)
        {
            return;
        }
        m_Timer = 0f;
        // Math.Max keeps at least one award per tick even if StepPerCount is zero or negative; for
        // example, with 12 awards and 5 per tick, the ticks show 5, 5, then 2.
        for (int i = 0; i < Math.Max(1, StepPerCount) && m_AwardQueue.Count > 0; i++)
        {
            ShowOneStep();
        }
        RefreshLabels();
        // Once the queue is empty counting stops, so later Updates return early.
        if (m_AwardQueue.Count == 0)
        {
            m_Counting = false;
        }
    }

    private void ShowOneStep()
    {
        AwardData data = m_AwardQueue.Dequeue();
        // A null entry is consumed but adds nothing.
        if (data == null)
        {
            return;
        }
        // ShownStep is overwritten, not summed, so it ends as the step of the last map shown.
        ShownStep = GetStepByFuBenID != null ? GetStepByFuBenID(data.mapID) : ShiLuoZhiTaInfoLogic.GetStepByID(data.mapID);
        TotalExp += data.exp;
        TotalMoney += data.money;
        TotalLingLi += data.lingLi;
        if (data.goodsDataDic != null)
        {
            foreach (var kv in data.goodsDataDic)
            {
                int count = 0;
                // TryGetValue leaves count at 0 for a key not seen yet.
                TotalGoods.TryGetValue(kv.Key, out count);
                if (kv.Value != null)
                {
                    for (int i = 0; i < kv.Value.Count; i++)
                    {
                        // Each GoodsData counts at least 1, so a GCount of 0 or less still adds
                        // one item; for example, GCount values 3, 0 and 2 add 6.
                        count += Math.Max(1, kv.Value[i].GCount);
                    }
                }
                TotalGoods[kv.Key] = count;
            }
        }
    }

    private void RefreshLabels()
    {
        // Labels missing from the layout are skipped.
        UILabel step = GetLabel("Step_Lbl");
        if (step != null)
        {
            step.text = ShownStep.ToString();
        }
        UILabel exp = GetLabel("Exp_Lbl");
        if (exp != null)
        {
            exp.text = TotalExp.ToString();
        }
        UILabel money = GetLabel("Money_Lbl");
        if (money != null)
        {
            money.text = TotalMoney.ToString();
        }
        UILabel lingLi = GetLabel("LingLi_Lbl");
        if (lingLi != null)
        {
            lingLi.text = TotalLingLi.ToString();
        }
    }

    public override void Close()
    {
        m_Counting = false;
        // Because the queue is held by reference, clearing it here also empties the queue that was
        // passed to SetData.
        m_AwardQueue.Clear();
        base.Close();
    }
}
