/*
 * Title window that keeps its own copy of the owned titles, the wearable title items and the worn
 * fashion id, and draws grids from them. Titles arrive from the role data when components
 * initialise, or later through UpdateTitleData, which replaces or merges them by ID and then
 * redraws. Drawing the titles is skipped while the window is closed. On load the window also draws
 * the dress list from UIGlobal and asks the server for the fashion list. Each row's button only
 * sends a put-on or take-off request and changes no local state.
 */
using System.Collections.Generic;
using Server.Data;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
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
        // Opening an already open window closes it first, so loading starts over.
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_CHENGHAO_PATH);
        OpenForm();
    }

    /// <summary>
    /// Runs when the components are built. It wires the close button and replaces any held title
    /// list with a copy of the role's titles.
    /// </summary>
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

    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshTitles();
        SetDressList(UIGlobal.ChengHaoData);
        // On the first open this shows 0, unless SetEquipedFashion has already run.
        GetLabel("Fashion_Lbl").text = m_EquipedFashion.ToString();
        // 称号/时装列表 (回复 FASHION_Respond)
        SendMessage(TCPGameServerCmds.CMD_SPR_GET_FASHION_SLIST, Global.Data.roleData.RoleID.ToString());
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
            // A copy is taken, so a later merge never changes the caller's list, such as the role
            // data's TitleDatas.
            m_TitleDatas = new List<TitleData>(list);
            RefreshTitles();
            return;
        }
        // Incoming entries replace held entries with the same ID or are appended. With held IDs
        // {3,5} and incoming {5,7}, the result is {3,5,7}, where the entry for 5 is replaced.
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
        RefreshTitles();
    }

    /// <summary>
    /// 拥有的称号, 一个一行: 名字(ChengHao.xml), 戴着的标记, 戴上/摘下按钮
    /// </summary>
    private void RefreshTitles()
    {
        // While the window is closed, m_TitleDatas is still updated and is drawn when the window
        // next opens.
        if (!isOpen())
        {
            return;
        }
        GameObject grid = GetGameObject("TitleGrid");
        GameObject template = GetGameObject("TitleItem");
        template.SetActive(false);
        TMTools.ClearAllChild(grid.transform);
        for (int i = 0; i < m_TitleDatas.Count; i++)
        {
            // titleID is a fresh local on each pass, so each button's delegate sends its own row's
            // ID.
            int titleID = m_TitleDatas[i].ID;
            ChengHaoVO vo = ConfigVO<ChengHaoVO>.Instance.GetData(titleID);
            GameObject go = NGUITools.AddChild(grid, template);
            go.name = titleID.ToString();
            go.SetActive(true);
            // A title with no config entry shows its numeric ID instead of a name.
            GetLabel("Name_Lbl", go).text = null != vo ? vo.Name : titleID.ToString();
            // The worn marker is shown only when IsUse is exactly 1.
            GetGameObject("Using", go).SetActive(m_TitleDatas[i].IsUse == 1);
            GetTMButton("UseBtn", go).MouseLeftButtonUp = delegate(GameObject btn)
            {
                // 戴上或摘下 (回复 Title_PutOnOroffRespond "称号:状态")
                SendMessage(TCPGameServerCmds.CMD_SPR_SETTITLESTATUS, string.Format("{0}:{1}", Global.Data.roleData.RoleID, titleID));
            };
        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    public void SetDressList(List<GoodsData> dressList)
    {
        // A null list clears the grid and leaves an empty list.
        m_DressList = dressList ?? new List<GoodsData>();
        GameObject grid = GetGameObject("DressGrid");
        GameObject template = GetGameObject("DressItem");
        template.SetActive(false);
        TMTools.ClearAllChild(grid.transform);
        for (int i = 0; i < m_DressList.Count; i++)
        {
            GameObject go = NGUITools.AddChild(grid, template);
            // Rows are named by the item's Id, while the label uses GoodsID.
            go.name = m_DressList[i].Id.ToString();
            go.SetActive(true);
            GetLabel("Name_Lbl", go).text = GoodsManager.GetGoodsNameByID(m_DressList[i].GoodsID);
        }
        grid.GetComponent<UIGrid>().Reposition();
    }

    public void SetEquipedFashion(int fashion)
    {
        m_EquipedFashion = fashion;
        // The label shows the raw id number, not a name.
        GetLabel("Fashion_Lbl").text = fashion.ToString();
    }
}
