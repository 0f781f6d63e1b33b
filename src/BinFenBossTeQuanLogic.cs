/*
 * Shows the colourful event's privilege boss and whether the role's points reach its requirement.
 * Loading the layout requests the role's BinFen data and config 3. InitStatic then combines the
 * static bossData, filled elsewhere, with BinFenActivityLogic's current data.
 */
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 特权: the colourful event's boss (BossLabel, its map MapLabel), the points it needs against the role's
/// (PointLabel "积分/要的积分"), and whether the privilege is reached (ActiveObj)
/// </summary>
public class BinFenBossTeQuanLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public BinFenBossTeQuanLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BinFen_TeQuanBoss;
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
        LoadUIByPath(UIConst.UI_BINFENBOSSTEQUAN_PATH);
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
        // 个人的积分, 然后特权首领的配置
        GameInstance.Game.GetBinFenMainData();
        GameInstance.Game.CMD_SPR_NOTIFY_CONFIG(3);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 特权Boss配置 (sent by the server)
    /// </summary>
    public static ColorfulBossTable bossData = null;

    /// <summary>
    /// 特权Boss的静态内容
    /// </summary>
    public void InitStatic()
    {
        UILabel label = GetLabel("BossLabel");
        if (label != null)
        {
            // The boss label is shown only while a boss config exists.
            label.gameObject.SetActive(bossData != null);
        }
        if (bossData == null)
        {
            return;
        }
        MonsterVO monster = ConfigVO<MonsterVO>.Instance.GetData(bossData.MonsterID);
        label.text = monster != null ? monster.SName : string.Empty;
        GetLabel("MapLabel").text = SettingMapVOLogic.GetMapNameByCode(bossData.MapCode);
        BinFenHuiKuiData data = BinFenActivityLogic.Instance.CurrentBinFenData;
        // Without current data, the points count as 0.
        int point = data != null ? data.Point : 0;
        GetLabel("PointLabel").text = string.Format("{0}/{1}", point, bossData.LimitValue);
        // The privilege counts as reached when points meet or pass the limit. For example, 120
        // against 100 shows "120/100" with ActiveObj on, while 80 leaves it off.
        GetGameObject("ActiveObj").SetActive(point >= bossData.LimitValue);
    }
}
