/*
 * Drives hold-to-talk voice messages for the world, alliance and team channels. The three channel
 * buttons set mCurChatChannel and the label, then forward to the talk button's click handler.
 * Holding the talk button is timed in Update. Once the hold passes LongPressTime,
 * OnPressBtnChatBtn checks the channel and starts recording through OnPressBtn, and the later
 * release runs the same checks to stop and either upload or cancel. Dragging during the hold
 * toggles isSend, which picks upload or cancel on release; isPress, isLongPress, pressTime,
 * witeTime, witeTimeIs and isSend are the state these handlers share.
 */
using UnityEngine;
using System.Collections.Generic;
using AldaRix.GameEngine;
using gcloud_voice;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

public class MainChatBtn : MonoBehaviour {
    /// <summary>
    /// 语音按钮
    /// </summary>
    public UILabel ChatVioceBtnLabel;
    /// <summary>
    /// 说话按钮
    /// </summary>
    public GameObject ChatBtn;
    public UIButton BHChatBtn;
    public UIButton SJChatBtn;
    public UIButton DWChatBtn;
    /// <summary>
    /// 语音录制规定长度
    /// </summary>
    public int TimeLength;
    float ProssLength;
    
    float witeTime;
    public bool isPress;
    public bool isLongPress;
    public float pressTime;
    /// <summary>
    /// Cleared by an upward drag so that the release cancels instead of uploading; set back to true
    /// when recording starts.
    /// </summary>
    bool isSend =true;
    public List<UISprite> ListVoiceSize = new List<UISprite>();
    /// <summary>
    /// Hold time in seconds before recording starts; it is static, so every instance shares it.
    /// </summary>
    public static double LongPressTime = 1;
    /// <summary>
    /// False when the last press fell inside the 3-second cooldown, which makes the matching
    /// release only close the indicator.
    /// </summary>
    private bool witeTimeIs = true;



    /// <summary>
    /// 当前聊天频道
    /// </summary>
    public ENUM_ChatChannel mCurChatChannel = ENUM_ChatChannel.Max;
    // Use this for initialization
    void Awake()
    {
        ProssLength = 60 / 36000.0f;
        //世界聊天按钮
        UIEventListener.Get(SJChatBtn.gameObject).onClick = delegate(GameObject g)
        {
            mCurChatChannel = ENUM_ChatChannel.World;
            ChatVioceBtnLabel.text = TMLocalization.Get(eLocalizeString.STR_SHI1487);
            // Calls ChatBtn's current onClick delegate directly, with the channel already
            // switched.
            UIEventListener.Get(ChatBtn.gameObject).onClick(ChatBtn.gameObject);
        };
        //同盟聊天按钮
        UIEventListener.Get(BHChatBtn.gameObject).onClick = delegate(GameObject g)
        {
            mCurChatChannel = ENUM_ChatChannel.Faction;
            ChatVioceBtnLabel.text = TMLocalization.Get(eLocalizeString.STR_MENG1486);           
            UIEventListener.Get(ChatBtn.gameObject).onClick(ChatBtn.gameObject);
        };
        //队伍聊天按钮
        UIEventListener.Get(DWChatBtn.gameObject).onClick = delegate(GameObject g)
        {
            mCurChatChannel = ENUM_ChatChannel.Team;
            ChatVioceBtnLabel.text = TMLocalization.Get(eLocalizeString.STR_DUI1488);
            UIEventListener.Get(ChatBtn.gameObject).onClick(ChatBtn.gameObject);
        };
        //默认显示为世界频道
        mCurChatChannel = ENUM_ChatChannel.World;
        if (ChatVioceBtnLabel != null)
        {
              ChatVioceBtnLabel.text = TMLocalization.Get(eLocalizeString.STR_SHI1487);
        }
        
        // A press only resets the hold timer. Update starts recording once the hold passes
        // LongPressTime, and only a release after that goes to the checks.
        UIEventListener.Get(ChatBtn.gameObject).onPress = (GameObject g, bool state) =>
        {
            isPress = state;
            if (!state)
            {
                if (isLongPress)
                    OnPressBtnChatBtn(g, state);
            }
            else
            {
                isLongPress = false;
                pressTime = 0;
            }
        };
        UIEventListener.Get(ChatBtn.gameObject).onDrag = OnDragBtnChatBtn;
    }


    /// <summary>
    /// 按下按下说话按钮
    /// </summary>
    /// <param name="g"></param>
    /// <param name="state"></param>
    void OnPressBtnChatBtn(GameObject g, bool state)
    {
        //在跨服巅峰里不让开启录音。
        if (Global.GetMapSceneUIClass() == SceneUIClasses.KFXuHuanFuBen)
        {
            // Hints appear only for the press call; the release call returns without a message.
            if (state)
            {
                Super.HintMainText(TMLocalization.Get(eLocalizeString.STR_KUAFUFUBENZHONGGAI2471), 0, MainHintLogic.HintIconType.Goods);
            }
            return;
        }

        //检查是否发送成功
        if (mCurChatChannel == ENUM_ChatChannel.Team)
        {
            if (Global.Data.roleData.TeamID <= 0)
            {
                //队伍提示
                if(state)
                {
                    Super.HintMainText(
                        TMLocalization.Get(eLocalizeString.STR_ZUJIANDUIWUHOUCAI3030),
                        0,
                        MainHintLogic.HintIconType.Goods
                        );
                }
                return;
            }
        }
        else if (mCurChatChannel == ENUM_ChatChannel.Faction)
        {
            // Both must be unset to block, so a role with either a Faction id or a BHName passes.
            if (Global.Data.roleData.Faction == 0 && Global.Data.roleData.BHName == string.Empty)
            {
                //战盟提示
                if (state)
                {
                    Super.HintMainText(TMLocalization.Get(eLocalizeString.STR_JIARUZHANMENGCAIKE3031)
                        , 0,
                        MainHintLogic.HintIconType.Goods);
                }
                return;
            }
        }
        else if (mCurChatChannel == ENUM_ChatChannel.World)
        {
            if (state)
            {
                // The world check runs only on press, so a release in the World channel always
                // reaches OnPressBtn.
                bool isCanSendWorldMsg = ChatUILogic.CanISendWorldMessage(mCurChatChannel);
                if (!isCanSendWorldMsg)
                {
                    return;
                }
            }
        }
        else
        {
            // Any other channel, such as Max, does nothing.
            return;
        }
        OnPressBtn(state, mCurChatChannel);
    }


    void OnDragBtnChatBtn(GameObject go, Vector2 delta)
    {
        //在跨服巅峰里不让开启录音。
        if (Global.GetMapSceneUIClass() == SceneUIClasses.KFXuHuanFuBen)
        {
            return;
        }

        //检查是否发送成功
        if (mCurChatChannel == ENUM_ChatChannel.Team)
        {
            if (Global.Data.roleData.TeamID <= 0)
            {
                return;
            }
        }
        else if (mCurChatChannel == ENUM_ChatChannel.Faction)
        {
            if (Global.Data.roleData.Faction == 0 && Global.Data.roleData.BHName == string.Empty)
            {
                return;
            }
        }
        // Unlike the press handler, this has no World check and no fallback return, so any other
        // channel also reaches OnDragBtn.
        OnDragBtn();
    }

    public void OnPressBtn(bool state,ENUM_ChatChannel type)
    {
        if (state)//按下
        {
            // The cooldown is measured from the last recording start: a start at t=10 blocks
            // presses until t=13, so a press at t=12 is ignored.
            if (Time.time - witeTime <3)
            {
                witeTimeIs = false;
                return;
            }
            ChatUILogic.SetMusicAndAudio();
            witeTimeIs = true;
            witeTime = Time.time;
            isSend = true;
            // Switches the voice manager to message mode and tags the recording with the channel
            // before StartRecord.
            MUVoiceManager.GetInstance().ChangeMode = MUVoiceManager.VoiceMsgMode;
            MUVoiceManager.GetInstance().ChatChanel = (int)(type);
            SpeakeringObjUILogic.SetSpeakeringObjState(true);
            bool success = false;
            success = MUVoiceManager.GetInstance().StartRecord();
            if (!success)
            {
                return;
            }
        }
        else
        {
            if (SpeakeringObjUILogic.Instance != null)
            {
                SpeakeringObjUILogic.Instance.Close();
            }
            // The indicator is closed even for a press the cooldown blocked; only after that does
            // such a release stop here.
            if (!witeTimeIs)
            {
                return;
            }
            ChatUILogic.ResetMusicAndAudio();
            if (isSend)
            {
                // Duration is counted from recording start, which comes after the hold delay. A
                // recording started at t=20 and released at t=21.5 gives 1.5, which is under 2, so
                // only the hint is shown and no upload call is made.
                float Long = Time.time - witeTime;
                if (Long < 2)
                {
                    Super.HintMainText(TMLocalization.Get(eLocalizeString.STR_LUYINSHIJIANBIXU3032),0,MainHintLogic.HintIconType.Goods);
                }
                else
                {
                    MUVoiceManager.GetInstance().StopAndUploadRecord(VoiceType.Normal, Long, false);
                }
             }
            else
            {
                // Reached when an upward drag cleared isSend; the recording is discarded.
                MUVoiceManager.GetInstance().IsRecording = false;
                MUVoiceManager.GetInstance().CancelRecord();
            }
            isSend = false;
            // Restores real-time mode when the player is in a voice room, because message mode was
            // set on press.
            if (MUVoiceManager.GetInstance().IsInRoom)
                MUVoiceManager.GetInstance().ChangeMode = GCloudVoiceMode.RealTime;
        } 
    }

    public void OnDragBtn()
    {
        var touch = UICamera.currentTouch;
        // totalDelta accumulates from the touch start, so dragging back below 60 turns sending
        // back on.
        if (touch.totalDelta.y >= 60)
        {
            SpeakeringObjUILogic.SetSpeakeringObjState(false);
            isSend = false;
        }
        else
        {
            SpeakeringObjUILogic.SetSpeakeringObjState(true);
            isSend = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
      
        // Once the long press has fired, nothing more happens until the next press clears
        // isLongPress.
        if (isLongPress)
        {
            return;
        }
        if (isPress)
        {
            pressTime += Time.deltaTime;
            // With LongPressTime at 1, a hold just over one second starts recording exactly once.
            if (pressTime > LongPressTime)
            {
                isLongPress = true;
                OnPressBtnChatBtn(this.ChatBtn.gameObject, true);
            }
        }
    }

    void OnDisable()
    {
        TimeLength = 0;
    }
    void OnDestroy()
    {
    }
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // Stops the hold timer while paused; the release path is not run here.
            isPress = false;
        }
    }
}
