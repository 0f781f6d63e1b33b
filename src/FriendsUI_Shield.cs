/*
 * Shows a full-screen friends page through a FriendsPartPage component and answers the page's
 * requests. OnUILoadFinish sets the page type to 1 and wires three callbacks. The search callback
 * opens the search window with the SearchShield source. The menu callback attaches a popup menu
 * above the page. The confirm callback stores the event values and shows a message box whose
 * confirm action removes or adds the entry. GTxtFrindMenuPart is the popup menu: it keeps parallel
 * id and text lists and writes them into prebuilt GTxtMenuItem slots.
 */
using System;
using System.Collections.Generic;
using Server;
using Server.Data;
using ProtoBuf;


using AldaRix.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Scene;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;

using UnityEngine;

using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;

public class FriendsUI_ShieldLogic: TMUIBase
{
    #region data
    private const string n_FriendsPartPage = "FriendsPartPage";

    private GameObject m_FriendsPartPage;
    private FriendsPartPage page;

    /// <summary>
    /// These four fields are written by ShowConfirmWinCallback and read later in the message box's
    /// confirm action. The action therefore uses the values from the most recent confirm request.
    /// </summary>
    private long DbID;
    private int OperType;
    private int SubOperType;
    private string RoleName = string.Empty;
    #endregion
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FriendUIShield;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        if(isOpen())
        {
            Close();
        }
        base.Open();

        LoadUIByPath(UIConst.UI_Friends_ShieldsPath);

        OpenForm();
    }

    public override void Close()
    {
        base.Close();
    }
    
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
        
        m_FriendsPartPage = GetGameObject(n_FriendsPartPage);
        page = m_FriendsPartPage.GetComponent<FriendsPartPage>();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        InitCtrl();
        InitTextInPrefabs();
        page.PageType = 1;
        page.InitTextInPrefabs();
        // The page type and handlers are set before RefreshData, so the first fill of the list
        // already runs with them in place.
        page.SearchEventHandler = new DPSelectedItemEventHandler(SearchEventHandler);
        page.ShowMenu = delegate(object s, DPSelectedItemEventArgs e)
        {
            GTxtFrindMenuPart menu = e.Data as GTxtFrindMenuPart;
            // NGUI draws higher panel depths on top, so setting the menu two above the page's
            // panel makes it render over the list once it is parented to the page.
            menu.gameObject.GetComponent<UIPanel>().depth = page.panel.depth + 2;
            U3DUtils.AddChild(page.gameObject, menu.gameObject, false, false);
        };
        page.ShowConfirmWinCallback = delegate (object s, DPSelectedItemEventArgs e)
        {
            DbID = e.MyID;
            OperType = e.Flag;
            SubOperType = e.IDType;
            RoleName = e.Title;
            // roleId is a local variable captured by the confirm action, unlike the other values,
            // which are read back from the fields.
            int roleId = Convert.ToInt32(e.Data);
            string mMsg = string.Empty;
            // Flag 0 builds the remove prompt and Flag 1 builds the add prompt. Any other flag
            // leaves the message empty, and the confirm action then does nothing.
            if (e.Flag == 0)//移除
            {
                mMsg = TMLocalization.Get("STR_QUEDINGYAOJIANGGAIYONG6003");
            }
            else if (e.Flag == 1) //加入
            {
                string str1 = string.Empty;
                // SubOperType 0, 1 or 2 chooses which list name goes into the prompt. Any other
                // value leaves str1 empty, so the message is only the prefix joined to the suffix.
                switch (SubOperType)
                {
                    case 0:
                        str1 = TMLocalization.Get("STR_HAOYOU978");
                        break;
                    case 1:
                        str1 = TMLocalization.Get("STR_PINGBI1712");
                        break;
                    case 2:
                        str1 = TMLocalization.Get("STR_SUDI51");
                        break;
                    default:
                        break;
                }
                mMsg = TMLocalization.Get("STR_DUIFANGYIZAININDE6004") + str1 + TMLocalization.Get("STR_LIEBIAO5988");
            }
            // Only the confirm delegate is supplied. OperType 0 removes by DbID, and OperType 1
            // adds using DbID, roleId and SubOperType.
            DalbeNo.MessageBox(mMsg, (o) => {
                if (OperType == 0)
                {
                    GameInstance.Game.SpriteRemoveFriend(DbID);
                }
                else if (OperType == 1)
                {
                    GameInstance.Game.SpriteAddFriendByID(DbID, roleId, SubOperType);
                }
            }, null, string.Empty, string.Empty, true, -1);
        };
        RefreshData();
    }

    public override void Release()
    {
        base.Release();
    }

    #region Init

    private void InitCtrl()
    {
    }

    private void InitTextInPrefabs()
    {
    }

    private void SearchEventHandler(object sender, DPSelectedItemEventArgs e)
    {
        // The search window is opened first and then fetched by type, so that SetData runs on the
        // live instance with the SearchShield source.
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FriendUISearch, true, false, true, true, null);

        FriendsUI_SearchLogic searchLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FriendUISearch) as FriendsUI_SearchLogic;
        searchLogic.SetData(FriendsSearchResultDataSource.SearchShield);
    }
    #endregion
    public void RefreshData()
    {
        // Rebuilds the page's current list. RefreshData is public so other code can refresh the
        // page after a change.
        page.RefreshItemsListPerpage(false);
    }

    /// <summary>
    /// Hands a single FriendData to the page without rebuilding the whole list.
    /// </summary>
    public void AddItem(FriendData data)
    {
        page.AddFriendItem(data);
    }
}

/// <summary>
/// A popup menu on a clickable background. Entries are queued with AddMenuItem and then written
/// into the ListItem slots by RenderMenuUpdate. A click on an entry is passed on through
/// MenuItemClick, and dismissing the menu is reported through MenuItemSelece.
/// </summary>
public class GTxtFrindMenuPart : MonoBehaviour
{
    public UITable MenuList;
    public UISprite Bak;
    Transform BakTrans;
    public EventHandler MenuItemClick;
    public EventHandler MenuItemSelece;
    private int _SelectIndex;
    private int _ItemHeight;
    /// <summary>
    /// ItemIDList and ItemTextList are parallel lists that share one index, and ItemCount is taken
    /// from the id list.
    /// </summary>
    List<int> ItemIDList = new List<int>();
    List<string> ItemTextList = new List<string>();
    public List<GTxtMenuItem> ListItem = new List<GTxtMenuItem>();

    public bool Visibility
    {
        get
        {
            return gameObject.activeSelf;
        }
        set
        {
            gameObject.SetActive(value);
        }
    }
    private void Awake()
    {
        BakTrans = Bak.transform;
        UIEventListener.Get(Bak.gameObject).onClick = ClickBak;
    }
    /// <summary>
    /// The menu only hides and raises MenuItemSelece, with null arguments, when it is visible, so a
    /// click while it is hidden does nothing.
    /// </summary>
    public void ClickBak(GameObject g)
    {
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            if (MenuItemSelece != null)
                MenuItemSelece(this, null);
        }
    }
    public int ItemCount
    {
        get
        {
            return ItemIDList.Count;
        }

    }

    public int SelectIndex
    {
        get { return _SelectIndex; }
        set
        {
            _SelectIndex = value;
            GTxtMenuItem Item = null;
            // Every child of MenuList must carry a GTxtMenuItem, because each one's background is
            // switched off.
            List<Transform> List = MenuList.GetChildList();
            for (int i = 0; i < List.Count; i++)
            {
                Item = List[i].GetComponent<GTxtMenuItem>();
                Item.BakVisible = false;
            }
        }
    }
    public int ItemHeight
    {
        set
        {

            _ItemHeight = value;
        }
    }
    public void AddMenuItem(int id, string text)
    {
        ItemIDList.Add(id);
        ItemTextList.Add(text);
    }
    /// <summary>
    /// Entries are copied by index into ListItem, so ListItem needs at least as many slots as
    /// ItemIDList has entries. Slots past that count are not changed.
    /// </summary>
    public void RenderMenuUpdate()
    {
        for (int i = 0; i < ItemIDList.Count; i++)
        {
            GTxtMenuItem Item = ListItem[i];
            Item.gameObject.SetActive(true);
            Item.MenuItemID = ItemIDList[i];
            Item.MenuItemText = ItemTextList[i];
            Item.MenuItemClick = MyMenuItemClick;
            Item.BakVisible = false;
        }
    }
    public void RenderMenu()
    {


    }
    /// <summary>
    /// Nothing happens unless a MenuItemClick handler is set. SelectIndex receives the item's
    /// MenuItemID, not its position in the list, and e is passed as EventArgs, which becomes null
    /// if e is of another type.
    /// </summary>
    private void MyMenuItemClick(object sender, object e)
    {
        if (MenuItemClick != null)
        {
            GTxtMenuItem MenuItem = sender as GTxtMenuItem;
            SelectIndex = MenuItem.MenuItemID;
            MenuItemClick(sender, e as EventArgs);
        }
    }
}
