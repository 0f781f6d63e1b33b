/*
 * Passes exception text to the Unity console as an error through Debug.LogError.
 */
using System;
using UnityEngine;

namespace Server.Tools
{
    /// <summary>
    /// 日志：异常写到控制台的错误输出
    /// </summary>
    public static class LogManager
    {
        public static void WriteException(string msg)
        {
            Debug.LogError(msg);
        }
    }
}
