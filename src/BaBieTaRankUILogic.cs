/*
 * Shows a ranking of factions for the tower, with the player's own faction's rank, layer and time
 * summarised above the list. Open closes any earlier instance, loads the window prefab and opens
 * the form. OnUILoadFinish binds the named widgets through InitRankUI. InitializeComponent asks
 * BaBieTaDataManager for rank data on success and closes the window on failure. SetRankInfo then
 * fills the list from a data list. It uses the widgets bound by InitRankUI and does nothing while
 * the window is closed.
 */
using Mellalia.Contract;
using Server.Tools;
using System.Collections.Generic;
using UnityEngine;
using Mellalia.Contract.Data;
using AldaRix.GameEngine.Logic;


public class BaBieTaRankUILogic : AldaRix.UIEngine.TMUIBase
{


    /// <summary>
    /// Each n_ constant is the child object name that the Get* helpers in InitRankUI look up to
    /// fill the matching m_ field.
    /// </summary>
    protected const string n_btnClose = "btnClose";                         //! 关闭界面按钮
    protected const string n_QJBG = "QJBG";
    protected const string n_MiaoShu = "MiaoShu";
    protected const string n_MyRankLb = "MyRankLb";
    protected const string n_MyMultiKillLb = "MyMultiKillLb";
    protected const string n_RewardLb = "RewardLb";
    protected const string n_Mask = "Mask";
    protected const string n_NoRank = "NoRank";
    protected const string n_NotInRank = "NotInRank";
    protected const string n_NotInRank2 = "NotInRank2";
    protected const string n_HaveRank = "HaveRank";
    protected const string n_RankItem = "RankItem";
    protected const string n_listBox = "listBox";

    protected const string n_RewardNetImg = "RewardNetImg";
    private const int REWARD_TITLE_ID = 2004003; 

    protected TMButton m_btnClose;
    protected UISprite m_QJBG;
    protected UILabel m_MiaoShu;
    protected UILabel m_MyRankLb;
    protected UILabel m_MyMultiKillLb;
    protected UILabel m_RewardLb;
    protected UITexture m_Mask;
    protected GameObject m_NotInRank;
    protected GameObject m_NotInRank2;
    protected GameObject m_NoRank;
    protected GameObject m_HaveRank;
    protected GameObject m_RankItem;
    protected UIGrid m_listBox;
    
    protected ShowNetImage m_RewardNetImg;


    /// <summary>
    /// These names are looked up inside each cloned rank row passed to the Get* helpers by
    /// SetRankInfo, not under the window root.
    /// </summary>
    protected const string n_rankicon = "rankicon";
    protected const string n_ranknum = "ranknum";
    protected const string n_serverNameLb = "serverNameLb";
    protected const string n_zmNameLb = "zmNameLb";
    protected const string n_passLayerLb = "passLayerLb";
    protected const string n_passTimeLb = "passTimeLb";
    protected const string n_texBak = "texBak";



    protected UISprite m_rankicon;
    protected UILabel m_ranknum;
    protected UILabel m_serverNameLb;
    protected UILabel m_zmNameLb;
    protected UILabel m_passLayerLb;
    protected UILabel m_passTimeLb;
    protected GameObject m_texBak;

    private void OnbtnCloseClick(GameObject go)
    {
        Close();
    }
    /// <summary>
    /// Runs from OnUILoadFinish. It must run before SetRankInfo, which reads every field bound
    /// here.
    /// </summary>
    private void InitRankUI()
    {
        m_btnClose = GetTMButton(n_btnClose);
        m_QJBG = GetSprite(n_QJBG);
        m_MiaoShu = GetLabel(n_MiaoShu);
        m_MyRankLb = GetLabel(n_MyRankLb);
        m_MyMultiKillLb = GetLabel(n_MyMultiKillLb);
        m_RewardLb = GetLabel(n_RewardLb);
        m_Mask = GetUITexture(n_Mask);
        m_NotInRank = GetGameObject(n_NotInRank);
        m_NotInRank2 = GetGameObject(n_NotInRank2);
        m_NoRank = GetGameObject(n_NoRank);
        m_HaveRank = GetGameObject(n_HaveRank);
        m_RankItem = GetGameObject(n_RankItem);
        m_listBox = GetGrid(n_listBox);
        m_RewardNetImg = GetNetImage(n_RewardNetImg);
        
        m_btnClose.MouseLeftButtonUp = new ButtonUpEventHandler(OnbtnCloseClick);

        // The minimum layer from the system parameter table is appended straight after the
        // localized prefix, with no separator added here.
        m_MiaoShu.text = TMLocalization.Get("STR_SHANGBANGZUIDITONGGUAN354") + ConfigSystemParam.GetSystemParamIntNumByName("BaBieTaMinLayer");
        // Both not-on-the-list markers get the same sprite from the local atlas.
        NetAtlasManagerEx.SetAtlasAndSprite(m_NotInRank, Comm.NetAtlasName.local_Atlas, "WeiShangBang");
        NetAtlasManagerEx.SetAtlasAndSprite(m_NotInRank2, Comm.NetAtlasName.local_Atlas, "WeiShangBang");
    }
    
    /// <summary>
    /// A null or empty list shows only the NoRank panel. Otherwise the grid gets exactly one
    /// visible row per entry and each row is filled. The entry whose BHID equals the player's
    /// Faction drives the two summary labels.
    /// </summary>
    public void SetRankInfo(List<BabelTowerRankItemData> rankData)
    {
        if (!isOpen())
        {
            return;
        }
        // A 1-based rank; 0 means the player's faction was not found in the list.
        int myRank = 0;
        BabelTowerRankItemData otherFloorRankMy = null;
        bool bHaveRankData = null != rankData && rankData.Count > 0;
        if (bHaveRankData)
        {
            m_NoRank.SetActive(false);
            m_HaveRank.SetActive(true);
            int numDataRank = rankData.Count;
            // This counts every existing grid child, including rows hidden by an earlier call.
            int numRankItem = m_listBox.GetChildList().Count;

            // With 7 entries and 5 rows, 2 template clones are added. With 3 entries and 5 rows,
            // children 3 and 4 are hidden. Rows are reused and never destroyed.
            int addCount = numDataRank - numRankItem;
            if (addCount > 0)
            {
                for (int i = 0; i < addCount; i++)
                {
                    GameObject rankItemNew = NGUITools.AddChild(m_listBox.gameObject, m_RankItem);
                }
            }
            else
            {
                for (int i = numDataRank; i < numRankItem; i++)
                {
                    var child = m_listBox.GetChild(i);
                    if (child)
                    {
                        child.gameObject.SetActive(false);
                    }
                }
            }
            
            // Re-lays out the grid after rows were added or hidden, before any row is filled.
            m_listBox.Reposition();
            
            for (int i = 0; i < rankData.Count; i++)
            {
                // A null entry leaves its row as it was, neither activated nor refreshed. Its
                // index still uses up a rank number, because ranks come from the list position.
                if (null == rankData[i])
                {
                    continue;
                }
                // List order is taken as rank order. If several entries match the faction, the
                // last one wins.
                if (rankData[i].BHID == AldaRix.GameEngine.Logic.Global.Data.roleData.Faction)
                {
                    myRank = i + 1;
                    otherFloorRankMy = rankData[i];
                }
                // This assumes grid child order matches data index, which holds when rows are only
                // appended by AddChild.
                GameObject go = m_listBox.GetChild(i).gameObject;
                go.SetActive(true);

                UISprite rankicon = GetSprite(n_rankicon, go);
                UILabel ranknum = GetLabel(n_ranknum, go);
                UILabel serverNameLb = GetLabel(n_serverNameLb, go);
                UILabel zmNameLb = GetLabel(n_zmNameLb, go);
                UILabel passLayerLb = GetLabel(n_passLayerLb, go);
                UILabel passTimeLb = GetLabel(n_passTimeLb, go);
                GameObject texBak = GetGameObject(n_texBak, go);

                BabelTowerRankItemData floorRankItem = rankData[i];
                int curRank = i + 1;

                // Ranks 1 to 3 use an icon, so rank 2 gives "PaiMing_02". Rank 4 and above show
                // the number as text instead.
                if (curRank < 4)
                {
                    ranknum.gameObject.SetActive(false);
                    rankicon.gameObject.SetActive(true);
                    rankicon.spriteName = "PaiMing_0" + curRank;
                    rankicon.MakePixelPerfect();
                }
                else
                {
                    rankicon.gameObject.SetActive(false);
                    ranknum.gameObject.SetActive(true);
                    ranknum.text = curRank + string.Empty;
                }
                
                // The background shows on even ranks only (2, 4, 6…), which gives alternating
                // stripes.
                texBak.SetActive(curRank % 2 == 0);

                zmNameLb.text = floorRankItem.BHName;
                passTimeLb.text = UIHelper.FormatSecs3(floorRankItem.PassTime);
                passLayerLb.text = floorRankItem.PassLayer + string.Empty;

                // If server data or the server entry is missing, the label keeps whatever text the
                // reused row already had.
                if (null != AldaRix.GameEngine.Logic.Global.Data.ServerData)
                {
                    var serverInfo = AldaRix.GameEngine.Logic.Global.Data.ServerData.GetServerInfo(floorRankItem.ServerID);
                    if (null != serverInfo)
                    {
                        serverNameLb.text = serverInfo.strServerName;
                    }
                }
            }

            // The marker and the rank label are driven by myRank, so a missing faction clears the
            // label and shows the marker.
            if (myRank > 0)
            {
                m_NotInRank.SetActive(false);
                m_MyRankLb.text = myRank.ToString();
            }
            else
            {
                m_NotInRank.SetActive(true);
                m_MyRankLb.text = string.Empty;
            }

            // When no entry matches, this label's text is left unchanged and the second marker is
            // shown instead.
            if (null != otherFloorRankMy)
            {
                m_MyMultiKillLb.text = string.Format(TMLocalization.Get("STR_CENG355"),otherFloorRankMy.PassLayer,UIHelper.FormatSecs3(otherFloorRankMy.PassTime));
                m_NotInRank2.SetActive(false);
            }
            else
            {
                m_NotInRank2.SetActive(true);
            }
        }
        else
        {
            m_NoRank.SetActive(true);
            m_HaveRank.SetActive(false);
        }
    }





    #region 函数
    //------------------------------------------------------------------------

    /// <summary>
    /// 获取界面类型
    /// </summary>
    /// <returns></returns>
    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_BaBieTaRank;
    }

    /// <summary>
    /// 获取界面层次等级，N0TE：决定UILogic在的界面层次
    /// </summary>
    /// <returns></returns>
    public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
    {
        return AldaRix.UIEngine.E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// 打开UI界面
    /// </summary>
    public override void Open()
    {
        // Reopening an already open window closes it first, so the prefab is reloaded from a clean
        // state.
        if (this.isOpen())
        {
            this.Close();
        }

        base.Open();

        LoadUIByPath(UIConst.UI_BABIETA_RANK_PATH);
        
        //---------------------
        OpenForm();
    }


    /// <summary>
    /// 关闭UI界面
    /// </summary>
    public override void Close()
    {
        if (null != aTmUIPanel)
        {
            // The null check lets Close run even when no panel is set. Stopping coroutines first
            // keeps them from running against a closed window.
            aTmUIPanel.StopAllCoroutines();
        }

        base.Close();
    }


    /// <summary>
    /// 初始化UIComponent
    /// </summary>
    /// <param name="bSuccess"></param>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (bSuccess == false)
        {
            Close();
            return;
        }

        BaBieTaDataManager.RequestRankUIData(AldaRix.GameEngine.Logic.Global.Data.RoleID);
    }

    /// <summary>
    /// bSuccess is not checked here; a failed load is handled by InitializeComponent.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        InitRankUI();
    }

    /// <summary>
    /// 初始化所有组件
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        // Both markers are placed at the same local position, overriding the prefab layout.
        m_NotInRank.transform.localPosition = new Vector3(390f, 2f, 0);
        m_NotInRank2.transform.localPosition = new Vector3(390f, 2f, 0);
    }
    #endregion
}
