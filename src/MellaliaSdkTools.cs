using UnityEngine;

/// <summary>
/// 发行商SDK的工具
/// </summary>
public static class MellaliaSdkTools
{
    /// <summary>
    /// 关闭应用(网络不通, 拿不到服务器列表时)
    /// </summary>
    public static void CloseApp()
    {
        MUDebug.Log("MellaliaSdkTools.CloseApp");
        Application.Quit();
    }
}
