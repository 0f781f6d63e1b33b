/*
 * Static helpers for a Unity project: error logging that only fires while debugging is on,
 * activation changes that skip redundant calls, and building strings from format patterns.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// Unity工具函数
/// </summary>
public static class UtilityFunctions
{
    public static void ShowErrorLog(string strMsg)
    {
        if (MUDebug.IsOpenDebug)
        {
            MUDebug.LogError(strMsg);
        }
    }

    public static void SetObjActiveState(GameObject vObj, bool bActive)
    {
        // Unity's GameObject truth test also rejects destroyed objects.
        if (vObj && (vObj.activeSelf != bActive))
        {
            vObj.SetActive(bActive);
        }
    }

    public static string StringJoin(string strValue, params string[] args)
    {
        StringBuilder strBuilder = new StringBuilder();
        // strValue is a format pattern whose {0}, {1} placeholders take args in order.
        strBuilder.AppendFormat(strValue, args);
        string strRet = strBuilder.ToString();
        strBuilder.Remove(0, strBuilder.Length);
        strBuilder = null;

        return strRet;
    }
}
