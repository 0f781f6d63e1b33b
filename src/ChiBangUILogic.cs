using Server.Data;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 翅膀
/// </summary>
public class ChiBangUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ChiBangUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ChiBangUI;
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
        LoadUIByPath(UIConst.UI_CHIBANG_PATH);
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
        TMButton peiDai = GetTMButton(n_PeiDaiBtn);
        if (peiDai != null)
        {
            peiDai.MouseLeftButtonUp = OnPeiDaiBtnClick;
        }
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 佩戴翅膀: 回复 611 (WINGOFFONRespond) "0:翅膀ID" 时翅膀戴上
    /// </summary>
    private void OnPeiDaiBtnClick(GameObject go)
    {
        GameInstance.Game.SendData(string.Format("{0}", Global.Data.RoleID), CMD_SPR_WINGOFFON);
    }

    /// <summary>
    /// 翅膀变化的类型 (SetChiBang)
    /// </summary>
    public enum ChangeType
    {
        ChiBang,
        Star,
    }

    private const string n_LevelLabel = "LevelLabel";
    private const string n_StarLabel = "StarLabel";
    private const string n_PeiDaiBtn = "PeiDaiBtn";

    /// <summary>
    /// 佩戴/卸下翅膀
    /// </summary>
    private const int CMD_SPR_WINGOFFON = 611;

    private bool m_AutoJingJie = false;
    private bool m_AutoTiSheng = false;

    protected override void OnUILoadFinish(bool bSuccess)
    {
        InitPartData();
    }

    /// <summary>
    /// 刷新翅膀数据 (stage and star)
    /// </summary>
    public void InitPartData()
    {
        WingData wing = Global.Data.roleData.MyWingData;
        UILabel level = GetLabel(n_LevelLabel);
        if (level != null)
        {
            level.text = wing != null ? wing.WingID.ToString() : "0";
        }
        UILabel star = GetLabel(n_StarLabel);
        if (star != null)
        {
            star.text = wing != null ? wing.ForgeLevel.ToString() : "0";
        }
        SetPeiDaiBtn(wing != null && wing.Using > 0);
    }

    /// <summary>
    /// 进阶/升星结果: refresh, and keep the auto loop going on success.
    /// </summary>
    /// <summary>
    /// 上一次升星是否暴击(服务器给的，界面显示)
    /// </summary>
    public int LastIsBaoJi;

    public void SetChiBang(bool refresh, bool success, int changeType, int failedOld, int ret, int isBaoJi = 0)
    {
        LastIsBaoJi = isBaoJi;
        if (success && isBaoJi > 0)
        {
            GameObject baoJi = GetGameObject("BaoJiEffect");
            if (baoJi != null)
            {
                baoJi.SetActive(false);
                baoJi.SetActive(true);
            }
        }
        if (refresh)
        {
            InitPartData();
        }
        if (!success || ret < 0)
        {
            StopAutoJingJie();
            StopAutoTiSheng();
        }
    }

    /// <summary>
    /// 进阶成功
    /// </summary>
    public void JingJieChengGong()
    {
        StopAutoJingJie();
        InitPartData();
    }

    /// <summary>
    /// 佩戴按钮 (shown as worn)
    /// </summary>
    public void SetPeiDaiBtn(bool worn)
    {
        TMButton btn = GetTMButton(n_PeiDaiBtn);
        if (btn != null)
        {
            btn.isEnabled = !worn;
        }
    }

    public void StopAutoJingJie()
    {
        m_AutoJingJie = false;
    }

    public void StopAutoTiSheng()
    {
        m_AutoTiSheng = false;
    }
}
