/*
 * Runs the enemy-list window, which loads its prefab by path when opened and hands the list work
 * to a FriendsPartPage component. InitializeComponent finds that component, and OnUILoadFinish
 * sets it up, attaches the search, menu and confirm handlers, then fills the list. The confirm
 * handler keeps the chosen entry's values in fields, shows a localized prompt, and on confirmation
 * either removes a friend or adds one by ID. RefreshData and AddItem use page, so they only work
 * after a successful load.
 */
using System;
using Server.Data;
using AldaRix.GameEngine;
using AldaRix.GameFramework;
using AldaRix.GameEngine.Logic;
using UnityEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Network;

public class FriendsUI_EnemyLogic : TMUIBase
{
    const string n_FriendsPartPage = "FriendsPartPage";

    UnityEngine.GameObject m_FriendsPartPage;
    FriendsPartPage page;

    long DbID = 0;
    int OperType = 0;
    int SubOperType = 0; 
    string RoleName = string.Empty;

    public FriendsUI_EnemyLogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FriendUIEnemy;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
       
        // An open window is closed first, so it is always rebuilt from a new load.
        if (isOpen())
        {
            Close();
        }

        base.Open();
        LoadUIByPath(UIConst.UI_Friends_EnemysPath);       

        OpenForm();
    }

    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// On a failed load the window closes and page stays null.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (bSuccess == false)
        {
            Close();
            return;
        }

        m_FriendsPartPage=GetGameObject(n_FriendsPartPage);
        page = m_FriendsPartPage.GetComponent<FriendsPartPage>();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        InitCtrl();

        InitTextInPrefabs();
        
        page.PageType = 2;
        page.InitTextInPrefabs();
        page.SearchEventHandler = new DPSelectedItemEventHandler(this.SearchEventHandler);
        page.ShowMenu = new DPSelectedItemEventHandler((s, e) =>
        {
            GTxtFrindMenuPart data = e.Data as GTxtFrindMenuPart;
            // The menu panel goes two depth levels above the page panel, so a page depth of 10
            // puts the menu at 12, before it is parented under the page.
            data.gameObject.GetComponent<UIPanel>().depth = page.panel.depth + 2;
            U3DUtils.AddChild(page.gameObject, data.gameObject);
        });

        page.ShowConfirmWinCallback = new DPSelectedItemEventHandler((s, e) =>
        {
            // The event values are kept in fields because the confirm callback reads them later
            // from there.
            DbID = e.MyID;
            OperType = e.Flag;
            SubOperType = e.IDType;
            RoleName = e.Title;

            // Convert.ToInt32 turns a null Data into 0.
            Int32 roleId = Convert.ToInt32(e.Data);
            string str = string.Empty;

            // With flag 1, three localized parts are joined, and SubOperType 0–2 picks the middle
            // part. Any other sub-type leaves the middle empty, and any other flag leaves the
            // prompt empty.
            if (e.Flag == 0)
            {
                str = TMLocalization.Get("STR_QUEDINGYAOJIANGGAIYONG352");
            }
            else if (e.Flag == 1)
            {
                string reStr = string.Empty;
                switch (SubOperType)
                {
                    case 0: reStr = TMLocalization.Get("STR_HAOYOU978"); break;
                    case 1: reStr = TMLocalization.Get("STR_PINGBI1712"); break;
                    case 2: reStr = TMLocalization.Get("STR_SUDI51"); break;
                }

                str = TMLocalization.Get("STR_DUIFANGYIZAININDE353") + reStr + TMLocalization.Get("STR_LIEBIAO5988");
            }

            DalbeNo.MessageBox(str
                                , (GameObject btn) =>
                                {
                                    // The confirm action checks the stored OperType: 0 removes
                                    // DbID, 1 adds by ID using roleId, and any other value does
                                    // nothing.
                                    if (OperType == 0)
                                    {
                                        GameInstance.Game.SpriteRemoveFriend(DbID);
                                    }
                                    else if (OperType == 1)
                                    {
                                        GameInstance.Game.SpriteAddFriendByID(DbID, roleId, SubOperType);
                                    }
                                }
                                , null);
        });

        RefreshData();
    }

    public override void Release()
    {
        base.Release();
    }

    void InitCtrl()
    {
    }

    void InitTextInPrefabs()
    {
    }

    private void SearchEventHandler(object sender, DPSelectedItemEventArgs e)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FriendUISearch);
        // The search window is opened first, and its logic is then fetched by type and given the
        // enemy search source.
        FriendsUI_SearchLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FriendUISearch) as FriendsUI_SearchLogic;
        logic.SetData(FriendsSearchResultDataSource.SearchEnemy);
    }

    public void RefreshData()
    {
        page.RefreshItemsListPerpage(false);
    }

    public void AddItem(FriendData data)
    {
        page.AddFriendItem(data);
    }
}
