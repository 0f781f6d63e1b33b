// Stand-in for the Tencent MSDK (Msdk): WGPlatformUnity, the engine-side MSDK entry with the current login
// (app id; openid and access token, which WGPlatform's login sets: empty, so not signed in, before a login),
// the payment switches the server sends, and the image share / friend calls, which are kept in
// WGPlatform.Instance.Calls. Friend and profile queries get no answer: no platform service is here to ask.
using UnityEngine;

namespace Msdk
{
    public class WGPlatformUnity
    {
        public static string AppId = string.Empty;

        public static string openId = string.Empty;

        public static string _acctoken = string.Empty;

        public static int _payOpen;

        public static string PayEnv = string.Empty;

        public static bool LaunchfromGamecenter;

        private static bool s_Inited;

        public static void MsdkInit()
        {
            s_Inited = true;
            WGPlatform.Instance.Keep("MsdkInit", _payOpen, PayEnv);
        }

        /// <summary>
        /// The system id of the device: 0 for iOS, 1 otherwise.
        /// </summary>
        public static int GetPlatform(bool systemId)
        {
            return Application.platform == RuntimePlatform.IPhonePlayer ? 0 : 1;
        }

        /// <summary>
        /// The channel the package was installed from; a package that did not come through a channel has none.
        /// </summary>
        public static string GetSuperChannel()
        {
            return string.Empty;
        }

        public static void MsdkGetMyUserInfo()
        {
            Debug.Log("MSDK: no platform service, no user info for " + openId + " (inited " + s_Inited + ")");
        }

        public static void MsdkGetFriendsInfo()
        {
            Debug.Log("MSDK: no platform service, no friend list for " + openId + " (inited " + s_Inited + ")");
        }

        public static void MsdkShareImage(byte[] imgData)
        {
            MsdkShareImage(imgData, string.Empty);
        }

        public static void MsdkShareImage(byte[] imgData, string messageExt)
        {
            WGPlatform.Instance.Keep("MsdkShareImage", imgData, messageExt);
        }

        public static void MsdkShareImageToFriend(byte[] imgData)
        {
            MsdkShareImageToFriend(imgData, string.Empty);
        }

        public static void MsdkShareImageToFriend(byte[] imgData, string messageExt)
        {
            WGPlatform.Instance.Keep("MsdkShareImageToFriend", imgData, messageExt);
        }

        public static void MsdkAndroidQQShareImage(eQQScene scene, string imgFilePath)
        {
            WGPlatform.Instance.Keep("MsdkAndroidQQShareImage", scene, imgFilePath);
        }

        public static void MsdkSendHeartFriend(string fopenid, string title, string summary)
        {
            WGPlatform.Instance.Keep("MsdkSendHeartFriend", fopenid, title, summary);
        }

        public static void MsdkInviteFriend(string openId, string title, byte[] thumbImgData, string messageExt)
        {
            WGPlatform.Instance.Keep("MsdkInviteFriend", openId, title, thumbImgData, messageExt);
        }

        public static void MsdkAndroidQQInviteFriend(string summary, string targetUrl, string imgUrl)
        {
            WGPlatform.Instance.Keep("MsdkAndroidQQInviteFriend", summary, targetUrl, imgUrl);
        }
    }
}
