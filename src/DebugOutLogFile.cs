/*
 * While IsEnable is true, appends timestamped lines to a log file in Unity's persistent data
 * folder. A failed write only produces a Unity warning.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// 调试日志文件: 打开(IsEnable)时每条日志带时间追加到本地存储目录的 DebugOutLog.txt
/// </summary>
public static class DebugOutLogFile
{
    public const string FileName = "DebugOutLog.txt";

    public static bool IsEnable = false;

    public static void OutLog(string text)
    {
        if (!IsEnable)
        {
            return;
        }
        try
        {
            string path = Path.Combine(Application.persistentDataPath, FileName);
            // Each call opens, appends and closes the file. A line holds a millisecond timestamp,
            // a space, the text and a newline.
            File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text + Environment.NewLine);
        }
        catch (Exception ex)
        {
            Debug.LogWarning("DebugOutLogFile: " + ex.Message);
        }
    }
}
