using AldaRix.GameFramework.Logic;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 道具合成
/// </summary>
public class HeChengLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public HeChengLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_HeCheng_DaoJu;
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
        LoadUIByPath(UIConst.UI_HECHENG_PATH);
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
    /// 合成的种类 (元素饰品 / 装备 / 道具 / 宝石)
    /// </summary>
    public enum RongHeLogic
    {
        RongHe_YUANSU,
        RongHe_ZHUANGBEI,
        RongHe_DAOJU,
        RongHe_BAOSHIBAOSHI,
        RongHe_BAOSHISIJI,
    }

    /// <summary>
    /// 各种类当前是否有可合成的 (合成界面计算后记下, 入口红点读取)
    /// </summary>
    private static Dictionary<RongHeLogic, bool> m_CanHeCheng = new Dictionary<RongHeLogic, bool>();

    public static bool CheckCanHeCheng(RongHeLogic type)
    {
        bool can;
        return m_CanHeCheng.TryGetValue(type, out can) && can;
    }

    /// <summary>
    /// 记下种类 type 是否有可合成的
    /// </summary>
    public static void SetCanHeCheng(RongHeLogic type, bool can)
    {
        m_CanHeCheng[type] = can;
    }

    /// <summary>
    /// 合成结果: 成功 (>= 0) 提示成功, 否则提示失败
    /// </summary>
    public void RefreshData(int result)
    {
        if (result >= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOCHENGGONG5924"));
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_CAOZUOSHIBAI") + result);
        }
    }
}
