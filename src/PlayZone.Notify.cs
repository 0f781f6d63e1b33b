/*
 * Handles server replies for the friend list, friend requests, one-key friend search, system
 * notices, common broadcasts, bulletins and mail. Each handler reads either a deserialized byte
 * payload or the string fields of a MUSocketConnectEventArgs. It then updates shared lists on
 * Global.Data, pushes the new data into a UI window only when that window reports it is open, and
 * reports results through HintMainText or the chat box. Friend handlers also keep the IsEnemy flag
 * of visible role sprites in step with the stored friend types.
 */
using System;
using System.Collections.Generic;

using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using Server.Data;

using UnityEngine;
using Server.Tools;
using AldaRix.GameEngine.GameCore;
using AldaRix.UIEngine;
using AldaRix.GameFramework.Logic;
using Server.Protocol;

public partial class PlayZone { 
    /// <summary>
    /// Maps the result-code text "0" to "10" onto the integers of the same value. It is built
    /// lazily on the first FriendRequestRespondMsg and shared by every PlayZone. Any other code
    /// text finds no entry and yields no message.
    /// </summary>
    static Dictionary<string, int> _FriendRequestRespondMsgDic;

    /// <summary>
    /// Turns a friend-request result code into a localized hint. Most cases place friendName into
    /// the template's first placeholder. Codes with no case leave content empty, so nothing is
    /// shown.
    /// </summary>
    void FriendRespondMsg(FriendRequestResultCode result, string friendName)
    {
        string title = string.Empty;
        string content = string.Empty;

        switch (result)
        {
            case FriendRequestResultCode.FRRC_REFUSE:
                {
                    content = string.Format(TMLocalization.Get("STR_JUJUENINDEHAOYOU4511"), friendName);
                }
                break;
            case FriendRequestResultCode.FRRC_PASS:
                {
                    content = string.Format(TMLocalization.Get("STR_CHENGGONGTIANJIAWEIHAO4512"), friendName);
                }
                break;
            case FriendRequestResultCode.FRRC_OTHER_FRIEND_LIMIT:
                {
                    content = string.Format(TMLocalization.Get("STR_HAOYOUYIMANTIANJIA4513"), friendName);
                }
                break;
            case FriendRequestResultCode.FRRC_MY_FRIEND_LIMIT:
                {
                    content = TMLocalization.Get("STR_HAOYOUYIMANQINGXIAN4514");
                }
                break;
            case FriendRequestResultCode.FRRC_OTHER_NOT_ONLINE:
                {
                    content = string.Format(TMLocalization.Get("STR_BUZAIXIANTIANJIAHAO4515"), friendName);
                }
                break;
            case FriendRequestResultCode.FRRC_EACH_FRIEND:
                {
                    content = string.Format(TMLocalization.Get("STR_YICHENGWEININDEHAO4516"), friendName);
                }
                break;
            case FriendRequestResultCode.FRRC_ALREADY_FRIEND:
                {
                    content = string.Format(TMLocalization.Get("STR_YIJINGSHININDEHAO4517"), friendName);
                }
                break;
            case FriendRequestResultCode.FRRC_REPEAT_REQUEST:
                {
                    content = string.Format(TMLocalization.Get("STR_NINYIJINGXIANGTICHU4518"), friendName);
                }
                break;
            case FriendRequestResultCode.FRRC_NO_SELECT_FRIEND:
                {
                    content = TMLocalization.Get("STR_QINGXUANZEXUYAOCAO4519");
                }
                break;
            case FriendRequestResultCode.FRRC_FRIEND_NO_OPEN:
                // The placeholder template is only used when a name is available; a null or empty
                // name falls back to the plain text.
                if (string.IsNullOrEmpty(friendName))
                {
                    content = TMLocalization.Get("STR_HAOYOUGONGNENGWEIKAI4520");
                }
                else
                {
                    content = string.Format(TMLocalization.Get("STR_HAOYOUGONGNENGWEIKAI4521"), friendName);
                }
                break;
            case FriendRequestResultCode.FRRC_OK:
                {
                    content = TMLocalization.Get("STR_CHENGGONGFASONGQINGQIU4522");
                }
                break;
            case FriendRequestResultCode.FRRC_APPLYLIST_FULL:
                {
                    content = string.Format(TMLocalization.Get("STR_HAOYOUSHENQINGLIEBIAO4523"), friendName );
                }
                break;
            case FriendRequestResultCode.FPRC_EXIST_IN_TARGET:
                {
                    content = string.Format( TMLocalization.Get("STR_NINYIBEILARUSU227"), friendName );
                } break;

            case FriendRequestResultCode.FPRC_EXIST_IN_OTHER_BLACK:
                {
                    content = string.Format(TMLocalization.Get("STR_NINYIBEILARUPING4525"), friendName );
                } break;
            case FriendRequestResultCode.FPRC_EXIST_IN_OTHER_ENEMY:
                {
                    content = string.Format(TMLocalization.Get("STR_NINYIBEILARUSU228"), friendName );
                } break;
            case FriendRequestResultCode.FRRC_BLACK_LIST_LIMIT:
                {
                    content = TMLocalization.Get("STR_PINGBIRENSHUYIDA4527");
                } break;
        }

        // Guards against result codes that produced no text, so an empty hint is never displayed.
        if (!string.IsNullOrEmpty(content))
        {
            HintMainText(content, 0, MainHintLogic.HintIconType.Goods, -1, -1);//提示
        }
    }

    /// <summary>
    /// Applies the server's answer to an add-friend request. A negative DbID means failure and
    /// selects a hint. Otherwise the entry is inserted or replaced in FriendDataList by DbID,
    /// removed from the recommendation list if it is new, and announced. The friends UI is
    /// refreshed on both paths.
    /// </summary>
    void ADDFRIENDRespond(MUSocketConnectEventArgs e)
    {        
        FriendData fdata = DataHelperEx.BytesToObject<FriendData>(e.bytesData, 0, e.bytesData.Length);
        // When the payload cannot be deserialized, the check fails and the handler stops before
        // touching any list.
        if (!AssertNetworkException((null != fdata), e.CmdID, null)){
			return;
		}
        if( fdata.DbID< 0)
        {
            // Each of the three negative values picks its own hint. Any other negative DbID shows
            // nothing but still reaches the UI refresh at the end.
            if (fdata.DbID == -10000)
            {
                HintMainText(TMLocalization.Get("STR_WEIZHAODAOGAIYONGHU4528"), 0, MainHintLogic.HintIconType.Goods, -1, -1); 
            }
            else if (fdata.DbID == -10001)
            {
                int maxCount = 0;
                string titleContent = string.Empty;

                // FriendType selects the list label and the cap shown in the hint: 0 gives 50, 1
                // and every other value give 20. For example, FriendType 1 formats the second
                // label and 20 into the template.
                switch(fdata.FriendType)
                {
                    case 0:
                        {
                            maxCount = 50;
                            titleContent = TMLocalization.Get("STR_HAOYOU978");
                        }break;
                    case 1:
                        {
                            maxCount = 20;
                            titleContent = TMLocalization.Get("STR_PINGBI1712");
                        }break;
                    default:
                        {
                            maxCount = 20;
                            titleContent = TMLocalization.Get("STR_SUDI51");
                        }break;
                }

                HintMainText(string.Format(TMLocalization.Get("STR_DADAOLIAOZUIDAGE4529"), titleContent, maxCount ), 0, MainHintLogic.HintIconType.Goods, -1, -1); 
            }
            else if (fdata.DbID == -10002)
            {
                HintMainText(TMLocalization.Get("STR_YIJINGSHIHAOYOULIAO4530"), 0, MainHintLogic.HintIconType.Goods, -1, -1); 
            }
		}
        else
        {
            // Creates the list on demand so the Add below always has a target.
            if (null == Global.Data.FriendDataList)
			{
                Global.Data.FriendDataList = new List<FriendData>();
            }
            int index = -1;	
            // Linear search by DbID. Every entry visited up to and including the match also has
            // its sprite's IsEnemy flag refreshed, because that update runs before the DbID
            // comparison.
            for (int i = 0; i < Global.Data.FriendDataList.Count; i++)
            {
                FriendData _fdata = Global.Data.FriendDataList[i];
                if (null != _fdata)
                {
                    RoleSpriteBase otherRole = ObjectsManager.FindSprite(_fdata.OtherRoleID) as RoleSpriteBase;
                    if (null != otherRole)
                    {
                        otherRole.IsEnemy = _fdata.FriendType == (int)FriendType.Enemy;
                    }
                }

                if (Global.Data.FriendDataList[i].DbID == fdata.DbID)
                {
                    index = i;
                    break;
                }
            }


            // An existing entry is replaced in place so list order is kept; an unseen DbID is
            // appended.
            if (index >= 0)
            {
                Global.Data.FriendDataList[index] = fdata;
            }
            else
            {
                Global.Data.FriendDataList.Add(fdata);
                // Only newly added friends are taken out of the recommendation list, matched by
                // role ID (m_nRoleID against OtherRoleID).
                if (null != Global.Data.FriendRecommendDataList)
                {
                    int removeIndex = Global.Data.FriendRecommendDataList.FindIndex((a) => {
                        return a.m_nRoleID == fdata.OtherRoleID;    
                    });

                    // FindIndex returns -1 when no recommendation matches, so this check skips the
                    // removal in that case.
                    if(removeIndex >= 0 && removeIndex < Global.Data.FriendRecommendDataList.Count)
                    {
                        Global.Data.FriendRecommendDataList.RemoveAt(removeIndex);
                    }

                    // Redraws an open search-result window as the one-key list, using the current
                    // SearchFriendDataList.
                    FriendsUI_SearchResultLogic searchResult = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FriendUISearchResult) as FriendsUI_SearchResultLogic;
                    if (null != searchResult && searchResult.isOpen())
                    {
                        searchResult.SetData( FriendsSearchResultDataSource.OneKeyFriends, Global.Data.SearchFriendDataList);
                    }
                }
            }
            // Runs for both replaced and appended entries.
            FriendsManager.AddFriendsItem(fdata);
            
            string addfriendMsgString = string.Empty;

            // Uses the same FriendType-to-label mapping as the limit hint above: 0, 1, then
            // everything else.
            switch(fdata.FriendType)
            {
                case 0:
                    {
                        addfriendMsgString = TMLocalization.Get("STR_HAOYOU978");
                    }
                    break;
                case 1:
                    {
                        addfriendMsgString = TMLocalization.Get("STR_PINGBI1712");
                    }
                    break;
                default:
                    {
                        addfriendMsgString = TMLocalization.Get("STR_SUDI51");
                    }break;
            }

            // StringUtil.substitute fills the template with the other role's name followed by the
            // list label.
            HintMainText(StringUtil.substitute(TMLocalization.Get("STR_TIANJIADAOLIEBIAOZHONG4531"), fdata.OtherRoleName, addfriendMsgString), 0, MainHintLogic.HintIconType.Goods, -1, -1); 
        }
        // Runs on every path, including the failure hints.
        FriendsManager.RefreshFriendsUI();
    }

    /// <summary>
    /// Removes a friend entry. Exactly three fields are expected: field 0 is the DbID and field 2
    /// is a status value. Field 1 is not read here.
    /// </summary>
    void REMOVEFRIENDRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException((e.fields.Length == 3), e.fields.Length, (TCPGameServerCmds)e.CmdID))
		{
			return;
		}
        
        // Convert.ToInt32 throws on text that is not a number. A negative status skips the removal
        // and the hint, but the UI is still refreshed.
        int tagid = Convert.ToInt32(e.fields[2]);
        if (tagid >= 0)
        {
            int _dbid = Convert.ToInt32(e.fields[0]);

            if (null != Global.Data.FriendDataList)
            {
                for (int i = 0; i < Global.Data.FriendDataList.Count; i++)
                {
                    // Any entry whose DbID matches the removed one is dropped; RemoveRange(i, 1)
                    // removes the single element at i.
                    if (Global.Data.FriendDataList[i].DbID == _dbid) 
                    {
                        Global.Data.FriendDataList.RemoveRange(i, 1);
                    }
                }
            }
            HintMainText(TMLocalization.Get("STR_SHANCHUCHENGGONG4532"), 0, MainHintLogic.HintIconType.Goods, -1, -1); 
        }

        FriendsManager.RefreshFriendsUI();
    }

    /// <summary>
    /// Replaces the whole friend list with the server's copy. It keeps the old list so that sprites
    /// of players who left the list, or changed type, get their enemy flag recomputed.
    /// </summary>
    void GETFRIENDSRespond(MUSocketConnectEventArgs e)
    {
        // The snapshot must be taken before the assignment below; otherwise the old role IDs are
        // lost.
        FriendData[] oldArray = null;
        if (null != Global.Data.FriendDataList && Global.Data.FriendDataList.Count > 0)
        {
            oldArray = new FriendData[Global.Data.FriendDataList.Count];
            Global.Data.FriendDataList.CopyTo(oldArray);
        }

        // The deserialized list may be null, which the later loops check for.
        Global.Data.FriendDataList = DataHelperEx.BytesToObject<List<Server.Data.FriendData>>(e.bytesData, 0, e.bytesData.Length);
        FriendsManager.RefreshFriendsUI();
        //刷新好友界面

        XuanShangTaskUILogic xstaskLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_XuanShangTask) as XuanShangTaskUILogic;
        // The task window only re-reads the friend list while it is open.
        if (null != xstaskLogic)
        {
            if (xstaskLogic.isOpen())
            {
                xstaskLogic.ShowhaoYouList();
            }
        }

        // An open team-invite window is handed the new friend list directly.
        TeamInviteListUILogic inviteLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TeamNewInvite) as TeamInviteListUILogic;
        if (null != inviteLogic)
        {
            if (inviteLogic.isOpen())
            {
                inviteLogic.SetFriendDatas(TeamInviteListUILogic.UITeamInviteRoleType.Friend,Global.Data.FriendDataList);
            }
        }

		if (null != Global.Data.FriendDataList)
		{
			// First pass: marks each sprite of the new list as enemy or not, according to its
			// FriendType.
			for (int i = 0; i < Global.Data.FriendDataList.Count; i++)
			{
                FriendData _fdata = Global.Data.FriendDataList[i];
                if (null != _fdata)
                {
                    RoleSpriteBase otherRole = ObjectsManager.FindSprite(_fdata.OtherRoleID) as RoleSpriteBase;
                    if (null != otherRole)
                    {
                        otherRole.IsEnemy = _fdata.FriendType == (int)FriendType.Enemy;
                    }
                }
			}
		}
        //好友列表发生变化以后，其他的角色对象需要进行设置。
        if (null != oldArray && oldArray.Length > 0)
        {
            // Second pass over the old snapshot. A sprite still present in the new list takes its
            // flag from the new entry (the last match wins). A sprite that is absent, or every old
            // sprite when the new list is null or empty, is cleared. For example, if role 7 was an
            // enemy before and is missing now, its IsEnemy becomes false.
            for (int i = 0; i < oldArray.Length; i++)
            {
                FriendData _fdata = oldArray[i];
                if (null != _fdata)
                {
                    RoleSpriteBase otherRole = ObjectsManager.FindSprite(_fdata.OtherRoleID) as RoleSpriteBase;
                    if (null != otherRole)
                    {
                        if (null != Global.Data.FriendDataList && Global.Data.FriendDataList.Count > 0)
                        {
                            bool isFind = false;
                            for (int j = 0; j < Global.Data.FriendDataList.Count; j++)
                            {

                                if (Global.Data.FriendDataList[j].OtherRoleID == _fdata.OtherRoleID)
                                {
                                    isFind = true;
                                    otherRole.IsEnemy = Global.Data.FriendDataList[j].FriendType == (int)FriendType.Enemy;
                                }
                            }
                            if (!isFind)
                            {
                                otherRole.IsEnemy = false;
                            }
                        }
                        else
                        {
                            otherRole.IsEnemy = false;
                        }
                    }
                }
            }
        }
    }

    #region FriendRequest

    /// <summary>
    /// S->C获取玩家好友请求列表返回事件
    /// </summary>
    /// <param name="e"></param>
    void GetFriendRequestRespond(MUSocketConnectEventArgs e)
    {
        // The server list replaces FriendApplyList outright; a null result is stored as null.
        List<FriendapplyProperty> friendapplyData = DataHelperEx.BytesToObject<List<FriendapplyProperty>>(e.bytesData, 0, e.bytesData.Length);

        Global.Data.FriendApplyList = friendapplyData;
        // Records whether either friend window was open, which decides below whether a background
        // hint is queued.
        bool isOpened = false;
        FriendsUI_RequesetListLogic friendsui_requestlist = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FriendUIRequestList) as FriendsUI_RequesetListLogic;
        if (null != friendsui_requestlist)
        {
            if (friendsui_requestlist.isOpen())
            {
                isOpened = true;
                friendsui_requestlist.SetData(Global.Data.FriendApplyList);
            }
        }
        // 判断是否有红点提示
        ActivityTipManager.SetActivityTipItemActive(
            20032,
            null != Global.Data.FriendApplyList && 0 < Global.Data.FriendApplyList.Count);

        // An open friends window only needs its request red point redrawn.
        FriendsUI_FriendsLogic friendsUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FriendUIFriends) as FriendsUI_FriendsLogic;
        if (null != friendsUI && friendsUI.isOpen())
        {
            isOpened = true;
            friendsUI.RefreshFriendRequestRedPoint();
        }

        // 未打开后台刷新
        if( !isOpened && null != Global.Data.FriendApplyList)
        {
            // Reached only when neither window is open and the list is not null, even if it is
            // empty. A friend-add hint is then queued.
            HintQueueUILogic hintLogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
            if (null != hintLogic)
            { hintLogic.AddNewHint(HintQueueUILogic.HintTypes.HaoYouTianJia); }
        }
    }
    /// <summary>
    /// S->C好友请求的响应信息
    /// </summary>
    /// <param name="e"></param>
    void FriendRequestRespondMsg(MUSocketConnectEventArgs e)
    {        
        // Field 0 carries the result code and field 1, when present, the other player's name.
        if(null == e.fields || e.fields.Length < 1)
        {
            return ;
        }

        string resultcode = e.fields[0];
        string friendId = string.Empty; 
        string msg = string.Empty;
        if (null != resultcode)
        {
            // Builds the code lookup lazily on first use.
            if(_FriendRequestRespondMsgDic == null){
                _FriendRequestRespondMsgDic = new Dictionary<string, int>(11){{ "0", 0 }, { "1", 1 }, { "2", 2 }, { "3", 3 }, { "4", 4 }, { "5", 5 }, { "6", 6 }, { "7", 7 }, { "8", 8 }, { "9", 9 }, { "10", 10 }};
            }
            int stt;
            // Unknown code text leaves msg empty, and the call at the end still runs with that
            // empty text.
            if(_FriendRequestRespondMsgDic.TryGetValue(resultcode, out stt)){
                // The keys for cases 0, 2 to 8 and 10 are the same ones FriendRespondMsg uses for
                // its refuse, limit, offline, mutual, already-friend, repeat, no-selection and OK
                // results. Case 1 has its own key.
                switch(stt)
                {
                    case 0:
                        {
                            msg = string.Format(TMLocalization.Get("STR_JUJUENINDEHAOYOU4511"), e.fields[1]);
                        }break;
                    case 1:
                        {
                            msg = string.Format(TMLocalization.Get("STR_TONGYININDEHAOYOU4533"), e.fields[1]);
                        }break;
                    case 2:
                        {
                            msg = string.Format(TMLocalization.Get("STR_HAOYOUYIMANTIANJIA4513"), e.fields[1]);
                        }break;
                    case 3: 
                        {
                            msg = TMLocalization.Get("STR_HAOYOUYIMANQINGXIAN4514");
                        }break;
                    case 4: 
                        {
                            msg = string.Format(TMLocalization.Get("STR_BUZAIXIANTIANJIAHAO4515"), e.fields[1]);
                        }break;
                    case 5: 
                        {
                            msg = string.Format(TMLocalization.Get("STR_YICHENGWEININDEHAO4516"), e.fields[1]);
                        }break;
                    case 6: 
                        {
                            msg = string.Format(TMLocalization.Get("STR_YIJINGSHININDEHAO4517"), e.fields[1]);
                        }break;
                    case 7: 
                        {
                            msg = string.Format(TMLocalization.Get("STR_NINYIJINGXIANGTICHU4518"), e.fields[1]);
                        }break;
                    case 8: 
                        {
                            msg = TMLocalization.Get("STR_QINGXUANZEXUYAOCAO4519");
                        }break;
                    case 9: 
                        {
                            // With only the code field present the plain text is used; otherwise
                            // the name from field 1 is formatted in.
                            if(e.fields.Length == 1)
                            {
                                msg = TMLocalization.Get("STR_HAOYOUGONGNENGWEIKAI4520");
                            }
                            else
                            {
                                msg = string.Format(TMLocalization.Get("STR_HAOYOUGONGNENGWEIKAI4534"), e.fields[1]);
                            }
                        }break;
                    case 10: // FriendRequestResultCode.FRRC_OK: 
                        {
                            msg = TMLocalization.Get("STR_CHENGGONGFASONGQINGQIU4522");
                        } break;
                }
            }
        }
        
        HintMainText(msg, 0, MainHintLogic.HintIconType.Goods, -1, -1); 
    }

    /// <summary>
    /// 一键添加好友
    /// </summary>
    /// <param name="e"></param>
    void ONEKEYFINDFRIENDRespond(MUSocketConnectEventArgs e)
    {
        // The search result is stored globally first, so the friend-add handler can later redraw
        // the result window from it.
        SearchFriendData data = DataHelperEx.BytesToObject<SearchFriendData>(e.bytesData, 0, e.bytesData.Length);
        Global.Data.SearchFriendDataList = data;

        // The source recorded before the request decides whether only an open result window is
        // updated or whether the windows are switched.
        FriendsSearchResultDataSource dataSrc = Global.Data.SearchFriendDataType;

        if (dataSrc == FriendsSearchResultDataSource.OneKeyFriends)
        {
            FriendsUI_SearchResultLogic searchResult = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FriendUISearchResult) as FriendsUI_SearchResultLogic;
            if (null != searchResult && searchResult.isOpen())
            {
                searchResult.SetData( dataSrc, data);
            }
        }
        else
        {
            // For other sources, a non-empty recommendation list leads to DalbeNo.UI being called
            // with false for the search window and true for the result window. The result window
            // is then filled if it reports open.
            if(null != Global.Data.FriendRecommendDataList && Global.Data.FriendRecommendDataList.Count > 0)
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FriendUISearch, false,false, true, true, null);
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FriendUISearchResult, true, false, true, true, null);

                FriendsUI_SearchResultLogic searchResult = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FriendUISearchResult) as FriendsUI_SearchResultLogic;
                if (null != searchResult && searchResult.isOpen())
                {
                    searchResult.SetData(dataSrc, data);
                }
            }
            else
            {
                // With no recommendations, shows the not-found hint and clears the input of an
                // open search window.
                HintMainText(TMLocalization.Get("STR_MEIYOUSOUSUODAOGAI4535"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                FriendsUI_SearchLogic friendsUI_Search = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FriendUISearch) as FriendsUI_SearchLogic;

                if (null != friendsUI_Search && friendsUI_Search.isOpen())
                {
                    friendsUI_Search.ClearInput();
                }
            }
        }
        
    }

    #endregion

    /// <summary>
    /// 接收NOTIFYMSG信息
    /// </summary>
    /// <param name="e"></param>
    void NOTIFYMSGRespond(MUSocketConnectEventArgs e)
    {
        // Exactly four fields are expected: notify type, display mode, content and channel.
        if (!AssertNetworkException((e.fields.Length == 4), e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        // Called before the empty-content check, so the waiting indicator is hidden even when
        // nothing is shown.
        Super.HideNetWaiting();  

        int notifyType = Convert.ToInt32(e.fields[0]);//AGREE_MSG,REFUSE_MSG,TEAM_NOTIFY_MSG
        int notifyPointMode = Convert.ToInt32(e.fields[1]);//0Window,1Left,2Center
        string notifyContent = Global.FormatServerInfoMsg(e.fields[2]);//THIS PACKET DATA MSG;
        // The content is passed through FormatServerInfoMsg first; an empty result ends the
        // handler. "``" sequences in the text are then turned into colons.
        if (string.IsNullOrEmpty(notifyContent))
        {
            return;
        }
        int messageChannel = Convert.ToInt32(e.fields[3]); //200队伍信息500系统信息
        //为特殊的服务器信令传字母
        notifyContent = Global.StringReplaceAll(notifyContent, "``", ":");
        // REFRESH appears in both switches: it shows a hint and also adds a chat line.
        // TEAM_NOTIFY_MSG goes to chat only. Types in neither switch are ignored.
        switch (notifyType)
        {
            case (int)ProcessNotifyMsgTypes.SHOW_NOTIFY_MSG:
            case (int)ProcessNotifyMsgTypes.AGREE_MSG:
            case (int)ProcessNotifyMsgTypes.REFUSE_MSG:
            case (int)ProcessNotifyMsgTypes.REFRESH:
                HintMainText(notifyContent, 0, MainHintLogic.HintIconType.Goods, -1, -1); //提示
                break;
        }

        switch (notifyType)
        {
            case (int)ProcessNotifyMsgTypes.REFRESH:
            case (int)ProcessNotifyMsgTypes.TEAM_NOTIFY_MSG:
                // The channel defaults to System. Field 3 equal to the team colour constant
                // selects Team, and equal to the namecraft constant selects Faction.
                ENUM_ChatChannel setChatChannel = ENUM_ChatChannel.System;
                if (messageChannel == (int)MapServerConfig.FONT_COLOR_TYPE_TEAM)
                {
                    setChatChannel = ENUM_ChatChannel.Team;
                }
                else if (messageChannel == (int)MapServerConfig.FONT_COLOR_TYPE_NAMECRAFT)
                {
                    setChatChannel = ENUM_ChatChannel.Faction;
                }
                ChatUILogic.AddSystemChatMessage(notifyContent, setChatChannel);
                break;
        }
    }



    /// <summary>
    /// 响应根据角色名查询id
    /// </summary>
    /// <param name="e"></param>
    void QUERYIDBYNAMERespond(MUSocketConnectEventArgs e)
    {
        // Five fields are expected. The reply is ignored unless field 0 equals this player's role
        // ID. The name and three integers are then passed on.
        if (!AssertNetworkException((e.fields.Length == 5), e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        if (Convert.ToInt32(e.fields[0]) != Global.Data.roleData.RoleID)
        {
            return;
        }

        ProcessQueryIDByName(e.fields[1], Convert.ToInt32(e.fields[2]), Convert.ToInt32(e.fields[3]), Convert.ToInt32(e.fields[4]));
    }

    void CMD_KICKED_OUT_PLAYER_Reapond(MUSocketConnectEventArgs e)
    {
        if (AssertNetworkException((e.fields.Length < 1), e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        // Field 0 is the kicked role. Only a match with the local role triggers the return to
        // login, through the singleton instance rather than this.
        int roleid = Convert.ToInt32(e.fields[0]);
        if (roleid == Global.Data.roleData.RoleID)
        {
            //第二轮大退不用提示重登, 因为200登录失败服务器会主动发踢人消息
            PlayZone playZone = GetInstance();
            if (null != playZone)
                playZone.ReturnLogin();
        }
    }

    /// <summary>
    /// 消息广播通知
    /// </summary>
    /// <param name="e"></param>
    void CMD_SPR_BROADCAST_COMMON_MSG_Reapond(MUSocketConnectEventArgs e)
    {

        // ParamStr2 and ParamStr3 arrive as localization keys and are replaced in place with their
        // localized text before any formatting.
        CommonNotifyMsg cnmData = DataHelperEx.BytesToObject<CommonNotifyMsg>(e.bytesData, 0, e.bytesData.Length);

        if (cnmData != null)
        {
            CommonNotifyType notifyType = (CommonNotifyType)cnmData.Type;
            cnmData.ParamStr2 = TMLocalization.Get(cnmData.ParamStr2);
            cnmData.ParamStr3 = TMLocalization.Get(cnmData.ParamStr3);
            // Each handled type builds two strings from the same three parameters. The first goes
            // to the hot game-info feed and the second to the system chat channel. The mount and
            // pet types use identical templates, and other types are ignored.
            if (notifyType == CommonNotifyType.RollSeekBaoCang)
            {
                string str1 = string.Format(TMLocalization.Get("STR_ZAITANSUOBAOCANGSHI4536"), cnmData.ParamStr1, cnmData.ParamStr2, cnmData.ParamStr3);
                string str2 = string.Format(TMLocalization.Get("STR_ZAITANSUOBAOCANGSHI4537"), cnmData.ParamStr1, cnmData.ParamStr2, cnmData.ParamStr3);
                AldaRix.GameEngine.Logic.GGameInfocs.AddGameInfoMessage(AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Hot, ShowGameInfoTypes.SysHintAndChatBox, str1, 0, -1, -1, 0, 10000);
                ChatUILogic.AddSystemChatMessage(str2, ENUM_ChatChannel.System);
            }
            else if (notifyType == CommonNotifyType.UindLegendMounts)
            {
                string str1 = string.Format(TMLocalization.Get("STR_ZAITANSUOBAOCANGSHI4538"), cnmData.ParamStr1, cnmData.ParamStr2, cnmData.ParamStr3);
                string str2 = string.Format(TMLocalization.Get("STR_ZAITANSUOBAOCANGSHI4539"), cnmData.ParamStr1, cnmData.ParamStr2, cnmData.ParamStr3);
                AldaRix.GameEngine.Logic.GGameInfocs.AddGameInfoMessage(AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Hot, ShowGameInfoTypes.SysHintAndChatBox, str1, 0, -1, -1, 0, 10000);
                ChatUILogic.AddSystemChatMessage(str2, ENUM_ChatChannel.System);
            }
            else if (notifyType == CommonNotifyType.UindLegendPet)
            {
                string str1 = string.Format(TMLocalization.Get("STR_ZAITANSUOBAOCANGSHI4538"), cnmData.ParamStr1, cnmData.ParamStr2, cnmData.ParamStr3);
                string str2 = string.Format(TMLocalization.Get("STR_ZAITANSUOBAOCANGSHI4539"), cnmData.ParamStr1, cnmData.ParamStr2, cnmData.ParamStr3);
                AldaRix.GameEngine.Logic.GGameInfocs.AddGameInfoMessage(AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Hot, ShowGameInfoTypes.SysHintAndChatBox, str1, 0, -1, -1, 0, 10000);
                ChatUILogic.AddSystemChatMessage(str2, ENUM_ChatChannel.System);
            }
        }
    }

    /// <summary>
    /// 公告相关信息相应
    /// </summary>
    /// <param name="e"></param>
    void BULLETINMSGRespond(MUSocketConnectEventArgs e)
    {
        // A bulletin whose trimmed text is "0" is treated as no bulletin and skipped.
        BulletinMsgData bmsgData = DataHelperEx.BytesToObject<BulletinMsgData>(e.bytesData, 0, e.bytesData.Length);

        if (null != bmsgData && Global.StringTrim(bmsgData.BulletinText) != (0).ToString())
        {
            bool exist = false;
            // An entry with the same MsgID already stored is overwritten with the new data.
            for (int i = 0; i < Global.Data.BulletinMsgDataList.Count; i++)
            {
                if (Global.Data.BulletinMsgDataList[i].MsgID == bmsgData.MsgID)
                {
                    exist = true;
                    Global.Data.BulletinMsgDataList[i] = bmsgData;
                    break;
                }
            } 

            if (!exist)
            {

            }

            // A normal bulletin goes only to the game-info feed below. A chat-box bulletin goes to
            // chat and then also to that feed, since it does not return.
            if( bmsgData.MsgType == (int)e_BulletinMsgType.BulletinMsgType_Normol )// 默认公告 (不弹窗)
            {

            }
            else if( bmsgData.MsgType == (int)e_BulletinMsgType.BulletinMsgType_ChatBox )// 显示在聊天框(不滚动)
            {

                ChatUILogic.AddSystemChatMessage(
                    Global.FormatServerInfoMsg( bmsgData.BulletinText),
                    ENUM_ChatChannel.System);
            }
            else if(bmsgData.MsgType == (int)e_BulletinMsgType.BulletinMsgType_FangChenMi) // 防沉迷
            { 
                // This bulletin type opens its own window and returns early, so it never reaches
                // the game-info feed. The bulletin text is passed to the window only if it reports
                // open.
                DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FangChenMi, true, true, true, true, null); 
                // 防沉迷数据初始化
                FangChenMiMsgLogic fangChenMi = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FangChenMi) as FangChenMiMsgLogic;
                if (null != fangChenMi && fangChenMi.isOpen())
                {
                    fangChenMi.ServerData(bmsgData.BulletinText);
                }
                return;
            }
            //添加(滚动条信息)和(提示信息)
            AldaRix.GameEngine.Logic.GGameInfocs.AddGameInfoMessage(
                AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Hot, 
                ShowGameInfoTypes.SysHintAndChatBox,
                Global.FormatServerInfoMsg(bmsgData.BulletinText),
                0, -1, -1, 0, 10000);
        }
    }

    /// <summary>
    /// 获取邮件列表
    /// </summary>
    /// <param name="e"></param>
    void GETUSERMAILLISTRespond(MUSocketConnectEventArgs e)
    {
        // A payload that cannot be deserialized ends the handler. Otherwise the list is shown only
        // in an open mail window.
        List<MailData> mailListData = DataHelperEx.BytesToObject<List<MailData>>(e.bytesData, 0, e.bytesData.Length);
        
        if(null == mailListData)
        {
            return ;
        }

        GameMailUILogic gameMailUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MailUI) as GameMailUILogic;
        if (null != gameMailUILogic && gameMailUILogic.isOpen())
        {
            gameMailUILogic.InitMaillPanel(mailListData);
        }
    }

    /// <summary>
    /// 获取某邮件数据信息
    /// </summary>
    /// <param name="e"></param>
    void GETUSERMAILDATARespond(MUSocketConnectEventArgs e)
    {
        // A mail that cannot be deserialized brings up a message box with a single Yes button. The
        // handler then continues.
        MailData mailData = DataHelperEx.BytesToObject<MailData>(e.bytesData, 0, e.bytesData.Length);
        
        if(null == mailData)
        {
            // 无数据
            MsgBoxUILogic.MsgBoxStyle msgBoxStyle = new MsgBoxUILogic.MsgBoxStyle();
            if (null != msgBoxStyle)
            {
                msgBoxStyle.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                DalbeNo.MessageBox(TMLocalization.Get("STR_TIQUYOUJIANSHUJU4540"), null, null, msgBoxStyle, string.Empty, string.Empty, true);
            }
        }
        
        // An open mail window receives whatever was deserialized.
        GameMailUILogic gameMailUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MailUI) as GameMailUILogic;
        if (null != gameMailUILogic && gameMailUILogic.isOpen())
        {
            gameMailUILogic.ShowMailItemInfo(mailData);
        }
    }
}
