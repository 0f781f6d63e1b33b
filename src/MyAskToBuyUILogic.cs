using Server.Data;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 我的求购
/// </summary>
public class MyAskToBuyUILogic : TMUIBase
{
    /// <summary>
    /// 打开中的界面, 关闭后为 null
    /// </summary>
    public static MyAskToBuyUILogic Instance;

    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public MyAskToBuyUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_JiaoYiHang_Mine;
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
        Instance = this;
        LoadUIByPath(UIConst.UI_MYASKTOBUY_PATH);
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

    public override void Close()
    {
        Instance = null;
        base.Close();
    }

    /// <summary>
    /// 自己的求购
    /// </summary>
    public List<RequestBuyGood> m_AskGoodList = new List<RequestBuyGood>();

    public void InitAskGoodList(List<RequestBuyGood> list)
    {
        m_AskGoodList = list ?? new List<RequestBuyGood>();
    }

    /// <summary>
    /// 新加了一条求购
    /// </summary>
    public void AddAskGoodResponse(RequestBuyGood good)
    {
        if (good != null)
        {
            m_AskGoodList.Add(good);
        }
    }

    /// <summary>
    /// 撤掉了求购 dbID
    /// </summary>
    public void RemoveAskGoodResponse(long dbID)
    {
        for (int i = m_AskGoodList.Count - 1; i >= 0; i--)
        {
            if (m_AskGoodList[i].nDBID == dbID)
            {
                m_AskGoodList.RemoveAt(i);
            }
        }
    }
}
