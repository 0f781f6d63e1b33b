/*
 * Builds the recommendation or search-result list from Global.Data.FriendRecommendDataList and
 * sends friend requests for the ticked rows. Awake fills any reference left empty in the inspector
 * by looking up fixed child paths, hides the row template and wires the close and add buttons.
 * RefreshCecommendList destroys the old rows and adds one copy of the template per entry, keeping
 * m_Items and m_Datas at matching positions. OnBtnAddClick reads DataSource, set through
 * SetFriendSearchDataSource, to choose the list type for every request.
 */
using Server.Data;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 好友推荐 / 搜索结果列表: 每个角色一行 (friendItemObj 的复制, 名字和选择框), 勾选后点 BtnAdd 加入
/// 来源 (DataSource) 对应的名单. 控件是界面里同名的子对象 (见 Awake).
/// </summary>
public class FriendRecommendPart : MonoBehaviour
{

    public GameObject btnClose;
    public GameObject haveFriendObj;
    public GameObject noFriendObj;
    public UIGrid listBox;
    public GameObject friendItemObj;
    public UILabel _MiaoShu;
    public UILabel _NoFriendMiaoShu;
    public UILabel _TitleLb;
    public TMButton btnAdd;

    /// <summary>
    /// 列表的来源 (推荐 / 搜索结果)
    /// </summary>
    public FriendsSearchResultDataSource DataSource;

    /// <summary>
    /// m_Items and m_Datas are always filled and cleared together, so index i in one belongs to
    /// index i in the other.
    /// </summary>
    private List<GameObject> m_Items = new List<GameObject>();
    private List<FriendData> m_Datas = new List<FriendData>();

    private void Awake()
    {
        if (btnClose == null)
        {
            btnClose = FindChild("btnClose");
        }
        if (btnClose != null)
        {
            // 关闭按钮: 关掉搜索结果界面(关闭时清空推荐列表, 下一次搜索的回复重新设置)
            UIEventListener.Get(btnClose).onClick = delegate(GameObject go)
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FriendUISearchResult, false, false, true, true, null);
            };
        }
        if (haveFriendObj == null)
        {
            haveFriendObj = FindChild("HaveFriend");
        }
        if (noFriendObj == null)
        {
            noFriendObj = FindChild("NoFriend");
        }
        if (listBox == null)
        {
            GameObject go = FindChild("HaveFriend/ScrollView/listBox");
            // A missing grid leaves listBox null, and the refresh then stops after toggling the
            // panel and button.
            listBox = go != null ? go.GetComponent<UIGrid>() : null;
        }
        if (friendItemObj == null)
        {
            friendItemObj = FindChild("FriendRecommendItem");
            if (friendItemObj != null)
            {
                // 行模板: 先挂上行的脚本 (Awake 找到选择框和背景条), 再隐藏
                friendItemObj.GetComponent<FriendRecommendItem>();
                friendItemObj.SetActive(false);
            }
        }
        if (_MiaoShu == null)
        {
            _MiaoShu = FindLabel("HaveFriend/MiaoShu");
        }
        if (_NoFriendMiaoShu == null)
        {
            _NoFriendMiaoShu = FindLabel("NoFriend/NoFriendMiaoShu");
        }
        if (_TitleLb == null)
        {
            _TitleLb = FindLabel("TitleLb");
        }
        if (btnAdd == null)
        {
            GameObject go = FindChild("BtnAdd");
            btnAdd = go != null ? go.GetComponent<TMButton>() : null;
        }
        if (btnAdd != null)
        {
            btnAdd.MouseLeftButtonUp = OnBtnAddClick;
        }
    }

    private GameObject FindChild(string path)
    {
        Transform t = transform.Find(path);
        return t != null ? t.gameObject : null;
    }

    private UILabel FindLabel(string path)
    {
        GameObject go = FindChild(path);
        return go != null ? go.GetComponent<UILabel>() : null;
    }

    public void SetFriendSearchDataSource(FriendsSearchResultDataSource dataSource)
    {
        DataSource = dataSource;
    }

    /// <summary>
    /// 按 Global.Data.FriendRecommendDataList 重建推荐列表, 每人一行 (friendItemObj 的复制, 已勾选)
    /// </summary>
    public void RefreshCecommendList()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            // Rows are detached before Destroy, which Unity defers to the end of the frame, so the
            // grid does not lay them out together with the new rows.
            m_Items[i].transform.parent = null;
            Destroy(m_Items[i]);
        }
        m_Items.Clear();
        m_Datas.Clear();
        List<FriendData> list = Global.Data.FriendRecommendDataList;
        // A null or empty list hides the result panel and the add button.
        bool hasFriend = list != null && list.Count > 0;
        if (haveFriendObj != null)
        {
            haveFriendObj.SetActive(hasFriend);
        }
        if (btnAdd != null)
        {
            btnAdd.gameObject.SetActive(hasFriend);
        }
        if (!hasFriend || listBox == null || friendItemObj == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = NGUITools.AddChild(listBox.gameObject, friendItemObj);
            go.SetActive(true);
            // Each row is named after the other role's ID.
            go.name = list[i].OtherRoleID.ToString();
            Transform nameObj = go.transform.Find("Name");
            UILabel nameLb = nameObj != null ? nameObj.GetComponent<UILabel>() : null;
            if (nameLb != null)
            {
                nameLb.text = list[i].OtherRoleName;
            }
            FriendRecommendItem item = go.GetComponent<FriendRecommendItem>();
            if (item != null && item.chkSelected != null)
            {
                // Every new row starts ticked, so pressing add without changes sends a request for
                // everyone listed.
                item.chkSelected.value = true;
            }
            m_Items.Add(go);
            m_Datas.Add(list[i]);
        }
        // repositionNow makes the grid lay out the rows on its next update.
        listBox.repositionNow = true;
    }

    /// <summary>
    /// 勾选的角色: 搜索宿敌 / 屏蔽时加入那个名单, 其余为加好友 (对方同意后成为好友)
    /// </summary>
    private void OnBtnAddClick(GameObject go)
    {
        int friendType = FriendsManager.FRIEND_TYPE_FRIEND;
        if (DataSource == FriendsSearchResultDataSource.SearchShield)
        {
            // The shield search sends type 1 and the enemy search sends FriendType.Enemy. Any
            // other source, including recommendations, uses the friend type.
            friendType = 1;
        }
        else if (DataSource == FriendsSearchResultDataSource.SearchEnemy)
        {
            friendType = (int)FriendType.Enemy;
        }
        int count = 0;
        for (int i = 0; i < m_Items.Count; i++)
        {
            FriendRecommendItem item = m_Items[i].GetComponent<FriendRecommendItem>();
            // Rows whose component or toggle cannot be found are skipped, so only ticked rows send
            // requests.
            if (item != null && item.chkSelected != null && item.chkSelected.value)
            {
                GameInstance.Game.SpriteAddFriend(m_Datas[i].OtherRoleID, m_Datas[i].OtherRoleName, friendType);
                count++;
            }
        }
        // If nothing is ticked, no request is sent and a hint asks the player to tick someone.
        if (count == 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_QINGGOUXUANXIANGYAOCAO5997"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
    }
}
