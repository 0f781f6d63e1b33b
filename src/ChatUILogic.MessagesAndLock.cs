/*
 * Turns chat data into NGUI chat widgets and handles the panel's emoticon picker, ask-to-buy
 * messages and scroll lock. AddNewMsg localizes an incoming ChatMsg when the game is
 * multi-language. It then passes the message to AddSpeechInfos for text or to AddVoiceMsg for
 * voice. AddSpeechInfos instantiates a bubble prefab under m_TextList and fills its text, VIP, red
 * envelope, name, avatar, title and translate button. Scroll-view drag callbacks drive the isLock
 * flag through SetLockObj, and unlocking refreshes the chat context. The static helpers split text
 * on the full-width "｛-｝" separator and treat segments holding full-width braces as goods data.
 */
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using TMAudio;
using UnityEngine;

public partial class ChatUILogic : TMUIBase
{
    #region 请求购买操作
    /// <summary>
    /// Sends an "ask to buy" chat line for a pending purchase request. The request is looked up in
    /// ChatManager's requestGoodList by both DB ID and goods ID. The quantity still wanted is
    /// nNumBuy minus nCurNumBuy; for example 5 wanted and 3 bought gives 2. Nothing is sent if
    /// CheckCanSell fails, no request matches or the remaining quantity is zero or less.
    /// </summary>
    private void ProcessClickAskGoods(GoodsData data)
    {
        if (!CheckCanSell())
        {
            return;
        }

        List<RequestBuyGood> goodInfo = ChatManager.GetInstance().requestGoodList;
        if (null == goodInfo)
            return;

        RequestBuyGood curGood = null;
        for (int i = 0; i < goodInfo.Count; ++i)
        {
            // The loop does not break, so if several entries match, the last one wins.
            if (goodInfo[i].nDBID == data.Id && goodInfo[i].nGoodID == data.GoodsID)
            {
                curGood = goodInfo[i];
            }
        }

        // Send_Goods_Elapse is reset to SEND_GOODS before the request and quantity checks, so it
        // is reset even when nothing ends up being sent.
        Send_Goods_Elapse = SEND_GOODS;

        // Zero or negative remaining quantity means the request is already filled, so no message
        // is built.
        if (null == curGood || curGood.nNumBuy - curGood.nCurNumBuy <= 0)
            return;

        GoodsData sendGoodData = new GoodsData();
        sendGoodData.GoodsID = curGood.nGoodID;
        sendGoodData.Id = curGood.nDBID;

        //1.获取物品的标题  如：九淬玄铁
        GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(sendGoodData.GoodsID);
        // First text: the colored "ask" link HTML with the goods title swapped for the localized
        // Link_Str text. Square brackets are turned into spaces rather than removed, so the rest
        // of the string keeps its length.
        string linkStr = GetTextColoeByGoodsIDHTML(sendGoodData, "{9e2d1e}", "ask");
        string tmpLinkStr = linkStr.Replace(goodVO.Title.Trim(), TMLocalization.Get(Link_Str));
        tmpLinkStr = tmpLinkStr.Replace('[', ' ');
        tmpLinkStr = tmpLinkStr.Replace(']', ' ');

        //2.拼装出来x1€220，由于Tips是返回标题+数量€单价的格式需要手动组装 则需要去掉标题[九淬玄铁]
        linkStr = GetTextColoeByGoodsIDHTML(sendGoodData, null, null);
        // Keeps only the text after the first full-width closing brace, which per the comment
        // above is the quantity and price part. If that brace is missing, IndexOf gives -1 and
        // Substring(0) keeps the whole string.
        int end = linkStr.IndexOf("｝", 0);
        string endStr = linkStr.Substring(end + 1);
        string goodsStr = Good_Tmp_Str + endStr;
        goodsStr = goodsStr.Replace('[', ' ');
        goodsStr = goodsStr.Replace(']', ' ');

        // The template receives three arguments in order: the goods description, the remaining
        // quantity to buy and the link text.
        string content = string.Format(TMLocalization.Get(AskToBuy_Tamplate_Str), goodsStr, (curGood.nNumBuy - curGood.nCurNumBuy), tmpLinkStr);
        ChatTextItem chatTextItem = null;
        // The message goes out through SendFilterMessage as TextOrSymbol after trimming.
        // chatTextItem is passed in as null by reference.
        SendFilterMessage(ChatType.TextOrSymbol, Global.StringTrim(content), ref chatTextItem, true);
    }
    #endregion

    #region 显示表情面板
    /// <summary>
    /// Rebuilds the emoticon picker as pages of 42 icons in a 14-column table, so each page has 3
    /// rows. The page count is rounded up: 100 emoticons gives 100/42 = 2, plus 1 for the
    /// remainder, so 3 pages, with 16 on the last. Icons are looked up by config ID index+1, so IDs
    /// are expected to run from 1 to Count.
    /// </summary>
    private void ShowBiaoQingPanle()
    {
        m_ContentGrid.Clear();

        DictionaryView<int, ChatBiaoQingVO> dicPoint = ConfigVO<ChatBiaoQingVO>.Instance.GetData();

        int nPanelMax = (dicPoint.Count / 42) + ((dicPoint.Count % 42 == 0) ? 0 : 1);

        for (int i = 0; i < nPanelMax; ++i)
        {
            GameObject result = NGUITools.AddChild(m_ContentGrid.gameObject, m_GoodContainer.gameObject);
            result.SetActive(true);

            // Each page object is named by its zero-based page index.
            result.name = i.ToString();
            UITable table = result.transform.GetChild(0).GetComponent<UITable>();
            table.columns = 14;
            for (int index = 0; index < 42; ++index)
            {
                int nCurPointIndex = i * 42 + index;
                if (nCurPointIndex >= dicPoint.Count)
                {
                    break;
                }

                ChatBiaoQingVO biaoQing = ConfigVO<ChatBiaoQingVO>.Instance.GetData(nCurPointIndex + 1);
                if (null == biaoQing)
                {
                    // A missing ID stops filling only the current page; the next page still starts
                    // at its own offset.
                    break;
                }

                GameObject m_ExpresOBj = NGUITools.AddChild(table.gameObject, m_ExpressionItem);
                if (null != m_ExpresOBj)
                {
                    UISprite sp = m_ExpresOBj.GetComponent<UISprite>();
                    if (null != sp)
                    {
                        sp.spriteName = TMTools.GetString(biaoQing.IconQianZhui, "_0");
                    }

                    ExpressionPlayer expressionPlayer = m_ExpresOBj.GetComponent<ExpressionPlayer>();
                    if (null != expressionPlayer)
                    {
                        // The player is disabled while its frame rate, prefix and stay time are
                        // set, and it is re-enabled once the click handler is attached.
                        expressionPlayer.enabled = false;
                        expressionPlayer.framesPerSecond = biaoQing.ZhenLv;
                        expressionPlayer.namePrefix = biaoQing.IconQianZhui;
                        expressionPlayer.StayTime = biaoQing.CountTime;

                        // The object's name holds the emoticon ID, and the click handler parses it
                        // back to find the config entry.
                        m_ExpresOBj.name = biaoQing.ID.ToString();

                        // The click handler appends the emoticon's Name token to the loudspeaker
                        // input when mLoudSpeakObj is active, otherwise to the normal input. The
                        // click is ignored when the resulting length would pass MaxMessageNum. For
                        // example, with a limit of 50, 48 characters plus a 4-character token
                        // gives 52, so nothing is added.
                        UIEventListener.Get(m_ExpresOBj).onClick = delegate(GameObject go)
                        {
                            if (null != m_Input)
                            {
                                int nCurId = int.Parse(m_ExpresOBj.name);
                                ChatBiaoQingVO curBQ = ConfigVO<ChatBiaoQingVO>.Instance.GetData(nCurId);
								if(mLoudSpeakObj.activeSelf)
								{
                                    if (m_TextInPut.value.Length + curBQ.Name.Length > MaxMessageNum)
                                    {
                                        // 大喇叭内容超长
                                        return;
                                    }

                                    m_TextInPut.value += curBQ.Name;
                                }
								else
								{
                                    if (m_Input.value.Length + curBQ.Name.Length > MaxMessageNum)
                                    {
                                        // 普通内容超长
                                        return;
                                    }

                                    m_Input.value += curBQ.Name;
                                }
                            }
                        };

                        expressionPlayer.enabled = true;
                        m_ExpresOBj.SetActive(true);
                    }
                }
            }
            table.Reposition();
        }

        // The page indicator is set to the page count before the grid is laid out and the scroll
        // view is reset to its start.
        SetPageInfo(nPanelMax);

        m_ContentGrid.Reposition();
        m_ContentScrollView.ResetPosition();
    }
    #endregion

    #region METHOD
    /// <summary>
    /// Unmutes every channel of the shared audio mixer. SetMusicAndAudio below mutes them all.
    /// </summary>
    public static void ResetMusicAndAudio()
    {
        TMAudioManager.Instance.AudioMixer.UnmuteAll();
    }

    /// <summary>
    /// 设置音效
    /// </summary>
    public static void SetMusicAndAudio()
    {
        TMAudioManager.Instance.AudioMixer.muteAll();
    }
    #endregion

    #region 滚动锁功能
    /// <summary>
    /// Stores the lock flag and swaps the button sprite. Only when unlocking with isNeedRolling set
    /// does it refresh the chat context through UnLockUpdateChatContext(null), zero ChatInfoTotal
    /// and hide the new-message tip. Locking only changes the flag and the sprite.
    /// </summary>
    private void SetLockObj(bool isLock, bool isNeedRolling = false)
    {
        this.isLock = isLock;
        if (isLock)
            m_Suo_Button.spriteName = "Lock";
        else
            m_Suo_Button.spriteName = "Lock-open";

        if (isNeedRolling && !isLock)
        {
            UnLockUpdateChatContext(null);
            ChatInfoTotal = 0;

            if (null != m_NewMessageTip)
                m_NewMessageTip.gameObject.SetActive(false);
        }
    }

    // 滚动锁点击事件
    private void OnClicktLockBtn(GameObject _obj)
    {
        if (null != m_Suo_Button)
        {
        }
        // The flag is flipped and then passed with isNeedRolling true, so unlocking by button also
        // refreshes the content.
        isLock = !isLock;
        SetLockObj(isLock, true);
    }

    private void OnScrollViewBarChange()
    {
        // Hooks the drag-finished handler onto the spring panel while it is animating. It is set
        // only when onFinished is still null, so repeated scroll-bar changes do not overwrite an
        // existing callback.
        if (null != m_Panel && mSpringPanel != null && mSpringPanel.enabled && mSpringPanel.onFinished == null)
        {
            mSpringPanel.onFinished = OnChatUIScrollViewDragFinished;
        }
    }

    void OnChatUIScrollViewDragFinished()
    {
        // Still springing, so the position is not final; the spring's onFinished call will come
        // back here.
        if (mSpringPanel != null && mSpringPanel.enabled)
        {
            return;
        }

        bool isBottom = false;
        bool isTop = false;
        if (null != m_Panel)
        {
            // With more than 5 items or a panel full enough to scroll, the real top/bottom state
            // is read. Otherwise the view is treated as being at the top. If m_Panel is null,
            // isTop stays false and the view locks.
            if (m_TextList.transform.childCount > 5 || m_Panel.IsFullToScroll())
                m_Panel.IsOnTopOrBottom(ref isBottom, ref isTop);
            else
                isTop = true;
        }
        // The view is locked whenever it is not at the top. Reaching the top unlocks it and
        // triggers the refresh in SetLockObj.
        SetLockObj(!isTop, true);
    }

    // 开始滚屏
    void StartRolling()
    {
        if (null == m_Panel)
            return;

        // Scrolls to the end only when the content is taller than the view. For example, extents.y
        // of 300 gives a height of 600, which in a 500-high view means it moves; shorter content
        // stays put.
        if (m_Panel.bounds.extents.y * 2 > m_Panel.panel.GetViewSize().y)
        {
            m_Panel.MoveToEnd();
        }
    }
    #endregion

    #region PUBLIC METHOD
    /// <summary>
    /// Entry point for a received message. It does nothing when the message or the panel is null.
    /// </summary>
    internal void AddNewMsg(ChatMsg chatMsg, ENUM_ChatChannel eChannelType)
    {
        if (chatMsg == null || null == m_Panel) return;

        if (Context.IsMultiLanguage)
        {
            if(chatMsg.sSpeakerName != null)
            {
                // A speaker name containing "Str" or "STR" is treated as a localization key and
                // replaced by its localized text.
                if (chatMsg.sSpeakerName.Contains("Str") || chatMsg.sSpeakerName.Contains("STR"))
                {
                    chatMsg.sSpeakerName = TMLocalization.Get(chatMsg.sSpeakerName);
                }
            }
            if(chatMsg.Content != null)
            {
                // Content with no "~" that contains "Str"/"STR" is treated as a single key.
                // Content with "~" holds keys between tildes.
                if(!chatMsg.Content.Contains("~") && (chatMsg.Content.Contains("Str") || chatMsg.Content.Contains("STR")))
                {
                    chatMsg.Content = TMLocalization.Get(chatMsg.Content);
                }
                else if(chatMsg.Content.Contains("~"))
                {
                    // Odd-indexed split parts are the keys. Take "a~K1~b~K2~": it splits into a,
                    // K1, b, K2 and an empty part. "~K1~" and then "~K2~" are replaced. The "~b~"
                    // and "~~" patterns no longer occur after earlier replacements, so they change
                    // nothing.
                    var arr = chatMsg.Content.Split(new char[] { '~' });
                    for(var i =1; i < arr.Length; ++i)
                    {
                        chatMsg.Content = chatMsg.Content.Replace("~" + arr[i] + "~", TMLocalization.Get(arr[i]));
                    }
                }
            }
        }

        // Marks the message as the player's own when its sender ID equals the local role ID; this
        // picks the "mine" prefab later.
        chatMsg.bIsSelf = chatMsg.ID != Global.Data.roleData.RoleID ? false : true;
        if (!chatMsg.bIsVoice)
        {
            AddSpeechInfos(eChannelType, chatMsg.bIsSelf, chatMsg.sSpeakerName, chatMsg.Content, chatMsg.ID, chatMsg.roleSex, chatMsg.occupation, chatMsg.SpeakIdentity, Handle_OnClickLink, null, chatMsg.sPositionName, chatMsg);
        }
        else
        {
            AddVoiceMsg(eChannelType, chatMsg.bIsSelf, chatMsg.sSpeakerName, chatMsg.Content, chatMsg.fVoiceLength, chatMsg.ID, chatMsg.roleSex, chatMsg.occupation, chatMsg.isPlayed, chatMsg.SpeakIdentity, Handle_OnClickLink, delegate(GameObject obj)
            {
                // Playing marks the message as played on the ChatMsg itself, so the state stays
                // with the message object.
                chatMsg.isPlayed = true;
                PlayVoice(chatMsg.strVoiceFileID, obj);
            }, chatMsg.sPositionName, chatMsg);
        }
    }
    #endregion

    IEnumerator LateUpdateTabel()
    {
        if (null == m_TextList)
        {
            yield return null;
        }

        // The table is repositioned first, then two frame ends pass before StartRolling reads the
        // panel bounds against the view size.
        m_TextList.Reposition();
        yield return new WaitForEndOfFrame();

        yield return new WaitForEndOfFrame();
        {
            StartRolling();
        }
    }

    /// <summary>
    /// 添加聊天信息
    /// </summary>
    /// <param name="bIsSelf">是否是我自己</param>
    /// <param name="name">说话人姓名</param>
    /// <param name="text">聊天内容文字</param>
    void AddSpeechInfos(ENUM_ChatChannel eChannelType, bool bIsSelf,
            string name, string text, int nId, int roleSex, int occupation, int speakIdentity,
            UIEventListener.VoidDelegate onUrlClick, byte[] bytes, string locationName = "", ChatMsg chatMsg = null)
    {
        // bPossibleLink is set only on the branch for other players' messages when they are not in
        // Sending state. It later decides whether a translate button is added.
        bool bPossibleLink = false;
        GameObject ChatItemObj = null;
        if (chatMsg != null)
        {
            // An opened red envelope gets a plain result label instead of a bubble. Its background
            // is 140 wider than the printed text, and the method returns without building the
            // rest.
            if (chatMsg.msgState == ChatMsgState.OpenedHongBao)
            {
                GameObject redBlagResult = NGUITools.AddChild(m_TextList.gameObject, m_HongBaoResultLbl);
                redBlagResult.SetActive(true);
                UILabel redBlagResultLbl = redBlagResult.GetComponent<UILabel>();
                redBlagResultLbl.text = chatMsg.Content;
                Vector2 size = NGUIText.CalculatePrintedSize(redBlagResultLbl, chatMsg.Content);
                UISprite bgSprite = redBlagResult.GetComponentInChildren<UISprite>();
                if (null != bgSprite)
                {
                    bgSprite.width = (int)(size.x + 140);
                }
                return;
            }
        }

        // Prefab choice: the player's own messages use the "mine" item. Others' messages use the
        // system item on World, on Faction when nId <= 0 and the message is not Sending, and on
        // Team when nId <= 0. Every other case uses the "other" item.
        if (bIsSelf)
        {
            ChatItemObj = m_MineChatItem;
        }
        else if (eChannelType == ENUM_ChatChannel.World
                    || (eChannelType == ENUM_ChatChannel.Faction && nId <= 0 && chatMsg != null && chatMsg.msgState != ChatMsgState.Sending)
                    || (eChannelType == ENUM_ChatChannel.Team && nId <= 0))
        {
            ChatItemObj = m_SystemChatItem;
        }
        else
        {
            ChatItemObj = m_OtherChatItem;
            if (chatMsg.msgState != ChatMsgState.Sending)
            {
                bPossibleLink = true;
            }
        }

        if (ChatItemObj == null) return;
        if (null != m_TextList)
        {
            GameObject ChatItem = NGUITools.AddChild(m_TextList.gameObject, ChatItemObj);
            if (null == ChatItem)
                return;

            ChatItem.SetActive(true);
            // The item is named after the sender ID. ClearRoleMsg finds a role's messages by this
            // name.
            if (null != chatMsg)
                ChatItem.name = chatMsg.ID.ToString();

            //hide AudioButton
            GameObject mAudio_Button = GetGameObject(Audio_Button, ChatItem);
            // The audio button is hidden for text messages. The translate button further down is
            // cloned from it.
            if (null != mAudio_Button)
            {
                mAudio_Button.SetActive(false);
            }

            // 设置聊天类型
            UILabel mChatType_Label = GetLabel(ChatType_Label, ChatItem);

            // The channel name label is filled and shown only on the World and System tabs, where
            // messages from several channels are mixed.
            if (CurChatUITab == ENUM_ChatUI.World || 
                CurChatUITab == ENUM_ChatUI.System)
            {
                if (null != mChatType_Label)
                {
                    mChatType_Label.text = ChatManager.GetInstance().GetNameStrByChatChannel(eChannelType);
                }
            }
            mChatType_Label.gameObject.SetActive(CurChatUITab == ENUM_ChatUI.World || CurChatUITab == ENUM_ChatUI.System);

            //设置聊天内容
            GameObject mMeassage_Label = GetGameObject(MeassagePanel, ChatItem);
            if (null != mMeassage_Label)
            {
                mMeassage_Label.gameObject.SetActive(true);
                string htmlColor = ChatManager.GetInstance().GetHtmlCorlorStrByChatChannel(eChannelType);
                NGUIHTML nguiText = mMeassage_Label.GetComponent<NGUIHTML>();
                // The body is wrapped in a left-aligned HTML paragraph in the channel's color.
                // GetFormatedTextContentEx converts symbol codes and goods links first.
                // RefreshImmediately lets the background be sized to the new text right away.
                nguiText.html = TMTools.GetString("<p align=", "left", " valign=bottom ><font color=", htmlColor, " >", GetFormatedTextContentEx(text, true), "</font></p>");
                nguiText.RefreshImmediately();
                UISprite mBG_Sprite = GetSprite(BG, ChatItem);
                if (null != mBG_Sprite)
                {
                    ReSizeBackGround(nguiText, mBG_Sprite);
                    //BG move down 
                    if (null != mAudio_Button && mAudio_Button.activeSelf)
                    {
                        mBG_Sprite.transform.localPosition = new Vector3(mBG_Sprite.transform.localPosition.x, mBG_Sprite.transform.localPosition.y - 40, mBG_Sprite.transform.localPosition.z);
                    }
                    mBG_Sprite.ManualUpdate();
                }
            }

            #region vipLevel and VipStar
            if (null != chatMsg)
            {
                // The VIP label reads "v" plus the level and is shown only for levels above 0; it
                // is hidden again when Context.IsDNY is set.
                if (chatMsg.vipLevel > 0)
                {
                    UILabel mVipLevel_Label = GetLabel(VipLevel, ChatItem);
                    mVipLevel_Label.text = string.Format("v{0}", chatMsg.vipLevel);
                    mVipLevel_Label.gameObject.SetActive(true);
                    if (Context.IsDNY)
                    {
                        mVipLevel_Label.gameObject.SetActive(false);
                    }
                }

                GameObject mHongbaoSign = GetGameObject(Hongbao, ChatItem);
                if (null != mHongbaoSign)
                {
                    // Messages in Sending state carry a red envelope sign whose click tries to
                    // open it. In any other state the sign is hidden.
                    if (chatMsg.msgState == ChatMsgState.Sending)
                    {
                        mHongbaoSign.SetActive(true);
                        UIEventListener.Get(mHongbaoSign).onClick = delegate (GameObject obj)
                        {
                            // 跨服状态给出信息并不能参和抢红包
                            if (Global.isKuaFuMap())
                            {
                                Super.HintMainText(TMLocalization.Get("STR_SHENYUANSHIJIEZHONGWU251"));
                                return;
                            }

                            string strApi = "";
                            int assortmentType = 0;

                            if (CurChatUITab == ENUM_ChatUI.World)
                            {
                                strApi = TMLocalization.Get("STR_SHIJIE1141"); //世界
                                assortmentType = 1;
                            }
                            else if (CurChatUITab == ENUM_ChatUI.Faction)
                            {
                                strApi = TMLocalization.Get("STR_ZHANMENG172"); //战盟
                                assortmentType = 2;
                            }
                            else
                            {
                                strApi = TMLocalization.Get("STR_GEREN1789"); //个人
                                assortmentType = 3;
                            }

                            // 等级判断
                            RedBagVO rebvo = ConfigVO<RedBagVO>.Instance.GetData(assortmentType);

                            if (rebvo != null)
                            {
                                if (rebvo.NeedLv > 0 && Global.Data.roleData.Level < rebvo.NeedLv)
                                {
                                    Super.HintMainText(string.Format(TMLocalization.Get("STR_DENGJIDADAOKELING306"), Global.SetLevel(rebvo.NeedLv), strApi));
                                    return;
                                }
                            }
                            MUDebug.Log("点击红包");
                            long OperationId = -1;

                            // The envelope's operation ID is carried in strVoiceFileID. If it does
                            // not parse as a long, the click does nothing.
                            if (long.TryParse(chatMsg.strVoiceFileID, out OperationId))
                            {
                                if (Global.isKuaFuMap())
                                {
                                    Super.HintMainText(TMLocalization.Get("STR_SHENYUANSHIJIEZHONGWU255"));
                                    return;
                                }

                                // Opening is also refused while the leader's current action state
                                // is ChuanGong. The open command is sent only after every check
                                // passes.
                                if (PlayZone.GetInstance().scene != null && PlayZone.GetInstance().scene.Leader != null && PlayZone.GetInstance().scene.Leader.RoleAction != null && PlayZone.GetInstance().scene.Leader.RoleAction.GetCurrentState() == ActionState.ChuanGong)
                                {
                                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANZHENGZAICHUANDAO256"));
                                    return;
                                }

                                GameInstance.Game.SpriteOpenHongBaoCmd(OperationId, 1);
                            }
                        };
                    }
                    else
                    {
                        mHongbaoSign.SetActive(false);
                    }
                }
            }
            #endregion

            UILabel mName = GetLabel(RoleName_Label, ChatItem);

            if (null != mName)
            {
                // On the World tab, entries with nId <= 0 leave the name label untouched. On a
                // cross-server map, or when the speaker's zone is set and differs from the
                // player's, the name gets a zone prefix. For example, zone 12 shows as "s12.name".
                if (CurChatUITab != ENUM_ChatUI.World || nId > 0)
                {
                    if (nId > 0 && (Global.isKuaFuMap() || (chatMsg != null && chatMsg.SpeakZoneID != 0 && chatMsg.SpeakZoneID != Global.Data.roleData.ZoneID)))
                    {
                        if (chatMsg != null)
                        {
                            mName.text = string.Format("s{0}.{1}", chatMsg.SpeakZoneID, name);
                        }
                    }
                    else
                    {
                        mName.text = name;
                    }
                }
            }

            UILabel mPos = GetLabel(RoleLocation_Label, ChatItem);
            if (null != mPos)
            {
                // The location shows in parentheses, or is blank when none is given.
                mPos.text = !string.IsNullOrEmpty(locationName) ? string.Format("({0})", locationName) : string.Empty;
            }

            UITable mTable = GetTable(Table, ChatItem);
            if (null != mTable)
            {
                mTable.Reposition();
            }

            // 头像
            UISprite mIcon = GetSprite(Icon, ChatItem);
            GameObject IconObj = mIcon.gameObject;

            if (null != chatMsg)
            {
                //头像
                if (chatMsg.msgState == ChatMsgState.Sending && nId <= 0)
                {
                    //红包
                    if (null != mIcon)
                    {
                        MonoBehaviour.Destroy(mIcon);
                    }
                    UITexture red = IconObj.AddComponent<UITexture>();
                    red.width = 80;
                    red.height = 80;
                    red.depth = 5;
                    ShowNetImage redIcon = IconObj.AddComponent<ShowNetImage>();
                    redIcon.URL = "NetImages/GameRes/MU2ImagesNew/RedBag/HongBao_MU.png";
                }
                else
                {
                    SetHeadIconTex(mIcon.gameObject, Global.CalcOriginalOccupationID(occupation), chatMsg.openid, chatMsg.headIconURL, 80, 80, 5, true);
                }
            }

            // Clicking the avatar records the role ID, name and occupation for the role menu.
            // Senders with nId <= 0 are ignored.
            UIEventListener.Get(IconObj).onClick = (GameObject obj) =>
            {
                if (nId <= 0)
                {
                    return;
                }

                nCurClickRoleID = nId;
                nCurClickRoleName = name;
                nCurClickOccu = occupation;

                // 按钮位置判断
                Camera temCam = UICamera.mainCamera;
                if (null != temCam)
                {
                    Vector3 temV = new Vector3();
                    temV = temCam.WorldToScreenPoint(IconObj.transform.position);

                    // Screen y is scaled to a 750-unit height. For example, y = 500 on a
                    // 1500-pixel screen gives 250, which is below 320, so the menu sits at y 90;
                    // higher icons put it at 200.
                    int nTempV = (int)((temV.y / Screen.height) * 750);
                    if (nTempV < 320)
                    {
                        m_RoleInfoCaiDan.transform.localPosition = new Vector3(-449, 90);
                    }
                    else
                    {
                        m_RoleInfoCaiDan.transform.localPosition = new Vector3(-449, 200);
                    }
                }

                // The menu opens only for other players; clicking one's own avatar only updates
                // the stored fields and position.
                if (nId != Global.Data.RoleID)
                {
                    m_RoleInfoCaiDan.SetActive(true);

                    m_scrollView.ResetPosition();
                }
            };

            // 官衔
            if (!bIsSelf)
            {
                UILabel identity = GetLabel(IdentityLabel, ChatItem);
                if (identity != null)
                {
                    // Identity values 1, 2 and 3 map to three localized titles. Any other value
                    // leaves the label text as the prefab had it.
                    if (speakIdentity == 1)
                    {
                        identity.text = (TMLocalization.Get("STR_DUICHANG5545"));
                    }
                    else if (speakIdentity == 2)
                    {
                        identity.text = TMLocalization.Get("STR_MENGZHU3233");
                    }
                    else if (speakIdentity == 3)
                    {
                        identity.text = TMLocalization.Get("STR_FUMENGZHU3232");
                    }
                }
            }

            //刷新box
            BoxCollider boxCollider = ChatItem.GetComponent<BoxCollider>();
            // The collider is resized to the item's widget bounds, so the whole bubble as rendered
            // receives clicks.
            if (null != boxCollider)
            {
                Bounds b = NGUIMath.CalculateRelativeWidgetBounds(ChatItem.transform);//这个是计算相对坐标的尺寸
                //调整box大小
                boxCollider.center = b.center;
                boxCollider.size = b.size;
            }

            #region 智能手机版，聊天频道显示翻译

            // Google翻译
            if (bPossibleLink && Global.GetCanUseGoogleTransByServerId(Global.Data.roleData.ZoneID) && !text.Contains("{-}")) {
                // The button is a clone of the hidden audio button, placed beside the bubble. For
                // backgrounds wider than 104, x = width - 224, so width 300 gives 76. Narrower
                // bubbles use -128.
                GameObject googleTrans = UnityEngine.Object.Instantiate<GameObject>(mAudio_Button);
                googleTrans.gameObject.SetActive(true);
                googleTrans.name = "GoogleTransBtn";
                googleTrans.transform.parent = mAudio_Button.transform.parent;
                googleTrans.transform.localScale = Vector3.one;
                if (GetSprite(BG, ChatItem).GetComponent<UISprite>().width > 104) {
                    googleTrans.transform.localPosition = new Vector3(-224 + (GetSprite(BG, ChatItem).GetComponent<UISprite>().width), 00, googleTrans.transform.localPosition.z);
                }
                else {
                    googleTrans.transform.localPosition = new Vector3(-128, 00, googleTrans.transform.localPosition.z);

                }
                // The clone is turned into a translate icon. Its own sprite is cleared, the Red
                // marker and duration label are hidden, and the VolumeTag child is renamed
                // TranslateImg with the GoogleTrans sprite, its other two children hidden.
                googleTrans.GetComponent<UISprite>().spriteName = string.Empty;
                googleTrans.transform.Find(Red).gameObject.SetActive(false);
                Transform transLabel = googleTrans.transform.Find(AudioTime_label);
                transLabel.gameObject.SetActive(false);
                Transform transImg = googleTrans.transform.Find("VolumeTag");
                transImg.name = "TranslateImg";
                transImg.localPosition = new Vector3(42f, transImg.localPosition.y, transImg.localPosition.z);
                transImg.GetChild(0).GetComponent<UISprite>().spriteName = "GoogleTrans";
                transImg.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
                transImg.GetChild(1).gameObject.SetActive(false);
                transImg.GetChild(2).gameObject.SetActive(false);
                transImg.gameObject.SetActive(true);
                // The collider is disabled until the translation callback returns, so repeated
                // clicks are ignored meanwhile. The callback re-renders the same bubble with the
                // translated text, resizes its background and repositions the list.
                UIEventListener.Get(googleTrans).onClick = delegate(GameObject s) {
                    MUDebug.Log("点击翻译按钮");
                    googleTrans.GetComponent<BoxCollider>().enabled = false;
                    Global.GetGoogleTransInfo(text, transImg.gameObject, transLabel.gameObject, delegate (string m) {
                        MUDebug.Log("翻译完毕", m);
                        googleTrans.GetComponent<BoxCollider>().enabled = true;
                        if (null != mMeassage_Label) {
                            mMeassage_Label.gameObject.SetActive(true);
                            string htmlColor = ChatManager.GetInstance().GetHtmlCorlorStrByChatChannel(eChannelType);
                            NGUIHTML nguiText = mMeassage_Label.GetComponent<NGUIHTML>();
                            nguiText.html = TMTools.GetString("<p align=", "left", " valign=bottom ><font color=", htmlColor, " >", GetFormatedTextContentEx(m, true), "</font></p>");
                            nguiText.RefreshImmediately();
                            UISprite mBG_Sprite = GetSprite(BG, ChatItem);
                            if (null != mBG_Sprite) {
                                ReSizeBackGround(nguiText, mBG_Sprite);
                                //BG move down 
                                if (null != mAudio_Button && mAudio_Button.activeSelf) {
                                    mBG_Sprite.transform.localPosition = new Vector3(mBG_Sprite.transform.localPosition.x, mBG_Sprite.transform.localPosition.y - 40, mBG_Sprite.transform.localPosition.z);
                                }
                                mBG_Sprite.ManualUpdate();
                                m_TextList.Reposition();
                            }
                        }
                    });
                };
            }
            #endregion
        }
    }

    /// <summary>
    /// Removes every chat item whose name equals the given role ID, as named in AddSpeechInfos.
    /// Unity's Destroy takes effect after the current frame, so childCount and indices stay stable
    /// during the loop. LateUpdateTabel then relayouts and scrolls.
    /// </summary>
    public void ClearRoleMsg(ClearChatTalk clearMsg)
    {
        //查询已有的聊天记录框
        for (int i = 0; i < m_TextList.transform.childCount; ++i)
        {
            Transform tr = m_TextList.transform.GetChild(i);
            if (null != tr && tr.name == clearMsg.nRoleId.ToString())
            {
                UnityEngine.Object.Destroy(tr.gameObject);
            }
        }

        //重新排列
        m_TextList.StartCoroutine(LateUpdateTabel());
    }

    /// <summary>
    /// Splits value on the full-width "｛-｝" separator. For "hi｛-｝X｛Y｝｛-｝bye" the parts are "hi",
    /// "X｛Y｝" and "bye". Empty parts are skipped. A part containing both full-width braces has the
    /// text before its first "｛" formatted alone, then the whole part is passed to
    /// GetFormatGoodsStr. Other parts are formatted through ChatSymbolConfig when showSymbol is
    /// true, or copied as is.
    /// </summary>
    public static string GetFormatedTextContentEx(string value, bool showSymbol)
    {
        StringBuilder sbRet = new StringBuilder();
        string seperator = "｛-｝";
        int index = 0;
        string showValue = string.Empty;

        if (value.IndexOf(seperator) != -1)//有物品链接信息
        {
            int nIndex = 0;
            List<string> strArray = new List<string>();
            while (value.IndexOf(seperator, nIndex) != -1)
            {
                int nNewIndex = value.IndexOf(seperator, nIndex);
                strArray.Add(value.Substring(nIndex, nNewIndex - nIndex));
                nIndex = nNewIndex + seperator.Length;
            }
            // Text after the last separator is kept when any remains. A value ending exactly in
            // the separator adds no empty tail.
            if (nIndex < value.Length)
            {
                strArray.Add(value.Substring(nIndex, value.Length - nIndex));
            }

            for (int i = 0, maxCount = strArray.Count; i < maxCount; ++i)
            {
                if (strArray[i] == null || strArray[i] == string.Empty)
                {
                    continue;
                }

                string str = strArray[i];
                int len = str.Length;
                index = str.IndexOf('｛');
                if (index != -1 && str.IndexOf('｝') != -1)//这一段存在物品信息数据
                {
                    if (index != 0)
                    {
                        if (showSymbol)
                            showValue = ChatSymbolConfig.Singleton.FormatToHtml(str.Substring(0, index));
                        else
                            showValue = str.Substring(0, index);
                        sbRet.Append(showValue);
                    }
                    sbRet.Append(GetFormatGoodsStr(str));
                }
                else
                {
                    //发送的信息中有*、@、&、#ib(编码)等信息，需要替换成合理数据
                    if (showSymbol)
                        showValue = ChatSymbolConfig.Singleton.FormatToHtml(str);
                    else
                        showValue = str;
                    sbRet.Append(showValue);
                }
            }
        }
        else
        {
            //发送的信息中有*、@、&、#ib(编码)等信息，需要替换成合理数据
            if (showSymbol)
                showValue = ChatSymbolConfig.Singleton.FormatToHtml(value);
            else
                showValue = value;
            sbRet.Append(showValue);
        }

        return sbRet.ToString();
    }

    /// <summary>
    /// Uses the same splitting as GetFormatedTextContentEx. Each part holding both full-width
    /// braces has its text from the first "｛" on checked by CheckGoodItemString, and the first
    /// failure makes the result false. A value with no separator or no goods parts returns true.
    /// </summary>
    public static bool CheckGoodFormatedContent(string value)
    {
        string seperator = "｛-｝";
        int index = 0;
        string showValue = string.Empty;
        bool isGood = true;
        if (value.IndexOf(seperator) != -1)//有物品链接信息
        {
            int nIndex = 0;
            List<string> strArray = new List<string>();
            while (value.IndexOf(seperator, nIndex) != -1)
            {
                int nNewIndex = value.IndexOf(seperator, nIndex);
                strArray.Add(value.Substring(nIndex, nNewIndex - nIndex));
                nIndex = nNewIndex + seperator.Length;
            }
            // The tail is added only when at least two characters remain after the last separator,
            // so a one-character tail is never checked.
            if (nIndex < value.Length - 1)
            {
                strArray.Add(value.Substring(nIndex, value.Length - nIndex));
            }

            for (int i = 0, maxCount = strArray.Count; i < maxCount; ++i)
            {
                if (strArray[i] == null || strArray[i] == string.Empty)
                {
                    continue;
                }

                string str = strArray[i];
                int len = str.Length;
                index = str.IndexOf('｛');
                if (index != -1 && str.IndexOf('｝') != -1)//这一段存在物品信息数据
                {
                    string goodStr = str.Substring(index);
                    bool isSucces = true;
                    CheckGoodItemString(goodStr, out isSucces);
                    if (!isSucces)
                    {
                        isGood = false;
                        break;
                    }
                }
            }
        }
        return isGood;
    }
}
