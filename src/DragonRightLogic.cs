using Server.Data;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 巨龙宝藏右侧
/// </summary>
public class DragonRightLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public DragonRightLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_NewDragonUIRight;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = false;
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_DRAGONRIGHT_PATH);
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
        Close();
    }

    /// <summary>
    /// 最近一次祈福的结果
    /// </summary>
    public int m_BaoType;
    public bool m_IsDouble;
    public int m_CurIndex;
    public int m_SpanType;
    public NewDragonUILogic.QiFuOneTimeType m_ChouType;
    public int m_DragRet;
    public List<GoodsData> m_AwardDatas = new List<GoodsData>();

    public void RefreshUI(int baoType, bool isDouble, int curIndex, int spanType, NewDragonUILogic.QiFuOneTimeType chouType, int dragRet, List<GoodsData> awardDatas)
    {
        m_BaoType = baoType;
        m_IsDouble = isDouble;
        m_CurIndex = curIndex;
        m_SpanType = spanType;
        m_ChouType = chouType;
        m_DragRet = dragRet;
        m_AwardDatas = awardDatas ?? new List<GoodsData>();
    }
}
