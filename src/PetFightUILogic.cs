using Server.Data;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 精灵出战
/// </summary>
public class PetFightUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public PetFightUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_JingLin_Main;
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
        LoadUIByPath(UIConst.UI_PETFIGHT_PATH);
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
    /// 精灵给角色加的总属性
    /// </summary>
    public FairyTotalAddProps m_TotalAddProps;

    public void RefreshRightAttbute(FairyTotalAddProps props)
    {
        m_TotalAddProps = props;
    }

    /// <summary>
    /// 精灵变了 (isReset 时回到第一只)
    /// </summary>
    public void RefreshUI(bool isReset)
    {
        PetDataController.ActivatePetGroup();
    }

    /// <summary>
    /// 精灵离开了背包
    /// </summary>
    public void RemoveBackpackGoods(GoodsData goods)
    {
        PetDataController.RemovePet(goods);
    }
}
