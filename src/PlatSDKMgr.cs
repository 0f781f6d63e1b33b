/*
 * Static bridge between the game and the platform SDKs. MSDK logins go through WGPlatform, while
 * channel login, account verification and channel screens are calls into the Android activity by
 * method name. Login state lives in static fields that LoginOut resets. Event reports all pass
 * through Report, which turns alternating key/value strings into a dictionary. Payments mark the
 * role as paying in PlayerPrefs until the payment callback or SendTencentChargeInfo clears the
 * mark.
 */
using AldaRix.GameEngine.Common;
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.JavaPlugins;
using AldaRix.UIEngine;
using Msdk;
using UnityEngine;

/// <summary>
/// 游戏和平台SDK之间的接口: 登录(手Q/微信/游客走MSDK, 渠道SDK走安卓Activity), 平台和区的编号, 支付, 上报.
/// 登录的结果是MSDK的登录记录: 没有登录过时是"未登录", 登录界面留在选择平台.
/// </summary>
public static class PlatSDKMgr
{
    /// <summary>
    /// 平台名: 建角色和战盟名的后缀 "名字$平台名"; MSDK登录成功后为登录的平台("QQ", "WX", "Guest"),
    /// 没有登录时为空. "TM" 是游戏自己的账号平台(登录方式 "0")
    /// </summary>
    public static string PlatName = string.Empty;

    /// <summary>
    /// 渠道SDK给的用户ID(账号验证通过后)
    /// </summary>
    public static string _uid = string.Empty;

    /// <summary>
    /// 渠道SDK给的账号编号
    /// </summary>
    public static string _game_account_no = string.Empty;

    /// <summary>
    /// 最后一次提交建角色的名字, 建角色成功后上报给渠道SDK
    /// </summary>
    public static string _lastCreateRole = string.Empty;

    /// <summary>
    /// 上次选的登录平台: "QQ", "WX", "Guest", 空为用本地的登录记录自动登录
    /// </summary>
    public static string _loginPlat = string.Empty;

    /// <summary>
    /// 断线重连的次数, 回到登录界面时清零
    /// </summary>
    public static int _bReConnect;

    /// <summary>
    /// 游戏图标(PNG), 微信分享和邀请的缩略图; 包里没有带时为空
    /// </summary>
    public static byte[] _iconImage = new byte[0];

    /// <summary>
    /// 登录界面正在显示腾讯的平台选择(手Q/微信/游客)
    /// </summary>
    public static bool isOpenTencentLogin;

    /// <summary>
    /// 渠道账号是用Google/Facebook登录的
    /// </summary>
    public static bool isGoogleLogin;

    public static bool isFacebookLogin;

    /// <summary>
    /// MSDK的登录结果通知(TencentPluginMgr.SetTencentloginCallback 设置), 在登录后的下一帧调用
    /// </summary>
    internal static Action<LoginRet> LoginNotify;

    /// <summary>
    /// PlayerPrefs key under which Idfa stores its generated identifier across launches.
    /// </summary>
    private const string IdfaKey = "PlatSDKMgr_Idfa";

    /// <summary>
    /// 客户端版本号(安装包的版本)
    /// </summary>
    public static string Version
    {
        get
        {
            string version = Super.GetXapParamByName("exeverText");
            // Falls back to the main executable version when the launch parameter is empty.
            return string.IsNullOrEmpty(version) ? Context.MainExeVer : version;
        }
    }

    /// <summary>
    /// 游戏在TM平台的编号(启动参数gameid)
    /// </summary>
    public static string TMGameId
    {
        get { return Super.GetXapParamByName("gameid", "local"); }
    }

    /// <summary>
    /// 安装包的渠道号
    /// </summary>
    public static string ChannelName
    {
        get { return WGPlatformUnity.GetSuperChannel(); }
    }

    /// <summary>
    /// 当前登录的MSDK平台, 没有登录时为 ePlatform_None
    /// </summary>
    public static ePlatform MsdkPlatform
    {
        get
        {
            LoginRet ret = WGPlatform.Instance.WGGetLoginRecord();
            // A non-zero flag means there is no valid login, so the result is None whatever else
            // the record holds.
            if (ret.flag != 0)
            {
                return ePlatform.ePlatform_None;
            }
            if (ret.platform != 0)
            {
                return (ePlatform)ret.platform;
            }
            // When the record names no platform, the name last chosen in Login is mapped instead;
            // an empty or unknown name gives None.
            return PlatformOf(_loginPlat);
        }
    }

    /// <summary>
    /// MSDK的平台ID: 0 iOS, 1 安卓
    /// </summary>
    public static string MSDKPlatId()
    {
        return WGPlatformUnity.GetPlatform(true).ToString();
    }

    /// <summary>
    /// MSDK的区ID: 1 微信, 2 手Q (登录平台的编号)
    /// </summary>
    public static string MSDKAreaId()
    {
        // Sends the numeric value of MsdkPlatform, so it follows the same flag and fallback rules.
        return ((int)MsdkPlatform).ToString();
    }

    private static ePlatform PlatformOf(string loginPlat)
    {
        switch (loginPlat)
        {
            case "QQ":
                return ePlatform.ePlatform_QQ;
            case "WX":
                return ePlatform.ePlatform_Weixin;
            case "Guest":
                return ePlatform.ePlatform_Guest;
            default:
                return ePlatform.ePlatform_None;
        }
    }

    #region 登录

    /// <summary>
    /// 用MSDK登录: loginPlat 为 "QQ", "WX", "Guest", 空时用本地的登录记录.
    /// 结果(登录记录)在下一帧交给 onLogin 和 LoginNotify
    /// </summary>
    public static void Login(Action<LoginRet> onLogin, string loginPlat)
    {
        // An empty loginPlat starts no new login and leaves _loginPlat unchanged, so only the
        // stored record is reported.
        if (!string.IsNullOrEmpty(loginPlat))
        {
            _loginPlat = loginPlat;
            WGPlatform.Instance.WGLogin(PlatformOf(loginPlat));
        }
        // The record is read right after WGLogin is called, so callers receive whatever record
        // exists at that moment.
        LoginRet ret = WGPlatform.Instance.WGGetLoginRecord();
        MUDebug.Log("PlatSDKMgr.Login plat=" + loginPlat + " flag=" + ret.flag + " desc=" + ret.desc);
        // Both callbacks get the same captured record, and onLogin runs before LoginNotify.
        MainGame.QueueOnMainThread(delegate
        {
            if (onLogin != null)
            {
                onLogin(ret);
            }
            if (LoginNotify != null)
            {
                LoginNotify(ret);
            }
        });
    }

    /// <summary>
    /// 切换账号: 退出当前的登录, 回到平台选择
    /// </summary>
    public static void ReLogin()
    {
        LoginOut();
        LoginLogic login = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoginUI) as LoginLogic;
        if (login != null && login.isOpen())
        {
            // The login screen is reset only if it is already open; the logout happens in either
            // case.
            login.ShowLogin(1);
        }
    }

    /// <summary>
    /// 退出平台的登录
    /// </summary>
    public static void LoginOut(string reason = "")
    {
        MUDebug.Log("PlatSDKMgr.LoginOut " + reason);
        WGPlatform.Instance.WGLogout();
        // A null reason is passed to Java as an empty string.
        QMQJJava.CallActivity("LoginOut", reason ?? string.Empty);
        _uid = string.Empty;
        _game_account_no = string.Empty;
        PlatName = string.Empty;
        // Together with the cleared account fields, this leaves no cached identity, and the uid
        // root parameter reads "-1".
        Global.RootParams["uid"] = "-1";
    }

    /// <summary>
    /// 渠道SDK的登录(不走MSDK的包): 渠道登录后把会话交给账号验证(PlatformAccountVerify)
    /// </summary>
    public static void TWLogin()
    {
        LoginRet ret = WGPlatform.Instance.WGGetLoginRecord();
        // Without a valid record the channel's own login is started and no verification request is
        // sent.
        if (ret.flag != 0)
        {
            MUDebug.Log("PlatSDKMgr.TWLogin: " + ret.desc);
            QMQJJava.CallActivity("TWLogin");
            return;
        }
        // The session JSON carries the record's open ID and the stored access token; the open ID
        // is also kept as _game_account_no.
        Dictionary<string, object> session = new Dictionary<string, object>();
        session["strPlatformUserID"] = ret.open_id;
        session["strToken"] = WGPlatformUnity._acctoken;
        _game_account_no = ret.open_id;
        PlatformAccountVerify.GetPlatformUID(MUJson.jsonEncode(session).ToString());
    }

    /// <summary>
    /// 账号验证服务器的地址
    /// </summary>
    public static string GetPlatVerifyURL()
    {
        return Global.VerifyAccountServerURL + "VerifySID.aspx";
    }

    /// <summary>
    /// 账号验证的结果, 验证失败时 username 为 "-999"
    /// </summary>
    public static void PlatVerifyResult(string username)
    {
        Super.HideNetWaiting();
        // On failure _uid keeps its old value and Java is not notified; the network-wait indicator
        // is hidden on both paths.
        if (string.IsNullOrEmpty(username) || username == "-999")
        {
            MUDebug.Log("PlatSDKMgr.PlatVerifyResult failed");
            return;
        }
        _uid = username;
        QMQJJava.CallActivity("PlatVerifyResult", username);
    }

    /// <summary>
    /// 渠道账号注册(海外包)
    /// </summary>
    public static void AccountRegister()
    {
        Report("AccountRegister", "uid", _uid);
    }

    /// <summary>
    /// 渠道账号登录(海外包)
    /// </summary>
    public static void AccountLogin()
    {
        Report("AccountLogin", "uid", _uid);
    }

    /// <summary>
    /// 问渠道SDK有哪些功能(用户中心等), 结果由SDK回调
    /// </summary>
    public static void GetEnableInterface()
    {
        QMQJJava.CallActivity("GetEnableInterface");
    }

    /// <summary>
    /// 设备的广告标识: 每台设备第一次要时生成, 以后不变
    /// </summary>
    public static string Idfa()
    {
        // Generated once as a random GUID and saved, so later calls on the same device return the
        // same value; clearing PlayerPrefs creates a new one.
        string idfa = PlayerPrefs.GetString(IdfaKey, string.Empty);
        if (string.IsNullOrEmpty(idfa))
        {
            idfa = Guid.NewGuid().ToString();
            PlayerPrefs.SetString(IdfaKey, idfa);
        }
        return idfa;
    }

    #endregion 登录

    #region 上报

    private static void Report(string name, params string[] keyValues)
    {
        Dictionary<string, string> eventParams = new Dictionary<string, string>();
        // Reads the pairs two at a time: an odd trailing key is dropped, a null value becomes an
        // empty string and a repeated key keeps its last value. For example ("a","1","b") reports
        // only a=1.
        for (int i = 0; i + 1 < keyValues.Length; i += 2)
        {
            eventParams[keyValues[i]] = keyValues[i + 1] ?? string.Empty;
        }
        WGPlatform.Instance.WGReportEvent(name, eventParams);
    }

    /// <summary>
    /// 激活上报(第一次启动, 还没有用户ID时)
    /// </summary>
    public static void ActiveReport()
    {
        Report("ActiveReport", "dev", Idfa());
    }

    public static void OnCreateRole(string roleName, string time)
    {
        Report("OnCreateRole", "roleName", roleName, "time", time, "serverId", Global.Data.GameServerID.ToString());
    }

    public static void CreateRoleReport()
    {
        Report("CreateRoleReport", "roleName", _lastCreateRole, "uid", _uid);
    }

    /// <summary>
    /// 进入游戏(角色进入地图)
    /// </summary>
    public static void EnterGameCallback()
    {
        // Reads the current role from Global.Data, which must already hold role data when this is
        // called.
        Report("EnterGame", "roleId", Global.Data.RoleID.ToString(), "roleName", Global.Data.roleData.RoleName,
            "level", Global.Data.roleData.Level.ToString(), "serverId", Global.Data.GameServerID.ToString());
    }

    /// <summary>
    /// 新手教程完成(东南亚)
    /// </summary>
    public static void MasterLevelLog()
    {
        Report("MasterLevelLog", "roleId", Global.Data.RoleID.ToString());
    }

    /// <summary>
    /// 转职(东南亚)
    /// </summary>
    public static void ChangeJobLog(string zhuanZhiLv)
    {
        Report("ChangeJobLog", "roleId", Global.Data.RoleID.ToString(), "zhuanZhiLv", zhuanZhiLv);
    }

    #endregion 上报

    #region 渠道界面

    public static void EnterServiceQuestion()
    {
        QMQJJava.CallActivity("EnterServiceQuestion");
    }

    public static void ShowUserCenter()
    {
        QMQJJava.CallActivity("ShowUserCenter");
    }

    public static void ChangeSDKLanguage(string language)
    {
        QMQJJava.CallActivity("ChangeSDKLanguage", language);
    }

    public static void GetGameLanguage(string language)
    {
        QMQJJava.CallActivity("GetGameLanguage", language);
    }

    public static void FBShareImg(string path)
    {
        QMQJJava.CallActivity("FBShareImg", path);
    }

    public static void ToGooglePlay()
    {
        QMQJJava.CallActivity("ToGooglePlay");
    }

    /// <summary>
    /// 去更新安装包
    /// </summary>
    public static void ToUpdateGame()
    {
        QMQJJava.CallActivity("ToUpdateGame");
    }

    public static string UrlEncode(string text)
    {
        // Null becomes an empty string; EscapeDataString percent-encodes every character outside
        // the unreserved URI set.
        return Uri.EscapeDataString(text ?? string.Empty);
    }

    #endregion 渠道界面

    #region 支付

    /// <summary>
    /// H5支付页面, 在MSDK的浏览器里打开
    /// </summary>
    public static void LaunchH5Pay(string url)
    {
        WGPlatform.Instance.WGOpenUrl(url);
    }

    /// <summary>
    /// 直购: 用米大师买 count 个 itemId, 结束时回调 (是否支付成功, 直购ID, 米大师的消息)
    /// 支付中的角色记在 RoleID + "PayList", 直到米大师回答
    /// </summary>
    public static void StartZhigou(string token, int chargeId, string itemId, string name, string des, int count, Action<bool, int, string> callback)
    {
        string payListKey = Global.Data.roleData.RoleID + "PayList";
        // The mark is set before the payment starts, so a payment that was interrupted still reads
        // 1 at the next login.
        PlayerPrefs.SetInt(payListKey, 1);
        MUDebug.Log("StartZhigou token=" + token + " chargeId=" + chargeId + " item=" + itemId + " " + name + " " + des);
        MidasMPplugin.Pay(Global.Data.GameServerID.ToString(), Global.Data.roleData.RoleID.ToString(), itemId, count, delegate(int resultCode, string msg)
        {
            PlayerPrefs.SetInt(payListKey, 0);
            if (callback != null)
            {
                // Success means result code 0, and the item ID is passed back converted to an int
                // as the purchase ID.
                callback(resultCode == 0, ConvertExt.SafeConvertToInt32(itemId), msg);
            }
        });
    }

    /// <summary>
    /// 上报支付中断的订单(登录时 RoleID + "PayList" 还是 1)
    /// </summary>
    public static void SendTencentChargeInfo(string type)
    {
        string payListKey = Global.Data.roleData.RoleID + "PayList";
        Report("TencentChargeInfo", "type", type, "roleId", Global.Data.roleData.RoleID.ToString(), "serverId", Global.Data.GameServerID.ToString());
        // Clears the mark after reporting, so the same interrupted order is reported only once.
        PlayerPrefs.SetInt(payListKey, 0);
    }

    #endregion 支付

    #region 退出

    /// <summary>
    /// 退出游戏
    /// </summary>
    public static void OnAppQuit()
    {
        QMQJJava.CallActivity("OnAppQuit");
        // The activity is notified before the quit request so the channel side sees the exit.
        Application.Quit();
    }

    /// <summary>
    /// 告诉渠道SDK游戏已退出
    /// </summary>
    public static void PlatAbort()
    {
        QMQJJava.CallActivity("PlatAbort");
    }

    #endregion 退出
}
