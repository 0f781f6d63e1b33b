using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 炼炉强化
/// </summary>
public class NewQiangHuaLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public NewQiangHuaLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_LianLuQiangHua;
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
        LoadUIByPath(UIConst.UI_NEWQIANGHUA_PATH);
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
    /// 要强化的装备 (打开前设置)
    /// </summary>
    public static GoodsData curData;

    /// <summary>
    /// 强化的结果: 成功 (>= 0) 时换成新的装备数据
    /// </summary>
    public void NotifyForgetResult(int result, long goodsDbID, int forgeLevel, int materialCost, int binding)
    {
        if (result < 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
            return;
        }
        GoodsData goods = GoodsManager.GetGoodsDataByDbID(goodsDbID);
        if (goods != null)
        {
            curData = goods;
        }
    }
}
