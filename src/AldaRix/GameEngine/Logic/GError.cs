/*
 * Records exceptions for later display: each exception is sent to MUDebug.LogException, and an
 * "HH:mm:ss message" line is added to ErrMsgList. The list is trimmed from the front so that only
 * the newest MaxCount lines remain; a null exception is ignored.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 错误记录: 写到日志, 并保留最近的 MaxCount 条
    /// </summary>
    public static class GError
    {
        public const int MaxCount = 100;

        public static List<string> ErrMsgList = new List<string>();

        public static void AddErrMsg(Exception ex)
        {
            if (null == ex)
            {
                return;
            }
            MUDebug.LogException(ex);
            ErrMsgList.Add(DateTime.Now.ToString("HH:mm:ss") + " " + ex.Message);
            while (ErrMsgList.Count > MaxCount)
            {
                ErrMsgList.RemoveAt(0);
            }
        }
    }
}
