/*
 * Fills and refreshes a chat window's message list, and fills the paged side panel that can show
 * emoticons, bag goods, goods for sale, request-to-buy goods or past chat lines. A message refresh
 * first returns the HTML widgets to their pool and destroys the table rows, then re-adds messages
 * from the ChatManager list for the current tab. The side-panel builders share one flow: release
 * the pooled goods icons, clear the content grid and the page-dot table, build pages of fixed
 * size, then call SetPageInfo and reset the scroll view. Clicking a bag item or a past chat line
 * appends text to whichever input field is in use. Clicking a sale item sends a tagged goods link
 * built by GetTextColoeByGoodsIDHTML.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class ChatUILogic : TMUIBase
{
    /// <summary>
    /// Each row with a TMUIModulePanel hands the widgets under its "MeassagePanel" child back
    /// through NGUIHTML.EnterPoolWidget before the rows are destroyed, so those widgets can be
    /// reused.
    /// </summary>
    private void ClearTextList()
    {
        for (int i = 0; i < this.m_TextList.transform.childCount; i++)
        {
            Transform child = this.m_TextList.transform.GetChild(i);
            TMUIModulePanel component = child.GetComponent<TMUIModulePanel>();
            if (component)
            {
                GameObject gameObject = base.GetGameObject("MeassagePanel", child.gameObject);
                for (int j = 0; j < gameObject.transform.childCount; j++)
                {
                    UIWidget w = gameObject.transform.GetChild(j).GetComponent<UIWidget>();
                    NGUIHTML.EnterPoolWidget(w);
                }
            }
        }
        // Destruction must come after the pooling loop, because that loop walks the children being
        // removed here.
        NGUITools.DestroyTabelChild(this.m_TextList);
    }

    /// <summary>
    /// Rebuilds the whole message table from scratch for the current tab, unlike
    /// UnLockUpdateChatContext, which only appends the newest entries.
    /// </summary>
    private void UpdateChatContext()
    {
        this.ClearTextList();
        List<ChatMsg> msgList = null;
        if (this.CurChatUITab == ENUM_ChatUI.Private)
        {
            // The Private tab shows nothing until a private chat partner is chosen; it returns
            // after the table has been cleared, so the view is left empty.
            if (string.IsNullOrEmpty(this.curPrivateChatName))
            {
                return;
            }
            msgList = ChatManager.GetInstance().GetCurPrivateList();
            if (msgList == null)
            {
                return;
            }
        }
        else
        {
            msgList = ChatManager.GetInstance().GetList(this.GetChatChannelByChatTab(this.CurChatUITab));
        }
        if (msgList == null)
        {
            return;
        }
        for (int i = 0; i < msgList.Count; i++)
        {
            // On the WorldHongBao tab, the current channel is forced to Map before each AddNewMsg
            // call, so every message added from that tab is handled as Map.
            if (this.CurChatUITab == ENUM_ChatUI.WorldHongBao)
            {
                this.CurENUM_ChatChannel = ENUM_ChatChannel.Map;
            }
            this.AddNewMsg(msgList[i], msgList[i].eChatType);
            if (DebugOutLogFile.IsEnable)
            {
                MUDebug.LogError(new string[]
                {
                    "ChatUILogic.cs   " + i + "  time:" + Time.realtimeSinceStartup
                });
            }
        }
        // The rows are laid out once and the table is then disabled so it does not lay them out
        // again. The table is pinned at the fixed local offset (-250, 225) and the panel's scroll
        // is reset before rolling starts.
        this.m_TextList.Reposition();
        this.m_TextList.enabled = false;
        this.m_TextList.transform.localPosition = new Vector3(-250f, 225f, 0f);
        this.m_Panel.ResetPosition();
        StartRolling();
    }

    /// <summary>
    /// Appends only the last ChatInfoTotal messages of the given list, or of the current tab's
    /// channel list when none is passed. For example, with 30 messages and ChatInfoTotal 3, it adds
    /// indices 27, 28 and 29.
    /// </summary>
    private void UnLockUpdateChatContext(List<ChatMsg> msgList = null)
    {
        List<ChatMsg> list = (msgList != null) ? msgList : ChatManager.GetInstance().GetList(this.GetChatChannelByChatTab(this.CurChatUITab));
        if (list == null)
        {
            return;
        }
        // A count that reaches MSGLIST_LENGTH or is larger than the list is reset to 0. The loop
        // then starts at list.Count and adds nothing, and the layout coroutine is not started.
        if (this.ChatInfoTotal >= ChatManager.MSGLIST_LENGTH || this.ChatInfoTotal > list.Count)
        {
            this.ChatInfoTotal = 0;
        }
        for (int i = list.Count - this.ChatInfoTotal; i < list.Count; i++)
        {
            if (this.CurChatUITab == ENUM_ChatUI.WorldHongBao)
            {
                this.CurENUM_ChatChannel = ENUM_ChatChannel.Map;
            }
            this.AddNewMsg(list[i], list[i].eChatType);
        }
        if (this.ChatInfoTotal > 0)
        {
            // The delayed layout pass is started on m_TextList only when at least one message was
            // appended.
            this.m_TextList.StartCoroutine(this.LateUpdateTabel());
        }
    }

    /// <summary>
    /// Maps the popup's displayed text back to a channel by comparing it with each channel's
    /// display name from ChatManager. A value that matches none of the five names leaves
    /// CurENUM_ChatChannel unchanged.
    /// </summary>
    private void OnChatChannelSelectionChange()
    {
        if (this.mUIPopupList != null)
        {
            if (this.mUIPopupList.value == ChatManager.GetInstance().GetNameStrByChatChannel(ENUM_ChatChannel.Map))
            {
                this.CurENUM_ChatChannel = ENUM_ChatChannel.Map;
            }
            else if (this.mUIPopupList.value == ChatManager.GetInstance().GetNameStrByChatChannel(ENUM_ChatChannel.World))
            {
                this.CurENUM_ChatChannel = ENUM_ChatChannel.World;
            }
            else if (this.mUIPopupList.value == ChatManager.GetInstance().GetNameStrByChatChannel(ENUM_ChatChannel.Private))
            {
                this.CurENUM_ChatChannel = ENUM_ChatChannel.Private;
            }
            else if (this.mUIPopupList.value == ChatManager.GetInstance().GetNameStrByChatChannel(ENUM_ChatChannel.Team))
            {
                this.CurENUM_ChatChannel = ENUM_ChatChannel.Team;
            }
            else if (this.mUIPopupList.value == ChatManager.GetInstance().GetNameStrByChatChannel(ENUM_ChatChannel.Faction))
            {
                this.CurENUM_ChatChannel = ENUM_ChatChannel.Faction;
            }
        }
    }

    /// <summary>
    /// Switches the side panel to tab _tab and fills it. It always returns true, including when a
    /// level or cross-server check stops the HongBao case.
    /// </summary>
    private bool ShowOtherPanel(int _tab)
    {      
        TMUIModulePanel component = this.m_OtherPanel.GetComponent<TMUIModulePanel>();
        // When nOtherPanelTab is -1 there is no earlier tab whose label needs its gradient
        // restored. Otherwise the old tab's gradient is turned back on and the new tab's is turned
        // off.
        if (nOtherPanelTab != -1)
        {
            var preTabButton = component.tabs[nOtherPanelTab];
            preTabButton.label.applyGradient = true;
        }       
        this.nOtherPanelTab = _tab;
        var tabButton = component.tabs[nOtherPanelTab];
        tabButton.label.applyGradient = false;
        
        // The empty-state label is hidden and all icons, pages and page dots are cleared first.
        // Each case then fills the panel from an empty state or shows its own empty text.
        this.m_nullText.gameObject.SetActive(false);
        ReleaseGoodIcons();
        this.m_ContentGrid.Clear();
        this.m_PageTable.Clear();
        switch ((ENUM_ChildUIPanel)_tab)
        {
            case ENUM_ChildUIPanel.BiaoQing:
                this.ShowBiaoQingPanle();
                break;
            case ENUM_ChildUIPanel.BeiBao:
                // The bag is filled by a coroutine run on the panel's MonoBehaviour, so its
                // content appears a frame later, not inside this call.
                base.aTmUIPanel.StartCoroutine(this.ShowBeiBao());
                break;
            case ENUM_ChildUIPanel.Jiaoyi:
                this.ShowSellList();
                break;
            case ENUM_ChildUIPanel.RiChang:
                this.m_nullText.gameObject.SetActive(true);
                this.m_nullText.text = TMLocalization.Get("STR_GONGNENGZANWEIKAIFANG5539");
                break;
            case ENUM_ChildUIPanel.AskToBuy:
                this.ShowAskList();
                break;
            case ENUM_ChildUIPanel.JiLu:
                this.ShowChatRecord();
                break;
            case ENUM_ChildUIPanel.HongBao:
                // The HongBao case refuses to open on a cross-server map. Otherwise it picks a
                // config type from the chat tab: 1 for World, 2 for Faction, and 3 for Private
                // when a partner is set.
                if (Global.isKuaFuMap(-1, true))
                {
                    Super.HintMainText(TMLocalization.Get("STR_SHENYUANSHIJIEZHONGWU251"));
                }
                else
                {
                    int type = 0;
                    if (CurChatUITab == ENUM_ChatUI.World)
                    {
                        type = 1;
                        RedBagVO redBagVO = ConfigVO<RedBagVO>.Instance.GetData(type);//1为世界频道 2为联盟频道
                        if (redBagVO != null)
                        {
                            // A NeedLv of 0 means no level gate. When the role is below the
                            // required level, a hint is shown and the break leaves the switch
                            // early. CloseOtherPanel is then skipped, but ProcessHongBaoBtn still
                            // runs.
                            if (redBagVO.NeedLv > 0 && Global.Data.roleData.Level < redBagVO.NeedLv)
                            {
                                Super.HintMainText(string.Format(TMLocalization.Get("STR_DENGJIDADAOKELING304"), Global.SetLevel(redBagVO.NeedLv, true, true)));
                                break;
                            }
                        }
                        this.CloseOtherPanel();
                        // Function id 180 is checked only after the side panel has already been
                        // closed. If that function is forbidden, the player gets a hint instead of
                        // the window.
                        if (!Global.IsForbidFun(180, true))
                        {
                            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RedBagUI, true, true, true, true, type);
                        }
                        else
                        {
                            Super.HintMainText(TMLocalization.Get("STR_HONGBAOGONGNENGZANWEI194"));
                        }
                    }
                    else if (CurChatUITab == ENUM_ChatUI.Faction)
                    {
                        type = 2;
                        RedBagVO redBagVO = ConfigVO<RedBagVO>.Instance.GetData(type);//1为世界频道 2为联盟频道
                        if (redBagVO != null)
                        {
                            if (redBagVO.NeedLv > 0 && Global.Data.roleData.Level < redBagVO.NeedLv)
                            {
                                Super.HintMainText(string.Format(TMLocalization.Get("STR_DENGJIDADAOKELING305"), Global.SetLevel(redBagVO.NeedLv, true, true)));
                                break;
                            }
                        }
                        this.CloseOtherPanel();
                        if (!Global.IsForbidFun(180, true))
                        {
                            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RedBagUI, true, true, true, true, type);
                        }
                        else
                        {
                            Super.HintMainText(TMLocalization.Get("STR_HONGBAOGONGNENGZANWEI194"));
                        }
                    }
                    else if (CurChatUITab == ENUM_ChatUI.Private)
                    {
                        if (!string.IsNullOrEmpty(this.curPrivateChatName))
                        {
                            // The private case opens the send window directly. It passes
                            // "type,roleID" as one string, for example "3,1024" when
                            // CurPrivateChatRoleID is 1024.
                            type = 3;
                            RedBagVO redBagVO = ConfigVO<RedBagVO>.Instance.GetData(type);
                            if (redBagVO != null)
                            {
                                if (redBagVO.NeedLv > 0 && Global.Data.roleData.Level < redBagVO.NeedLv)
                                {
                                    Super.HintMainText(string.Format(TMLocalization.Get("STR_DENGJIDADAOKELING304"), Global.SetLevel(redBagVO.NeedLv, true, true)));
                                    break;
                                }
                            }
                            this.CloseOtherPanel();
                            if (!Global.IsForbidFun(180, true))
                            {
                                int roleID = ChatManager.GetInstance().CurPrivateChatRoleID;
                                string sendtemp = type + "," + roleID;
                                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RedBagSendUI, true, true, true, true, sendtemp);
                            }
                            else
                            {
                                Super.HintMainText(TMLocalization.Get("STR_HONGBAOGONGNENGZANWEI194"));
                            }
                        }
                        else
                        {
                            // Without a current private partner, the text is written to the
                            // disabled-chat label and no window opens.
                            this.m_DisableChat.GetComponent<UILabel>().text = TMLocalization.Get("STR_DANGQIANMEIYOUSILIAO5535");
                        }
                    }
                }
                break;
        }
        this.ProcessHongBaoBtn();
        return true;
    }
    
    /// <summary>
    /// Shows the HongBao button only on the World tab, on the Private tab, and on the Faction tab
    /// when the role's Faction is above 0; the label depends on the tab. Its red dot is always
    /// hidden on a cross-server map.
    /// </summary>
    private void ProcessHongBaoBtn()
    {
        bool isCrosServer = Global.isKuaFuMap();
        if (this.CurChatUITab == ENUM_ChatUI.World)
        {
            this.m_HongBao_Button.gameObject.SetActive(true);
            this.m_HongBao_Button.Label.text = TMLocalization.Get("STR_SHIJIEHONGBAO47");
            bool isActiveWorldHongbao = ActivityTipManager.IsActive(ActivityTipTypes.ChatAdapterWorld);
            bool isActivePrivateHongbao = ActivityTipManager.IsActive(ActivityTipTypes.ChatAdapterPrivate);
            // On the World tab, the dot lights when either the world or the private activity tip
            // is active.
            this.m_HongdianButton.SetActive(!isCrosServer && (isActiveWorldHongbao || isActivePrivateHongbao));          
        }
        else if (this.CurChatUITab == ENUM_ChatUI.Private)
        {            
            this.m_HongBao_Button.gameObject.SetActive(true);
            this.m_HongBao_Button.Label.text = TMLocalization.Get("STR_GERENHONGBAO48");
            this.m_HongdianButton.gameObject.SetActive(false);
        }
        else if (this.CurChatUITab == ENUM_ChatUI.Faction && Global.Data.roleData.Faction > 0)
        {
            this.m_HongBao_Button.gameObject.SetActive(true);
            this.m_HongBao_Button.Label.text = TMLocalization.Get("STR_ZHANMENGHONGBAO6426");
            bool isActive = ActivityTipManager.IsActive(ActivityTipTypes.ChatAdapterFaction);
            this.m_HongdianButton.SetActive(isCrosServer ? false : isActive);
        }
        else
        {
            this.m_HongBao_Button.gameObject.SetActive(false);
        }
        this.SetHongDianOther();
    }

    /// <summary>
    /// Sets the second red dot from the same tip checks as ProcessHongBaoBtn. Tabs other than World
    /// and Faction, and any cross-server map, leave it hidden.
    /// </summary>
    private void SetHongDianOther()
    {
        bool hasOpenHongbaoIcon = false;
        bool isCrosServer = Global.isKuaFuMap();
        if (this.CurChatUITab == ENUM_ChatUI.World)
        {
            hasOpenHongbaoIcon = ActivityTipManager.IsActive(ActivityTipTypes.ChatAdapterWorld) || ActivityTipManager.IsActive(ActivityTipTypes.ChatAdapterPrivate);                  
        }
        else if (this.CurChatUITab == ENUM_ChatUI.Faction)
        {
            hasOpenHongbaoIcon = ActivityTipManager.IsActive(ActivityTipTypes.ChatAdapterFaction);
        }
        this.m_HongdianOther.SetActive(isCrosServer ? false : hasOpenHongbaoIcon);
    }

    /// <summary>
    /// Lays out stored chat lines with six per page in a 3-column table, newest first. For example,
    /// 14 records give 14/6 = 2 full pages plus 1 for the remainder, so 3 pages, and the last page
    /// holds 2 lines.
    /// </summary>
    private void ShowChatRecord()
    {
        this.m_PageTable.Clear();
        this.m_ContentGrid.Clear();
       
        var temp = ChatManager.GetInstance().TalkRecord;
        if (temp == null || temp.Count == 0)
        {
            this.m_nullText.gameObject.SetActive(true);
            this.m_nullText.text = TMLocalization.Get("STR_WULIAOTIANJILU5540");
            return;
        }
        // A snapshot array is used for the labels. The click handler instead reads the live
        // TalkRecord, which may have changed by the time of the click.
        string[] strList = temp.ToArray();
        int count = temp.Count / 6 + ((temp.Count % 6 == 0) ? 0 : 1);
        for (int i = 0; i < count; i++)
        {
            GameObject container = NGUITools.AddChild(this.m_ContentGrid.gameObject, this.m_GoodContainer);
            container.SetActive(true);
            container.name = i.ToString();
            UITable table = container.transform.GetChild(0).GetComponent<UITable>();
            table.columns = 3;
            table.padding.y = 3f;
            for (int j = 0; j < 6; j++)
            {
                int idx = i * 6 + j;
                if (idx < temp.Count)
                {
                    GameObject tmp = NGUITools.AddChild(table.gameObject, this.m_ChatRecord);
                    tmp.SetActive(true);
                    // The order is reversed so that idx 0 shows the last record. With 14 records,
                    // idx 0 maps to position 13.
                    int position = temp.Count - idx - 1;
                    // Lines longer than 15 characters show only their first 12 characters plus
                    // "...". The full line is what a click inserts.
                    if (strList[position].Length > 15)
                    {
                        tmp.transform.GetChild(0).GetComponent<UILabel>().text = strList[position].Substring(0, 12) + "...";
                    }
                    else
                    {
                        tmp.transform.GetChild(0).GetComponent<UILabel>().text = strList[position];
                    }
                    // The record index is stored in the GameObject's name, and the click handler
                    // parses it back. The handler checks it against the current count, because the
                    // record list can shrink after the page is built.
                    tmp.name = position.ToString();
                    UIEventListener.Get(tmp).onClick = delegate (GameObject obj)
                    {
                        int index = int.Parse(tmp.name);
                        if (index < ChatManager.GetInstance().TalkRecord.Count)
                        {
                            // The line is appended to m_TextInPut while the loudspeaker object is
                            // active; otherwise it goes to m_Input.
                            if (this.mLoudSpeakObj.activeSelf)
                            {
                                this.m_TextInPut.value += ChatManager.GetInstance().TalkRecord[index];
                            }
                            else
                            {
                                this.m_Input.value += ChatManager.GetInstance().TalkRecord[index];                                
                            }
                        }
                    };
                }
                else
                {
                    break;
                }
            }
            table.Reposition();
        }
        this.SetPageInfo(count);
        this.m_ContentGrid.Reposition();
        this.m_ContentScrollView.ResetPosition();
    }

    /// <summary>
    /// Builds one page dot per page, with only the first dot using the lit sprite. A count of 0
    /// leaves the dot table empty.
    /// </summary>
    private void SetPageInfo(int count)
    {
        this.m_PageTable.Clear();
        for (int i = 0; i < count; i++)
        {
            GameObject go = NGUITools.AddChild(this.m_PageTable.gameObject, this.m_PageDot.gameObject);
            go.SetActive(true);
            go.GetComponent<UISprite>().spriteName = (i == 0) ? "HuaYe_Light" : "HuaYe";
        }
        this.m_PageTable.Reposition();
    }

    /// <summary>
    /// Sorts goods in descending order of a weight: GoodsID, plus GoodsQuality times 100000000,
    /// minus Binding times 50000000. Goods with no config entry get no quality term. For example,
    /// two goods with ID 1001 and quality 2 weigh 200001001 unbound and 150001001 bound, so the
    /// unbound one sorts first.
    /// </summary>
    private int SortGoodsFunc(GoodsData a, GoodsData b)
    {
        int aWeight = a.GoodsID;
        int bWeight = b.GoodsID;
        GoodVO gd = ConfigVO<GoodVO>.Instance.GetData(a.GoodsID);
        if (gd != null)
        {
            aWeight = aWeight + gd.GoodsQuality * 100000000;
        }
        gd = ConfigVO<GoodVO>.Instance.GetData(b.GoodsID);
        if (gd != null)
        {
            bWeight = bWeight + gd.GoodsQuality * 100000000;
        }
        aWeight -= a.Binding * 50000000;
        bWeight -= b.Binding * 50000000;
        // Computing bWeight - aWeight puts the higher weight first.
        return -aWeight + bWeight;
    }


    /// <summary>
    /// 填充背包物品
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShowBeiBao()
    {
        // The coroutine clears the old content, then yields one frame before building the new
        // pages.
        this.ReleaseGoodIcons();
        this.m_PageTable.Clear();
        this.m_ContentGrid.Clear();
        yield return 1;
        List<GoodsData> temp = new List<GoodsData>();
        for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
        {
            // Only stacks with a non-zero count, not in use, and at Site 0 are listed.
            if (Global.Data.roleData.GoodsDataList[i].GCount == 0
                || Global.Data.roleData.GoodsDataList[i].Using > 0
                || Global.Data.roleData.GoodsDataList[i].Site != 0)
            {
                continue;
            }
            temp.Add(Global.Data.roleData.GoodsDataList[i]);
        }
        temp.Sort(new Comparison<GoodsData>(this.SortGoodsFunc));
        // The bag uses pages of 14 icons in 7 columns. For example, 30 goods give 2 full pages
        // plus 1 page holding 2 icons.
        int count = temp.Count / 14 + ((temp.Count % 14 == 0) ? 0 : 1);
        for (int i = 0; i < count; i++)
        {
            GameObject container = NGUITools.AddChild(this.m_ContentGrid.gameObject, this.m_GoodContainer);
            container.SetActive(true);
            container.name = i.ToString();
            UITable table = container.transform.GetChild(0).GetComponent<UITable>();
            table.columns = 7;
            for (int j = 0; j < 14; j++)
            {
                int idx = i * 14 + j;
                if (	idx >= temp.Count)
                {
                    break;
                }
                GoodsIcon icon = this.GetGoodsIcon(null);
                icon.goodsData = temp[idx];
                icon.SetPartent(table.transform);
                // Adding UIDragScrollView lets a drag that starts on an icon scroll the page view.
                icon.gameObject.AddComponent<UIDragScrollView>();
                icon.OnMouseButtonUp = delegate (GameObject obj)
                {
                    GoodsIcon GI = obj.GetComponent<GoodsIcon>();
                    this.ProcessClickGoods(GI.goodsData);
                };
                // This flag is set to false before the long-press handler, which opens a goods
                // tip, is assigned.
                icon.LongPressDefaultIsRunClickAction = false;
                icon.OnLongPress = delegate (GameObject obj)
                {
                    GoodsIcon GI = obj.GetComponent<GoodsIcon>();
                    TMTools.ShowTip(GI, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, GI.goodsData, true, null,true);
                };
 
            }
            table.Reposition();
        }
        this.SetPageInfo(count);
        this.m_ContentGrid.Reposition();
        this.m_ContentScrollView.ResetPosition();
    }

    /// <summary>
    /// Returns the goods icons and clears the page grid, but leaves the page dots in place.
    /// </summary>
    private void ClearBeiBao()
    {
        this.ReleaseGoodIcons();
        this.m_ContentGrid.Clear();
    }

    /// <summary>
    /// Remembers the clicked goods in goodsList, adding each one only once. It then appends the
    /// goods title, formatted through GoodsTemplate, to the active input field.
    /// </summary>
    public void ProcessClickGoods(GoodsData gd)
    {
        if (null == gd)
        {
            return;
        }
        if (!this.goodsList.Contains(gd))
        {
            this.goodsList.Add(gd);
        }
        // Goods without a config entry stay in goodsList but add no text.
        GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
        if (vo == null)
        {
            return;
        }
        // m_TextInPut is used while it is active in the hierarchy; otherwise m_Input is used.
        UIInput currentInputer = this.m_Input;
        if (this.m_TextInPut.gameObject.activeInHierarchy)
        {
            currentInputer = this.m_TextInPut;
        }
        string temp = string.Format(GoodsTemplate, vo.Title);
        temp = currentInputer.value + temp;
        // If the appended text would go past MaxMessageNum characters, the input is left as it
        // was, though the goods stay recorded in goodsList.
        if (temp.Length > MaxMessageNum)
        {
            return;
        }
        currentInputer.value = temp;
    }

    /// <summary>
    /// Pages the sale list in the same 14-per-page, 7-column layout as the bag. The empty-state
    /// text appears only when the list is null; an empty list simply shows no pages.
    /// </summary>
    private void ShowSellList()
    {
        this.ReleaseGoodIcons();
        this.m_ContentGrid.Clear();
        this.m_PageTable.Clear();
        if (Global.Data.SaleGoodsDataList == null)
        {
            this.m_nullText.gameObject.SetActive(true);
            this.m_nullText.text = TMLocalization.Get("STR_ZANWUKEZHANSHIDE5541");
            return;
        }
        List<GoodsData> temp = Global.Data.SaleGoodsDataList;
        int count = temp.Count / 14 + ((temp.Count % 14 == 0) ? 0 : 1);
        for (int i = 0; i < count; i++)
        {
            GameObject container = NGUITools.AddChild(this.m_ContentGrid.gameObject, this.m_GoodContainer);
            container.SetActive(true);
            container.name = i.ToString();
            UITable table = container.transform.GetChild(0).GetComponent<UITable>();
            table.columns = 7;
            for (int j = 0; j < 14; j++)
            {
                int idx = i * 14 + j;
                if (idx >= temp.Count)
                {
                    break;
                }
                GoodsIcon icon = this.GetGoodsIcon(null);
                icon.goodsData = temp[idx];
                icon.SetPartent(table.transform);
                icon.OnMouseButtonUp = delegate (GameObject obj)
                {
                    GoodsIcon GI = obj.GetComponent<GoodsIcon>();
                    this.ProcessClickSellGoods(GI.goodsData);
                };
                icon.LongPressDefaultIsRunClickAction = false;
                icon.OnLongPress = delegate (GameObject obj)
                {
                    GoodsIcon GI = obj.GetComponent<GoodsIcon>();
                    TMTools.ShowTip(GI, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, GI.goodsData, true, null, true);
                };
            }
            table.Reposition();
        }
        this.SetPageInfo(count);
        this.m_ContentGrid.Reposition();
        this.m_ContentScrollView.ResetPosition();
    }

    /// <summary>
    /// 检测能否发布商品
    /// </summary>
    /// <returns></returns>
    private bool CheckCanSell()
    {
        // Send_Goods_Elapse holds the seconds left before another sale post is allowed. For
        // example, 125 seconds gives a hint of 2 minutes, while 45.3 seconds gives 0 minutes and
        // so a hint of 46 seconds (rounded up).
        if (this.Send_Goods_Elapse > 0f)
        {
            int min = (int)this.Send_Goods_Elapse / 60;
            if (min > 0)
            {
                Super.HintMainText(string.Format(TMLocalization.Get("STR_FENZHONGHOUCAINENGZAI5542"), min), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else
            {
                Super.HintMainText(string.Format(TMLocalization.Get("STR_MIAOHOUCAINENGZAICI5543"), Mathf.Ceil(this.Send_Goods_Elapse)), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Starts the sale-post cooldown at SEND_GOODS and closes the side panel. It then builds the
    /// goods link, using the quality color and the "sell" type, with the SaleYuanBao price, and
    /// sends it through the message filter as text.
    /// </summary>
    private void ProcessClickSellGoods(GoodsData goodsData)
    {
        this.Send_Goods_Elapse = this.SEND_GOODS;
        if (goodsData == null)
        {
            return;
        }
        this.CloseOtherPanel();
        GoodVO goods = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
        string text = GetTextColoeByGoodsIDHTML(goodsData, " " + GoodsManager.GetGoodsQualityColor(goods.GoodsQuality) + " ", "sell");
        string goodsTxt = string.Format(TMLocalization.Get(Sell_Tamplate_Str), text, goodsData.SaleYuanBao);
        // In multi-language mode, the message is rebuilt from ~key~ tokens around the link and
        // price instead of being formatted from the localized template.
        if (Context.IsMultiLanguage)
        {
            goodsTxt = "~STR_WOJINGTIAOXIXUANCHU14~" + text + "~STR_ZHIMAI15~" + goodsData.SaleYuanBao + "~STR_ZUANSHIKUAILAIKANKAN16~";
        }
        ChatTextItem item = null;
        SendFilterMessage(ChatType.TextOrSymbol, Global.StringTrim(goodsTxt), ref item, true, "", true);
    }

    /// <summary>
    /// Builds the chat link for a goods item. The link is a full-width-brace tag holding
    /// GoodsID_Id_RoleID, followed by the colored name in square brackets, followed by a full-width
    /// closing tag. A null item yields an empty string.
    /// </summary>
    public static string GetTextColoeByGoodsIDHTML(GoodsData goodsData, string defaultColor = null, string type = null)
    {
        if (null == goodsData)
        {
            return string.Empty;
        }
        string effectFillColor = string.Empty;
        string color = "{FFFFFF}";

        // Without defaultColor, goods whose category falls in 0–31 get a color chosen by quality
        // 0–5. If the quality is outside that range or the goods have no config, the color becomes
        // "{}". Other categories use the config's GoodsColor, or white when the config is missing.
        if (defaultColor == null)
        {
            if ((GoodVOLogic.GetGoodsCatetoriy(goodsData.GoodsID) >= 0 && GoodVOLogic.GetGoodsCatetoriy(goodsData.GoodsID) <= 31)
                || GoodVOLogic.GetGoodsCatetoriy(goodsData.GoodsID) == 10 || GoodVOLogic.GetGoodsCatetoriy(goodsData.GoodsID) == 9)
            {
                string eColor = string.Empty;
                GoodVO gd = ConfigGoods.GetGoodsXmlNodeByID(goodsData.GoodsID);
                if (gd != null)
                {
                    if (gd.GoodsQuality == 0) eColor = "d2daf1";
                    else if (gd.GoodsQuality == 1) eColor = "88f2a6";
                    else if (gd.GoodsQuality == 2) eColor = "89c1f5";
                    else if (gd.GoodsQuality == 3) eColor = "c982f8";
                    else if (gd.GoodsQuality == 4) eColor = "ffc259";
                    else if (gd.GoodsQuality == 5) eColor = "ff77ac";
                }
                color = "{" + eColor + "}";
            }
            else
            {
                GoodVO item = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
                if (item != null)
                {
                    color = "{" + item.GoodsColor + "}";
                }
            }
        }
        else
        {
            color = defaultColor;
        }

        string showGoodsName = effectFillColor + GoodVOLogic.GetGoodsNameByID(goodsData.GoodsID);
        string showGoodsZhName = effectFillColor + GoodVOLogic.GetGoodsNameZhByID(goodsData.GoodsID);
        string showGoodsText = string.Format("{0}[{1}]{2}", color, showGoodsName, "{-}");
        if (Context.IsMultiLanguage)
        {
            // In multi-language mode, the name is wrapped in ~ marks and taken from the second
            // name lookup instead of the first.
            showGoodsText = string.Format("{0}[{1}]{2}", color, "~" + showGoodsZhName + "~", "{-}");
        }
        string buffer = string.Empty;
        if (goodsData.Using == 0)
        {
            // Items that are not in use get the short tag. When type is given, it is appended as a
            // fourth field, for example "_sell".
            if (type == null)
            {
                buffer = "｛" + goodsData.GoodsID + "_" + goodsData.Id + "_" + Global.Data.roleData.RoleID + "｝"
                    + showGoodsText + "｛-｝";
            }
            else
            {
                buffer = "｛" + goodsData.GoodsID + "_" + goodsData.Id + "_" + Global.Data.roleData.RoleID + "_" +
                    type + "｝" + showGoodsText + "｛-｝";
            }
        }
        else
        {
            EquipGridIndex pos = GoodsManager.GetEquipPositionMySelf(goodsData);
            RoleEquipData gd = null;
            if (pos != EquipGridIndex.NotEquipGridIndex
                && Global.Data.roleData.RoleEquipPartDataDic.TryGetValue((int)pos, out gd))
            {
                string parms = "0";
                // parms starts with "0" and gains one "key,value|" entry per enchant property. For
                // example, properties 3→10 and 5→20 produce "03,10|5,20|" in the dictionary's
                // enumeration order.
                foreach (int key in gd.enchant_props.Keys)
                {
                    parms += key + "," + gd.enchant_props[key] + "|";
                }
                // The tag for in-use items also carries the equip slot's forge level, zhuling
                // level, category and enchant string. An item whose slot cannot be found falls
                // back to the short tag.
                buffer = "｛" + goodsData.GoodsID + "_" + goodsData.Id + "_" + Global.Data.roleData.RoleID +
                       "_" + gd.byForge_lv + "_" + gd.byZhuling_lv + "_" + gd.nCategory + "_" + parms + "｝" + showGoodsText + "｛-｝";
            }
            else
            {
                buffer = "｛" + goodsData.GoodsID + "_" + goodsData.Id + "_" + Global.Data.roleData.RoleID + "｝"
                    + showGoodsText + "｛-｝";
            }
        }
        return buffer;
    }

    /// <summary>
    /// Pages request-to-buy entries 14 to a page. Each icon gets a fresh GoodsData that holds only
    /// the requested goods id and the request's database id. These icons have a click handler but
    /// no long-press tip.
    /// </summary>
    private void ShowAskList()
    {
        this.ReleaseGoodIcons();
        this.m_ContentGrid.Clear();
        this.m_PageTable.Clear();
        List<RequestBuyGood> temp = ChatManager.GetInstance().requestGoodList;
        // Only a null request list shows the empty-state text; an empty list produces no pages.
        if (temp == null)
        {
            this.m_nullText.gameObject.SetActive(true);
            this.m_nullText.text = TMLocalization.Get("STR_ZANWUKEZHANSHIDE5544");
            return;
        }
        int count = temp.Count / 14 + ((temp.Count % 14 == 0) ? 0 : 1);
        for (int i = 0; i < count; i++)
        {
            GameObject container = NGUITools.AddChild(this.m_ContentGrid.gameObject, this.m_GoodContainer);
            container.SetActive(true);
            container.name = i.ToString();
            UITable table = container.transform.GetChild(0).GetComponent<UITable>();
            table.columns = 7;
            for (int j = 0; j < 14; j++)
            {
                int idx = i * 14 + j;
                if (	idx >= temp.Count)
                {
                    break;
                }
                GoodsIcon icon = this.GetGoodsIcon(null);
                GoodsData goodsData = new GoodsData();
                goodsData.GoodsID = temp[idx].nGoodID;
                goodsData.Id = temp[idx].nDBID;
                icon.goodsData = goodsData;
                icon.SetPartent(table.transform);
                icon.OnMouseButtonUp = delegate (GameObject obj)
                {
                    GoodsIcon GI = obj.GetComponent<GoodsIcon>();
                    this.ProcessClickAskGoods(GI.goodsData);
                };
            }
            table.Reposition();
        }
        this.SetPageInfo(count);
        this.m_ContentGrid.Reposition();
        this.m_ContentScrollView.ResetPosition();
    }
}
