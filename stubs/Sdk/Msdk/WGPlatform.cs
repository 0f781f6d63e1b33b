// Stand-in for the Tencent MSDK (Msdk): WGPlatform, the platform calls of the QQ/WeChat login service. There
// is no QQ or WeChat client and no platform service here: nothing is installed; a login (QQ, WeChat or
// guest) signs in at once as Account, the account that the host's setting names (HostSettings), and the
// login record is the one WGPlatformUnity then holds (empty before a login and after WGLogout: not signed
// in); group requests are answered at once through MsdkEvent with a failure, and every share, report, URL
// and feedback call is kept in Calls with what it was given.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Msdk
{
    public class WGPlatform
    {
        // The flag of an answer from a service that is not here (0 means success).
        public const int FlagNoService = -1;

        /// <summary>
        /// The account a login signs in as: the host's setting (HostSettings.SignInAs).
        /// </summary>
        public static string Account = string.Empty;

        private static WGPlatform s_Instance;

        private int m_Platform;

        public readonly List<KeyValuePair<string, object[]>> Calls = new List<KeyValuePair<string, object[]>>();

        public static WGPlatform Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new WGPlatform();
                }
                return s_Instance;
            }
        }

        public bool WGIsPlatformInstalled(ePlatform platform)
        {
            return false;
        }

        /// <summary>
        /// Asks for a login on the given platform: signs in at once as Account on that platform (the login
        /// record's openid; the access token is the same at each login of the account, as the login server
        /// keeps the first one as the account's password).
        /// </summary>
        public void WGLogin(ePlatform platform)
        {
            Keep("WGLogin", platform);
            WGPlatformUnity.openId = Account ?? string.Empty;
            WGPlatformUnity._acctoken = "token-" + Account;
            m_Platform = (int)platform;
        }

        /// <summary>
        /// Ends the login: the login record is emptied (not signed in).
        /// </summary>
        public bool WGLogout()
        {
            Keep("WGLogout");
            WGPlatformUnity.openId = string.Empty;
            WGPlatformUnity._acctoken = string.Empty;
            m_Platform = 0;
            return true;
        }

        public LoginRet WGGetLoginRecord()
        {
            LoginRet ret = new LoginRet();
            ret.open_id = WGPlatformUnity.openId ?? string.Empty;
            ret.platform = ret.open_id.Length > 0 ? m_Platform : 0;
            ret.flag = ret.open_id.Length > 0 ? 0 : FlagNoService;
            ret.desc = ret.open_id.Length > 0 ? string.Empty : "not signed in";
            return ret;
        }

        public void WGOpenUrl(string url)
        {
            Keep("WGOpenUrl", url);
            Debug.Log("MSDK open url: " + url);
        }

        public void WGReportEvent(string name, Dictionary<string, string> eventParams)
        {
            WGReportEvent(name, eventParams, false);
        }

        public void WGReportEvent(string name, Dictionary<string, string> eventParams, bool isRealTime)
        {
            Keep("WGReportEvent", name, new Dictionary<string, string>(eventParams), isRealTime);
        }

        public void WGFeedback(string body)
        {
            Keep("WGFeedback", body);
        }

        public void WGSendToQQ(eQQScene scene, string title, string desc, string url, string imgUrl, int imgUrlLen)
        {
            Keep("WGSendToQQ", scene, title, desc, url, imgUrl, imgUrlLen);
        }

        public void WGSendToWeixinWithUrl(eWechatScene scene, string title, string desc, string url, string mediaTagName, byte[] thumbImgData, int thumbImgDataLen, string messageExt)
        {
            Keep("WGSendToWeixinWithUrl", scene, title, desc, url, mediaTagName, thumbImgData, thumbImgDataLen, messageExt);
        }

        public void WGAddGameFriendToQQ(string fopenid, string desc, string message)
        {
            Keep("WGAddGameFriendToQQ", fopenid, desc, message);
        }

        public void WGCreateWXGroup(string unionid, string chatRoomName, string chatRoomNickName)
        {
            Keep("WGCreateWXGroup", unionid, chatRoomName, chatRoomNickName);
            MsdkEvent.Instance.RaiseCreateWXGroup(NoService());
        }

        public void WGJoinWXGroup(string unionid, string messageExt)
        {
            Keep("WGJoinWXGroup", unionid, messageExt);
            MsdkEvent.Instance.RaiseJoinWXGroup(NoService());
        }

        public void WGQueryWXGroupInfo(string unionid, string openIdList)
        {
            Keep("WGQueryWXGroupInfo", unionid, openIdList);
            MsdkEvent.Instance.RaiseQueryGroup(NoService());
        }

        public void WGCreateQQGroupV2(string guildId, string guildName, string zoneId, string roleId, string partition)
        {
            Keep("WGCreateQQGroupV2", guildId, guildName, zoneId, roleId, partition);
            MsdkEvent.Instance.RaiseCreateGroupV2(NoService());
        }

        public void WGJoinQQGroupV2(string guildId, string zoneId, string groupId, string roleId, string partition)
        {
            Keep("WGJoinQQGroupV2", guildId, zoneId, groupId, roleId, partition);
            MsdkEvent.Instance.RaiseJoinGroupV2(NoService());
        }

        public void WGQueryQQGroupInfoV2(string groupOpenid)
        {
            Keep("WGQueryQQGroupInfoV2", groupOpenid);
            MsdkEvent.Instance.RaiseQueryGroup(NoService());
        }

        public void WGUnbindQQGroupV2(GameGuild guild)
        {
            Keep("WGUnbindQQGroupV2", guild.guildId, guild.guildName, guild.zoneId);
            MsdkEvent.Instance.RaiseUnbindGroupV2(NoService());
        }

        internal void Keep(string name, params object[] args)
        {
            Calls.Add(new KeyValuePair<string, object[]>(name, args));
        }

        private static GroupRet NoService()
        {
            GroupRet ret = new GroupRet();
            ret.flag = FlagNoService;
            ret.errorCode = FlagNoService;
            ret.desc = "no platform service";
            return ret;
        }
    }
}
