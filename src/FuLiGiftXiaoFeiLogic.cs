/*
 * Shows how many diamonds were spent and the rebate that can be claimed, taken from one
 * comma-separated server string. The claim button starts disabled when the panel opens and a query
 * is sent. RefreshData enables the button only when the rebate is positive. After a successful
 * claim, LingQuChengGong shows a hint and queries again, so the display refreshes through
 * RefreshData.
 */
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 消费有礼: 花掉的钻石和可领的返利 (QUERY_CONSUME_FANLI), 有返利时领取 (GET_CONSUME_FANLI)
/// </summary>
public class FuLiGiftXiaoFeiLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_XiaoFei_Lbl = "XiaoFei_Lbl";
    private const string n_FanLi_Lbl = "FanLi_Lbl";
    private const string n_BtnGet = "BtnGet";

    private TMButton m_CloseBtn;
    private TMButton m_BtnGet;

    public FuLiGiftXiaoFeiLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_FuLiGiftXiaoFei;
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
        LoadUIByPath(UIConst.UI_FULIGIFTXIAOFEI_PATH);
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
        m_BtnGet = GetTMButton(n_BtnGet);
        m_BtnGet.MouseLeftButtonUp = delegate(GameObject go)
        {
            GameInstance.Game.SpriteGetConsumeFanLi();
        };
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // The button is disabled until the first RefreshData call, so no claim can be sent before
        // any data is shown.
        m_BtnGet.isEnabled = false;
        GameInstance.Game.SpriteQueryConsumeFanLi();
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 消费活动数据 (服务器字段: 花掉的钻石,可领的返利)
    /// </summary>
    public string m_Data = string.Empty;

    public void RefreshData(string data)
    {
        // A null input is treated as an empty string. For example, "1200,30" shows 1200 spent and
        // a rebate of 30 and enables the button. An empty string shows a blank spend value and a
        // rebate of 0, and leaves the button disabled.
        m_Data = data ?? string.Empty;
        string[] values = m_Data.Split(',');
        GetLabel(n_XiaoFei_Lbl).text = values[0];
        int fanLi = values.Length > 1 ? Global.SafeConvertToInt32(values[1]) : 0;
        GetLabel(n_FanLi_Lbl).text = fanLi.ToString();
        m_BtnGet.isEnabled = fanLi > 0;
    }

    /// <summary>
    /// 领取成功: 再查一次
    /// </summary>
    public void LingQuChengGong()
    {
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        // Querying again brings a new RefreshData call, which updates the labels and the button's
        // state.
        GameInstance.Game.SpriteQueryConsumeFanLi();
    }
}
