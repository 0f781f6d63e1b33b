/*
 * Turns chat messages into the HTML markup shown in the chat list, builds voice message items, and
 * runs the record-and-send flow for the voice buttons. FormatChatText and FormatChatVoiceText
 * first localize a ChatMsg in place. They then add a channel icon and speaker header, and wrap the
 * header and the content in a per-channel color. Goods links written between full-width braces are
 * rebuilt into anchors whose href and id hold the underscore-joined fields. AddVoiceMsg clones the
 * own or other template into m_TextList and fills it in, and a click on its avatar sets
 * nCurClickRoleID and opens m_RoleInfoCaiDan. OnPressBtn starts recording on press, and StopRecord
 * decides on release whether to upload or cancel; the two share isSend and Speakeringtimer.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.UIEngine;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Network.Tools;
using Server.Data;
using Server.Tools;
using Server.Protocol;
using AldaRix.GameEngine.Network;
using ProtoBuf;

public partial class ChatUILogic : TMUIBase
{
    #region 获取聊天文本的表现形式
    // 聊天内容组装
    public static string FormatChatText( ChatMsg chatTextItem, bool showSymbol=true )
    {
        #region 先走多语言处理
        // In multi-language mode, names or contents that hold a localization key are replaced by
        // their localized text. The result is written back into chatTextItem, so later readers of
        // the same message see the localized strings.
        if (AldaRix.GameEngine.Logic.Context.IsMultiLanguage) {
            if (chatTextItem.sSpeakerName != null) {
                // The speaker name counts as a key only when it contains "STR" or "Str"; otherwise
                // it is left as sent.
                if (chatTextItem.sSpeakerName.Contains("STR") || chatTextItem.sSpeakerName.Contains("Str")) {
                    chatTextItem.sSpeakerName = TMLocalization.Get(chatTextItem.sSpeakerName);
                }
            }
            if (chatTextItem.Content != null) {
                // A content with no '~' that holds a key marker is localized as one whole key. Any
                // content with '~' goes to the segment loop instead.
                if (!chatTextItem.Content.Contains("~") && (chatTextItem.Content.Contains("Str") || chatTextItem.Content.Contains("STR")) ) {
                    chatTextItem.Content = TMLocalization.Get(chatTextItem.Content);
                }
                else {
                    // Each segment after the first is tried as a key wrapped in tildes. Example:
                    // "a~K~b" splits to ["a","K","b"]; i=1 replaces "~K~" with the localized K,
                    // and i=2 looks for "~b~", which is absent, so nothing else changes.
                    string[] str = chatTextItem.Content.Split('~');
                    for (int i = 1; i < str.Length; i++) {
                        chatTextItem.Content = chatTextItem.Content.Replace("~" + str[i] + "~", TMLocalization.Get(str[i]));
                    }
                }
            }
        }
        #endregion
       
        string nichengText = chatTextItem.Content;
        String tiAo = String.Empty;
        string speakRoleName = string.Empty;
        // A non-positive ID leaves speakRoleName empty, so such messages get no speaker name in
        // the header.
        if (chatTextItem.ID > 0)
        {
            speakRoleName = Global.ChangeChatboxRoleName(chatTextItem.sSpeakerName, chatTextItem.SpeakZoneID);
        }
       
        // ListenRoleName is only used by the private branch when the local role is the sender.
        string ListenRoleName = Global.ChangeChatboxRoleName(chatTextItem.ToRoleName, chatTextItem.ListenZoneID);
        // ss is never assigned again, so the {0} slot in the headers below always receives an
        // empty string.
        string ss = string.Empty;
        // A channel that matches none of the branches below keeps this color and an empty tiAo, so
        // only the content is shown.
        string mUID = "0xffffff"; //tab的颜色
        if (chatTextItem.eChatType == ENUM_ChatChannel.Normal)
        {
            mUID = "cc8a79";
            // The Normal channel header is the icon alone, with no speaker name.
            tiAo = StringUtil.substitute(Global.GetLang("<img src='Xi'>   <font color=#ffffff>&nbsp;</font>"));//系统消息
        }
        else if (chatTextItem.eChatType == ENUM_ChatChannel.Bulletin)
        {
            mUID = TabListColor[0];
            // Bulletin messages use a localized header string and no speaker name.
            tiAo = TMLocalization.Get("STR_GONGGAO5546");
        }
        else if (chatTextItem.eChatType == ENUM_ChatChannel.World)    // 世界
        {
            mUID = "bfb270";
            // World builds its header with string.Format directly, not through Global.GetLang and
            // StringUtil.substitute as the other channels do.
            tiAo = string.Format("<img src='Shi'>   <font color=#ffffff>&nbsp;</font>{0}{1}<font color=#ffffff>:&nbsp;</font>", ss, GetFormatedRolename(speakRoleName, chatTextItem.ID, "ffffff"));
        }
        else if (chatTextItem.eChatType == ENUM_ChatChannel.Faction)    // 帮会
        {
            mUID = "80c977";
            tiAo = StringUtil.substitute(Global.GetLang("<img src='Meng'>   <font color=#ffffff>&nbsp;</font>{0}{1}<font color=#ffffff>:&nbsp;</font>"), ss, GetFormatedRolename(speakRoleName, chatTextItem.ID, "ffffff"));
        }
        else if (chatTextItem.eChatType == ENUM_ChatChannel.Team)    // 组队
        {
            mUID = "6cb0c3";
            tiAo = StringUtil.substitute(Global.GetLang("<img src='Dui'>   <font color=#ffffff>&nbsp;</font>{0}{1}<font color=#ffffff>:&nbsp;</font>"), ss, GetFormatedRolename(speakRoleName, chatTextItem.ID, "ffffff"));
        }
        else if (chatTextItem.eChatType == ENUM_ChatChannel.Private)    // 私聊
        {
            mUID = "986eb3";
            // When the local role sent a private message, the header names the listener; otherwise
            // it names the speaker.
            if (chatTextItem.ID == Global.Data.roleData.RoleID)
            {
                // The localized format receives the key text colored with mUID as {0}, ss as {1}
                // and the listener name as {2}. The whole phrase is then colored "f1cc72".
                tiAo = StringUtil.substitute(Global.GetLang("<img src='Si'>   <font color=#ffffff>&nbsp;</font>{0}<font color=#ffffff>:&nbsp;</font>"), GetFormatedColorStr(string.Format(TMLocalization.Get("STR_SHUO5547"), GetFormatedRolename(TMLocalization.Get("STR_NIDUI2072"), chatTextItem.ID, mUID), ss, ListenRoleName), "f1cc72"));
            }
            else
            {
                // Here the speaker name is colored "f1cc72" and the surrounding phrase takes the
                // channel color mUID.
                tiAo = StringUtil.substitute(Global.GetLang("<img src='Si'>   <font color=#ffffff>&nbsp;</font>{0}<font color=#ffffff>:&nbsp;</font>"), GetFormatedColorStr(string.Format(TMLocalization.Get("STR_DUINISHUO2073"), GetFormatedRolename(speakRoleName, chatTextItem.ID, "f1cc72"), ss), mUID));
            }
        }
        else if (chatTextItem.eChatType == ENUM_ChatChannel.Map)    // 地图
        {
            mUID = "a2a6ad";
            tiAo = StringUtil.substitute(Global.GetLang("<img src='Chang'>   <font color=#ffffff>&nbsp;</font>{0}{1}<font color=#ffffff>:&nbsp;</font>"), ss, GetFormatedRolename(speakRoleName, chatTextItem.ID, "ffffff"));
         
        }
        else if (chatTextItem.eChatType == ENUM_ChatChannel.MaiWang)    // 埋王
        {
            mUID = "6b70b7";
            tiAo = StringUtil.substitute(Global.GetLang("<img src='MaiWang'>   <font color=#ffffff>&nbsp;</font>{0}{1}<font color=#ffffff>:&nbsp;</font>"), ss, GetFormatedRolename(speakRoleName, chatTextItem.ID, "ffffff"));
        }
        else if (chatTextItem.eChatType == ENUM_ChatChannel.QiangMai)    //抢埋
        {
            mUID = "b76bb6";
            tiAo = StringUtil.substitute(Global.GetLang("<img src='QiangMai'>   <font color=#ffffff>&nbsp;</font>{0}{1}<font color=#ffffff>:&nbsp;</font>"), ss, GetFormatedRolename(speakRoleName, chatTextItem.ID, "ffffff"));
        }
        // Only this method passes the content through GetFormatedTextContentEx, forwarding
        // showSymbol. FormatChatVoiceText appends its content without it.
        nichengText = GetFormatedTextContentEx(nichengText,showSymbol);

        StringBuilder sb = new StringBuilder();
        // The header and the content sit in one left-aligned paragraph, each wrapped separately in
        // mUID.
        sb.Append("<p align=left valign=MIDDLE>");
        sb.Append(GetFormatedColorStr(tiAo, mUID));
        sb.Append(GetFormatedColorStr(nichengText, mUID));
        // Red envelope messages get a localized suffix after the content, inside the same
        // paragraph.
        if (chatTextItem.msgState == ChatMsgState.RedEnvelope ) {    //红包消息
            sb.Append(TMLocalization.Get("STR_CHAKANHONGBAO257"));
        }
        sb.Append("</p>");

        return sb.ToString();
    }

    /// <summary>
    /// Voice counterpart of FormatChatText: it runs the same localization pass and channel switch.
    /// Its colors come from TabListColor, a leading "[VIP]" tag moves into the header, and a voice
    /// icon can sit between the header and the content.
    /// </summary>
    public static string FormatChatVoiceText(ChatMsg chatTextItem, bool showSymbol = true, string color = "896f46")
    {
        #region 先走多语言处理
        if (AldaRix.GameEngine.Logic.Context.IsMultiLanguage) {
            if (chatTextItem.sSpeakerName != null) {
                if (chatTextItem.sSpeakerName.Contains("STR") || chatTextItem.sSpeakerName.Contains("Str")) {
                    chatTextItem.sSpeakerName = TMLocalization.Get(chatTextItem.sSpeakerName);
                }
            }
            if (chatTextItem.Content != null) {
                if (!chatTextItem.Content.Contains("~") && (chatTextItem.Content.Contains("Str") || chatTextItem.Content.Contains("STR"))) {
                    chatTextItem.Content = TMLocalization.Get(chatTextItem.Content);
                } else {
                    string[] str = chatTextItem.Content.Split('~');
                    for (int i = 1; i < str.Length; i++) {
                        chatTextItem.Content = chatTextItem.Content.Replace("~" + str[i] + "~", TMLocalization.Get(str[i]));
                    }
                }
            }
        }
        #endregion

        string nichengText = chatTextItem.Content;
        String tiAo = String.Empty;
        // Unlike FormatChatText, the speaker name is resolved for every ID, including zero and
        // negative ones.
        string speakRoleName = Global.ChangeChatboxRoleName(chatTextItem.sSpeakerName, chatTextItem.SpeakZoneID);
        string ListenRoleName = Global.ChangeChatboxRoleName(chatTextItem.ToRoleName, chatTextItem.ListenZoneID);
        // Math.Min keeps Substring in range for contents shorter than five characters. Example:
        // "[VIP]hello" gives prefix "[VIP]", which is recolored and stripped so nichengText
        // becomes "hello". "hi" gives prefix "hi", which is then cleared.
        string prefix = nichengText.Substring(0, Math.Min(5, nichengText.Length));
        if (prefix == "[VIP]") {
            // The tag color is the fixed ARGB value converted by U3DUtils into the NGUI color
            // form.
            prefix = GetFormatedColorStr(prefix, U3DUtils.ConvertToNguiColor(0xFFFFA500));
            nichengText = nichengText.Substring(5, nichengText.Length - 5);
        } else {
            prefix = string.Empty;
        }
        string mUID = "0xffffff"; //tab的颜色
        if (chatTextItem.eChatType == ENUM_ChatChannel.Normal)
        {
            // TabListColor is read at fixed positions: 0 bulletin, 1 world, 2 faction, 3 team, 4
            // private, 5 normal and 6 map. MaiWang and QiangMai use literal colors.
            mUID = TabListColor[5];
            tiAo = StringUtil.substitute(Global.GetLang("<img src='Xi'>   <font color=#ffffff>&nbsp;</font>"));//系统消息
        }
        else if (chatTextItem.eChatType == ENUM_ChatChannel.Bulletin)
        {
            mUID = TabListColor[0];
            tiAo = TMLocalization.Get("STR_GONGGAO5546");
        }
        else if (chatTextItem.eChatType == ENUM_ChatChannel.World)    // 世界
        {
            mUID = TabListColor[1];
            // The prefix fills the {0} slot that ss fills in FormatChatText, so the VIP tag
            // appears before the speaker name.
            tiAo = string.Format("<img src='Shi'>   <font color=#ffffff>&nbsp;</font>{0}{1}<font color=#ffffff>:&nbsp;</font>", prefix, GetFormatedRolename(speakRoleName, chatTextItem.ID, "ffffff"));
        }
        else if (chatTextItem.eChatType == ENUM_ChatChannel.Faction)    // 帮会
        {
            mUID = TabListColor[2];
            tiAo = StringUtil.substitute(Global.GetLang("<img src='Meng'>   <font color=#ffffff>&nbsp;</font>{0}{1}<font color=#ffffff>:&nbsp;</font>"), prefix, GetFormatedRolename(speakRoleName, chatTextItem.ID, "ffffff"));
        }
        else if (chatTextItem.eChatType == ENUM_ChatChannel.Team)    // 组队
        {
            mUID = TabListColor[3];
            tiAo = StringUtil.substitute(Global.GetLang("<img src='Dui'>   <font color=#ffffff>&nbsp;</font>{0}{1}<font color=#ffffff>:&nbsp;</font>"), prefix, GetFormatedRolename(speakRoleName, chatTextItem.ID, "ffffff"));
        }
        else if (chatTextItem.eChatType == ENUM_ChatChannel.Private)    // 私聊
        {
            mUID = TabListColor[4];
            // In private messages the VIP prefix fills the {1} slot, between the first name and
            // the colored trailing phrase.
            if (chatTextItem.ID == Global.Data.roleData.RoleID)
            {
                tiAo = StringUtil.substitute(Global.GetLang("<img src='Si'>   <font color=#ffffff>&nbsp;</font>{0}{1}{2}<font color=#ffffff>:&nbsp;</font>"), GetFormatedRolename(TMLocalization.Get("STR_NIDUI2072"), chatTextItem.ID, mUID), prefix, GetFormatedColorStr(ListenRoleName + TMLocalization.Get("STR_SHUO5548"), "f1cc72"));
            }
            else
            {
                tiAo = StringUtil.substitute(Global.GetLang("<img src='Si'>   <font color=#ffffff>&nbsp;</font>{0}{1}{2}<font color=#ffffff>:&nbsp;</font>"), GetFormatedRolename(speakRoleName, chatTextItem.ID, "f1cc72"), prefix, GetFormatedColorStr(TMLocalization.Get("STR_DUINISHUO5549"), mUID));
            }

        }
        else if (chatTextItem.eChatType == ENUM_ChatChannel.Map)    // 地图
        {
            mUID = TabListColor[6];
            tiAo = StringUtil.substitute(Global.GetLang("<img src='Chang'>   <font color=#ffffff>&nbsp;</font>{0}{1}<font color=#ffffff>:&nbsp;</font>"), prefix, GetFormatedRolename(speakRoleName, chatTextItem.ID, "ffffff"));
        }
        else if (chatTextItem.eChatType == ENUM_ChatChannel.MaiWang)    // 埋王
        {
            mUID = "6b70b7";
            tiAo = StringUtil.substitute(Global.GetLang("<img src='MaiWang'>   <font color=#ffffff>&nbsp;</font>{0}{1}<font color=#ffffff>:&nbsp;</font>"), prefix, GetFormatedRolename(speakRoleName, chatTextItem.ID, "ffffff"));
        }
        else if (chatTextItem.eChatType == ENUM_ChatChannel.QiangMai)    //抢埋
        {
            mUID = "b76bb6";
            tiAo = StringUtil.substitute(Global.GetLang("<img src='QiangMai'>   <font color=#ffffff>&nbsp;</font>{0}{1}<font color=#ffffff>:&nbsp;</font>"), prefix, GetFormatedRolename(speakRoleName, chatTextItem.ID, "ffffff"));
        }
        
        StringBuilder sb = new StringBuilder();
        sb.Append("<p align=left valign=MIDDLE>");
        sb.Append(GetFormatedColorStr(tiAo, mUID));

        // The voice icon goes after the header and before the content, only when bIsVoice is set.
        if (chatTextItem.bIsVoice)
        {
            sb.Append("<img src='YuYin'>");
        }
      
        sb.Append(GetFormatedColorStr(nichengText, mUID));
        sb.Append("</p>");

        return sb.ToString();
    }
    /// <summary>
    /// 检查商品数据是否正确<br>
    /// 先截取原字符串，并用新字符串生成相应的字符串。最后看两个字符是否相同；相同则正确<br>
    /// 不同则有信息被修改并作废
    /// </summary>
    static void CheckGoodItemString(String strItem, out bool bRight)
    {
        // bRight starts true and every early return keeps it true. Malformed text, an unknown
        // goods ID or empty markup therefore all count as correct; only a found goods item whose
        // markup differs sets it to false.
        bRight = true;
        // Only the first full-width opening and closing braces are used. A closing brace before
        // the opening one ends the check.
        int startIndex = strItem.IndexOf('｛');
        int endindex = strItem.IndexOf('｝');
        if ((startIndex < 0) || (endindex < 0) || (startIndex >= endindex))
            return;
        string contain = strItem.Substring(startIndex + 1, endindex - (startIndex + 1));
        // The braced text is split on '_' and its second field is read as the goods DB ID.
        // Example: "x_12_y" gives dbID "12".
        String[] strs = contain.Split('_');
        if (null == strs || strs.Length < 3) {
            return;
        }
        string param1 = strs[0];
        string dbID = strs[1];
        string param3 = strs[2];
        string param = TMTools.GetString(param1, "_", dbID, "_", param3);
        if (strItem.Length < (endindex + 1 + (strItem.Length - (endindex + 1)))) {
            return;
        }
        string itemmsg = strItem.Substring(endindex + 1, strItem.Length - (endindex + 1));
        // Together these two tests return for any itemmsg shorter than eight characters and let
        // any longer one pass.
        if (itemmsg.Length < 7 || itemmsg.Length < (8 + Math.Max(0, itemmsg.Length - 11))) {
            return;
        }
        // A lookup that returns null ends the check with bRight still true.
        GoodsData goodsdata = GoodsManager.GetGoodsDataByDbID(ConvertExt.SafeConvertToInt64(dbID));
        if (goodsdata == null) {
            return;
        }
        string htmlstr = GetTextColoeByGoodsIDHTML(goodsdata);
        if (string.IsNullOrEmpty(htmlstr) || htmlstr.Length < 3) {
            return;
        }
        // The last three characters of the generated markup are dropped before it is compared,
        // ignoring case, with the whole input string.
        htmlstr = htmlstr.Substring(0, htmlstr.Length - 3);
        if (!StringUtil.isEqualIgnoreCase(strItem, htmlstr)) {
            bRight = false;
        }
    }
    /// <summary>
    /// 格式化商品信息
    /// </summary>
    static string GetFormatGoodsStr(String strItem)
    {
        // Uses the same brace parsing as CheckGoodItemString. Text without a well-ordered brace
        // pair, or with fewer than three '_' fields, is returned unchanged.
        int startIndex = strItem.IndexOf('｛');
        int endindex = strItem.IndexOf('｝');
        if ((startIndex < 0) || (endindex < 0) || (startIndex >= endindex))
            return strItem;
        string contain = strItem.Substring(startIndex + 1, endindex - (startIndex + 1));
        String[] strs = contain.Split('_');
        if (null == strs || strs.Length < 3) {
            return strItem;
        }
        string param1 = strs[0];
        string param2 = strs[1];
        string param3 = strs[2];
        string param = string.Empty;
        string param4, param5, param6, param7;
        // param is the braced fields joined again with '_', keeping at most the first seven.
        // Example: "a_b_c_d_e_f_g_h" becomes "a_b_c_d_e_f_g", while three to seven fields come
        // back as written.
        if (strs.Length == 5) {
            param = TMTools.GetString(param1, "_", param2, "_", param3, "_", strs[3], "_", strs[4]);
        } else if (strs.Length == 6) {
            param = TMTools.GetString(param1, "_", param2, "_", param3, "_", strs[3], "_", strs[4], "_", strs[5]);
        } else if (strs.Length > 6) {
            param4 = strs[3];
            param5 = strs[4];
            param6 = strs[5];
            param7 = strs[6];
            param = TMTools.GetString(param1, "_", param2, "_", param3, "_", param4, "_", param5, "_", param6, "_", param7);

        } else if (strs.Length == 3) {
            param = TMTools.GetString(param1, "_", param2, "_", param3);
        } else if (strs.Length == 4) {
            param = TMTools.GetString(param1, "_", param2, "_", param3, "_", strs[3]);
        }

        if (strItem.Length < (endindex + 1 + (strItem.Length - (endindex + 1)))) {
            return strItem;
        }
        // itemmsg is everything after the closing brace. If it is shorter than eight characters,
        // the input comes back unchanged.
        string itemmsg = strItem.Substring(endindex + 1, strItem.Length - (endindex + 1));
        if (itemmsg.Length < 7 || itemmsg.Length < (8 + Math.Max(0, itemmsg.Length - 11))) {
            return strItem;
        }
        // param8 is the six characters after the first one and is used as the color. param9 runs
        // from index 8 up to the last three characters. Example: for a 15-character itemmsg,
        // param9 is Substring(8, 4), characters 8 to 11.
        string param8 = itemmsg.Substring(1, 6);
        string param9 = itemmsg.Substring(8, Math.Max(0, itemmsg.Length - 11));

        // A non-breaking space is added after the colored text, and the anchor carries param in
        // both its href and its id attribute.
        string htmlstr = GetFormatedColorStr(param9 + "\u00A0", param8);
        return string.Format("<a href='{0}' id='{1}'>{2}</a>", param, param, htmlstr);
    }
    /// <summary>
    /// Stamps an incoming chat as a ChatTextItem and updates the main UI indicators for messages
    /// from other roles. The returned channel is chatIndex cast to ENUM_ChatChannel.
    /// </summary>
    public static ENUM_ChatChannel ParseChatMessage(int fromRoleID, string fromRoleName, int status, string toRoleName,
                                                          int chatIndex, string textMsg, int chatType,
                                                          int occupation = -1,
                                                          int roleSex = -1,string speakZoneID = null, string listenZoneID = null)
    {
        // The timestamp is TimeManager's corrected local time at parse time.
        long ticks = TimeManager.GetCorrectLocalTime();
        ChatTextItem chatTextItem = new ChatTextItem();
        chatTextItem.IsRead = 0;
        chatTextItem.FromRoleID = fromRoleID;
        chatTextItem.FromRoleName = fromRoleName;
        chatTextItem.Status = status;
        chatTextItem.ToRoleName = toRoleName;
        chatTextItem.TextMsg = textMsg;
        chatTextItem.Ticks = ticks;
        chatTextItem.occupation = occupation;
        chatTextItem.roleSex = roleSex;
        chatTextItem.ChatIndex = (ENUM_ChatChannel)chatIndex;
        chatTextItem.ChatType = (ChatType)chatType;
        // A null zone ID becomes 0; any other string goes through Global.SafeConvertToInt32.
        chatTextItem.SpeakZoneID = speakZoneID == null ? 0 : Global.SafeConvertToInt32(speakZoneID);
        chatTextItem.ListenZoneID = listenZoneID == null ? 0 : Global.SafeConvertToInt32(listenZoneID);
        #region 接受数据的消息处理
        // SpeakIdentity is 1 only when a copy team exists and its leader is the sender; otherwise
        // it is 0.
        if(Global.Data.CurrentCopyTeamData != null && Global.Data.CurrentCopyTeamData.LeaderRoleID==fromRoleID){
            chatTextItem.SpeakIdentity = 1;
        }else{
            chatTextItem.SpeakIdentity = 0;
        }

        //如果不是自己说的话，显示小红点
        if (chatTextItem.FromRoleID != Global.Data.roleData.RoleID && GameUIFrameLogic.GetInstance().m_MainUILogic != null && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen())
        {
            // Both main UI updates need the main UI to exist and be open. Messages from the local
            // role never change its counts.
            GameUIFrameLogic.GetInstance().m_MainUILogic.SetChatNum(chatIndex);
        }
        
        if (chatTextItem.FromRoleID != Global.Data.roleData.RoleID )
        {
            MainUILogic mMainUILogic = GameUIFrameLogic.GetInstance().m_MainUILogic;
            if (mMainUILogic != null && mMainUILogic.isOpen())
            {
                // The voice chat tip is updated with the raw chatIndex, as is the chat count
                // above.
                mMainUILogic.SetYuYinChatTiShi(chatIndex);
            }
        }

        #endregion

        return (ENUM_ChatChannel)chatIndex;
    }
    #endregion 获取聊天文本的表现形式

    #region 添加新聊天信息
    // 批量添加语音消息
    void AddVoiceMsg(ENUM_ChatChannel eChannelType,
                     bool bIsSelf, string name, string text, float fLength, int nId, int roleSex, int occupation,bool isPlayed,
                      int speakIdentity, UIEventListener.VoidDelegate onUrlClick, Action<GameObject> onPlay,
        String locationName = "", ChatMsg chatMsg=null)
    {

        // 限制文字数
        if (text.Length > MaxMessageNum) {
            // Text longer than MaxMessageNum keeps its first MaxMessageNum characters plus "...".
            // Example: with a limit of 10, a 14-character text becomes 10 characters followed by
            // three dots.
            text = string.Format("{0}...", text.Substring(0, MaxMessageNum));
        }
        GameObject newObj = null;
        // Own messages clone m_MineChatItem and others clone m_OtherChatItem. If the chosen
        // template is missing, nothing is added.
        if (bIsSelf)
        {
            newObj = m_MineChatItem;
        }
        else
        {
            newObj = m_OtherChatItem;
        }
        
        if (newObj == null)
        {
            return;
        }

        //添加到聊天对话框
        #region 添加新的聊天内容
        if (m_TextList != null)
        {
            #region 添加项目到聊天浏览窗口
            // The clone is added under m_TextList and then activated explicitly; a failed add ends
            // the method.
            GameObject itemObj = NGUITools.AddChild(m_TextList.gameObject, newObj);
            if (itemObj == null)
            {
                return;
            }
            itemObj.SetActive(true);
            if (chatMsg != null) {
                // The item is named by chatMsg.ID. Handle_OnClickLink reads a role ID from a
                // clicked object's name in the same numeric form.
                itemObj.name = chatMsg.ID.ToString();
            }
            GameObject audioObj = GetGameObject(Audio_Button, itemObj);
            if (audioObj != null)
            {
                audioObj.SetActive(true);
                // An already played message starts with its unplayed dot hidden.
                if (isPlayed)
                {
                    audioObj.transform.Find(Red).gameObject.SetActive(false);
                }
                GameObject vTag = GetGameObject("VolumeTag", itemObj);
                // A click hides the dot and passes the item's VolumeTag object to onPlay. vTag is
                // looked up once and captured, so it is null if the item has none.
                UIEventListener.Get(audioObj).onClick = (GameObject obj) =>
                {
                    obj.transform.Find(Red).gameObject.SetActive(false);
                    if (onPlay != null)
                    {
                        onPlay(vTag);
                    }
                };
                // Auto-play runs only when the AutoPlay toggle is on, the message is unplayed, the
                // current tab is Faction or Team, and the message comes from another role. It sets
                // chatMsg.isPlayed before calling onPlay.
                if (m_AutoPlay.value && !isPlayed)
                {
                    if (CurChatUITab == ChatUILogic.ENUM_ChatUI.Faction || CurChatUITab == ChatUILogic.ENUM_ChatUI.Team)
                    {
                        if (chatMsg != null && chatMsg.ID != Global.Data.RoleID)
                        {
                            GetGameObject(Red, itemObj).SetActive(false);
                            chatMsg.isPlayed = true;
                            if (onPlay != null)
                            {
                                onPlay(vTag);
                            }
                        }
                    }
                }
            }
            // Messages whose nId is the local role never show the unplayed dot, whatever isPlayed
            // says.
            if (nId == Global.Data.RoleID)
            {
                GetGameObject(Red, itemObj).SetActive(false);
            }


            UILabel chatTypeLabel = GetLabel(ChatType_Label, itemObj);
            // The channel name label is shown only on the World and System tabs; every other tab
            // hides it.
            if (CurChatUITab == ChatUILogic.ENUM_ChatUI.World || CurChatUITab == ChatUILogic.ENUM_ChatUI.System)//聊天界面必须显示，聊天室是在点击世界时显示界面，所以需要限制
            {
                if (chatTypeLabel != null)
                {
                    chatTypeLabel.gameObject.SetActive(true);
                    chatTypeLabel.text = ChatManager.GetInstance().GetNameStrByChatChannel(eChannelType);
                }
            }
            else
            {
                chatTypeLabel.gameObject.SetActive(false);
            }

            UILabel audioTime = GetLabel(AudioTime_label, itemObj);
            if (audioTime != null)
            {
                // The length is cut to whole seconds, so 3.7 shows "3" and anything below 1 shows
                // an empty label.
                int time = (int)fLength;
                audioTime.text = ( time <= 0) ? string.Empty : time.ToString();
            }
            #region MeassagePanel填充
            GameObject messageObj = GetGameObject(MeassagePanel, itemObj);
            if (messageObj != null)
            {
                messageObj.gameObject.SetActive(true);
                // The NGUI device is registered again for every added item, before the markup is
                // assigned.
                HTMLEngine.HtEngine.RegisterDevice(new HTMLEngine.NGUI.NGUIDevice());
                string color = ChatManager.GetInstance().GetHtmlCorlorStrByChatChannel(eChannelType);
                NGUIHTML richTex = messageObj.GetComponent<NGUIHTML>();
                richTex.isVoice = true;
                // The text is wrapped in a bottom-aligned paragraph in the channel's color from
                // ChatManager; isVoice is set first.
                richTex.html = TMTools.GetString("<p align=", "left", " valign=bottom ><font color=", color, " >", text, "</font></p>");

                // The markup is refreshed before ReSizeBackGround sizes the background from
                // richTex, and then the sprite is updated manually.
                richTex.RefreshImmediately();
                UISprite backGround = GetSprite(BG, itemObj);
                if (backGround != null)
                {
                    //设置大小
                    ReSizeBackGround(richTex, backGround, true);
                    backGround.ManualUpdate();
                }
            }
            #endregion
            //VIP等级
            UILabel lvLable;
            // The VIP label reads like "v3" for level 3. It stays hidden in IsDNY mode and is left
            // as in the template when there is no VIP level.
            if (chatMsg != null && chatMsg.vipLevel > 0) {
                lvLable = GetLabel(VipLevel, itemObj);
                lvLable.text = string.Format("v{0}", chatMsg.vipLevel);
                lvLable.gameObject.SetActive(true);
                if (AldaRix.GameEngine.Logic.Context.IsDNY) {
                    lvLable.gameObject.SetActive(false);
                }
            }
            //名称
            UILabel label = GetLabel(RoleName_Label, itemObj);
            if (label != null)
            {
                // On a cross-server map, or when the sender's zone differs from the local one, the
                // name is shown as "s", the zone, a dot and the name. Example: zone 12 and "Ann"
                // give "s12.Ann".
                if (Global.isKuaFuMap() || (chatMsg != null && chatMsg.SpeakZoneID != 0 && chatMsg.SpeakZoneID != Global.Data.roleData.ZoneID)){
                    if (chatMsg != null) {
                        label.text = string.Format("s{0}.{1}",chatMsg.SpeakZoneID,name);
                    }
                } else {
                    label.text = name;
                }
            }

            //坐标
            UILabel locationLabel = GetLabel(RoleLocation_Label, itemObj);
            if (null != locationLabel)
            {
                // A non-empty location is shown in parentheses, e.g. "(Town)"; otherwise the label
                // is cleared.
                locationLabel.text = !string.IsNullOrEmpty(locationName) ? string.Format("({0})", locationName): string.Empty;
            }

            UITable table = GetTable(Table, itemObj);
            if (table != null)
            {
                // The inner table is repositioned after the name, location and channel texts
                // change, so its rows follow the new widths.
                table.Reposition();
            }
            #region 添加头像
            UISprite headImg = GetSprite(Icon, itemObj);
            if (headImg != null)
            {
                GameObject mIconObj = headImg.gameObject;
                if (mIconObj != null)
                {
                    if (chatMsg != null)
                    {
                        // The head icon is set only when chatMsg is present. It uses the original
                        // occupation ID, openid and headIconURL at 80 by 80.
                        SetHeadIconTex(headImg.gameObject, Global.CalcOriginalOccupationID(occupation), chatMsg.openid, chatMsg.headIconURL, 80, 80, 5, true, true, true);
                    }
                    #region 添加头像点击事件
                    UIEventListener lis = UIEventListener.Get(mIconObj);
                    // The handler captures nId and name. Non-positive IDs are ignored; otherwise
                    // the role is stored in nCurClickRoleID and nCurClickRoleName.
                    lis.onClick = (GameObject obj) =>
                    {
                        if (nId <= 0)
                        {
                            return;
                        }
                        nCurClickRoleID = nId;
                        nCurClickRoleName = name;
                        Vector3 screenPos = UICamera.mainCamera.WorldToScreenPoint(mIconObj.transform.position);
                        // The icon's screen height is scaled to a 750-unit reference. Below 320
                        // the menu is placed at y 90, otherwise at 200. Example: on a 1080-pixel
                        // screen, an icon at 400 pixels maps to 277, so the menu goes to 90.
                        int y = (int)(screenPos.y / Screen.height * 750f);
                        if (y < 320)
                        {
                            m_RoleInfoCaiDan.transform.localPosition = new Vector3(-449f, 90f, 0f);
                        }
                        else
                        {
                            m_RoleInfoCaiDan.transform.localPosition = new Vector3(-449f, 200f, 0f);
                        }
                        //创建菜单
                        if (nId != Global.Data.RoleID)
                        {
                            // The menu opens only for other roles, but the scroll view is reset on
                            // every accepted click.
                            m_RoleInfoCaiDan.SetActive(true);
                        }
                        m_scrollView.ResetPosition();
                    };
                    #endregion
                }
            }
            #endregion
            if (!bIsSelf)
            {
                UILabel identityLabel = GetLabel(IdentityLabel, itemObj);
                if (identityLabel != null)
                {
                    // Only identity values 1, 2 and 3 set the label, each from its own
                    // localization key. Any other value leaves the template text.
                    if (speakIdentity == 1)
                    {
                        identityLabel.text = TMLocalization.Get("STR_DUICHANG5545");
                    }
                    else if (speakIdentity == 2)
                    {
                        identityLabel.text = TMLocalization.Get("STR_MENGZHU3233");
                    }
                    else if (speakIdentity == 3)
                    {
                        identityLabel.text = TMLocalization.Get("STR_FUMENGZHU3232");
                    }
                }
            }

            #region 重新调整框框

            BoxCollider iconCollider = itemObj.GetComponent<BoxCollider>();
            if (null != iconCollider)
            {
                // The collider is resized to the item's widget bounds, so hits cover the filled-in
                // item rather than the template's size.
                Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(itemObj.transform, false); 
                iconCollider.center = bound.center;
                iconCollider.size = bound.size;
            }
            #endregion
            #endregion
        }
        #endregion
    }
    #endregion 添加新聊天信息
    /// <summary>
    /// Takes the role ID from the clicked object's name. Names that are not integers, and the local
    /// role's own ID, are ignored.
    /// </summary>
    void Handle_OnClickLink(GameObject go)
    {
        int roleID = 0;
        if (!int.TryParse(go.name, out roleID))
        {
            return;
        }
        // 如果是自己，跳出
        if (roleID == Global.Data.roleData.RoleID)
        {
            return;
        }
        Set_CurrentSelectId(roleID);
       
    }
    internal void Set_CurrentSelectId(int id)
    {
        // Only stores the ID; nothing else is updated here.
        m_nCurSelectRoleID = id;
    }

    public ENUM_ChatChannel GetCurENUM_ChatChannel()
    {
        return CurENUM_ChatChannel;
    }

    #region
    /// <summary>
    /// On press it starts the countdown, the shrinking indicator and recording in message mode on
    /// the current channel. On release it hands off to StopRecord.
    /// </summary>
    void OnPressBtn(bool state, GameObject obj)
    {
        if (state)
        {
            SetMusicAndAudio();
            SetSpeakeringState(true);
            
            // StopRecord treats MaxAudioLength minus Speakeringtimer as the recorded length, so
            // the timer must start here at the full length.
            Speakeringtimer = MaxAudioLength;
            isStartTimer = true;
            if (mSpeakeringTweenWidth != null)
            {
                mSpeakeringTweenWidth.duration = MaxAudioLength;
                mSpeakeringTweenWidth.ignoreTimeScale = false;
                // The indicator width tweens once from 150 to 0 over MaxAudioLength, matching the
                // countdown.
                mSpeakeringTweenWidth.from = 150;
                mSpeakeringTweenWidth.to = 0;
                mSpeakeringTweenWidth.style = UITweener.Style.Once;
                mSpeakeringTweenWidth.ResetToBeginning();
                mSpeakeringTweenWidth.PlayForward();
            }
            MUVoice.ChangeMode = MUVoiceManager.VoiceMsgMode;
            MUVoice.ChatChanel = (int)CurENUM_ChatChannel;
            bool isSucc = false;
            // If recording fails to start, isSend stays false, so the release takes the cancel
            // branch of StopRecord.
            isSucc = MUVoice.StartRecord();
            if (!isSucc)
            {
                return;
            }
            isSend = true;
        }
        else
        {
            StopRecord(obj);
        }
    }

    /// <summary>
    /// Ends a recording by restoring audio and hiding the speaking state. It then uploads or
    /// cancels based on isSend and the elapsed time, and finally resets isSend and the timer for
    /// the next press.
    /// </summary>
    void StopRecord(GameObject obj)
    {
        ResetMusicAndAudio();
        HideSpeakeringState();
        isStartTimer = false;
        if (isSend)
        {
            // Elapsed time is MaxAudioLength minus Speakeringtimer, and two seconds or less is
            // rejected. Example: with a limit of 60, a timer of 58.5 means 1.5 seconds were
            // recorded, so the clip is cancelled.
            if (Speakeringtimer >= (MaxAudioLength - 2))
            {
                //发送语音消息时，如果小于2秒，发送失败
                Super.HintMainText(TMLocalization.Get("STR_LUYINSHIJIANBIXU3032"), 0, MainHintLogic.HintIconType.Goods);
                this.CancelRecord();
            }
            else
            {
                VoiceType mVoiceInput = VoiceType.Normal;
                // A recording from the voice input button is uploaded as VoiceInput and switches
                // the input back to text. The other buttons send Normal.
                if (m_VoiceInput_Button != null && obj == m_VoiceInput_Button.gameObject)
                {
                    mVoiceInput = VoiceType.VoiceInput;
                    SwitchTextOrVoice(true);
                }
                // The upload also passes whether the loudspeaker panel is open.
                MUVoice.StopAndUploadRecord(mVoiceInput, MaxAudioLength - Speakeringtimer,mLoudSpeakObj.activeSelf);
            }
        }
        else
        {
            // With isSend false the recording is cancelled, and the hint appears only when a
            // button object is given.
            this.CancelRecord();
            if(obj!=null)
                Super.HintMainText(TMLocalization.Get("STR_QUXIAOYUYINXIAOXI5550"), 0, MainHintLogic.HintIconType.Goods);
        }
        isSend = false;
        // 离开房间
        if (MUVoice.IsInRoom)
        {
            // If still in a voice room, the mode is switched back to real time, because OnPressBtn
            // set message mode.
            MUVoice.ChangeMode = gcloud_voice.GCloudVoiceMode.RealTime;
        }
        Speakeringtimer = MaxAudioLength;
    }

    private void CancelRecord()
    {
        // IsRecording is cleared before the recording is cancelled.
        MUVoice.IsRecording = false;
        MUVoice.CancelRecord();
    }
    #endregion

    /// <summary>
    /// 设置音量图标的播放状态
    /// </summary>
    /// <param name="isPlay">开始还是结束</param> 
    public static void VolumeTagState(bool isPlay) {
        // curVolumeTagObj is shared static state. Stopping clears it, so later calls do nothing
        // until it is set again.
        if (curVolumeTagObj != null) {
            VolumeTag tag = curVolumeTagObj.GetComponent<VolumeTag>();
            if (tag != null) {
                tag.SetPlay(isPlay);
            }
            if (!isPlay) {
                curVolumeTagObj = null;
            }
        }
    }
}
