/*
 * Drives the QGameKit SDK: InitQgamekit sets it up and registers static callbacks, and the
 * lifecycle methods forward quit, destroy and pause events to it. InitQgamekit and each lifecycle
 * method return early when Context.IsHaiwai is true. _bInit, set only after setup finishes, gates
 * teardown, destroy and pause forwarding. The share and account callbacks choose QQ or WeChat
 * behaviour by comparing PlatSDKMgr.MSDKAreaId with "2" and "1".
 */
using System;
using AldaRix.GameEngine;
using Msdk;
using QGameKit;

internal class QGamekitMgr
{
	private static bool _bInit;

	/// <summary>
	/// Must be set true before InitQgamekit; otherwise setup is skipped, _bInit stays false and the
	/// lifecycle methods do nothing.
	/// </summary>
	public static bool _enable;

	public static void InitQgamekit()
	{
		if (AldaRix.GameEngine.Logic.Context.IsHaiwai)
		{
			return;
		}
		if (!QGamekitMgr._enable)
		{
			return;
		}
        MUDebug.Log <string> (new string[]{
			"----------init qgamekit-------------"
		});
		CaptureType captureType = CaptureType.LiveAndPhoto;
		QGameKit.QGameKit.Setup("YOUR_QGAMEKIT_APP_ID", "YOUR_QGAMEKIT_GAME_ID", captureType, new QGameKit.QGameKit.UserAccountDelegate(QGamekitMgr.UserAccountDelegate), QGameKit.Environment.Release);
		QGameKit.QGameKit.SetShareDelegate(new QGameKit.QGameKit.ShareDelegate(QGamekitMgr.ShareDelegate));
		QGameKit.QGameKit.SetWebViewStatusChangedDelegate(new QGameKit.WebViewStatusChangedDelegate(QGamekitMgr.WebViewStatusChangedDelegate));
		QGameKit.QGameKit.SetLiveStatusDelegate(new QGameKit.LiveStatusChangedDelegate(QGamekitMgr.LiveStatusChangedDelegate));
		QGameKit.QGameKit.SetDanmakuEnabled(true);
		// Set last, so if any setup call above throws it stays false and the lifecycle methods
		// leave the SDK alone.
		QGamekitMgr._bInit = true;
	}

	/// <summary>
	/// Area id "2" shares to QZone with the image URL; "1" shares to the WeChat timeline with
	/// PlatSDKMgr._iconImage and the same formatted text as title and description; any other area
	/// id shares nothing.
	/// </summary>
	public static void ShareDelegate(QGameKit.QGameKit.ShareContent share)
	{
		if (PlatSDKMgr.MSDKAreaId() == 2.ToString())
		{
			WGPlatform.Instance.WGSendToQQ(eQQScene.QQScene_QZone, AldaRix.JavaPlugins.QMQJJava.AppName(), string.Format(TMLocalization.Get("STR_WOZAIKAIBOLIAOKUAI347"), AldaRix.JavaPlugins.QMQJJava.AppName()), share.targetUrl, share.imageUrl, share.imageUrl.Length);
		}
		else if (PlatSDKMgr.MSDKAreaId() == 1.ToString())
		{
			WGPlatform.Instance.WGSendToWeixinWithUrl(eWechatScene.WechatScene_Timeline, string.Format(TMLocalization.Get("STR_WOZAIZHIBOLAKUAI348"), AldaRix.JavaPlugins.QMQJJava.AppName()), string.Format(TMLocalization.Get("STR_WOZAIZHIBOLAKUAI348"), AldaRix.JavaPlugins.QMQJJava.AppName()), share.targetUrl, "MSG_INVITE", PlatSDKMgr._iconImage, PlatSDKMgr._iconImage.Length, string.Empty);
		}
	}

	/// <summary>
	/// Platform follows the area id ("2" QQ, "1" WeChat, else Guest); id is the login record's
	/// open_id, and app id and token come from WGPlatformUnity.
	/// </summary>
	public static QGameKit.QGameKit.UserAccount UserAccountDelegate()
	{
		QGameKit.QGameKit.UserAccount userAccount = new QGameKit.QGameKit.UserAccount();
		if (PlatSDKMgr.MSDKAreaId() == 2.ToString())
		{
			userAccount.platform = LoginPlatform.QQ;
		}
		else if (PlatSDKMgr.MSDKAreaId() == 1.ToString())
		{
			userAccount.platform = LoginPlatform.WeChat;
		}
		else
		{
			userAccount.platform = LoginPlatform.Guest;
		}
		userAccount.id = WGPlatform.Instance.WGGetLoginRecord().open_id;
		userAccount.appId = WGPlatformUnity.AppId;
		userAccount.token = WGPlatformUnity._acctoken;
		return userAccount;
	}

	public static void OnAppQuit()
	{
		if (AldaRix.GameEngine.Logic.Context.IsHaiwai)
		{
			return;
		}
		if (QGamekitMgr._bInit)
		{
			QGameKit.QGameKit.TearDown();
			// Cleared so that OnDestroy and OnApplicationPause stop calling the SDK after
			// teardown.
			QGamekitMgr._bInit = false;
		}
	}

	public static void WebViewStatusChangedDelegate(WebViewStatus state)
	{
		WebViewStatus webViewStatus = state;
		switch (webViewStatus)
		{
		case WebViewStatus.Open:
		case WebViewStatus.Closed:
		case WebViewStatus.SmallWindow:
		case WebViewStatus.FullScreen:
			return;
		}
	}

	public static void LiveStatusChangedDelegate(LiveStatus liveStatus)
	{
		LiveStatus liveStatus2 = liveStatus;
		switch (liveStatus2)
		{
		case LiveStatus.Unknown:
		case LiveStatus.Uninitialized:
		case LiveStatus.Prepared:
		case LiveStatus.LiveStarting:
		case LiveStatus.LiveStarted:
		case LiveStatus.LivePaused:
		case LiveStatus.LiveResume:
		case LiveStatus.LiveStopping:
		case LiveStatus.LiveStopped:
			return;
		// Error is the only status that triggers an action, a full SDK reset.
		case LiveStatus.Error:
			QGameKit.QGameKit.Reset();
			return;
		default:
			return;
		}
	}

	public static void OnDestroy()
	{
		if (AldaRix.GameEngine.Logic.Context.IsHaiwai)
		{
			return;
		}
		if (!QGamekitMgr._bInit)
		{
			return;
		}
		QGameKit.QGameKit.DoOnDestroy();
	}

	public static void OnApplicationPause(bool pause)
	{
		if (AldaRix.GameEngine.Logic.Context.IsHaiwai)
		{
			return;
		}
		if (!QGamekitMgr._bInit)
		{
			return;
		}
		if (pause)
		{
			QGameKit.QGameKit.DoOnPause();
		}
		else
		{
			QGameKit.QGameKit.DoOnResume();
		}
	}
}
