/*
 * Two NGUI list-item behaviours for a player's own servers. MyServerHeadInGameItem shows one
 * role's level and class portrait through setters that write straight into optional widgets.
 * MyServerInGameItem shows a server's name and status sprite, and raises DPSelectedItem with the
 * server record when clicked. Init resets the row and wires the click, then SetServerInfor fills
 * it.
 */
using UnityEngine;
using Server.Data;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using Client;

public class MyServerHeadInGameItem : MonoBehaviour
{
    [SerializeField]
    private UILabel LevelLabel;
    [SerializeField]
    private ShowNetImage HeadTexture;

    private int _level = 0;
    /// <summary>
    /// The backing field is updated even when LevelLabel is unassigned. The label text is the
    /// localized "STR_JI1986" format, with the level as argument {0}.
    /// </summary>
    public int Level
    {
        get
        {
            return _level;
        }
        set
        {
            _level = value;
            if (LevelLabel != null)
            {
                LevelLabel.text =string.Format(TMLocalization.Get("STR_JI1986"), value);
            }
        }
    }
    /// <summary>
    /// This property is write-only. The icon is looked up from the ID returned by
    /// Global.CalcOriginalOccupationID, not from the raw value.
    /// </summary>
    public int Occ
    {
        set
        {
            if (HeadTexture != null)
            {
                HeadTexture.URL = ZhuanZhiDataManager.GetOccupationHeadIcon(Global.CalcOriginalOccupationID(value));
            }
        }
    }
}
public class MyServerInGameItem : MonoBehaviour
{
    public DPSelectedItemEventHandler DPSelectedItem;

    [SerializeField]
    private UILabel ServerNameLabel;
    [SerializeField]
    private UISprite ServerState;
    [SerializeField]
    private UIGrid gridRoleList;


    private BuffServerInfo serverInfo;
    /// <summary>
    /// serverInfo stays null until SetServerInfor runs, so a click before then sends null as Data.
    /// </summary>
    private void OnClickItem(GameObject obj)
    {
        if (this.DPSelectedItem != null)
        {
            DPSelectedItemEventArgs dpSelectedItemEventArgs = new DPSelectedItemEventArgs();
            dpSelectedItemEventArgs.ID = 1;
            dpSelectedItemEventArgs.Data = serverInfo;
            this.DPSelectedItem(this, dpSelectedItemEventArgs);
        }
    }
    public void Init()
    {
        UIEventListener.Get(gameObject).onClick = OnClickItem;
        if (ServerNameLabel != null)
        {
            ServerNameLabel.text = string.Empty;
        }
        if (ServerState != null)
        {
            ServerState.spriteName = string.Empty;
        }
        if (gridRoleList != null)
        {
            // Sorting is turned off so that children keep their insertion order when the grid
            // repositions.
            gridRoleList.sorting = UIGrid.Sorting.None;
            gridRoleList.Clear();
        }
    }
    
    
    //设置服务器的信息：服务器名、服务器状态，角色列表信息
    public void SetServerInfor(BuffServerInfo info, GameObject m_MyServerItemHeadPrefab)
    {
        serverInfo = info;
        if (gridRoleList != null)
        {
            gridRoleList.Clear();
            gridRoleList.repositionNow = true;
        }
        if (ServerNameLabel != null)
        {
            ServerNameLabel.text = info.strServerName;
        }
        if (ServerState != null)
        {
            int state = info.nStatus;
            // This mapping matches MyFriendInGameItem.SetServerState, including newstatus "1"
            // overriding statuses 1 and 3.
            if (state == 7)
                ServerState.spriteName = "weihu";
            else if (state == 6 || info.newstatus == "1")//完美服（0）畅通服（1） 
                ServerState.spriteName = "tongchang";
            else if (state == 1)
                ServerState.spriteName = "yongji";
            else if (state == 3)
                ServerState.spriteName = "baoman";
            else
                ServerState.spriteName = "tongchang";
        }
    }
}
