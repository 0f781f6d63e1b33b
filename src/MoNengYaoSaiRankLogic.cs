/*
 * Shows a ranking window that builds its rows incrementally from a shared MoNengRankData. Open
 * resets the fields and loads the UI. Once loading finishes, InitRankItem creates up to PREINITNUM
 * rows from curId onward. Moving the scroll bar past 0.95 calls SpawnRankItem, which appends more
 * rows. HandleRankInfo and SetData fill the data; HandleRankInfo also builds rows at once if the
 * window is already up. Close resets every row created and drops the data.
 */
using UnityEngine;
using AldaRix.UIEngine;
using System.Collections.Generic;
public class MoNengYaoSaiRankLogic : TMUIBase
{
    #region Define var

    /// <summary>
    /// Also the threshold for the drag collider: it is enabled only once at least this many rows
    /// exist. With 8 rows it stays off; with 11 it is on.
    /// </summary>
    const int PREINITNUM = 11;  // 默认加载的个数
    const int SPAWNNUM = 5;    // 当滚动条滚动到底下时，生成SPAWNNUM个数的Item，以控制游戏的性能

    const string ItemGrid = "ItemGrid";
    const string scrollView = "scrollView";
    const string JiShaValue = "JiShaValue";
    const string RankValue = "RankValue";
    const string ItemPrefab = "ItemPrefab";
    const string ScrollBar = "ScrollBar";
    const string CloseBtn = "CloseBtn";
    const string dragscrollview = "dragscrollview";


    #region UI member
    UIGrid m_ItemGrid;
    GameObject m_ItemPrefab;
    UIScrollView m_scrollView;
    UILabel m_RankValue;
    UILabel m_JiShaValue;
    UIScrollBar m_ScrollBar;
    TMButton m_CloseBtn;
    GameObject m_dragscrollview;
    #endregion

    MoNengRankData data;
    /// <summary>
    /// Index of the next entry in data.rankItemList to turn into a row. Its value plus one is the
    /// rank number shown.
    /// </summary>
    int curId = 0;
    List<MoNengRankItem> rankItemList;
    #endregion
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_MoNengRank;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MainUI;
    }


    #region Base life function

    /// <summary>
    /// 打开
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }
        // Marks the window open directly instead of calling base.Open.
        base.m_bIsOpen = true;
        LoadStaticInfo();
        RequestRankInfo();
        LoadUIByPath(UIConst.UI_ACTIVITY_MONENGRANK_PATH);
        OpenForm();
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        GetComponent();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshStaticUI();
    }

    public override void Close()
    {
        base.Close();
        // Runs after base.Close. Rows created so far are reset, and the list is replaced by
        // LoadStaticInfo on the next Open.
        Reset();
    }

    void Reset()
    {
        curId = 0;
        data = null;
        if (rankItemList != null && rankItemList.Count > 0)
        {
            for (int i = 0; i < rankItemList.Count; i++)
            {
                rankItemList[i].Reset();
            }
        }
       
    }

    void GetComponent()
    {
        m_ItemGrid = GetGrid(ItemGrid);
        m_ItemPrefab = GetGameObject(ItemPrefab);
        m_scrollView = GetGameObject(scrollView).GetComponent<UIScrollView>();
        m_RankValue = GetLabel(RankValue);
        m_JiShaValue = GetLabel(JiShaValue);
        m_ScrollBar = GetGameObject(ScrollBar).GetComponent<UIScrollBar>();
        m_CloseBtn = GetTMButton(CloseBtn);
        m_CloseBtn.MouseLeftButtonUp = (GameObject s) =>
        {
            Close();
        }; 
        m_dragscrollview = GetGameObject(dragscrollview);
        // Every change of the scroll bar value is routed to SpawnRankItem, which ignores values at
        // or below 0.95.
        EventDelegate.Add(m_ScrollBar.onChange, SpawnRankItem);

    }

    void RefreshStaticUI()
    {
        // Expects data.rankItemList to have been set by HandleRankInfo or SetData before the load
        // finishes.
        InitRankItem();
        m_dragscrollview.GetComponent<BoxCollider>().enabled = rankItemList.Count < PREINITNUM ? false : true;
    }

    #endregion

    #region Init data

    void LoadStaticInfo()
    {
        // Existing data is kept, so a list given through SetData after Close and before Open
        // survives into this Open.
        if (data == null)
        {
            data = new MoNengRankData();
        }
        rankItemList = new List<MoNengRankItem>();
        curId = 0;

    }

    void RequestRankInfo()
    {
    }

    void InitRankItem()
    {
        // Stops early when the list runs out. Example: with 25 entries and curId 0, rows for
        // entries 0..10 are created with ranks 1..11, leaving curId at 11.
        for (int i = 0; i < PREINITNUM; i++)
        {
            if (curId > data.rankItemList.Count - 1)
            {
                break;
            }
            GameObject temp = Object.Instantiate(m_ItemPrefab, Vector3.zero, Quaternion.identity);
            temp.SetActive(true);
            MoNengRankItem item = temp.GetComponent<MoNengRankItem>();
            item.Init(data.rankItemList[curId], curId+1);
            rankItemList.Add(item);
            m_ItemGrid.AddChildToListBox(temp);
            curId++;
        }
        // 更新个人信息
        m_JiShaValue.text = data.myTotalAttack.ToString();
        m_RankValue.text = data.myId.ToString();
    }

    void SpawnRankItem()
    {
        if (m_ScrollBar.value <= 0.95f)
        {
            return;
        }
        if (curId > data.rankItemList.Count - 1)
        {
            return;
        }
        int start = curId;
        // The bound is inclusive, so one call can add up to SPAWNNUM + 1 = 6 rows. curId advances
        // with i, so curId + 1 equals i + 1, the rank shown.
        for (int i = start; i <= start + SPAWNNUM; i++)
        {
            if (i <= data.rankItemList.Count - 1)
            {
                GameObject temp = Object.Instantiate(m_ItemPrefab, Vector3.zero, Quaternion.identity);
                temp.SetActive(true);
                MoNengRankItem item = temp.GetComponent<MoNengRankItem>();
                item.Init(data.rankItemList[i], curId + 1);
                rankItemList.Add(item);
                m_ItemGrid.AddChildToListBox(temp);
                curId++;
            }
            else
            {
                break;
            }
        }
        m_dragscrollview.GetComponent<BoxCollider>().enabled = rankItemList.Count < PREINITNUM ? false : true;
    }

    //处理排行数据
    public void HandleRankInfo(long myTotalAttack , int myId, List<AngelTempleRankMini> itemList)
    {
        if (data == null) // 为避免错误，在反面的函数里面初始化
        {
            data = new MoNengRankData();
        }

        data.myId = myId;
        data.myTotalAttack = myTotalAttack;
        // The list is replaced, but curId is not reset.
        data.rankItemList = itemList;
        // Rows are appended after any already created, so a second call without Close continues
        // from curId with the new list. Before the UI exists, rows are built when it finishes loading.
        if (isOpen() && rankItemList != null && m_ItemGrid != null)
        {
            InitRankItem();
        }
    }

    /// <summary>
    /// 设置 rank data
    /// </summary>
    /// <param name="rankData"></param>
    public void SetData( List<AngelTempleRankMini> rankData)
    {
        if (data == null) // 为避免错误，在反面的函数里面初始化
        {
            data = new MoNengRankData();
        }
        data.rankItemList = rankData;
    }
    #endregion


}
