using Server.Data;
using AldaRix.GameEngine.Logic;
using System.Collections.Generic;
using UnityEngine;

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

    /// <summary>
    /// 列表的来源 (推荐 / 搜索结果)
    /// </summary>
    public FriendsSearchResultDataSource DataSource;

    private List<GameObject> m_Items = new List<GameObject>();

    public void SetFriendSearchDataSource(FriendsSearchResultDataSource dataSource)
    {
        DataSource = dataSource;
    }

    /// <summary>
    /// 按 Global.Data.FriendRecommendDataList 重建推荐列表, 每人一行 (friendItemObj 的复制)
    /// </summary>
    public void RefreshCecommendList()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            Destroy(m_Items[i]);
        }
        m_Items.Clear();
        List<FriendData> list = Global.Data.FriendRecommendDataList;
        bool hasFriend = list != null && list.Count > 0;
        if (haveFriendObj != null)
        {
            haveFriendObj.SetActive(hasFriend);
        }
        if (!hasFriend || listBox == null || friendItemObj == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = NGUITools.AddChild(listBox.gameObject, friendItemObj);
            go.SetActive(true);
            go.name = list[i].OtherRoleID.ToString();
            m_Items.Add(go);
        }
        listBox.repositionNow = true;
    }
}
