/*****************************************************************************************************
* 聊天界面逻辑模块
*****************************************************************************************************/

using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using Server.Tools;
using UnityEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine;
using ENUM_ChatChannel = AldaRix.GameEngine.ENUM_ChatChannel;
using Debug = UnityEngine.Debug;
using UIGlobal = AldaRix.GameEngine.UIGlobal;

public partial class ChatUILogic : TMUIBase
{
    #region 录制语音相关

    public static void PlayVoice(string voiceFileId, GameObject volumeTagObj)
    {
        MUVoiceManager instance = MUVoiceManager.GetInstance();
        instance.ChangeMode = MUVoiceManager.VoiceMsgMode;
        // The mode switch runs before the id check, so it also applies when the id is empty and
        // nothing is played.
        if (!string.IsNullOrEmpty(voiceFileId))
        {
            // Only a playback that the voice manager reports as started hands the volume tag over.
            // The tag state is switched off first, and then curVolumeTagObj is replaced by the
            // caller's object, so the next tag change acts on the item now playing.
            if (instance != null && instance.PlayOffLineSound(voiceFileId))
            {
                MUDebug.LogError("ChatBoxVoiceItemEx——请求播放");
                VolumeTagState(false);
                curVolumeTagObj = volumeTagObj;
                SetMusicAndAudio();
            }
        }
        else
        {
            // An empty or null file id plays nothing and only shows a localized hint.
            Super.HintMainText(TMLocalization.Get("STR_ZHAOBUDAOYUYINWEN5551"), 0, MainHintLogic.HintIconType.Goods);
        }
    }

    /// <summary>
    /// 用户操作滑动速度触发，轻微晃动在滑动选项
    /// </summary>
    private void OnDragBtn()
    {
        // Drag input counts only while the record timer runs, so drags before recording starts or
        // after it stops leave isSend alone.
        if (!isStartTimer)
            return;
        // Uses the absolute vertical distance since the touch began. Moving up or down by Length
        // or more marks the recording as cancelled (isSend false) and shows the cancel view.
        // Moving back inside the range makes it sendable again, so the last drag position decides.
        if (Mathf.Abs(UICamera.currentTouch.totalDelta.y) >= Length)
        {
            isSend = false;
            SetSpeakeringState(false);
        }
        else
        {
            isSend = true;
            SetSpeakeringState(true);
        }
    }

    private void SetSpeakeringState(bool isSpeakering)
    {
        // Both the parent holder and the prefab to clone are needed; with either missing the
        // method does nothing.
        if (m_SpeakeringOBJ == null || m_SpeakeringObj == null)
            return;

        // The overlay is made once, on first use, as a clone of m_SpeakeringObj under
        // m_SpeakeringOBJ. Later calls reuse tempSpeakeringOBJ. The parent's child count also
        // stops a second copy when the holder already has children.
        if (m_SpeakeringOBJ.transform.childCount == 0 && tempSpeakeringOBJ == null)
        {
            tempSpeakeringOBJ = NGUITools.AddChild(m_SpeakeringOBJ, m_SpeakeringObj);
            if (tempSpeakeringOBJ.GetComponent<UIPanel>() != null)
            {
                // Puts the overlay's panel 50 above the chat panel so it draws on top. For
                // example, a chat panel depth of 10 gives 60.
                tempSpeakeringOBJ.GetComponent<UIPanel>().depth = m_Panel.panel.depth + 50;
            }
        }

        if (SpeakeringProgressBarbforeground == null)
        {
            // The foreground sprite is looked up inside the overlay once and set to the recording
            // progress sprite with a starting width of 150. That width is what the cached
            // TweenWidth later animates from.
            SpeakeringProgressBarbforeground = GetSprite(Foreground, tempSpeakeringOBJ);
            if (SpeakeringProgressBarbforeground != null)
            {
                SpeakeringProgressBarbforeground.spriteName = "Luyinjindutiao";
                SpeakeringProgressBarbforeground.width = 150;
            }
        }

        if (SpeakeringProgressBarbforeground != null && mSpeakeringTweenWidth == null)
        {
            mSpeakeringTweenWidth = SpeakeringProgressBarbforeground.GetComponent<TweenWidth>();
        }

        // Both views are looked up again on every call, so they follow whatever overlay instance
        // exists now.
        GameObject go = GetGameObject(UnSpeaker, tempSpeakeringOBJ);
        GameObject speakering = GetGameObject(Speakering, tempSpeakeringOBJ);

        if (isSpeakering)
        {
            // The stars component is looked up and set to 1 only when it is not cached yet, so it
            // is set on the first speaking state and not on later ones.
            if (mTMUIStars == null)
            {
                GameObject starsObj = GetGameObject(StarsObj, tempSpeakeringOBJ);
                if (starsObj != null)
                {
                    mTMUIStars = starsObj.GetComponent<TMUIStars>();
                }
                if (mTMUIStars != null)
                {
                    mTMUIStars.Set(1);
                }
            }

            // Speaking shows the Speakering child and hides the UnSpeaker child. The else branch
            // does the opposite. The activeSelf checks skip redundant SetActive calls.
            if (speakering != null && !speakering.activeSelf)
            {
                speakering.SetActive(true);
            }

            if (go != null && go.activeSelf)
            {
                go.SetActive(false);
            }
        }
        else
        {
            if (speakering != null && speakering.activeSelf)
            {
                speakering.SetActive(false);
            }
            if (go != null && !go.activeSelf)
            {
                go.SetActive(true);
            }
        }
    }
    private void HideSpeakeringState()
    {
        if (m_SpeakeringOBJ == null || m_SpeakeringOBJ == null)
            return;
        // Removes every child of the holder, the overlay clone included. The cached
        // tempSpeakeringOBJ field is not reset here.
        NGUITools.DestroyGameObjectChild(m_SpeakeringOBJ);
    }

    #endregion 录制语音相关

    /// <summary>
    /// 发送喇叭公告的最小间隔(秒)
    /// </summary>
    public static int GetMinIntervalSecsForSendAnnounce()
    {

        // A negative configured value is clamped to 0, which turns the loudspeaker cooldown off.
        // For example, -5 gives 0 and 30 gives 30. The long is narrowed to int with a plain cast.
        long secs = ConfigSystemParam.GetSystemParamIntByName("MinIntervalSecsForSendAnnounce");

        if (secs < 0)
        {
            return 0;
        }
        return (int)secs;
    }

    /// <summary>
    /// 每分钟内允许发送脉网聊天消息的CD(秒)
    /// </summary>
    public static int GetMaiWangMinIntervalSecsForSend()
    {

        // Same clamp as the announce interval: values below 0 become 0. The result feeds the
        // cooldown in CanISendMaiWangMsg.
        long secs = ConfigSystemParam.GetSystemParamIntByName("MaiWangMessageCd");

        if (secs < 0)
        {
            return 0;
        }
        return (int)secs;
    }


    /// <summary>
    /// 每分钟内允许发送抢卖聊天消息的CD(秒)
    /// </summary>
    public static int GetQiangMaiMinIntervalSecsForSend()
    {

        // Same clamp again. The result feeds the cooldown in CanISendQiangMaiMsg.
        long secs = ConfigSystemParam.GetSystemParamIntByName("QiangMaiMessageCd");

        if (secs < 0)
        {
            return 0;
        }
        return (int)secs;
    }
    /// <summary>
    /// 是否可以发送世界消息
    /// </summary>
    public static bool CanISendWorldMessage(AldaRix.GameEngine.ENUM_ChatChannel sendChannel)
    {
        // The level gate applies only when sendChannel is World. Other channels skip straight to
        // the cooldown checks below.
        int minLevelForSendWorldMessage = AldaRix.GameEngine.Logic.Global.GetMinLevelForSendWorldMessage();

        if (Application.isMobilePlatform)
        {
            // On mobile, a nonzero GMAuth on the role skips the level gate. The desktop branch
            // below has no such exemption. Either way, a rejected message clears the chat input,
            // if the window is open, along with the hint.
            if (AldaRix.GameEngine.Logic.Global.Data.roleData.Level < minLevelForSendWorldMessage && sendChannel == AldaRix.GameEngine.ENUM_ChatChannel.World && AldaRix.GameEngine.Logic.Global.Data.roleData.GMAuth == 0)
            {
                //移动端判断等级问题
                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DAOCAINENGFASONGSHI307"),
                               AldaRix.GameEngine.Logic.Global.SetLevel(minLevelForSendWorldMessage, true, true)), 0, MainHintLogic.HintIconType.Goods);
                if (Instance != null && Instance.isOpen())
                {
                    Instance.m_Input.value = string.Empty;
                }
                return false;
            }
        }
        else
        {
            if (AldaRix.GameEngine.Logic.Global.Data.roleData.Level < minLevelForSendWorldMessage && sendChannel == AldaRix.GameEngine.ENUM_ChatChannel.World)
            {
                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DAOCAINENGFASONGSHI307"),
                    AldaRix.GameEngine.Logic.Global.SetLevel(minLevelForSendWorldMessage, true, true)), 0, MainHintLogic.HintIconType.Goods);
                if (Instance != null && Instance.isOpen())
                {
                    Instance.m_Input.value = string.Empty;
                }
                return false;
            }
        }

        // The cooldowns below divide elapsed timer ticks by 1000 to get whole seconds.
        int now = U3DUtils.GetTimer();

        int maxPerMinute = 0;

        // The static Instance's loudspeaker panel picks which cooldown applies: the announce one
        // when it is shown, the world-message one otherwise.
        if (Instance != null && Instance.mLoudSpeakObj.activeSelf)
        {
            #region 喇叭

            maxPerMinute = GetMinIntervalSecsForSendAnnounce();


            int needSec = 0;
            if (ChatUILogic.LastSendLaBaTicks != 0)
            {
                // Remaining wait equals the interval minus whole elapsed seconds, with integer
                // division truncating. For example, an interval of 30 and 12,999 ms elapsed gives
                // 30 - 12 = 18, so the send is blocked with 18. A stored tick of 0 means nothing
                // has been sent yet, so needSec stays 0 and the send passes.
                needSec = maxPerMinute - (now - ChatUILogic.LastSendLaBaTicks) / 1000;
            }
            // needSec can only exceed the interval when the timer now reads earlier than the
            // stored tick. In that case the wait is capped at the full interval and the stamp
            // restarts from now, so the send is still blocked this time.
            if (needSec > maxPerMinute)
            {
                needSec = maxPerMinute;
                ChatUILogic.LastSendLaBaTicks = now;
            }
            if (needSec > 0)
            {
                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_MIAOZHIHOUCAINENGFA5553"), needSec),
                    0, MainHintLogic.HintIconType.Goods);
                return false;
            }
            #endregion 喇叭
        }
        else
        {
            #region 普通世界
            maxPerMinute = AldaRix.GameEngine.Logic.Global.GetMinIntervalSecsForSendWorldMessage();

            int needSec = 0;
            if (ChatUILogic.LastSendWorldMsgTicks != 0)
            {
                // Same arithmetic as the loudspeaker branch, using the world-message tick and its
                // configured interval.
                needSec = maxPerMinute - (now - ChatUILogic.LastSendWorldMsgTicks) / 1000;
            }
            if (needSec > maxPerMinute)
            {
                needSec = maxPerMinute;
                ChatUILogic.LastSendWorldMsgTicks = now;
            }

            if (needSec > 0)
            {
                Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_MIAOZHIHOUCAINENGFA5554"), needSec),
                    0, MainHintLogic.HintIconType.Goods);

                return false;
            }
            #endregion 普通世界
        }

        return true;
    }



    /// <summary>
    /// 是否可以发送脉网消息
    /// </summary>
    public static bool CanISendMaiWangMsg()
    {
        // MaiWang messages require the voice manager to exist, to be in a room, and for that room
        // to be of the MaiWang type. Otherwise a hint is shown and no cooldown is checked.
        if (!(MUVoiceManager.GetInstance() != null && MUVoiceManager.GetInstance().IsInRoom && MUVoiceManager.GetInstance().realTimeRoomType == RealTimeRoomType.MaiWang))
        {
            Super.HintMainText(TMLocalization.Get("STR_SHOUTINGPINDAOCAINENG5555"),
                       0, MainHintLogic.HintIconType.Goods);
            return false;
        }

        int now = U3DUtils.GetTimer();

        int maxPerMinute = GetMaiWangMinIntervalSecsForSend();

        int needSec = 0;
        if (ChatUILogic.LastSendMaiWangMsgTicks != 0)
        {
            // Same remaining-seconds formula as the world cooldown. For example, a CD of 10 and
            // 4,200 ms elapsed gives a wait of 6. A zero tick, meaning nothing sent yet, always
            // passes.
            needSec = maxPerMinute - (now - ChatUILogic.LastSendMaiWangMsgTicks) / 1000;
        }
        if (needSec > maxPerMinute)
        {
            needSec = maxPerMinute;
            ChatUILogic.LastSendMaiWangMsgTicks = now;
        }
        if (needSec > 0)
        {
            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_MIAOZHIHOUCAINENGFA5556"), needSec),
                0, MainHintLogic.HintIconType.Goods);
            return false;
        }

        return true;
    }


    /// <summary>
    /// 是否可以发送抢卖消息
    /// </summary>
    public static bool CanISendQiangMaiMsg()
    {
        // Same room check as MaiWang but for the QiangMai room type. It shows the same hint text
        // when not in such a room.
        if (!(MUVoiceManager.GetInstance() != null && MUVoiceManager.GetInstance().IsInRoom && MUVoiceManager.GetInstance().realTimeRoomType == RealTimeRoomType.QiangMai))
        {
            Super.HintMainText(TMLocalization.Get("STR_SHOUTINGPINDAOCAINENG5555"),
                       0, MainHintLogic.HintIconType.Goods);
            return false;
        }

        int now = U3DUtils.GetTimer();

        int maxPerMinute = GetQiangMaiMinIntervalSecsForSend();

        int needSec = 0;
        if (ChatUILogic.LastSendQiangMaiMsgTicks != 0)
        {
            // Same remaining-seconds formula, driven by LastSendQiangMaiMsgTicks and the QiangMai
            // CD.
            needSec = maxPerMinute - (now - ChatUILogic.LastSendQiangMaiMsgTicks) / 1000;
        }
        if (needSec > maxPerMinute)
        {
            needSec = maxPerMinute;
            ChatUILogic.LastSendQiangMaiMsgTicks = now;
        }
        if (needSec > 0)
        {
            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_MIAOZHIHOUCAINENGFA5557"), needSec),
                0, MainHintLogic.HintIconType.Goods);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 由UIInput中的submit事件(当按下Enter时播出)进行消息发送消息
    /// （SendMessage）【发送消息命令】
    /// </summary>
    private bool SendMessage()
    {

        // A private message needs a chosen recipient. Without one, nothing is filtered or sent.
        if (CurENUM_ChatChannel == ENUM_ChatChannel.Private)
        {
            if (String.IsNullOrEmpty(curPrivateChatName))
            {
                Super.HintMainText(TMLocalization.Get("STR_QINGXUANZESILIAOWAN5558"),
                       0, MainHintLogic.HintIconType.Goods);
                return false;
            }
        }

        // The loudspeaker panel has its own input field. Whichever is active supplies the text,
        // and the filter callback below writes back into that same field.
        UIInput curentInput = mLoudSpeakObj.activeSelf == false ? m_Input : m_TextInPut;

        // On this build type, three exact input strings run local debug actions instead of
        // chatting. Each returns false without filtering or sending.
        if (AldaRix.GameEngine.Logic.Context.IsHaiwai)
        {
            if (curentInput.value == "*debugdata")
            {
                AldaRix.GameEngine.Logic.Global.CreateDebugData();
                return false;
            }
            if (curentInput.value == "*deldebug")
            {
                AldaRix.GameEngine.Logic.Global.DeleteDebugData();
                return false;
            }
            if (curentInput.value == "*sendmail")
            {
                List<string> list = Global.GetTodayDebugPaths();
                MUDebug.Log(list);

                if (list.Count > 0)
                {
                    // Mails the debug files found for today, with a timestamped subject. The send
                    // result string is shown as a hint, and nothing happens when the list is
                    // empty.
                    string subject = System.DateTime.Now.ToString() + " Debug日志邮件";
                    string body = "附件中的内容为Debug目录下的日志内容,我们希望通过用户debug来查找一些问题";

                    string recvResult = SendMailUtil.SendMail(subject, body, list);
                    Super.HintMainText("mail send result:" + recvResult, 0, MainHintLogic.HintIconType.Goods);
                }
                return false;
            }
        }

        //过滤器调用之后的处理逻辑
        WordsFilterMgr.ExecWordsFilter(curentInput.value,
            new CheckWordsResultEventHandler(
            delegate(object content, ExecWordsFilterEventArgs result)
            {
                // A positive ret is a rejection from the word filter; its code and message are
                // shown and nothing is sent.
                if (result.ret > 0)
                {
                    AldaRix.GameFramework.Logic.Super.HintMainText(
                        StringUtil.substitute(TMLocalization.Get("STR_YUGUOLVCIFUWU2426"), result.ret, result.msg)
                        , 0, MainHintLogic.HintIconType.Goods);
                }
                else
                {
                    // Players with GMAuth 0 or below get the filtered text written back to the
                    // input. Others keep their raw text.
                    if (AldaRix.GameEngine.Logic.Global.Data.GMAuth <= 0)
                    {
                        curentInput.value = result.msg;
                    }

                    ChatTextItem textItem = null;

                    //有带html标签
                    if (Global.IsHaveHtmlLabel(curentInput.value))
                    {
                        Super.HintMainText(TMLocalization.Get("STR_NISHURUDENEIRONG5559"),
                            0, MainHintLogic.HintIconType.Goods);
                        return;
                    }

                    //执行发送
                    SendFilterMessage(
                        AldaRix.GameEngine.Logic.ChatType.TextOrSymbol,
                        AldaRix.GameEngine.Logic.Global.StringTrim(curentInput.value.Trim()),
                        ref textItem,
                        true);

                    //lock
                    SetLockObj(false, true);

                    //执行结束之后进行[如果不是功能命令]对用户聊天记录进行记录
                    if (!isContainFunctionStr)
                    {
                        AldaRix.GameEngine.ChatManager.GetInstance().AddChatRecord(curentInput.value.Trim());
                    }
                }
            }));

        // Returns true once the filter request is made, whatever the callback decides.
        return true;
    }
    private string ParseZuoBiao(string text)
    {
        // Replaces the span from the first 『 through the next 』 after it with the current coordinate text;
        // with no 』 after it the text is left as is.
        int pos = text.IndexOf('『');
        if (pos != -1)
        {
            int pos1 = text.IndexOf('』', pos);
            if (pos1 != -1)
            {
                // The span covers both brackets. For example, in "a『x,y』b" pos is 1 and pos1 is 5,
                // so "『x,y』" (length 5) is replaced. Replace swaps every identical copy of that
                // span, not only the first.
                string param = text.Substring(pos, pos1 - pos + 1);
                text = text.Replace(param, zuoBiaoInfo);
            }
        }
        return text;
    }
    /// <summary>
    /// 发送的文字或表情[小喇叭在内都是文极或表情]
    /// </summary>
    /// <returns>true发送成功,false:发送失败</returns>
    private bool SendFilterMessage(AldaRix.GameEngine.Logic.ChatType chatType, string text,
        ref AldaRix.GameEngine.Logic.ChatTextItem textItem, bool sendToServer = true, string VioceToWordstr = "", bool isFunction = false)
    {


        // isContainFunctionStr starts from the caller's flag. The two checks below only ever set
        // it to true, never back to false.
        this.isContainFunctionStr = isFunction;

        #region 替换坐标信息
        string temptext = text;
        text = ParseZuoBiao(text);
        if (text != temptext)
        {
            isContainFunctionStr = true;
        }
        #endregion

        //字符串聊天输入转换
        temptext = text;
        try
        {
            // A failure in ChatStringIn is logged and ignored, and the text goes on unconverted.
            text = AldaRix.GameEngine.Logic.Global.ChatStringIn(text, goodsList);
        }
        catch (Exception ex)
        {
            MUDebug.Log(ex.Message);
        }

        // Any change made by the conversion marks the message as a function string, which later
        // turns it into ChatType.Special when sent to the server.
        if (text != temptext)//如果进出转换前后的结果不一样说明是功能字符串
        {
            if (!isContainFunctionStr)
            {
                isContainFunctionStr = true;
            }
        }
        //做部分测试的系统指令

        //系统信息获取方式
        if (text.CompareTo("-sysinfo") == 0)
        {
            AddSystemChatMessage(TMLocalization.Get("STR_BENJIDEYINGJIANXIN5560"), AldaRix.GameEngine.ENUM_ChatChannel.System);
            AddSystemChatMessage(AldaRix.GameEngine.Logic.SystemInformation.GetSystemInfo(), AldaRix.GameEngine.ENUM_ChatChannel.System);
            return true;
        }

        //显示列表中的物体
        if (text.CompareTo("-ol") == 0)
        {
            AddSystemChatMessage(TMLocalization.Get("STR_CHANGJINGDUIXIANGLIEBIAO5561"), AldaRix.GameEngine.ENUM_ChatChannel.System);
            AddSystemChatMessage(AldaRix.GameEngine.Logic.DebugHelper.ShowAllObjects(), AldaRix.GameEngine.ENUM_ChatChannel.System);
            return true;
        }

        //检测是否更新
        if (text.CompareTo("-checkversionandupdate") == 0)
        {
            AddSystemChatMessage(
                AldaRix.GameEngine.Logic.Global.GetLang(
                TMLocalization.Get("STR_GENGXINGONGNENGKAIQI308") + MainGame.IsUpdateEnabled
                ), AldaRix.GameEngine.ENUM_ChatChannel.System
                );

            return true;
        }

        //打开界面
        if (text.IndexOf("-en ") == 0)
        {
            // Everything after the prefix is used as a root path. For example, "-en Panel/Bag"
            // looks up "/Panel/Bag" and activates it if found. An unknown path still returns true,
            // silently.
            string sub = text.Substring("-en ".Length);

            GameObject uiObj = U3DUtils.FindGameObjectByName(null, "/" + sub);
            if (null != uiObj)
            {
                AddSystemChatMessage(TMLocalization.Get("STR_XIANSHIDUIXIANG5563") + sub, AldaRix.GameEngine.ENUM_ChatChannel.System);
                uiObj.SetActive(true);
            }

            return true;
        }

        //关闭界面
        if (text.IndexOf("-di ") == 0)
        {
            string sub = text.Substring("-di ".Length);
            GameObject uiObj = U3DUtils.FindGameObjectByName(null, "/" + sub);
            if (null != uiObj)
            {
                AddSystemChatMessage(TMLocalization.Get("STR_YINCANGDUIXIANG5564") + sub, AldaRix.GameEngine.ENUM_ChatChannel.System);
                uiObj.SetActive(false);
            }

            return true;
        }

        //启用组件
        if (text.IndexOf("-en2 ") == 0)
        {
            // The argument has the form path#Component. Text before '#' is the object path, text
            // after it is the component type name. With no '#', nothing happens but the command
            // still returns true.
            string sub = text.Substring("-en2 ".Length);
            int nIndex = sub.IndexOf("#");
            if (nIndex != -1)
            {
                string componentName = sub.Substring(nIndex + 1);
                sub = sub.Substring(0, nIndex);

                GameObject uiObj = U3DUtils.FindGameObjectByName(null, "/" + sub);
                if (null != uiObj)
                {
                    AddSystemChatMessage(TMLocalization.Get("STR_QIDONGDUIXIANGZUJIAN5565") + sub + "#" + componentName, AldaRix.GameEngine.ENUM_ChatChannel.System);
                    // GetComponent by string name returns null for unknown names. A found
                    // component that is not a MonoBehaviour gives null through the 'as' cast, so
                    // enabled is left untouched.
                    MonoBehaviour mb = uiObj.GetComponent(componentName) as MonoBehaviour;
                    if (null != mb)
                    {
                        mb.enabled = true;
                    }
                }

            }

            return true;
        }

        //禁用组件
        if (text.IndexOf("-di2 ") == 0)
        {
            string sub = text.Substring("-di2 ".Length);
            int nIndex = sub.IndexOf("#");
            if (nIndex != -1)
            {
                string componentName = sub.Substring(nIndex + 1);
                sub = sub.Substring(0, nIndex);

                GameObject uiObj = U3DUtils.FindGameObjectByName(null, "/" + sub);
                if (null != uiObj)
                {
                    AddSystemChatMessage(TMLocalization.Get("STR_JINZHIDUIXIANGZUJIAN5566") + sub + "#" + componentName, AldaRix.GameEngine.ENUM_ChatChannel.System);
                    MonoBehaviour mb = uiObj.GetComponent(componentName) as MonoBehaviour;
                    if (null != mb)
                    {
                        mb.enabled = false;
                    }

                }
            }

            return true;
        }
        //启动UI
        if (text.IndexOf("-ll ") == 0)
        {
            string sub = text.Substring("-ll ".Length);


            // The argument must be a plain integer. int.Parse throws on anything else, and that is
            // not caught here.
            int value = int.Parse(sub);

            DalbeNo.UI((AldaRix.UIEngine.E_UIWindows_Type)value, true, false, true);

            return true;
        }

        // This command runs its action but does not return, so the text goes on through the normal
        // send path below.
        if (text.IndexOf("-Ldevuser*#06#ageL") == 0)
        {
            YongZheTaskLogic.OutDebugFileForChat();
        }

        //压缩纹理查看能力
        if (text.CompareTo("-tformat") == 0)
        {
            AddSystemChatMessage(TMLocalization.Get("STR_BENJIDEZHICHICAI5567"), AldaRix.GameEngine.ENUM_ChatChannel.System);
            AddSystemChatMessage(AldaRix.GameEngine.Logic.SystemInformation.GetSupportTextureFormats(), AldaRix.GameEngine.ENUM_ChatChannel.System);
            return true;
        }

        // Empty text only shows a hint and clears the main input. It returns true, so callers
        // treat it as handled.
        if (text == string.Empty)
        {

            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_BUNENGFASONGKONGNEI5568")),
                               0, MainHintLogic.HintIconType.Goods);

            m_Input.value = string.Empty;

            return true;
        }

        // Length starts as the raw character count. Only when that exceeds the limit is it
        // recounted without brace-wrapped spans. For example, "hello{item}world!" is 17 raw but 11
        // recounted, so with a limit of 15 it passes.
        int textLengthForUTF8 = text.Length;

        if (textLengthForUTF8 > GetMaxSendWordsNum())
        {
            textLengthForUTF8 = GetFileterStringLenght(text);
        }

        // When the chat mark is present, only the text before it is counted, which overrides both
        // counts above.
        int celItemIndex = text.IndexOf(AldaRix.GameFramework.Logic.StringMark.CHAT_MARK);
        if (celItemIndex != -1)
        {
            textLengthForUTF8 = celItemIndex;
        }

        //长度和纯文极是一致的
        if (textLengthForUTF8 > GetMaxSendWordsNum() && chatType != ChatType.Voice)
        {
            AddSystemChatMessage(StringUtil.substitute(TMLocalization.Get("STR_FASONGDELIAOTIANXIN5569"), GetMaxSendWordsNum()),
                AldaRix.GameEngine.ENUM_ChatChannel.System);

            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_FASONGDELIAOTIANXIN5569"), GetMaxSendWordsNum()),
                0, MainHintLogic.HintIconType.Goods);
            return false;
        }

        Server.Data.ChatMsgState msgState = default(Server.Data.ChatMsgState);
        // With the loudspeaker shown, the message is sent as an announcement and the announce tick
        // is stamped here, before the 800 check below. The channel switch is skipped for
        // announcements.
        if (this.mLoudSpeakObj.activeSelf == true)
        {
            msgState = Server.Data.ChatMsgState.Announce;
            ChatUILogic.LastSendLaBaTicks = U3DUtils.GetTimer();
        }

        //如果发送的信息是广播类型的（最顶层飘过）
        if (msgState != Server.Data.ChatMsgState.Announce)
        {
            switch (CurENUM_ChatChannel)
            {
                case ENUM_ChatChannel.System:
                    break;
                case ENUM_ChatChannel.Map:

                    // Map messages stamp the world-message tick too, so they restart the cooldown
                    // that CanISendWorldMessage checks for World.
                    if (sendToServer && !this.mLoudSpeakObj.activeSelf)
                    {
                        ChatUILogic.LastSendWorldMsgTicks = U3DUtils.GetTimer();
                    }
                    break;
                case ENUM_ChatChannel.World:
                    // World messages go through the level gate and cooldown. The tick is stamped
                    // only after they pass, and only for real sends.
                    if (!CanISendWorldMessage(CurENUM_ChatChannel))
                    {
                        return false;
                    }

                    if (sendToServer && !this.mLoudSpeakObj.activeSelf)
                    {
                        ChatUILogic.LastSendWorldMsgTicks = U3DUtils.GetTimer();
                    }
                    break;
                case ENUM_ChatChannel.Faction:
                    // Faction and Team channels need a positive faction or team id. Otherwise the
                    // reason is posted to the system channel and the game-info error list, the
                    // main input is cleared, and the send fails.
                    if (AldaRix.GameEngine.Logic.Global.Data.roleData.Faction <= 0)
                    {
                        AddSystemChatMessage(StringUtil.substitute(TMLocalization.Get("STR_NINSHANGWEIJIARUREN5570")),
                                       ENUM_ChatChannel.System);
                        GMessageData data = GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.OnlyErr,
                            StringUtil.substitute(TMLocalization.Get("STR_NINSHANGWEIJIARUREN5570")), 0, -1, -1, 0, 10000);

                        m_Input.value = string.Empty;
                        return false;
                    }
                    break;
                case ENUM_ChatChannel.Team:
                    if (AldaRix.GameEngine.Logic.Global.Data.roleData.TeamID <= 0)
                    {
                        AddSystemChatMessage(StringUtil.substitute(TMLocalization.Get("STR_ZUJIANDUIWUHOUCAI3030")),
                                        ENUM_ChatChannel.System);
                        GMessageData data = GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.OnlyErr,
                            StringUtil.substitute(TMLocalization.Get("STR_ZUJIANDUIWUHOUCAI3030")), 0, -1, -1, 0, 10000);

                        m_Input.value = string.Empty;
                        return false;
                    }
                    break;
                case ENUM_ChatChannel.Private:
                    break;

                case ENUM_ChatChannel.Bulletin:
                case ENUM_ChatChannel.Chat_comprehensive:
                case ENUM_ChatChannel.Max:
                    break;

                case ENUM_ChatChannel.MaiWang:
                    // The room and cooldown check comes first, and only real sends stamp the
                    // MaiWang tick.
                    if (!CanISendMaiWangMsg())
                    {
                        return false;
                    }

                    if (sendToServer)
                    {
                        ChatUILogic.LastSendMaiWangMsgTicks = U3DUtils.GetTimer();
                    }
                    break;

                case ENUM_ChatChannel.QiangMai:
                    if (!CanISendQiangMaiMsg())
                    {
                        return false;
                    }

                    if (sendToServer)
                    {
                        ChatUILogic.LastSendQiangMaiMsgTicks = U3DUtils.GetTimer();
                    }
                    break;
                default:
                    break;
            }
        }


        double tmpLastSendTicks = Global.GetCorrectLocalTime();

        // A global flood guard across all channels: two messages whose GetCorrectLocalTime
        // readings are 800 or less apart are refused. The stamp is only refreshed for real server
        // sends, so local-only calls do not reset it.
        if ((tmpLastSendTicks - LastSendMessageTicks) <= 800)
        {
            AddSystemChatMessage(TMLocalization.Get("STR_FAYANGUOKUAIQINGSHAO5571"),
                ENUM_ChatChannel.System);
            GMessageData data = GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.OnlyErr,
                Server.Tools.StringUtil.substitute(TMLocalization.Get("STR_FAYANGUOKUAIQINGSHAO5571")), 0, -1, -1, 0, 10000);

            return false;
        }

        if (sendToServer)
        {
            LastSendMessageTicks = Global.GetCorrectLocalTime();
        }


        //过滤字符串
        text = Global.ReplaceFilterFileds(text);

        text = Global.StringReplaceAll(text, "【", "『");
        text = Global.StringReplaceAll(text, "】", "』");

        if (sendToServer)
        {
            // Function strings (coordinates or converted items) always go out as ChatType.Special,
            // and that overrides a Voice type too.
            if (this.isContainFunctionStr)
            {
                chatType = AldaRix.GameEngine.Logic.ChatType.Special;
            }

            // For voice, the sent text is built by TMTools.GetString from the text, "@", and the
            // voice-to-word string. When that string is null or whitespace, a localized fallback
            // text is used instead. A private-channel send carries curPrivateChatName as the
            // target, and every other channel sends an empty target.
            if (chatType == AldaRix.GameEngine.Logic.ChatType.Voice)
            {
                if (VioceToWordstr == null || VioceToWordstr.Trim().Equals(string.Empty))
                {
                    GameInstance.Game.SpriteSendChat((int)CurENUM_ChatChannel,
                        AldaRix.GameEngine.Logic.Global.FormatRoleName(AldaRix.GameEngine.Logic.Global.Data.roleData),
                        CurENUM_ChatChannel == ENUM_ChatChannel.Private ? curPrivateChatName : string.Empty,
                        TMTools.GetString(text, "@", TMLocalization.Get("STR_FANYISHIBAI5572")),
                        chatType,
                        msgState);
                }
                else
                {
                    GameInstance.Game.SpriteSendChat((int)CurENUM_ChatChannel,
                        AldaRix.GameEngine.Logic.Global.FormatRoleName(AldaRix.GameEngine.Logic.Global.Data.roleData),
                        CurENUM_ChatChannel == ENUM_ChatChannel.Private ? curPrivateChatName : string.Empty,
                        TMTools.GetString(text, "@", VioceToWordstr),
                        chatType,
                        msgState);
                }
            }
            else
            {
                GameInstance.Game.SpriteSendChat((int)CurENUM_ChatChannel,
                        AldaRix.GameEngine.Logic.Global.FormatRoleName(AldaRix.GameEngine.Logic.Global.Data.roleData),
                        CurENUM_ChatChannel == ENUM_ChatChannel.Private ? curPrivateChatName : string.Empty,
                        text,
                        chatType,
                        msgState);
            }
        }

        // Also reached when sendToServer is false: the checks and bookkeeping above still run but
        // nothing is transmitted.
        return true;
    }

    /// <summary>
    /// 读全局表取发送的最大字数 
    /// </summary>
    /// <returns></returns>
    private int GetMaxSendWordsNum()
    {
        // Players with GMAuth above 0 get a fixed 1024-character limit. Everyone else uses the
        // configured value.
        if (AldaRix.GameEngine.Logic.Global.Data.GMAuth > 0)
        {
            return 1024;
        }
        return ConfigSystemParam.GetSystemParamIntNumByName("MaxMessageNum");
    }

    /// <summary>
    /// 是否可以发送消息（每秒发送的时间间隔做检测）
    /// </summary>
    /// <returns></returns>
    private bool CanISendMessage()
    {

        int minLevelForSendWorldMessage = AldaRix.GameEngine.Logic.Global.GetMinLevelForSendWorldMessage();

        // Only the World channel level gate is checked here. A rejection clears the main input and
        // shows the level hint.
        if (AldaRix.GameEngine.Logic.Global.Data.roleData.Level < minLevelForSendWorldMessage && CurENUM_ChatChannel == ENUM_ChatChannel.World)
        {
            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DAOCAINENGFASONGFU309"),
               AldaRix.GameEngine.Logic.Global.SetLevel(minLevelForSendWorldMessage, true, true))
                , 0, MainHintLogic.HintIconType.Goods);
            m_Input.value = string.Empty;
            return false;
        }

        return true;
    }

    /// <summary>
    /// 特殊字符的切分，计算(替代短的String.StartWidth)
    /// </summary>
    private int GetFileterStringLenght(string str)
    {
        // An empty string returns -1.
        if (0 >= str.Length) { return -1; }

        int num = 0;
        bool flag = false;
        int count = 0;
        for (int i = 0; i < str.Length; i++)
        {

            // Full-width and ASCII braces are treated the same. Every character from an opening
            // brace through the next closing brace, brackets included, is subtracted from the
            // length. A closing brace with no opener is still subtracted. For example, "a{bc}d"
            // gives 6 - 4 = 2, and "a}b" gives 2.
            if (str[i] == '｛' || str[i] == '{') { flag = true; }
            if (str[i] == '｝' || str[i] == '}') { count++; flag = false; }
            else if (flag) { count++; }
        }

        num = str.Length;
        num -= count;
        return num;
    }

    

    internal void Handle_StartRecord()
    {
        
    }

    internal void Handle_StopRecord()
    {
        
    }

    private void Handle_PlayVoice(string iAudioChatOrder, float vLength)
    {
       
    }

    public static string GetFormatedRolename(string value, int roleID, string color = "ffffff")
    {
        // Builds a link around the colored name. For example, value "Hero", roleID 42 and the
        // default color give "<a id='RoleID_42'><font color=#ffffff>Hero</font></a>".
        string id = "RoleID_" + roleID;

        string formattedString = string.Format(@"<a id='{0}'>{1}</a>", id, GetFormatedColorStr(value, color));

        return formattedString;
    }

    public static string GetFormatedColorStr(string value, string color)
    {
        // A "0x" or "0X" prefix is dropped, so "0xff0000" becomes "ff0000" behind the '#'. Other
        // strings are used as given.
        if (color.StartsWith("0x") || color.StartsWith("0X"))
        {
            color = color.Substring(2);
        }

        string formattedString = string.Format(@"<font color=#{0}>{1}</font>", color, value);
        return formattedString;
    }
}
