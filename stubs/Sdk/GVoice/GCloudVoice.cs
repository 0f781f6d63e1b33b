// Stand-in for the GCloud voice SDK (gcloud_voice): the engine that records, uploads, downloads and plays
// voice messages. There is no microphone or speaker here: a recording is a silent 8 kHz PCM (WAV) file as long
// as it was held, and playing keeps the file and plays nothing. The voice service's storage is a folder of this
// machine (gvoice-files in the temp folder), so the clients on this machine, in one process or in two, hand
// each other the recorded files by the ids that an upload gives. A call completes at once: its callback runs
// before the call returns (the real SDK delivers it in Poll).
using System;
using System.IO;
using UnityEngine;

namespace gcloud_voice
{
    public enum GCloudVoiceErr
    {
        GCLOUD_VOICE_SUCC,
        GCLOUD_VOICE_PARAM_INVALID,
        GCLOUD_VOICE_NEED_SETAPPINFO,
        GCLOUD_VOICE_NEED_INIT,
        GCLOUD_VOICE_MODE_STATE_ERR,
        GCLOUD_VOICE_RECORDING_ERR,
        GCLOUD_VOICE_PATH_ACCESS_ERR
    }

    public enum GCloudVoiceCompleteCode
    {
        GV_ON_UPLOAD_RECORD_DONE,
        GV_ON_UPLOAD_RECORD_ERROR,
        GV_ON_DOWNLOAD_RECORD_DONE,
        GV_ON_DOWNLOAD_RECORD_ERROR
    }

    public delegate void UploadReccordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);

    public delegate void DownloadRecordFileCompleteHandler(GCloudVoiceCompleteCode code, string filepath, string fileid);

    public interface IGCloudVoice
    {
        event UploadReccordFileCompleteHandler OnUploadReccordFileComplete;
        event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;

        int SetAppInfo(string appID, string appKey, string openID);
        int Init();
        int SetMode(GCloudVoiceMode mode);
        int StartRecording(string filePath);
        int StopRecording();
        int UploadRecordedFile(string filePath, int msTimeout);
        int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout);
        int PlayRecordedFile(string downloadFilePath);
        int StopPlayFile();
    }

    public static class GCloudVoice
    {
        private static IGCloudVoice s_Engine;

        /// <summary>The process's voice engine.</summary>
        public static IGCloudVoice GetEngine()
        {
            if (null == s_Engine)
            {
                s_Engine = new GCloudVoiceEngine();
            }
            return s_Engine;
        }
    }

    /// <summary>
    /// One client's voice engine (GetEngine's; a test's second player makes its own).
    /// </summary>
    public class GCloudVoiceEngine : IGCloudVoice
    {
        /// <summary>The voice service's storage: one file per uploaded recording, named by its id.</summary>
        public static readonly string StoreFolder = Path.Combine(Path.GetTempPath(), "gvoice-files");

        private const int SampleRate = 8000;

        public event UploadReccordFileCompleteHandler OnUploadReccordFileComplete;
        public event DownloadRecordFileCompleteHandler OnDownloadRecordFileComplete;

        private string m_AppID;
        private bool m_Inited;
        private GCloudVoiceMode m_Mode = GCloudVoiceMode.RealTime;
        private string m_RecordingPath;
        private float m_RecordingStart;

        /// <summary>The file being played (null when none).</summary>
        public string PlayingFile { get; private set; }

        public int SetAppInfo(string appID, string appKey, string openID)
        {
            if (string.IsNullOrEmpty(appID) || appID == "0" || string.IsNullOrEmpty(openID))
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_PARAM_INVALID;
            }
            m_AppID = appID;
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        public int Init()
        {
            if (null == m_AppID)
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_SETAPPINFO;
            }
            m_Inited = true;
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        public int SetMode(GCloudVoiceMode mode)
        {
            if (!m_Inited)
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_INIT;
            }
            m_Mode = mode;
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        public int StartRecording(string filePath)
        {
            if (!m_Inited)
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_INIT;
            }
            if (m_Mode != GCloudVoiceMode.Messages)
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_MODE_STATE_ERR;
            }
            if (string.IsNullOrEmpty(filePath))
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_PARAM_INVALID;
            }
            m_RecordingPath = filePath;
            m_RecordingStart = Time.realtimeSinceStartup;
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        /// <summary>Ends the recording: its file holds silence as long as it was held.</summary>
        public int StopRecording()
        {
            if (null == m_RecordingPath)
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_RECORDING_ERR;
            }
            int samples = (int)((Time.realtimeSinceStartup - m_RecordingStart) * SampleRate);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(m_RecordingPath)));
            using (BinaryWriter w = new BinaryWriter(File.Create(m_RecordingPath)))
            {
                w.Write("RIFF".ToCharArray());
                w.Write(36 + samples);
                w.Write("WAVEfmt ".ToCharArray());
                w.Write(16);
                w.Write((short)1);
                w.Write((short)1);
                w.Write(SampleRate);
                w.Write(SampleRate);
                w.Write((short)1);
                w.Write((short)8);
                w.Write("data".ToCharArray());
                w.Write(samples);
                for (int i = 0; i < samples; i++)
                {
                    w.Write((byte)128);
                }
            }
            m_RecordingPath = null;
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        /// <summary>Puts the file into the service's storage under a new id.</summary>
        public int UploadRecordedFile(string filePath, int msTimeout)
        {
            if (!m_Inited)
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_INIT;
            }
            if (!File.Exists(filePath))
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_PATH_ACCESS_ERR;
            }
            string fileID = Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(StoreFolder);
            File.Copy(filePath, Path.Combine(StoreFolder, fileID));
            if (null != OnUploadReccordFileComplete)
            {
                OnUploadReccordFileComplete(GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE, filePath, fileID);
            }
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        /// <summary>Copies the file of that id from the service's storage; an unknown id fails in the callback.</summary>
        public int DownloadRecordedFile(string fileID, string downloadFilePath, int msTimeout)
        {
            if (!m_Inited)
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_NEED_INIT;
            }
            if (string.IsNullOrEmpty(fileID) || string.IsNullOrEmpty(downloadFilePath))
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_PARAM_INVALID;
            }
            string stored = Path.Combine(StoreFolder, Path.GetFileName(fileID));
            GCloudVoiceCompleteCode code = GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_ERROR;
            if (File.Exists(stored))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(downloadFilePath)));
                File.Copy(stored, downloadFilePath, true);
                code = GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE;
            }
            if (null != OnDownloadRecordFileComplete)
            {
                OnDownloadRecordFileComplete(code, downloadFilePath, fileID);
            }
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        public int PlayRecordedFile(string downloadFilePath)
        {
            if (!File.Exists(downloadFilePath))
            {
                return (int)GCloudVoiceErr.GCLOUD_VOICE_PATH_ACCESS_ERR;
            }
            PlayingFile = downloadFilePath;
            Debug.Log("GVoice: playing " + downloadFilePath);
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }

        public int StopPlayFile()
        {
            PlayingFile = null;
            return (int)GCloudVoiceErr.GCLOUD_VOICE_SUCC;
        }
    }
}
