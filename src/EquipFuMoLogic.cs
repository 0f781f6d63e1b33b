using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 装备附魔
/// </summary>
public class EquipFuMoLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public EquipFuMoLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FuMO;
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
        LoadUIByPath(UIConst.UI_EQUIPFUMO_PATH);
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
    /// 要附魔的装备
    /// </summary>
    public GoodsData m_CurEquip;

    public void SetCurEquip(GoodsData equip)
    {
        m_CurEquip = equip;
    }

    /// <summary>
    /// 附魔成功: 装备数据已由服务器更新, 按背包中的新数据刷新
    /// </summary>
    public void HandleFumo()
    {
        if (m_CurEquip != null)
        {
            GoodsData newData = GoodsManager.GetGoodsDataByDbID(m_CurEquip.Id);
            if (newData != null)
            {
                m_CurEquip = newData;
            }
        }
    }
}
