// Stand-in for the QGameKit live-streaming SDK (QGameKit). There is no streaming service or video player
// here: Setup asks the game for its account once and keeps it, the delegates and settings are kept, the
// status starts Prepared and no live ever starts; Reset takes it back to Uninitialized and tells the game.
namespace QGameKit
{
    public enum CaptureType
    {
        LiveAndPhoto
    }

    public enum Environment
    {
        Release
    }

    public enum LoginPlatform
    {
        QQ,
        WeChat,
        Guest
    }

    public enum WebViewStatus
    {
        Open,
        Closed,
        SmallWindow,
        FullScreen
    }

    // Numbered in the order the game's switch lists them (QGamekitMgr.cs).
    public enum LiveStatus
    {
        Unknown,
        Uninitialized,
        Prepared,
        LiveStarting,
        LiveStarted,
        LivePaused,
        LiveResume,
        LiveStopping,
        LiveStopped,
        Error
    }

    public delegate void WebViewStatusChangedDelegate(WebViewStatus status);

    public delegate void LiveStatusChangedDelegate(LiveStatus status);

    public class QGameKit
    {
        public delegate UserAccount UserAccountDelegate();

        public delegate void ShareDelegate(ShareContent share);

        public class UserAccount
        {
            public LoginPlatform platform;
            public string id;
            public string appId;
            public string token;
        }

        public class ShareContent
        {
            public string targetUrl;
            public string imageUrl;
        }

        public static string appId;

        public static string gameId;

        public static CaptureType captureType;

        public static Environment environment;

        public static UserAccount account;

        public static LiveStatus status = LiveStatus.Uninitialized;

        public static bool danmakuEnabled;

        public static bool paused;

        public static int videoTextureId;

        public static int videoWidth;

        public static int videoHeight;

        public static bool videoPlayerInited;

        private static UserAccountDelegate s_AccountDelegate;

        private static ShareDelegate s_ShareDelegate;

        private static WebViewStatusChangedDelegate s_WebViewDelegate;

        private static LiveStatusChangedDelegate s_LiveStatusDelegate;

        public static void Setup(string appId, string gameId, CaptureType captureType, UserAccountDelegate accountDelegate, Environment environment)
        {
            QGameKit.appId = appId;
            QGameKit.gameId = gameId;
            QGameKit.captureType = captureType;
            QGameKit.environment = environment;
            s_AccountDelegate = accountDelegate;
            account = accountDelegate != null ? accountDelegate() : null;
            status = LiveStatus.Prepared;
        }

        public static void SetShareDelegate(ShareDelegate shareDelegate)
        {
            s_ShareDelegate = shareDelegate;
        }

        public static void SetWebViewStatusChangedDelegate(WebViewStatusChangedDelegate webViewDelegate)
        {
            s_WebViewDelegate = webViewDelegate;
        }

        public static void SetLiveStatusDelegate(LiveStatusChangedDelegate liveStatusDelegate)
        {
            s_LiveStatusDelegate = liveStatusDelegate;
        }

        public static void SetDanmakuEnabled(bool enabled)
        {
            danmakuEnabled = enabled;
        }

        public static void Reset()
        {
            ChangeStatus(LiveStatus.Uninitialized);
        }

        public static void TearDown()
        {
            status = LiveStatus.Uninitialized;
            account = null;
            s_AccountDelegate = null;
            s_ShareDelegate = null;
            s_WebViewDelegate = null;
            s_LiveStatusDelegate = null;
        }

        public static void DoOnPause()
        {
            paused = true;
        }

        public static void DoOnResume()
        {
            paused = false;
        }

        public static void DoOnDestroy()
        {
            TearDown();
        }

        public static void SetVideoTexture(int textureId, int width, int height)
        {
            videoTextureId = textureId;
            videoWidth = width;
            videoHeight = height;
        }

        public static void InitVideoPlayer()
        {
            videoPlayerInited = true;
        }

        public static void UpdateTexture()
        {
            // No live video arrives here, so there is no frame to copy into the texture.
        }

        private static void ChangeStatus(LiveStatus newStatus)
        {
            status = newStatus;
            if (s_LiveStatusDelegate != null)
            {
                s_LiveStatusDelegate(newStatus);
            }
        }
    }
}
