using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 铭文进阶
/// </summary>
public class HeChengEpigraphLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public HeChengEpigraphLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeCheng_Epigraph;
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
        LoadUIByPath(UIConst.UI_HECHENGEPIGRAPH_PATH);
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
    /// 放入的铭文
    /// </summary>
    public GoodsData m_CurGoods;

    /// <summary>
    /// 打开铭文合成, 放入 goods
    /// </summary>
    public static void OpenHeChengEquip(GoodsData goods)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_HeCheng_Epigraph, true, false, true, true);
        HeChengEpigraphLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeCheng_Epigraph) as HeChengEpigraphLogic;
        if (logic != null)
        {
            logic.m_CurGoods = goods;
        }
    }

    /// <summary>
    /// 清空放入的铭文
    /// </summary>
    public void Reset()
    {
        m_CurGoods = null;
    }

    /// <summary>
    /// 合成结果: 成功时放入新的铭文 newDbID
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
