/*
 * Queues flower-gift effects and shows them in one window. ShowEffect always enqueues first, opens
 * the window if it is closed, and starts playback only when nothing is current. PlayNext takes the
 * next entry and fills in the barrage text. The queue is static, so entries survive the window
 * being closed, while the current effect belongs to the instance. HideAllEffect and CloseUI clear
 * both.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 赠送鲜花特效
/// </summary>
public class FlowerEffectUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public FlowerEffectUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FlowerEffect;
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
        LoadUIByPath(UIConst.UI_FLOWEREFFECT_PATH);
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
    /// 一次送花特效
    /// </summary>
    public class FlowerEffectData
    {
        public int GiftID;
        public string Magics;
        public string Barrage;
        public float Broadcast;
        public FlowerSendNoticeInfo Notice;
    }

    /// <summary>
    /// 等待播放的特效
    /// </summary>
    public static Queue<FlowerEffectData> EffectQueue = new Queue<FlowerEffectData>();

    /// <summary>
    /// 正在播放的特效
    /// </summary>
    public FlowerEffectData m_CurEffect;

    private static FlowerEffectUILogic GetUI()
    {
        return GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FlowerEffect) as FlowerEffectUILogic;
    }

    /// <summary>
    /// 播放送花特效 (魔法特效、弹幕、全服广播秒数); 正在播放时排队
    /// </summary>
    public static void ShowEffect(int giftID, string magics, string barrage, float broadcast, FlowerSendNoticeInfo notice)
    {
        FlowerEffectData data = new FlowerEffectData();
        data.GiftID = giftID;
        data.Magics = magics;
        data.Barrage = barrage;
        data.Broadcast = broadcast;
        data.Notice = notice;
        EffectQueue.Enqueue(data);
        FlowerEffectUILogic ui = GetUI();
        // Without a window instance, the data stays in the queue and nothing plays.
        if (ui == null)
        {
            return;
        }
        if (!ui.isOpen())
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FlowerEffect, true, false, false, false);
        }
        // A non-null m_CurEffect means an effect is playing, so the new one just waits in the
        // queue.
        if (ui.m_CurEffect == null)
        {
            ui.PlayNext();
        }
    }

    private void PlayNext()
    {
        // An empty queue leaves m_CurEffect null, so the next ShowEffect starts playback at once.
        m_CurEffect = EffectQueue.Count > 0 ? EffectQueue.Dequeue() : null;
        if (m_CurEffect == null)
        {
            return;
        }
        UILabel barrageLabel = GetLabel("BarrageLabel");
        if (barrageLabel != null && m_CurEffect.Notice != null)
        {
            // Barrage is a format string: {0} receives the sender's display name and {1} the
            // receiver's name, e.g. "{0} gave {1} flowers".
            barrageLabel.text = string.IsNullOrEmpty(m_CurEffect.Barrage) ? string.Empty : string.Format(m_CurEffect.Barrage, m_CurEffect.Notice.GetShowSendFlowerRolename(), m_CurEffect.Notice.toRoleName);
        }
    }

    /// <summary>
    /// 停止所有特效 (清空队列)
    /// </summary>
    public static void HideAllEffect()
    {
        EffectQueue.Clear();
        FlowerEffectUILogic ui = GetUI();
        if (ui != null)
        {
            // Clearing the current effect as well lets the next ShowEffect play immediately.
            ui.m_CurEffect = null;
        }
    }

    /// <summary>
    /// 离开场景时关闭特效界面
    /// </summary>
    public static void CloseUI()
    {
        HideAllEffect();
        FlowerEffectUILogic ui = GetUI();
        if (ui != null && ui.isOpen())
        {
            ui.Close();
        }
    }
}
