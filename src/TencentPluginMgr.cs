/*
 * Holds the platform-side login state and the requests that go through the platform SDK (MSDK).
 * SetTencentloginCallback must run before a login: it clears the previous account's VIP and
 * free-flow state and routes the SDK's login result to OnLoginNotify. On success, OnLoginNotify
 * fills the root login parameters and moves an open login window on to its next step. The guild
 * group helpers build a parameter dictionary and pass it to Post. Post looks up the endpoint
 * address among the launch parameters, so the same code fails softly when no endpoint was given.
 */
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using GCloud.GameZone;
using Msdk;

/// <summary>
/// 腾讯平台的附加功能: MSDK登录的回调, QQ会员, 免流量, 战盟的QQ群/微信群(经平台的HTTP接口, 地址为启动参数),
/// 游戏圈, 崩溃上报开关等
/// </summary>
public static class TencentPluginMgr
{
    /// <summary>
    /// 免流量信息 (isFree 为 1 时用免流量的服务器地址)
    /// </summary>
    public class FreeFlowInfo
    {
        public int isFree;
    }

    /// <summary>
    /// 自己的QQ会员状态(手Q登录后由平台查询, 没有查到时都不是)
    /// </summary>
    public static QQVIP _QQvip = new QQVIP();

    /// <summary>
    /// 免流量信息, 平台没有给时为 null
    /// </summary>
    public static FreeFlowInfo _freeFlowInfo = null;

    /// <summary>
    /// 崩溃上报是否开启(服务器控制)
    /// </summary>
    public static bool IsBuglyEnabled = true;

    /// <summary>
    /// Only stores and logs the flag; IsBuglyEnabled stays true until this is called with false.
    /// </summary>
    public static void Enablebugly(bool enable)
    {
        IsBuglyEnabled = enable;
        MUDebug.Log("Enablebugly " + enable);
    }

    /// <summary>
    /// 登录前登记MSDK的登录回调 (清除上次的会员和免流量状态)
    /// </summary>
    public static void SetTencentloginCallback()
    {
        // Reset before every login, so the VIP status and free-flow info of an earlier account
        // never carry over into the new session.
        _QQvip = new QQVIP();
        _freeFlowInfo = null;
        // Plain assignment replaces any earlier handler, so OnLoginNotify is the only receiver of
        // login results.
        PlatSDKMgr.LoginNotify = OnLoginNotify;
    }

    /// <summary>
    /// MSDK的登录结果: 登录成功时用openid和票据作为登录参数, 登录界面去选服务器; 否则留在平台选择
    /// </summary>
    private static void OnLoginNotify(LoginRet ret)
    {
        // A non-zero flag is a failure. Returning here leaves the uid, the root parameters and the
        // login window untouched.
        if (ret.flag != 0)
        {
            MUDebug.Log("MSDK登录失败 flag=" + ret.flag + " " + ret.desc);
            return;
        }
        MUDebug.Log("MSDK登录成功 openid=" + ret.open_id + " platform=" + PlatSDKMgr.MsdkPlatform);
        PlatSDKMgr._uid = ret.open_id;
        // The platform name is taken from the platform chosen for this login, not from the SDK's
        // reply.
        PlatSDKMgr.PlatName = PlatSDKMgr._loginPlat;
        Global.RootParams["uid"] = ret.open_id;
        // "uid" and "n" both receive the open id.
        Global.RootParams["n"] = ret.open_id;
        Global.RootParams["t"] = Global.GetTimeStamp().ToString();
        Global.RootParams["token"] = WGPlatformUnity._acctoken;
        LoginLogic login = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoginUI) as LoginLogic;
        // If the login window is closed, the parameters set above are simply kept, and nothing
        // moves on to server selection.
        if (login != null && login.isOpen())
        {
            login.ShowLogin(0);
            login.GetDataForCallBack();
        }
    }

    /// <summary>
    /// 进入游戏时把角色告诉心悦(超R)
    /// </summary>
    public static void SendSuperR()
    {
        Dictionary<string, string> eventParams = new Dictionary<string, string>();
        eventParams.Add("roleid", Global.Data.RoleID.ToString());
        eventParams.Add("partition", Global.Data.GameServerID.ToString());
        eventParams.Add("area", PlatSDKMgr.MSDKAreaId());
        // Sends "0" unless the platform's VIP query set Super after the last login reset.
        eventParams.Add("super", _QQvip.Super ? "1" : "0");
        WGPlatform.Instance.WGReportEvent("superr", eventParams);
    }

    /// <summary>
    /// 是否从腾讯视频拉起(启动参数 launchfrom)
    /// </summary>
    public static bool IsLaunchfromTencentVedio()
    {
        // A missing launch parameter falls back to the empty string, so the exact, case-sensitive
        // comparison gives false.
        return Super.GetXapParamByName("launchfrom", string.Empty) == "tencentvideo";
    }

    /// <summary>
    /// 下载渠道
    /// </summary>
    public static string GetDownloadChannel()
    {
        return WGPlatformUnity.GetSuperChannel();
    }

    /// <summary>
    /// 打开游戏圈(GCloud GameZone), onOpen 收到游戏圈是否打开
    /// </summary>
    public static void ShowGZone(OpenHandler onOpen)
    {
        IGameZone gameZone = GameZone.GetInstance();
        // The delegate is set before Show, so the open result reaches onOpen.
        gameZone.SetOpenDelegate(onOpen);
        AccountInfo accountInfo = new AccountInfo();
        // The cast goes through int, which maps the two platform enums by numeric value; this only
        // works while both enums use the same numbers.
        accountInfo.platform = (LoginPlatform)(int)PlatSDKMgr.MsdkPlatform;
        accountInfo.userID = WGPlatformUnity.openId;
        accountInfo.accessToken = WGPlatformUnity._acctoken;
        gameZone.Show(accountInfo);
    }

    /// <summary>
    /// 查询战盟 bhID 绑定的QQ群
    /// </summary>
    public static void QueryBindQQGroupWithHttp(string bhID, string userID, int zoneID, HttpRequestManager.HttpCallback callback)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("guildid", bhID);
        parameters.Add("openid", userID);
        parameters.Add("zoneid", zoneID.ToString());
        // "qqgroupqueryurl" is the name of a launch parameter that holds the endpoint address, not
        // a URL itself.
        Post("qqgroupqueryurl", parameters, callback);
    }

    /// <summary>
    /// 向战盟的QQ群发消息
    /// </summary>
    public static void QQSendMsgToGroup(string groupID, string title, string message, HttpRequestManager.HttpCallback callback)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("groupid", groupID);
        parameters.Add("title", title);
        parameters.Add("msg", message);
        Post("qqgroupmsgurl", parameters, callback);
    }

    /// <summary>
    /// 解除战盟的微信群绑定
    /// </summary>
    public static void UnbindWeixinGroup(string bhKey, HttpRequestManager.HttpCallback callback)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("unionid", bhKey);
        Post("wxgroupunbindurl", parameters, callback);
    }

    /// <summary>
    /// 向启动参数 urlParam 给出的平台接口发请求; 没有这个接口时回调 null
    /// </summary>
    private static void Post(string urlParam, Dictionary<string, string> parameters, HttpRequestManager.HttpCallback callback)
    {
        // The endpoint address is read from the launch parameters under urlParam, with an
        // empty-string default.
        string url = Super.GetXapParamByName(urlParam, string.Empty);
        if (string.IsNullOrEmpty(url))
        {
            MUDebug.Log("没有平台的接口 " + urlParam);
            // Without an endpoint the callback is called at once with null, so every callback must
            // handle a null result.
            if (callback != null)
            {
                callback(null);
            }
            return;
        }
        HttpRequestManager.Instance.HttpPost(url, parameters, null, callback, 10f);
    }
}
