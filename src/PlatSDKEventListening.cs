/*
 * Forwards platform-SDK requests to the Android Java layer through QMQJJava and keeps the related
 * flags; every call into Java is skipped on other platforms. A singleton created on first use
 * holds the data-exchange state, which OnRcvTssDatafromServer switches on and StopSendTssLog
 * switches off.
 */
using System.Collections.Generic;
using AldaRix.GameEngine.Network;
using AldaRix.JavaPlugins;
using UnityEngine;

/// <summary>
/// 平台SDK的消息: 模拟器配置, 免流量开关, 从链接拉起时带的界面, 安全SDK(TSS)和服务器之间的数据
/// </summary>
public class PlatSDKEventListening
{
    private static PlatSDKEventListening s_Instance;

    public static PlatSDKEventListening SingleInstance
    {
        get
        {
            // Created on first access, without locking.
            if (s_Instance == null)
            {
                s_Instance = new PlatSDKEventListening();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// 免流量开关(平台给出, 开启时登录用服务器的免流量地址)
    /// </summary>
    public static bool IsOpenFreeFlag;

    /// <summary>
    /// 从链接拉起游戏时带的界面编号(ChuanQiUI), 没有时为空
    /// </summary>
    public static string DeepLinkMsg = string.Empty;

    /// <summary>
    /// 运行在模拟器上
    /// </summary>
    public bool IsMNQ;

    /// <summary>
    /// 安全SDK正在和服务器交换数据
    /// </summary>
    private bool m_SendTssLog;

    /// <summary>
    /// 服务器发来、交给安全SDK的数据
    /// </summary>
    private readonly List<byte[]> m_TssDataList = new List<byte[]>();

    private static bool IsAndroid
    {
        get { return Application.platform == RuntimePlatform.Android; }
    }

    /// <summary>
    /// 取模拟器配置: 只有安卓的Java层能认出模拟器
    /// </summary>
    public void GetMNQConfig()
    {
        // The && short-circuits, so the Java call happens only on Android; on other platforms
        // IsMNQ is false.
        IsMNQ = IsAndroid && QMQJJava.CallActivity<bool>("IsMNQ");
        MUDebug.Log("PlatSDKEventListening.GetMNQConfig IsMNQ=" + IsMNQ);
    }

    /// <summary>
    /// 服务器要求时上报已安装的应用列表(由Java层交给安全SDK)
    /// </summary>
    public void SendApplist()
    {
        if (!IsAndroid)
        {
            MUDebug.Log("PlatSDKEventListening.SendApplist: 没有已安装应用的列表");
            return;
        }
        QMQJJava.CallActivity("SendApplist");
    }

    /// <summary>
    /// 服务器发给安全SDK的数据(命令3002)
    /// </summary>
    public static void OnRcvTssDatafromServer(MUSocketConnectEventArgs e)
    {
        // Missing or empty payloads are dropped and change no state.
        if (e.bytesData == null || e.bytesData.Length <= 0)
        {
            return;
        }
        PlatSDKEventListening listening = SingleInstance;
        // The flag and the list are updated on every platform, so StopSendTssLog clears them off
        // Android as well, but only Android passes the bytes to Java.
        listening.m_SendTssLog = true;
        listening.m_TssDataList.Add(e.bytesData);
        if (IsAndroid)
        {
            QMQJJava.CallActivity("TssRcvAntiData", e.bytesData, e.bytesData.Length);
        }
    }

    /// <summary>
    /// 回到登录时停止安全SDK和服务器的数据交换
    /// </summary>
    public void StopSendTssLog()
    {
        // Stopping while not running does nothing, so TssStop is sent at most once per exchange.
        if (!m_SendTssLog)
        {
            return;
        }
        m_SendTssLog = false;
        m_TssDataList.Clear();
        if (IsAndroid)
        {
            QMQJJava.CallActivity("TssStop");
        }
    }
}
