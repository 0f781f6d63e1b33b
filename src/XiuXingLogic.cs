/*
 * Meditation window. On init it wires the close and claim buttons and shows the stored meditation
 * time. Claiming sends the award command with argument 0, RefreshAwardState redraws the button and
 * time from Global.Data.XiuXingSecs, and RemoveGoodIcon releases an icon from a numbered slot.
 */
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 修行(冥想)
/// </summary>
public class XiuXingLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public XiuXingLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_MinXiangUI;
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
        LoadUIByPath(UIConst.UI_XIUXING_PATH);
        OpenForm();
    }

    /// <summary>
    /// RefreshAwardState runs right after wiring, so the claim button and time match the stored
    /// seconds when the window first appears.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_CloseBtn = GetTMButton(n_CloseBtn);
        if (m_CloseBtn != null)
        {
            m_CloseBtn.MouseLeftButtonUp = OnCloseBtnClick;
        }
        TMButton lingQu = GetTMButton("LingQuBtn");
        if (lingQu != null)
        {
            lingQu.MouseLeftButtonUp = OnLingQuBtnClick;
        }
        RefreshAwardState();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 领取修行奖励 (不加倍): 回复 1028 (XiuXingAwardRespond)
    /// </summary>
    private void OnLingQuBtnClick(GameObject go)
    {
        GameInstance.Game.SpriteGetXiuXingAwardCmd(0);
    }

    /// <summary>
    /// 修行奖励领完：修行时间清零后刷新领取按钮
    /// </summary>
    public void RefreshAwardState()
    {
        GameObject btn = GetGameObject("LingQuBtn");
        if (btn != null)
        {
            // The claim button shows only while seconds are above zero, so a value of 0 hides it.
            btn.SetActive(Global.Data.XiuXingSecs > 0);
        }
        UILabel time = GetLabel("XiuXingTime_Lbl");
        if (time != null)
        {
            // The stored seconds are formatted as a time string, and the label is skipped when the
            // prefab lacks it.
            time.text = Global.GetTimeStrBySecEx(Global.Data.XiuXingSecs);
        }
    }

    /// <summary>
    /// 修行位上 goodsType 种类的物品拿回了背包：去掉它的图标
    /// </summary>
    public void RemoveGoodIcon(int goodsType)
    {
        // Slots are found by name, so goodsType 5 looks for GoodSlot5. A missing slot or icon does
        // nothing.
        GameObject slot = GetGameObject("GoodSlot" + goodsType);
        if (slot == null)
        {
            return;
        }
        GoodsIcon icon = slot.GetComponentInChildren<GoodsIcon>();
        if (icon != null)
        {
            ReleaseGoodIcons(icon);
        }
    }
}
