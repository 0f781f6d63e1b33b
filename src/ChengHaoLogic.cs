using System.Collections.Generic;
using Server.Data;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 称号
/// </summary>
public class ChengHaoLogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";

    private TMButton m_CloseBtn;

    public ChengHaoLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_ChengHao;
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
        LoadUIByPath(UIConst.UI_CHENGHAO_PATH);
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
        // 打开时取角色已有的称号(之后的变化由称号的通知合并进来)
        UpdateTitleData(Global.Data.roleData.TitleDatas, false);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseByPublicUI(null, false);
    }

    /// <summary>
    /// 拥有的称号
    /// </summary>
    public List<TitleData> m_TitleDatas = new List<TitleData>();

    /// <summary>
    /// 可穿戴的称号物品
    /// </summary>
    public List<GoodsData> m_DressList = new List<GoodsData>();

    /// <summary>
    /// 已穿戴的称号 (时装) ID
    /// </summary>
    public int m_EquipedFashion = 0;

    /// <summary>
    /// 更新称号: isMerge 时按 ID 合并进已有列表, 否则整体替换
    /// </summary>
    public void UpdateTitleData(List<TitleData> list, bool isMerge)
    {
        if (list == null)
        {
            return;
        }
        if (!isMerge)
        {
            m_TitleDatas = new List<TitleData>(list);
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            bool found = false;
            for (int j = 0; j < m_TitleDatas.Count; j++)
            {
                if (m_TitleDatas[j].ID == list[i].ID)
                {
                    m_TitleDatas[j] = list[i];
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                m_TitleDatas.Add(list[i]);
            }
        }
    }

    public void SetDressList(List<GoodsData> dressList)
    {
        m_DressList = dressList ?? new List<GoodsData>();
    }

    public void SetEquipedFashion(int fashion)
    {
        m_EquipedFashion = fashion;
    }
}
