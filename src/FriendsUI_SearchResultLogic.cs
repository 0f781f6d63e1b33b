/*
 * Shows a full-screen window of friend search or recommendation results, built on a
 * FriendRecommendPart component from the loaded prefab. Open closes any open instance, loads the
 * prefab and opens the form. InitializeComponent caches the mask and the part, and
 * InitializeComponent_Local resizes the part's layout for this window. The caller then runs
 * SetData, which hands the data source to the part, refreshes its list and fills the texts from
 * the shared Global.Data.FriendRecommendDataList. Close empties that shared list and gives the
 * blurred background texture back to UIManage.
 */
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


public class FriendsUI_SearchResultLogic: TMUIBase
{
    #region data
    protected const string  Mask = "Mask";
    protected const string  FriendRecommendUI = "FriendRecommendUI";

    protected UITexture m_Mask;
    protected GameObject m_FriendRecommendUI;

    FriendRecommendPart mFriendsListUI;
    private FriendsSearchResultDataSource mDataSourceType;
    #endregion
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FriendUISearchResult;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // Closing first runs the cleanup in Close, so a reopen starts with an empty recommend list
        // and no leftover blur texture.
        if(isOpen())
        {
            Close();
        }
        base.Open();

        LoadUIByPath(UIConst.UI_Friends_SearchResultPath);

        OpenForm();
    }

    public override void Close()
    {
        // SetData reads this shared list to choose between the list and the no-friend panel, so
        // clearing it here keeps old results out of the next open.
        if (Global.Data.FriendRecommendDataList != null)
        {
            Global.Data.FriendRecommendDataList.Clear();
        }

        SystemHelpMgr.OnAction(UIObjIDs.FriendRecommendPart, HelpStateEvents.Inactived);
        base.Close();

        // The blur texture is handed back as a RenderTexture. Setting mainTexture to null lets
        // InitializeComponent request a new blurred background on the next load, because it only
        // assigns one when the slot is empty.
        if(m_Mask && m_Mask.mainTexture)
        {
            UIEventListener.Get(m_Mask.gameObject).onClick = null;
            UIManage.GetInstance().ReleaseBlurSceneBackground(m_Mask.mainTexture as RenderTexture);
            m_Mask.mainTexture = null;
        }
    }
    
    /// <summary>
    /// If loading fails, the window closes and nothing is cached. On success, the blurred
    /// background is fetched only when the mask has no texture, which pairs with Close releasing
    /// it. SetData and InitializeComponent_Local use mFriendsListUI, so they depend on this method
    /// having run.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
        
        m_Mask = GetUITexture(Mask);
        m_FriendRecommendUI = GetGameObject(FriendRecommendUI);
        mFriendsListUI = m_FriendRecommendUI.GetComponent<FriendRecommendPart>();
        if (m_Mask != null && m_Mask.mainTexture == null)
        {
            m_Mask.mainTexture = UIManage.GetInstance().GetBlurUIBackground();
        }
    }

    /// <summary>
    /// Fixed sizes fit the shared FriendRecommendPart prefab to this window: the outer background
    /// is 1100 wide, and the inner sprite, title background and item background are all 800 wide.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        // 背景
        UISprite mainPanel = mFriendsListUI.btnClose.transform.parent.Find("Bak").GetComponent<UISprite>();
        mainPanel.width = 1100;
        UISprite sprite = mFriendsListUI.btnClose.transform.parent.Find("Bak/Sprite").GetComponent<UISprite>();
        sprite.width = 800;
        mFriendsListUI.btnClose.transform.localPosition = new Vector3(440, 231, 0);
        mFriendsListUI.btnClose.transform.parent.Find("GanTanHao").localPosition = new Vector3(-380, 185, 0);

        // 有推荐对象时
        UISprite titleBg = mFriendsListUI.haveFriendObj.transform.Find("TitleObj/TitleBg").GetComponent<UISprite>();
        titleBg.width = 800;
        mFriendsListUI.haveFriendObj.transform.Find("TitleObj/HuaWen").localPosition = new Vector3(-360, 0);
        mFriendsListUI.haveFriendObj.transform.Find("TitleObj/ZhuangShis/ZhuangShi1").localPosition = new Vector3(-330, 0);
        mFriendsListUI.haveFriendObj.transform.Find("TitleObj/ZhuangShis/ZhuangShi2").localPosition = new Vector3(-195, 0);
        mFriendsListUI.haveFriendObj.transform.Find("TitleObj/ZhuangShis/ZhuangShi3").localPosition = new Vector3(-37, 0);
        mFriendsListUI.haveFriendObj.transform.Find("TitleObj/ZhuangShis/ZhuangShi4").localPosition = new Vector3(250, 0);
        // NGUI's baseClipRegion is (centre x, centre y, width, height), so the list shows an
        // 800×280 area centred 17 units below the panel origin. This matches the 800 width used
        // for the title.
        mFriendsListUI.listBox.transform.parent.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, -17, 800, 280);

        mFriendsListUI.friendItemObj.GetComponent<FriendRecommendItem>().chkSelected.transform.localPosition = new Vector3(-325, 0, 0);
        mFriendsListUI.friendItemObj.GetComponent<FriendRecommendItem>().texBak.width = 800;
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        InitCtrl();
        InitTextInPrefabs();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    public override void Release()
    {
        base.Release();
    }

    #region Init

    private void InitCtrl()
    {
        // Clicking the blurred mask closes the window. Close removes this handler again before it
        // releases the mask texture.
        UIEventListener.Get(m_Mask.gameObject).onClick = delegate (UnityEngine.GameObject go)
        {
            Close();
        };
    }

    private void InitTextInPrefabs()
    {
    }
    #endregion

    public void SetData(FriendsSearchResultDataSource dataSourceType, SearchFriendData searchData)
    {
        mDataSourceType = dataSourceType;
        mFriendsListUI.SetFriendSearchDataSource(dataSourceType);
        // The check below runs after the refresh and reads the shared list. A null list counts as
        // no results, the same as an empty one.
        mFriendsListUI.RefreshCecommendList();

        string mNoFriendStr = TMLocalization.Get("STR_DANGQIANZANWUKETIAN5977");
        bool isHaveFriend = false;
        isHaveFriend = (Global.Data.FriendRecommendDataList != null && Global.Data.FriendRecommendDataList.Count > 0);
        mFriendsListUI.noFriendObj.gameObject.SetActive(!isHaveFriend);
        if (!isHaveFriend)
        {
            // The no-friend text is a format string, and its first placeholder gets the display
            // name for the current data source.
            mFriendsListUI._NoFriendMiaoShu.text = string.Format(mNoFriendStr, FriendsManager.GetNameStrByFriendType(dataSourceType));
        }

        string mTitleStr = TMLocalization.Get("STR_QINGZAIZUOCEGOUXUAN6001");
        mFriendsListUI._MiaoShu.text = string.Format(mTitleStr, FriendsManager.GetNameStrByFriendType(dataSourceType));
        // 标题
        mFriendsListUI._TitleLb.text = dataSourceType != FriendsSearchResultDataSource.Recommend ? TMLocalization.Get("STR_SOUSUOJIEGUO6002") : TMLocalization.Get("STR_YIJIANZHENGYOU412");
    }
}
