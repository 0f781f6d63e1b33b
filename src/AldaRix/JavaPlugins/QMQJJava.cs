/*
 * Calls methods on the running Android activity through Unity's Java bridge, with engine values as
 * fallbacks. Each getter asks the activity only on Android. It falls back to Screen,
 * Application.persistentDataPath, AppDomain or SystemInfo when the answer is empty or not
 * positive. Both CallActivity overloads look up UnityPlayer.currentActivity on every call and
 * dispose the class handle afterwards. The report and clipboard calls pass an empty string in
 * place of a null argument.
 */
using System;
using UnityEngine;

namespace AldaRix.JavaPlugins
{
    /// <summary>
    /// 安卓Java层的接口: 设备信息, 剪贴板, 推送ID和发行商的上报都由游戏的Activity回答.
    /// 不在安卓上运行时(没有Java层)由引擎回答: 屏幕大小, 数据目录, 本机型号.
    /// </summary>
    public static class QMQJJava
    {
        /// <summary>
        /// Unity's player class; its static currentActivity field holds the running activity.
        /// </summary>
        private const string UnityPlayerClass = "com.unity3d.player.UnityPlayer";

        /// <summary>
        /// Holds the last copied text, with null turned into an empty string; it is set on every
        /// platform.
        /// </summary>
        private static string s_ClipBoardData = string.Empty;

        private static bool IsAndroid
        {
            get { return Application.platform == RuntimePlatform.Android; }
        }

        /// <summary>
        /// 调用游戏Activity的方法, 没有Activity时什么都不做
        /// </summary>
        internal static void CallActivity(string method, params object[] args)
        {
            // The using block disposes the Java class handle even when the call throws.
            using (AndroidJavaClass classPlayer = new AndroidJavaClass(UnityPlayerClass))
            {
                AndroidJavaObject activity = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                if (activity != null)
                {
                    activity.Call(method, args);
                }
            }
        }

        /// <summary>
        /// 调用游戏Activity的方法并取回结果, 没有Activity时为类型的默认值
        /// </summary>
        internal static T CallActivity<T>(string method, params object[] args)
        {
            using (AndroidJavaClass classPlayer = new AndroidJavaClass(UnityPlayerClass))
            {
                AndroidJavaObject activity = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                if (activity != null)
                {
                    return activity.Call<T>(method, args);
                }
            }
            // Reached when there is no current activity: null for strings and 0 for ints, which
            // the callers treat as no answer.
            return default(T);
        }

        /// <summary>
        /// 应用的名字(分享和加好友的说明里用)
        /// </summary>
        public static string AppName()
        {
            if (IsAndroid)
            {
                string name = CallActivity<string>("AppName");
                if (!string.IsNullOrEmpty(name))
                {
                    return name;
                }
            }
            // Off Android, or when the activity returns null or an empty name, the app domain's
            // friendly name is used.
            return AppDomain.CurrentDomain.FriendlyName;
        }

        /// <summary>
        /// 屏幕宽度(像素)
        /// </summary>
        public static int GetMobileScreenWidth()
        {
            if (IsAndroid)
            {
                int width = CallActivity<int>("GetMobileScreenWidth");
                // A 0 from a missing activity, or a negative answer, falls back to Unity's
                // Screen.width.
                if (width > 0)
                {
                    return width;
                }
            }
            return Screen.width;
        }

        /// <summary>
        /// 屏幕高度(像素)
        /// </summary>
        public static int GetScreenHeight()
        {
            if (IsAndroid)
            {
                int height = CallActivity<int>("GetScreenHeight");
                if (height > 0)
                {
                    return height;
                }
            }
            return Screen.height;
        }

        /// <summary>
        /// 推送服务给这台设备的ID, 推送服务还没给时为空
        /// </summary>
        public static string GetPushServerClientID()
        {
            if (IsAndroid)
            {
                // The ?? turns a null from the activity into an empty string, so callers never get
                // null.
                return CallActivity<string>("GetPushServerClientID") ?? string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// 存放分享图片的目录
        /// </summary>
        public static string GetSDcardpath()
        {
            if (IsAndroid)
            {
                string path = CallActivity<string>("GetSDcardpath");
                if (!string.IsNullOrEmpty(path))
                {
                    return path;
                }
            }
            return Application.persistentDataPath;
        }

        /// <summary>
        /// 设备信息, 随登录命令发给服务器(是命令的最后一段, 所以不含':')
        /// type 0: 机型和系统
        /// </summary>
        public static string GetSystermInfo(int type = 0)
        {
            string info = null;
            if (IsAndroid)
            {
                info = CallActivity<string>("GetSystermInfo", type);
            }
            if (string.IsNullOrEmpty(info))
            {
                // The fallback joins model and OS version with a comma, so info is never empty
                // past this point.
                info = string.Format("{0},{1}", SystemInfo.deviceModel, Environment.OSVersion.VersionString);
            }
            // Example: "a:b,c" becomes "ab,c"; every colon is removed, not only the first.
            return info.Replace(":", string.Empty);
        }

        /// <summary>
        /// 向发行商上报登录的步骤(4 登录界面, 6 选择服务器 ...)
        /// </summary>
        public static void MellaliaReport(int type, string uid)
        {
            MUDebug.Log("MellaliaReport " + type + " " + uid);
            // A null uid is sent as an empty string, so the Java method always receives a string
            // argument.
            CallActivity("MellaliaReport", type, uid ?? string.Empty);
        }

        /// <summary>
        /// 向渠道上报登录的步骤(5 账号验证通过)
        /// </summary>
        public static void TmskReport(int type, string uid)
        {
            MUDebug.Log("TmskReport " + type + " " + uid);
            CallActivity("TmskReport", type, uid ?? string.Empty);
        }

        /// <summary>
        /// 复制到剪贴板
        /// </summary>
        public static void SetClipBoardData(string text)
        {
            s_ClipBoardData = text ?? string.Empty;
            if (IsAndroid)
            {
                CallActivity("SetClipBoardData", s_ClipBoardData);
            }
            MUDebug.Log("SetClipBoardData " + s_ClipBoardData);
        }
    }
}
