/*
 * Prints log lines prefixed "GSDKTag " through Unity's print, only while the static isDebug flag
 * is true.
 */
using UnityEngine;

namespace com.tencent.gsdk
{
    internal class GSDKUtils
    {
        //当前是否为debug模式
        public static bool isDebug = true;

        //打印GSDK日志
        public static void Logger(string s)
        {
            if (!isDebug)
            {
                return;
            }

            MonoBehaviour.print("GSDKTag " + s);
        }
    }
}
