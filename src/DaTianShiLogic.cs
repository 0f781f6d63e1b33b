using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 大天使合成
/// </summary>
public class DaTianShiLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public DaTianShiLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_DaTianShi;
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
        LoadUIByPath(UIConst.UI_DATIANSHI_PATH);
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
    /// 要进阶的装备
    /// </summary>
    public GoodsData m_CurEquip;

    /// <summary>
    /// 打开大天使进阶界面, 放入装备 equip
    /// </summary>
    public static void OpenDatianShi(GoodsData equip)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_DaTianShi, true, false, true, true);
        DaTianShiLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DaTianShi) as DaTianShiLogic;
        if (logic != null)
        {
            logic.m_CurEquip = equip;
        }
    }

    /// <summary>
    /// 进阶结果: 成功 (>= 0) 时放下装备等待下一件, 失败时提示错误码
    /// </summary>
    public void HandJinJie(int ret)
    {
        if (ret >= 0)
        {
            m_CurEquip = null;
            return;
        }
        Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + ret);
    }
}
