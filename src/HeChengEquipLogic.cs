using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 装备进阶
/// </summary>
public class HeChengEquipLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public HeChengEquipLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeCheng_Equip;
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
        LoadUIByPath(UIConst.UI_HECHENGEQUIP_PATH);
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
    /// 放入的装备
    /// </summary>
    public GoodsData m_CurGoods;

    /// <summary>
    /// 打开装备合成, 放入 goods
    /// </summary>
    public static void OpenHeChengEquip(GoodsData goods)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_HeCheng_Equip, true, false, true, true);
        HeChengEquipLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeCheng_Equip) as HeChengEquipLogic;
        if (logic != null)
        {
            logic.m_CurGoods = goods;
        }
    }

    public void Reset()
    {
        m_CurGoods = null;
    }

    /// <summary>
    /// 合成结果: 成功时放入新的装备 newDbID
    /// </summary>
    public void HandJinJie(bool success, long newDbID)
    {
        if (!success)
        {
            return;
        }
        m_CurGoods = GoodsManager.GetGoodsDataByDbID(newDbID);
    }
}
