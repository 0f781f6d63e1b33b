/*
 * Lists players who have proposed to the local role. On load it first shows the empty state, then
 * asks MarrySystemUIManager for data. SetSearchRequestDatas then switches between the empty and
 * list panels, and fills rows cloned from a hidden template. The rows are reused across updates:
 * extra ones are hidden rather than destroyed.
 */
using Server.Data;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 求婚列表
/// </summary>
public class GetRequestMarryListUILogic : TMUIBase
{
    private const string n_CloseBtn = "CloseBtn";
    private const string n_NoRequest = "NoRequest";
    private const string n_HaveRequest = "HaveRequest";
    private const string n_RoleItem = "RoleItem";
    private const string n_listBox = "listBox";

    private TMButton m_CloseBtn;
    private GameObject m_NoRequest;
    private GameObject m_HaveRequest;
    private GameObject m_RoleItem;
    private UIGrid m_listBox;

    /// <summary>
    /// 列表的行(RoleItem的复制, 回应按钮打开答复求婚的界面)
    /// </summary>
    private List<TeamInviteRoleItem> m_ItemUIs = new List<TeamInviteRoleItem>();

    public GetRequestMarryListUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_GetRequestMarryListUI;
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
        LoadUIByPath(UIConst.UI_GETREQUESTMARRYLIST_PATH);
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
        m_NoRequest = GetGameObject(n_NoRequest);
        m_HaveRequest = GetGameObject(n_HaveRequest);
        m_RoleItem = GetGameObject(n_RoleItem);
        m_listBox = GetGrid(n_listBox);
        m_RoleItem.SetActive(false);
        // 旧界面的行已随它销毁
        m_ItemUIs.Clear();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // 打开时向服务器要向自己求婚的人(1071), 回复由 MarrySystemUIManager 交给 SetSearchRequestDatas
        SetSearchRequestDatas(null);
        MarrySystemUIManager.RequestDataList(true);
    }

    private void OnCloseBtnClick(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 向自己求婚的玩家
    /// </summary>
    public List<MarryApplyPlayerData> m_RequestDatas = new List<MarryApplyPlayerData>();

    public void SetSearchRequestDatas(List<MarryApplyPlayerData> datas)
    {
        // A null list is treated as empty.
        m_RequestDatas = datas ?? new List<MarryApplyPlayerData>();
        m_NoRequest.SetActive(m_RequestDatas.Count <= 0);
        m_HaveRequest.SetActive(m_RequestDatas.Count > 0);

        // Only missing rows are created: 2 rows and 5 entries create 3. With 5 rows and 2 entries
        // nothing is created, and the loop below hides the last 3.
        int needCreateCount = m_RequestDatas.Count - m_ItemUIs.Count;
        for (int i = 0; i < needCreateCount; ++i)
        {
            GameObject go = NGUITools.AddChild(m_listBox.gameObject, m_RoleItem);
            m_ItemUIs.Add(go.GetComponent<TeamInviteRoleItem>());
        }
        for (int i = 0; i < m_ItemUIs.Count; ++i)
        {
            m_ItemUIs[i].gameObject.SetActive(i < m_RequestDatas.Count);
            if (i < m_RequestDatas.Count)
            {
                m_ItemUIs[i].gameObject.name = m_RequestDatas[i].m_nRoleID.ToString();
                m_ItemUIs[i].SetData(m_RequestDatas[i]);
            }
        }
        // The grid is marked to lay its visible rows out again.
        m_listBox.repositionNow = true;
    }
}
