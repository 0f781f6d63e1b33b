/*
 * Manages the single voice instance for chat voice messages and real-time rooms. Recording,
 * uploading and playback all call InitEngine first. That call needs the VoiceAPP_ID and
 * VoiceAPP_Key set from the server and hooks the engine's upload and download events once. A
 * finished upload is sent as a voice chat message, using the channel, recipient, length and
 * speaker flag saved earlier. A finished download plays only if it is still the requested file.
 * The room methods change mode, room id and flags, and notify OnRoomTypeChange and
 * RealTimeVoiceHandler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using gcloud_voice;
using Server.Data;
using UnityEngine;

/// <summary>
/// 语音: 聊天的语音消息 (录音、上传、播放) 和实时语音房间 (卖王、抢麦)。
/// 语音引擎的编号和密钥进入游戏前由服务器给出 (VoiceAPP_ID / VoiceAPP_Key); 没有时语音不可用
/// </summary>
public class MUVoiceManager
{
    /// <summary>
    /// 录语音消息时的模式
    /// </summary>
    public static GCloudVoiceMode VoiceMsgMode = GCloudVoiceMode.Messages;

    /// <summary>
    /// 语音引擎的编号和密钥
    /// </summary>
    public static int VoiceAPP_ID = 0;
    public static int VoiceAPP_Key = 0;

    private static MUVoiceManager m_Instance;

    /// <summary>
    /// 上传和下载语音文件的超时 (毫秒)
    /// </summary>
    private const int FileTimeout = 60000;

    /// <summary>
    /// 语音引擎 (第一次录音或播放时初始化)
    /// </summary>
    private IGCloudVoice m_Engine;

    /// <summary>
    /// 正在上传的录音的秒数和是否用喇叭发
    /// </summary>
    private float m_UploadLength = 0f;
    private bool m_UploadLoudSpeaker = false;

    public static MUVoiceManager GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new MUVoiceManager();
        }
        return m_Instance;
    }

    /// <summary>
    /// 当前模式 (语音消息 / 实时)
    /// </summary>
    public GCloudVoiceMode ChangeMode = GCloudVoiceMode.Messages;

    /// <summary>
    /// 录音发往的聊天频道
    /// </summary>
    public int ChatChanel = 0;

    /// <summary>
    /// 私聊的对象
    /// </summary>
    public string SpeechToSomeoneName = string.Empty;

    /// <summary>
    /// 正在录音
    /// </summary>
    public bool IsRecording = false;

    /// <summary>
    /// 在实时语音房间里
    /// </summary>
    public bool IsInRoom = false;

    /// <summary>
    /// 所在的实时语音房间
    /// </summary>
    public RealTimeRoomType realTimeRoomType = RealTimeRoomType.MaiWang;
    public string RoomId = string.Empty;

    /// <summary>
    /// 进房间后试着打开扬声器
    /// </summary>
    public bool isTrySpeakerOpen = false;

    /// <summary>
    /// 房间类型变化时通知
    /// </summary>
    public List<EventDelegate> OnRoomTypeChange = new List<EventDelegate>();

    /// <summary>
    /// 实时语音的状态变化 (true 为进了房间)
    /// </summary>
    public Action<bool> RealTimeVoiceHandler;

    /// <summary>
    /// 房间的优先发言者
    /// </summary>
    private GVoicePriorityData m_PriorityData;

    /// <summary>
    /// 正在播放的语音消息
    /// </summary>
    private string m_PlayingFileID = string.Empty;

    /// <summary>
    /// 语音开关: 系统参数 paramName 不为 0 且有语音引擎
    /// </summary>
    public bool IsMuVoiceOpen(string paramName)
    {
        // All three must hold: the context switch, a server app id, and a non-zero system
        // parameter with the given name.
        return Context.IsOpenVoice && VoiceAPP_ID > 0 && ConfigSystemParam.GetSystemParamIntNumByName(paramName) != 0;
    }

    /// <summary>
    /// 模拟器上也允许语音
    /// </summary>
    public bool IsSimulatorOpenVoice()
    {
        return Context.IsOpenVoice;
    }

    /// <summary>
    /// 语音文件的目录: 录音和下载的语音消息
    /// </summary>
    private static string VoiceFolder
    {
        // Lives under Application.persistentDataPath, so recordings and downloads survive
        // restarts.
        get { return Path.Combine(Application.persistentDataPath, "Voice"); }
    }

    /// <summary>
    /// 录音的文件
    /// </summary>
    private static string RecordFile
    {
        // Each new recording overwrites the same fixed file.
        get { return Path.Combine(VoiceFolder, "record.wav"); }
    }

    /// <summary>
    /// 用服务器给的编号和密钥初始化语音引擎; 没有编号时失败
    /// </summary>
    private bool InitEngine()
    {
        if (VoiceAPP_ID <= 0)
        {
            return false;
        }
        IGCloudVoice engine = GCloudVoice.GetEngine();
        // SetAppInfo and Init run on every call, and the session's UserID is passed as the open
        // id. A failure of either call logs an error and returns false.
        if (engine.SetAppInfo(VoiceAPP_ID.ToString(), VoiceAPP_Key.ToString(), GameInstance.Game.CurrentSession.UserID) != (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC
            || engine.Init() != (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC)
        {
            MUDebug.LogError("语音引擎初始化失败 appid=" + VoiceAPP_ID);
            return false;
        }
        // The handlers are hooked only when m_Engine is first assigned, so repeated calls never
        // add duplicate handlers.
        if (null == m_Engine)
        {
            m_Engine = engine;
            m_Engine.OnUploadReccordFileComplete += OnUploadReccordFileComplete;
            m_Engine.OnDownloadRecordFileComplete += OnDownloadRecordFileComplete;
        }
        return true;
    }

    /// <summary>
    /// 开始录音; 没有语音引擎时失败
    /// </summary>
    public bool StartRecord()
    {
        // Short-circuit evaluation means mode and recording run only after a successful init.
        // IsRecording is true only if all three calls return success.
        IsRecording = InitEngine()
            && m_Engine.SetMode(ChangeMode) == (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC
            && m_Engine.StartRecording(RecordFile) == (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        return IsRecording;
    }

    /// <summary>
    /// 取消录音: 录下的不上传
    /// </summary>
    public void CancelRecord()
    {
        IsRecording = false;
        if (null != m_Engine)
        {
            m_Engine.StopRecording();
        }
    }

    /// <summary>
    /// 停止录音并上传 (type 为语音消息或语音输入, length 为秒数, isLoudSpeaker 为喇叭); 上传完发到聊天频道
    /// </summary>
    public void StopAndUploadRecord(VoiceType type, float length, bool isLoudSpeaker)
    {
        IsRecording = false;
        // If stopping fails or no engine exists, nothing is uploaded and the saved length and
        // speaker flag stay unchanged.
        if (null == m_Engine || m_Engine.StopRecording() != (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC)
        {
            return;
        }
        m_UploadLength = length;
        m_UploadLoudSpeaker = isLoudSpeaker;
        // The upload result arrives in OnUploadReccordFileComplete; this call returns immediately.
        m_Engine.UploadRecordedFile(RecordFile, FileTimeout);
    }

    /// <summary>
    /// 上传完: 语音消息发到录音时的频道 (文件ID@识别的文字, 附加参数为秒数); 没有语音识别, 文字为翻译失败
    /// </summary>
    private void OnUploadReccordFileComplete(GCloudVoiceCompleteCode code, string filepath, string fileid)
    {
        if (code != GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE)
        {
            MUDebug.LogError("语音上传失败 " + code);
            return;
        }
        // The message goes to ChatChanel as it is when the upload ends. The recipient name is used
        // only for the private channel. The text is the file id joined by "@" to a fixed localized
        // string, and the extra field is the length formatted to one decimal, for example 3.46
        // gives "3.5". The speaker flag selects ChatMsgState.Announce.
        GameInstance.Game.SpriteSendChat(ChatChanel,
            Global.FormatRoleName(Global.Data.roleData),
            ChatChanel == (int)ENUM_ChatChannel.Private ? SpeechToSomeoneName : string.Empty,
            TMTools.GetString(fileid, "@", TMLocalization.Get("STR_FANYISHIBAI5572")),
            ChatType.Voice,
            m_UploadLoudSpeaker ? ChatMsgState.Announce : default(ChatMsgState),
            m_UploadLength.ToString("0.0"));
    }

    /// <summary>
    /// 下载完: 播放正要播放的那条
    /// </summary>
    private void OnDownloadRecordFileComplete(GCloudVoiceCompleteCode code, string filepath, string fileid)
    {
        if (code != GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE)
        {
            MUDebug.LogError("语音下载失败 " + fileid);
            return;
        }
        // If another message was requested, or playback was stopped, after this download started,
        // the finished file is not played.
        if (fileid == m_PlayingFileID)
        {
            m_Engine.PlayRecordedFile(filepath);
        }
    }

    /// <summary>
    /// 录音的音量 (0 到 1000)
    /// </summary>
    public int GetVolume()
    {
        return IsRecording ? 500 : 0;
    }

    /// <summary>
    /// 播放语音消息 fileID; 没有语音引擎时失败
    /// </summary>
    public bool PlayOffLineSound(string fileID)
    {
        if (string.IsNullOrEmpty(fileID) || !InitEngine())
        {
            return false;
        }
        // The id is remembered before the download starts, so the completion callback can tell
        // whether this file is still wanted.
        m_PlayingFileID = fileID;
        // The local file name is the last path part of the file id, inside VoiceFolder. The return
        // value reports only whether the download started, not whether playback happened.
        return m_Engine.DownloadRecordedFile(fileID, Path.Combine(VoiceFolder, Path.GetFileName(fileID)), FileTimeout) == (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
    }

    public void StopPlayingOffLineSound()
    {
        // Clearing the id also stops playback of any download still in progress when it completes.
        m_PlayingFileID = string.Empty;
        if (null != m_Engine)
        {
            m_Engine.StopPlayFile();
        }
    }

    /// <summary>
    /// 记下房间的优先发言者
    /// </summary>
    public void SavePriorityList(GVoicePriorityData data)
    {
        m_PriorityData = data;
    }

    /// <summary>
    /// 进入房间 data.ID 并设置优先发言者
    /// </summary>
    public void SetPriorityList(GVoicePriorityData data)
    {
        // The data is stored even when null or when no app id exists. In those cases room state
        // stays as it was and no one is notified.
        m_PriorityData = data;
        if (data == null || VoiceAPP_ID <= 0)
        {
            return;
        }
        // Entering a room switches the mode to real time, so a later StartRecord uses that mode
        // until ExitRealTimeScene restores VoiceMsgMode.
        RoomId = data.ID.ToString();
        IsInRoom = true;
        ChangeMode = GCloudVoiceMode.RealTime;
        EventDelegate.Execute(OnRoomTypeChange);
        if (RealTimeVoiceHandler != null)
        {
            RealTimeVoiceHandler(true);
        }
    }

    /// <summary>
    /// 离开实时语音房间
    /// </summary>
    public void ExitRealTimeScene()
    {
        // State is always reset, but the listeners are notified only if a room was actually left.
        // Calling this twice sends a single notification.
        bool wasInRoom = IsInRoom;
        IsInRoom = false;
        RoomId = string.Empty;
        isTrySpeakerOpen = false;
        ChangeMode = VoiceMsgMode;
        if (wasInRoom)
        {
            EventDelegate.Execute(OnRoomTypeChange);
            if (RealTimeVoiceHandler != null)
            {
                RealTimeVoiceHandler(false);
            }
        }
    }

    /// <summary>
    /// 在实时语音的地图 (房间) 里
    /// </summary>
    public bool isInRealTimeMap()
    {
        return IsInRoom;
    }

    /// <summary>
    /// 换图后重置实时语音的状态
    /// </summary>
    public void ResetRealTimeMapStatus()
    {
        ExitRealTimeScene();
    }
}
