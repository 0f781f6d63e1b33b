/*
 * Runs the login screen. It opens the panel, fetches the server lists over HTTP, lets the player
 * pick a server, then logs in to a login server over TCP and hands off to game-server login. Open
 * resets the TCP client and loads the panel, and OnUILoadFinish wires the listeners and picks the
 * login path. GetData fills Global.Data.ServerData, and GetAllDataOnly or GetAllData add the full
 * list and copy live statuses across it. OnLoginBtnClick checks its gates and calls LoginGame,
 * which writes serverip and ports into Global.RootParams for ConnectToLoginServer, and
 * SocketConnect handles each socket result. Static fields carry a queued server choice and the
 * backup server-list IP between windows.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using static AldaRix.GameEngine.Network.GameInstance;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.GameEngine.Network.Tools;
using AldaRix.GameEngine.Scene;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using AldaRix.JavaPlugins;
using Msdk;
using Server;
using Server.Data;
using Server.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using TMAudio;
using Mellalia.Contract;
using Mellalia.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;
namespace AldaRix.GameEngine
{
	/// <summary>
	/// Login window built on TMUIBase. Its widget fields are filled only after the panel loads, so
	/// methods that touch them must run after InitializeComponent.
	/// </summary>
	public class LoginLogic : TMUIBase
	{
		/// <summary>
		/// OnUILoadFinish gives TM_Login its own path (account and password fields). Every other
		/// value goes through the platform SDK login. Value 2 is not declared.
		/// </summary>
		public enum LoginType
		{
			TM_Login,
			Tencent_Login,
			PlatformUser_Login = 3,
		}

		public enum GetServerListState
		{
			Normal,
			ConnectWithIP,
		}

		/// <summary>
		/// Names of child objects in the loaded login panel. A lookup by name only succeeds if the
		/// panel has a child with exactly this name.
		/// </summary>
		private const string ContactTal = "ContactTal";

		private const string Login_Button = "Login_Button";

		private const string ChangeID_Button = "ChangeID_Button";

		private const string GongGao_Button = "GongGao_Button";

		private const string TextVersion = "TextVersion";

		private const string Login_Lable = "Login_Lable";

		private const string TextServerState = "TextServerState";

		private const string TextServerName = "TextServerName";

		private const string TextChangeServer = "TextChangeServer";

		private const string ChangeID_Label = "ChangeID_Label";

		private const string Hint_Label = "Hint_Label";

		private const string GongGao_Label = "GongGao_Label";

		private const string TextKey = "TextKey";

		private const string SpriteChangeServer = "SpriteChangeServer";

		private const string StateSpr = "StateSpr";

		private const string PlatformUserLogin = "PlatformUserLogin";

		private const string TecentLogin = "TecentLogin";

		private const string GuestBtn = "GuestBtn";

		private const string WeChatBtn = "WeChatBtn";

		private const string QQBtn = "QQBtn";

		private const string guestTip = "guestTip";

		private const string ReSelectBtn = "ReSelectBtn";

		private const string ContinueLoginBtn = "ContinueLoginBtn";

		private const string TecentLoginBtns = "TecentLoginBtns";

		private const string back1 = "back1";

		private const string iosParent = "iosParent";

		private const string FuWuTiaoKuanRuKou = "FuWuTiaoKuanRuKou";

		private const string TongYi = "TongYi";

		private const string LogoImg = "LogoImg";

		private const string MyFriendInGame = "MyFriendInGame";

		private const string MyFriendInGameItem = "MyFriendInGameItem";

		private const string MyFriendInGameGrid = "MyFriendInGameGrid";

		private const string TongWanFriendLabel = "TongWanFriendLabel";

		private const string LanguageBtn = "LanguageBtn";

		/// <summary>
		/// Defaults to the platform SDK path. OnUILoadFinish checks it only when Context.IsHaiwai
		/// is false.
		/// </summary>
		public LoginType m_GameLoginType = LoginType.PlatformUser_Login;

		/// <summary>
		/// Connection to the login server. Open and ResetTCPClient replace it with a fresh
		/// instance, which also drops every handler added to the old one. A successful login
		/// destroys it and sets it to null.
		/// </summary>
		private TCPClient tcpClient = new TCPClient(2);

		/// <summary>
		/// When true, a gray update started from LoginGame runs LoginGame again after the update
		/// and clears the flag, instead of connecting straight away.
		/// </summary>
		public bool IsReLoad;

		/// <summary>
		/// Id of the server last passed to the login server by LoginGame. It stays -1 until a login
		/// attempt reaches that point.
		/// </summary>
		public static int RecordSelectServerID = -1;

		/// <summary>
		/// Never changed here, so OnUILoadFinish always starts the background scene load.
		/// </summary>
		private bool Is3DBackground = true;

		/// <summary>
		/// Set to ConnectWithIP by GetData after a failed Normal request when a backup IP is known.
		/// Nothing here sets it back to Normal.
		/// </summary>
		public static GetServerListState mGetServerListState = GetServerListState.Normal;

		/// <summary>
		/// Filled by ProcessGetServerListBackUpIP with the backup IP that answered a ping fastest.
		/// It stays empty if no backup list exists or the ping budget runs out.
		/// </summary>
		public static string mGetServerListIP = string.Empty;

		/// <summary>
		/// Total seconds allowed across all pings in ProcessGetServerListBackUpIP, not a limit for
		/// each IP.
		/// </summary>
		public static int MaxWaitTryIPTime = 15;

		/// <summary>
		/// Holds the serverip value that ConnectToLoginServer last connected to.
		/// </summary>
		private string MyLoginIP = string.Empty;

		/// <summary>
		/// Gate for the change-ID button. It is false while a queued server choice waits and config
		/// WaitQueueChangeIdIsDisable is on. GetData sets it back to true on every path that
		/// finishes or drops the queue.
		/// </summary>
		private bool ChangeIdButtonIsClick;

		private const float lowPassFilterFactor = 0.2f;

		/// <summary>
		/// Copy of the TextKey label text, taken at the end of OnUILoadFinish.
		/// </summary>
		private static string TextKeyStr = string.Empty;

		private UILabel m_ContactTal;

		private GameObject m_back1;

		private GameObject m_guestTip;

		private GameObject m_TecentLogin;

		private GameObject m_PlatformUserLogin;

		private UIInput m_UserNameInput;

		private UIInput m_PassWordInput;

		private GameObject m_LogoImg;

		private TMButton m_Login_Button;

		private TMButton m_ChangeID_Button;

		private TMButton m_GongGao_Button;

		private TMButton m_QQBtn;

		private TMButton m_WeChatBtn;

		private TMButton m_GuestBtn;

		private UILabel m_TextVersion;

		private UILabel m_Login_Lable;

		private UILabel m_TextServerState;

		private UILabel m_TextServerName;

		private UILabel m_TextChangeServer;

		private UILabel m_ChangeID_Label;

		private UILabel m_Hint_Label;

		private UILabel m_GongGao_Label;

		private UILabel m_TextKey;

		private GameObject m_SpriteChangeServer;

		private GameObject m_StateSpr;

		private TMButton m_ReSelectBtn;

		private TMButton m_ContinueLoginBtn;

		private GameObject m_TecentLoginBtns;

		private GameObject m_iosParent;

		private GameObject m_LoginUI;

		private GameObject m_FuWuTiaoKuanRuKou;

		private UIToggle m_TongYi;

		private GameObject m_MyFriendInGame;

		private GameObject m_MyFriendInGameItem;

		private UIGrid m_MyFriendInGameGrid;

		private UILabel m_TongWanFriendLabel;

		/// <summary>
		/// If false when the panel initializes, the fade tweens on the login root and logo get zero
		/// delay and duration, so the screen appears at once. It is then set back to true, so the
		/// skip lasts for one open only.
		/// </summary>
		public static bool isPlayOpnTween = true;

		private string setValue;

		/// <summary>
		/// Pool of friend-avatar items under the friend grid. Items are hidden for reuse and never
		/// destroyed, and OnImgLoadCallBack looks items up by their name.
		/// </summary>
		private List<GameObject> myFriendInGameList = new List<GameObject>();

		/// <summary>
		/// Handle to the background scene coroutine, so Close can stop it. The load callback sets
		/// it to null once the load has finished.
		/// </summary>
		private Coroutine loadSceneCoroutine;

		/// <summary>
		/// One-shot callback. OnUILoadFinish calls it at its end and Close clears it, so each open
		/// needs it assigned again.
		/// </summary>
		public Action OnOpenBack;

		/// <summary>
		/// Server the player should enter automatically once the list arrives. GetData selects it
		/// and presses login if the full list contains its id, then clears it. Picking a server by
		/// hand clears it too.
		/// </summary>
		public static BuffServerInfo WaitSelectServerInfo = null;

		/// <summary>
		/// Stored so that a ShowWeiXinBtn call made before the widgets exist is still applied in
		/// InitializeComponent.
		/// </summary>
		private bool _showWeiXinBtn = true;

		/// <summary>
		/// Set when this side ends or fails the connection, so the disconnect event (case 3) in
		/// SocketConnect does not show a second "disconnected" box.
		/// </summary>
		private bool ActiveDisconnect;

		/// <summary>
		/// Server that the login button will use. It is read by LoginGame and the forced-update
		/// check, and written only through SetCurServerInfo and SetCurServerInfoNull.
		/// </summary>
		private BuffServerInfo CurServerInfoVO;

		/// <summary>
		/// When Context.IsDNY is set, this decides whether the change-ID button is shown.
		/// </summary>
		public static bool IsChangeID = false;

		/// <summary>
		/// Chooses a JSON body over a DataHelperEx binary body for every server-list request. It is
		/// true whenever Context.IsHaiwai is true when the type initializes.
		/// </summary>
		public static bool IsChangeJson = false || Context.IsHaiwai;

		/// <summary>
		/// Timer that polls for config tables every 500 ms after login is pressed before they are
		/// loaded. StopUITimer disposes it and sets it to null.
		/// </summary>
		protected DispatcherTimer UITimer;

		/// <summary>
		/// Countdown in seconds, decremented by TickProc. ShowXuanFuFirstPart fetches record data
		/// again only when it is at or below 0, so that happens at most once in about 30 seconds.
		/// </summary>
		private int RemainRefreshTime;

		public GameObject MainLoginUI
		{
			get
			{
				return m_LoginUI;
			}
		}

		public BuffServerInfo CurServerInfo
		{
			get
			{
				return CurServerInfoVO;
			}
		}

		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_MainUIClose;
		}

		/// <summary>
		/// Makes the panel active and sets the login root and logo to full alpha, so they show even
		/// if their fade tweens have not run.
		/// </summary>
		public void ShowTween()
		{
			if (aTmUIPanel != null && !aTmUIPanel.gameObject.activeSelf)
			{
				aTmUIPanel.gameObject.SetActive(true);
			}
			if (m_LoginUI != null && m_LoginUI.GetComponent<UIWidget>() != null && m_LoginUI.GetComponent<UIWidget>().alpha < 1f)
			{
				m_LoginUI.GetComponent<UIWidget>().alpha = 1f;
			}
			if (m_LogoImg != null && m_LogoImg.GetComponent<UIWidget>() != null && m_LogoImg.GetComponent<UIWidget>().alpha < 1f)
			{
				m_LogoImg.GetComponent<UIWidget>().alpha = 1f;
			}
		}

		public override E_UIWindows_Type UIWinowsType()
		{
			return E_UIWindows_Type.E_UIWindows_LoginUI;
		}

		/// <summary>
		/// Opening an already open window closes it first, so the full teardown in Close runs
		/// before setup. It then closes the preview, update and role-manager windows that could
		/// cover the login screen.
		/// </summary>
		public override void Open()
		{
			if (isOpen())
			{
				Close();
			}
			base.Open();
			if (GameUIFrameLogic.GetInstance() != null && GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic != null && GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic.bIsOpen)
			{
				GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic.Close();
			}
			if (GameUIFrameLogic.GetInstance() != null && GameUIFrameLogic.GetInstance().m_iUpdateUILogic != null && GameUIFrameLogic.GetInstance().m_iUpdateUILogic.bIsOpen)
			{
				GameUIFrameLogic.GetInstance().m_iUpdateUILogic.Close();
				GameUIFrameLogic.GetInstance().m_iUpdateUILogic = null;
			}
			if (GameUIFrameLogic.GetInstance() != null)
			{
				RoleManagerUILogic roleManagerUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RoleManagerUI) as RoleManagerUILogic;
				if (roleManagerUILogic.isOpen())
				{
					DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RoleManagerUI, false, false, true, true, null);
				}
			}
			if (Global.MainCamera != null)
			{
				Global.MainCamera.enabled = true;
			}
			if (tcpClient != null)
			{
				// Disconnect, then Destroy, then a new instance: the old client's SocketConnect
				// handlers go with it, and UserControl_Loaded adds new ones later.
				tcpClient.Disconnect(SocketShutdown.Both);
				tcpClient.Destroy();
				tcpClient = new TCPClient(2);
			}
			else
			{
				tcpClient = new TCPClient(2);
			}
			TMAudioManager.Instance.PlaySound("CG_Opening_Warrior", 1f);
			// The background music starts 1.8 s after the opening sound, so the two don't start
			// together.
			UIHelper.DelayInvoke(1.8f, delegate
			{
				TMAudioManager.Instance.PlaySound("CG_Opening_BGM", 1f);
			});
			LGQualityManager.ApplyLoaderSceneSettings();
			if (!Context.IsHaiwai)
			{
				CheckShowGongGao();
			}
			if (Global.MainCamera != null)
			{
				Global.MainCamera.backgroundColor = Color.black;
			}
			// Cross-server data is cleared on every open, so a return to login starts from normal
			// servers.
			KuaFuLoginManager.ClearKuaFuData();
			// The panel is loaded last, after audio, camera and quality settings, so its load
			// callbacks see them in place.
			OpenUI();
		}

		/// <summary>
		/// If the panel failed to load, the window closes. Otherwise it turns on the gyro (0.1 s
		/// interval), reads every widget by name, and wires the guest flow. Guest hides the
		/// platform buttons and shows a tip, Back and ReSelect restore them, and Continue logs in
		/// with "Guest"; QQ and WX log in directly. It reports "endloading" with the device id. In
		/// IsDNY mode it shows the CG and service buttons, which are hidden during app verification
		/// or when OpenSDKKeFu is 0. When IsFenBao is set, it starts the package download.
		/// </summary>
		protected override void InitializeComponent(bool bSuccess)
		{
			if (!bSuccess)
			{
				Close();
				return;
			}
			Input.gyro.enabled = true;
			Vector3 gravity = Input.gyro.gravity;
			Vector3 rotationRate = Input.gyro.rotationRate;
			Input.gyro.updateInterval = 0.1f;
			Vector3 userAcceleration = Input.gyro.userAcceleration;
			Super.ClearHintDatas();
			m_Login_Button = GetTMButton("Login_Button");
			m_ChangeID_Button = GetTMButton("ChangeID_Button");
			m_GongGao_Button = GetTMButton("GongGao_Button");
			m_QQBtn = GetTMButton("QQBtn");
			m_GuestBtn = GetTMButton("GuestBtn");
			m_WeChatBtn = GetTMButton("WeChatBtn");
			m_ContactTal = GetLabel("ContactTal");
			m_WeChatBtn.gameObject.SetActive(_showWeiXinBtn);
			m_TextVersion = GetLabel("TextVersion");
			m_Login_Lable = GetLabel("Login_Lable");
			m_TextServerState = GetLabel("TextServerState");
			m_TextServerName = GetLabel("TextServerName");
			m_TextChangeServer = GetLabel("TextChangeServer");
			m_ChangeID_Label = GetLabel("ChangeID_Label");
			m_Hint_Label = GetLabel("Hint_Label");
			m_GongGao_Label = GetLabel("GongGao_Label");
			m_TextKey = GetLabel("TextKey");
			m_ReSelectBtn = GetTMButton("ReSelectBtn");
			m_ContinueLoginBtn = GetTMButton("ContinueLoginBtn");
			m_TecentLoginBtns = GetGameObject("TecentLoginBtns");
			m_back1 = GetGameObject("back1");
			m_LoginUI = GetGameObject("LoginUI");
			m_SpriteChangeServer = GetGameObject("SpriteChangeServer");
			m_StateSpr = GetGameObject("StateSpr");
			m_TecentLogin = GetGameObject("TecentLogin");
			m_PlatformUserLogin = GetGameObject("PlatformUserLogin");
			m_UserNameInput = GetUIInput("UserNameInput");
			m_PassWordInput = GetUIInput("PassWordInput");
			m_LogoImg = GetGameObject("LogoImg");
			m_guestTip = GetGameObject("guestTip");
			m_iosParent = GetGameObject("iosParent");
			m_FuWuTiaoKuanRuKou = GetGameObject("FuWuTiaoKuanRuKou");
			m_TongYi = GetToggle("TongYi");
			m_MyFriendInGame = GetGameObject("MyFriendInGame");
			m_MyFriendInGameItem = GetGameObject("MyFriendInGameItem");
			m_MyFriendInGameGrid = GetGrid("MyFriendInGameGrid");
			m_TongWanFriendLabel = GetLabel("TongWanFriendLabel");
			Transform transform = m_aTMPanel.transform.FindChild("LogoImg");
			TweenAlpha component = m_LoginUI.GetComponent<TweenAlpha>();
			if (!isPlayOpnTween)
			{
				if (transform != null)
				{
					TweenAlpha component2 = transform.GetComponent<TweenAlpha>();
					component2.delay = 0f;
					component2.duration = 0f;
				}
				component.delay = 0f;
				component.duration = 0f;
				isPlayOpnTween = true;
			}
			UIEventListener.Get(m_back1).onClick = delegate
			{
				m_guestTip.SetActive(false);
				m_TecentLoginBtns.SetActive(true);
			};
			m_ContinueLoginBtn.MouseLeftButtonUp = delegate
			{
				PlatSDKMgr.Login(null, "Guest");
			};
			m_ReSelectBtn.MouseLeftButtonUp = delegate
			{
				m_guestTip.SetActive(false);
				m_TecentLoginBtns.SetActive(true);
				WGPlatformUnity.LaunchfromGamecenter = false;
			};
			m_QQBtn.MouseLeftButtonUp = delegate
			{
				PlatSDKMgr.Login(null, "QQ");
			};
			m_GuestBtn.MouseLeftButtonUp = delegate
			{
				m_guestTip.SetActive(true);
				m_TecentLoginBtns.SetActive(false);
			};
			m_WeChatBtn.MouseLeftButtonUp = delegate
			{
				PlatSDKMgr.Login(null, "WX");
			};
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("dev", PlatSDKMgr.Idfa());
			Msdk.WGPlatform.Instance.WGReportEvent("endloading", dictionary);
			if (Context.IsDNY)
			{
				PlatSDKMgr.TWLogin();
				m_TongYi.gameObject.SetActive(false);
				m_GongGao_Button.gameObject.SetActive(true);
				m_FuWuTiaoKuanRuKou.gameObject.SetActive(false);
				m_TecentLogin.SetActive(false);
				MUDebug.Log("IsChangeID ===" + IsChangeID);
				m_ChangeID_Button.gameObject.SetActive(IsChangeID);
				m_ContactTal.transform.parent.gameObject.SetActive(false);
				GameObject gameObject = GetGameObject("CG_Button");
				gameObject.transform.GetComponent<MyUIAnchor>().offset = new Vector2(-48f, -120f);
				gameObject.GetComponent<TMButton>().Text = "CG";
				gameObject.gameObject.SetActive(true);
				gameObject.GetComponent<TMButton>().MouseLeftButtonUp = delegate
				{
					MUDebug.Log("播放CG");
					string movieName = "StartMovie.mp4";
					movieName = "StartMovie.mp4";
					Handheld.PlayFullScreenMovie(movieName, Color.black, FullScreenMovieControlMode.CancelOnInput);
				};
				GameObject gameObject2 = GetGameObject("GM_Button");
				gameObject2.transform.GetComponent<MyUIAnchor>().offset = new Vector2(-48f, -200f);
				gameObject2.GetComponent<TMButton>().Text = TMLocalization.Get("STR_KEFU953");
				gameObject2.gameObject.SetActive(true);
				gameObject2.GetComponent<TMButton>().MouseLeftButtonUp = delegate
				{
					MUDebug.Log("客服=====PlatSDKMgr.EnterServiceQuestion();");
					PlatSDKMgr.EnterServiceQuestion();
				};
				if (Context.IsAPPVerify)
				{
					gameObject.SetActive(false);
					gameObject2.SetActive(false);
				}
				if (ConfigSystemParam.GetSystemParamIntByName("OpenSDKKeFu") == 0L)
				{
					gameObject2.gameObject.SetActive(false);
				}
				Global.InitGoogleTranslateConfig();
			}
			if (LogicResDownload.IsFenBao)
			{
				MainGame._current.StartCoroutine(DownLoadAssestManager.Instance.InitPackageFile());
			}
			if (LogicResDownload.IsFenBao)
			{
				InitZipUpdate();
			}
			if (ConfigSystemParam.GetSystemParamIntByName("OpenYaoQingCeShi") == 1)
			{
				Global.g_bIsYaoQingCeShi = true;
			}
			if (Context.IsHaiwai)
			{
				QMQJJava.MellaliaReport(4, string.Empty);
				Transform transform2 = m_LoginUI.transform.FindChild("Panel").FindChild("MsgLable");
				if (transform2 != null)
				{
					UILabel component3 = transform2.GetComponent<UILabel>();
					if (component3 != null)
					{
						component3.gameObject.SetActive(false);
					}
				}
			}
		}

		/// <summary>
		/// Starts the background zip check only when the manager reports Nothing, so reopening the
		/// window does not restart a check already running.
		/// </summary>
		private void InitZipUpdate()
		{
			CkeckZipUpdateState checkZipUpdateState = UpdateZipManager.Instance.GetCheckZipUpdateState();
			if (checkZipUpdateState == CkeckZipUpdateState.Nothing)
			{
				string value = LogicResDownload.ReadXmlConfigStr(LogicResDownload.NetVersionXML, string.Empty, "URL");
				UpdateZipManager.hostUrl = value;
				// True unless the device is on a carrier data network, so it is also true when
				// there is no connection at all.
				bool isDataNetworkEnabled = NetworkReachability.ReachableViaCarrierDataNetwork != Application.internetReachability;
				MUDebug.Log("开启后台zip下载", value, isDataNetworkEnabled);
				UpdateZipManager.Instance.StartCheckZipUpdateState(isDataNetworkEnabled);
			}
		}

		/// <summary>
		/// Same fetch as the change-server button. Passing true makes GetAllData switch the opened
		/// select-server window to its friend view.
		/// </summary>
		private void OnClickMyFriendInGameClick(GameObject obj)
		{
			TMTools.PlaySoundAudio(42);
			if ((bool)MainGame._current)
			{
				MainGame._current.StartCoroutine(GetAllData(true));
			}
		}

		/// <summary>
		/// Returns the first hidden pooled item, made active. Only when all are in use does it
		/// clone m_MyFriendInGameItem under the grid and add the clone to the pool.
		/// </summary>
		private GameObject MyFriendInGamePool()
		{
			GameObject gameObject = null;
			for (int i = 0; i < myFriendInGameList.Count; i++)
			{
				if (!myFriendInGameList[i].activeSelf)
				{
					myFriendInGameList[i].SetActive(true);
					return myFriendInGameList[i];
				}
			}
			gameObject = NGUITools.AddChild(m_MyFriendInGameGrid.gameObject, m_MyFriendInGameItem);
			gameObject.SetActive(true);
			myFriendInGameList.Add(gameObject);
			return gameObject;
		}

		/// <summary>
		/// Fills the friend strip from dataList. It only works on the QQ or Weixin platform; any
		/// other platform returns before the label or grid is touched.
		/// </summary>
		public void RefreshUI(List<QWUnit> dataList)
		{
			bool flag = dataList != null && dataList.Count > 0;
			ePlatform msdkPlatform = PlatSDKMgr.MsdkPlatform;
			PlatformType platformType = PlatformType.Guest;
			if (msdkPlatform == ePlatform.ePlatform_QQ)
			{
				platformType = PlatformType.QQ;
			}
			else if (msdkPlatform == ePlatform.ePlatform_Weixin)
			{
				platformType = PlatformType.WeiXin;
			}
			else
			{
				MUDebug.LogError("11111  return 了");
				DebugOutLogFile.OutLog(TMLocalization.Get("STR_LIAO6374"));
				return;
			}
			OSType osType = OSType.IOS;
			osType = OSType.Android;
			MUDebug.LogError(" 登录  平台 == " + osType + "   has  =  " + flag + "   pt  ==  " + platformType);
			DebugOutLogFile.OutLog(TMLocalization.Get("STR_DENGLUPINGTAI397") + osType + "   has  =  " + flag + "   pt  ==  " + platformType);
			if (flag)
			{
				MUDebug.LogError("同平台好友数量sortDatas.Count   " + dataList.Count);
				DebugOutLogFile.OutLog(TMLocalization.Get("STR_TONGPINGTAIHAOYOUSHU398") + dataList.Count);
				if (dataList.Count > 0)
				{
					MUDebug.LogError("同平台好友数量 == " + dataList.Count);
					DebugOutLogFile.OutLog(TMLocalization.Get("STR_TONGPINGTAIHAOYOUSHU399") + dataList.Count);
					m_TongWanFriendLabel.text = TMLocalization.Get("STR_TONGWANHAOYOU1412");
					// Sorts by combatForce, highest first: for 500 and 800 the lambda returns 300
					// for the pair (500, 800), so 800 comes first.
					dataList.Sort((QWUnit e1, QWUnit e2) => e2.combatForce - e1.combatForce);
					myFriendInGameList.ForEach(delegate(GameObject itemUI)
					{
						itemUI.SetActive(false);
					});
					for (int i = 0; i < dataList.Count; i++)
					{
						// Only indexes 0 to 2 are looked at. A skipped entry (the player or a
						// friend without platform info) still uses up one of them. If entry 0 is
						// the player, at most two avatars appear.
						if (i > 2)
						{
							break;
						}
						QWUnit qWUnit = dataList[i];
						if (qWUnit != null && qWUnit.uid == Global.Data.UserID)
						{
							continue;
						}
						if (qWUnit != null)
						{
							Msdk.PersonInfo platformFriendInfo = Global.Data.GetPlatformFriendInfo(qWUnit.uid);
							if (platformFriendInfo == null)
							{
								Debug.LogError("平台好友数据没有uid=" + qWUnit.uid);
								DebugOutLogFile.OutLog(TMLocalization.Get("STR_PINGTAIHAOYOUSHUJU400") + qWUnit.uid);
								continue;
							}
							GameObject myJSM = new GameObject();
							GameObject gameObject = MyFriendInGamePool();
							// The item is named after the uid because OnImgLoadCallBack matches
							// the loaded image to an item by this name.
							gameObject.name = qWUnit.uid;
							MUDebug.LogError("创建头像  " + i);
							DebugOutLogFile.OutLog(TMLocalization.Get("STR_CHUANGJIANTOUXIANG401") + i);
							// QWType "2" shows the QQ icon and "1" the WeiXin icon. Any other
							// value keeps whatever sprite the reused item had.
							if (qWUnit.QWType == "2")
							{
								gameObject.transform.Find("WXORQQ").GetComponent<UISprite>().spriteName = "Icon_QQ";
							}
							else if (qWUnit.QWType == "1")
							{
								gameObject.transform.Find("WXORQQ").GetComponent<UISprite>().spriteName = "Icon_WeiXin";
							}
							// A reused item may still show the previous friend's image or
							// animation, so the texture is cleared and any UniGifTexture stopped
							// before the new load.
							UITexture componentInChildren = gameObject.GetComponentInChildren<UITexture>();
							if (componentInChildren != null)
							{
								UniGifTexture component = componentInChildren.GetComponent<UniGifTexture>();
								if ((bool)component)
								{
									component.Stop();
								}
								componentInChildren.mainTexture = null;
							}
							// Images load asynchronously. OnImgLoadCallBack receives each one with
							// its id set to the uid passed here.
							CacheImgManager.Instance.LoadImgItem(qWUnit.uid, platformFriendInfo.pictureLarge, OnImgLoadCallBack);
						}
					}
				}
				else
				{
					MUDebug.LogError("没有好友");
					DebugOutLogFile.OutLog(TMLocalization.Get("STR_MEIYOUHAOYOU6380"));
					m_TongWanFriendLabel.text = TMLocalization.Get("STR_HAOZHAOHAOYOUYIQI6381");
				}
			}
			else
			{
				MUDebug.LogError("has == false  没有好友");
				m_TongWanFriendLabel.text = TMLocalization.Get("STR_HAOZHAOHAOYOUYIQI6381");
			}
			// The grid is repositioned after items are shown or hidden so the visible ones close
			// up.
			m_MyFriendInGameGrid.Reposition();
		}

		/// <summary>
		/// Gives a loaded image to the first active pooled item whose name equals imgItem.id. JPG
		/// and PNG go through SetTexture after stopping any animation. GIF adds a UniGifTexture if
		/// missing and plays the bytes. An exception is logged and the match still counts as
		/// handled. If no item matches, which happens when its slot was hidden or reused, only a
		/// failure log is written.
		/// </summary>
		private void OnImgLoadCallBack(CacheImgManager.CacheImgItem imgItem)
		{
			if (myFriendInGameList == null)
			{
				return;
			}
			MUDebug.LogError("加载头像··· ");
			DebugOutLogFile.OutLog(TMLocalization.Get("STR_JIAZAITOUXIANG402"));
			for (int i = 0; i < myFriendInGameList.Count; i++)
			{
				if (!(myFriendInGameList[i] == null) && myFriendInGameList[i].gameObject.activeSelf && string.Equals(myFriendInGameList[i].name, imgItem.id))
				{
					try
					{
						switch (imgItem.imgType)
						{
						case CacheImgManager.CacheImgItem.ImgType.JPG:
						case CacheImgManager.CacheImgItem.ImgType.PNG:
						{
							UITexture componentInChildren = myFriendInGameList[i].GetComponentInChildren<UITexture>();
							MUDebug.LogError("加载头像tex != null ");
							if (componentInChildren != null)
							{
								UniGifTexture component = componentInChildren.GetComponent<UniGifTexture>();
								if ((bool)component)
								{
									component.Stop();
								}
								MUDebug.LogError("加载头像SetTexture ");
								SetTexture(componentInChildren, imgItem.texture);
							}
							break;
						}
						case CacheImgManager.CacheImgItem.ImgType.GIF:
						{
							UITexture componentInChildren = myFriendInGameList[i].GetComponentInChildren<UITexture>();
							if (componentInChildren != null)
							{
								UniGifTexture uniGifTexture = NGUITools.AddMissingComponent<UniGifTexture>(componentInChildren.gameObject);
								uniGifTexture.rawImage = componentInChildren;
								SetGifTexture(uniGifTexture, imgItem.bytes);
							}
							break;
						}
						}
					}
					catch (Exception ex)
					{
						MUDebug.LogException(ex);
					}
					MUDebug.LogError(string.Format("头像处理成功openid={0}, imgType={1}", imgItem.id, imgItem.imgType));
					return;
				}
			}
			MUDebug.LogError(string.Format("头像处理失败openid={0}, imgType={1}", imgItem.id, imgItem.imgType));
		}

		/// <summary>
		/// Does nothing when either argument is missing. With autoSize the widget is forced to 39
		/// by 39, whatever the source image size.
		/// </summary>
		private void SetTexture(UITexture uiTex, Texture2D tex, bool autoSize = true)
		{
			if (!(uiTex == null) && !(tex == null))
			{
				Debug.LogError("加载头像autoSize " + autoSize);
				uiTex.mainTexture = tex;
				if (autoSize)
				{
					uiTex.height = 39;
					uiTex.width = 39;
				}
			}
		}

		private void SetGifTexture(UniGifTexture uiTex, byte[] bytes)
		{
			if (!(uiTex == null) && bytes != null && (bool)aTmUIPanel)
			{
				// The GIF coroutine runs on the panel, so Close stops it through
				// StopAllCoroutines.
				aTmUIPanel.StartCoroutine(uiTex.SetGifFromBytesCoroutine(bytes));
			}
		}

		public void ShowWeiXinBtn(bool showWeiXin)
		{
			_showWeiXinBtn = showWeiXin;
			if (m_WeChatBtn != null)
			{
				m_WeChatBtn.gameObject.SetActive(_showWeiXinBtn);
			}
		}

		/// <summary>
		/// Type 0 shows the account panel after platform login, and type 1 shows the platform login
		/// buttons before login. Any other value changes neither panel. Whatever the type, the
		/// notice button is shown only when MSDKNoticeID is above 0, and that value is forced to 0
		/// when Context.IsHaiwai.
		/// </summary>
		public void ShowLogin(int type = 0)
		{
			MUDebug.Log("==================================ShowLogin type=" + type);
			if (type == 0)
			{
				m_PlatformUserLogin.SetActive(true);
				m_TecentLogin.SetActive(false);
				PlatSDKMgr.isOpenTencentLogin = false;
				MainGame._current.m_clintState = ClientState.AfterLogin;
				MUDebug.Log("ShowLogin  ~~~~~~~~~~~  " + ShareManager.ShareOpen);
				if (ShareManager.ShareOpen && !Context.IsHaiwai)
				{
					ePlatform msdkPlatform = PlatSDKMgr.MsdkPlatform;
					if (msdkPlatform == ePlatform.ePlatform_QQ || msdkPlatform == ePlatform.ePlatform_Weixin)
					{
						MUDebug.Log("发送请求MsdkGetFriendsInfo    " + msdkPlatform);
						ShareManager.qwUnitList.Clear();
						// The shared friend list is cleared before the request, so replies from an
						// earlier request don't mix with the new one.
						WGPlatformUnity.MsdkGetFriendsInfo();
						// The change-server sprite moves to y -55 when the friend strip is shown,
						// and to y -110 when it is hidden.
						m_SpriteChangeServer.transform.localPosition = new Vector3(0f, -55f, 0f);
						myFriendInGameList.ForEach(delegate(GameObject itemUI)
						{
							itemUI.SetActive(false);
						});
						m_MyFriendInGame.SetActive(true);
					}
					else
					{
						MUDebug.LogError("不是 qq  或者微信平台");
						DebugOutLogFile.OutLog(TMLocalization.Get("STR_BUSHIHUOZHEWEIXIN6384"));
						m_SpriteChangeServer.transform.localPosition = new Vector3(0f, -110f, 0f);
						m_MyFriendInGame.SetActive(false);
					}
				}
			}
			else if (type == 1)
			{
				MainGame._current.m_clintState = ClientState.BeforeLogin;
				if (Context.IsHaiwai)
				{
					m_PlatformUserLogin.SetActive(true);
				}
				else
				{
					PlatSDKMgr.isOpenTencentLogin = true;
					m_PlatformUserLogin.SetActive(false);
					m_TecentLogin.SetActive(true);
				}
				// Before platform login the guest button is hidden, and the iOS group is moved to
				// x -133 to fill the gap.
				m_GuestBtn.gameObject.SetActive(false);
				m_iosParent.transform.localPosition = new Vector3(-133f, 0f, 0f);
			}
			int systemParamIntNumByName = ConfigSystemParam.GetSystemParamIntNumByName("MSDKNoticeID");
			if (Context.IsHaiwai)
			{
				systemParamIntNumByName = 0;
			}
			if (systemParamIntNumByName <= 0)
			{
				m_GongGao_Button.gameObject.SetActive(false);
			}
			else
			{
				m_GongGao_Button.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Called once the platform account is known. The old server choice is cleared before the
		/// list is fetched again, so login cannot use a server from another account.
		/// </summary>
		public void GetDataForCallBack()
		{
			DebugOutLogFile.OutLog(TMLocalization.Get("STR_PINGTAIZHANGHAODENGLU6385"));
			SetCurServerInfoNull();
			if ((bool)MainGame._current)
			{
				MainGame._current.StartCoroutine(GetData());
			}
			FuWuTiaoKuanShowDilaog();
		}

		private void FuWuTiaoKuanShowDilaog()
		{
			if (Context.IsHaiwai)
			{
				return;
			}
			int systemParamIntNumByName = ConfigSystemParam.GetSystemParamIntNumByName("FuWuTiaoKuanPLIsClose");
			// The agreement flag is stored per openId under "<openId>_GameLoginAgreement2". A
			// missing key reads as 0, which counts as not yet agreed.
			bool flag = PlayerPrefs.GetInt(string.Format("{0}_GameLoginAgreement2", WGPlatformUnity.openId)) == 0;
			if (systemParamIntNumByName <= 0 && flag)
			{
				FuWuTiaoKuanQuestLogic.OpenFuWuTiaoKuanQuestDialog(m_FuWuTiaoKuanRuKou);
			}
		}

		/// <summary>
		/// Runs once the panel is loaded. Listeners and labels are set up first and socket handlers
		/// added, and the change-ID gate is set. Then one of three login paths runs, the background
		/// scene starts loading, and the version text is filled. OnOpenBack is called last.
		/// </summary>
		protected override void OnUILoadFinish(bool bSuccess)
		{
			InitListener();
			InitLabelStr();
			UserControl_Loaded();
			if (!Context.IsHaiwai)
			{
				GamePandora.Instance.PandoraInt();
			}
			PlatSDKEventListening.SingleInstance.GetMNQConfig();
			ChangeIdButtonIsClick = true;
			// With no queued server, the notice is shown after a delay. With a queued server, the
			// change-ID button is locked until GetData has handled the queue.
			if (WaitSelectServerInfo == null)
			{
				StartShowGongGao();
			}
			else
			{
				int systemParamIntNumByName = ConfigSystemParam.GetSystemParamIntNumByName("WaitQueueChangeIdIsDisable");
				// A value of -1 counts as on, the same as any positive value.
				if (systemParamIntNumByName == -1 || systemParamIntNumByName > 0)
				{
					ChangeIdButtonIsClick = false;
				}
			}
			if (Context.IsHaiwai)
			{
				ShowLogin(1);
			}
			else if (m_GameLoginType == LoginType.TM_Login)
			{
				ShowLogin(0);
				// 游戏自己的账号: 面板上输入账号和密码, 不等平台登录的回调就取区服列表
				GetGameObject("UserLogin").SetActive(true);
				GetDataForCallBack();
			}
			else
			{
				TencentPluginMgr.SetTencentloginCallback();
				PlatSDKMgr.Login(null, PlatSDKMgr._loginPlat);
				ShowLogin(1);
			}
			if (Is3DBackground)
			{
				// The scene load runs on MainGame._current, not on the panel, so StopAllCoroutines
				// on the panel in Close does not stop it; Close stops it through this handle
				// instead.
				loadSceneCoroutine = LoadLoginScene<bool>(MainGame._current, delegate
				{
					loadSceneCoroutine = null;
				});
			}
			if (MainGame.IsGloudUpdate)
			{
				m_TextVersion.text = string.Format(Global.GetLang("appver:{0},resourcever{1}"), GCloudUtils.CurAppVer, GCloudUtils.CurResVer);
			}
			else
			{
				m_TextVersion.text = string.Format(Global.GetLang("version:{0}_{1}_{2},AppLevel:{3}"), PlatSDKMgr.Version, Context.MainExeVer, Context.ResSwfVer, Global.AppLevelUpVerCode);
			}
			TextKeyStr = m_TextKey.text;
			if (OnOpenBack != null)
			{
				OnOpenBack();
			}
		}

		/// <summary>
		/// Clears the select-server callback so a later selection cannot change this closed window.
		/// Then it stops panel coroutines and the scene load before the base close.
		/// </summary>
		public override void Close()
		{
			SelectServerLogic.DPSelectedItem = null;
			if (OnOpenBack != null)
			{
				OnOpenBack = null;
			}
			if ((bool)aTmUIPanel)
			{
				aTmUIPanel.StopAllCoroutines();
			}
			if (loadSceneCoroutine != null)
			{
				MainGame._current.StopCoroutine(loadSceneCoroutine);
				loadSceneCoroutine = null;
			}
			Super.platformLogin = null;
			base.Close();
		}

		private void InitListener()
		{
			// The contact label takes config ServerPhoneNum, read with the second argument true.
			m_ContactTal.text = ConfigSystemParam.GetSystemParamByName("ServerPhoneNum", true);
			m_Login_Button.MouseLeftButtonUp = OnLoginBtnClick;
			m_ChangeID_Button.MouseLeftButtonUp = OnChangeIdBtnClick;
			m_GongGao_Button.MouseLeftButtonUp = OnGongGaoBtnClick;
			UIEventListener.Get(m_SpriteChangeServer).onClick = OnSelectServerBtnClick;
			UIEventListener.Get(m_MyFriendInGame).onClick = OnClickMyFriendInGameClick;
			GetTMButton(LanguageBtn).MouseLeftButtonUp = OnLanguageBtnClick;
		}

		private void InitLabelStr()
		{
			m_Login_Lable.text = TMLocalization.Get("STR_Common_StartGame");
			m_TextServerState.text = TMLocalization.Get("STR_Common_None");
			m_TextServerName.text = TMLocalization.Get("STR_Common_None");
			m_TextChangeServer.text = TMLocalization.Get("STR_Click_ChangeServer");
			m_ChangeID_Label.text = TMLocalization.Get("STR_Login_ChangeUserId");
			m_Hint_Label.text = TMLocalization.Get("STR_Login_GameHint");
			m_GongGao_Label.text = TMLocalization.Get("STR_Common_GongGao");
		}

		/// <summary>
		/// On the first run it only sets GongGaoIsFirst. On a fresh install GetInt returns 0, so
		/// nothing is fetched and the flag becomes 1; later opens fetch GongGaoControl.xml.
		/// </summary>
		private void CheckShowGongGao()
		{
			if (Context.IsHaiwai)
			{
				return;
			}
			int @int = PlayerPrefs.GetInt("GongGaoIsFirst");
			if (@int == 1)
			{
				string text = PathUtils.WebPath("GongGaoControl.xml");
				if ((bool)MainGame._current)
				{
					MainGame._current.StartCoroutine(CheckGongGaoPush(text));
				}
			}
			PlayerPrefs.SetInt("GongGaoIsFirst", 1);
		}

		/// <summary>
		/// Network errors end the coroutine silently. The notice appears only when the first
		/// GongGao element has GongGaoPush equal to 1 (a missing attribute reads as -1) and the
		/// window is still open when the reply arrives.
		/// </summary>
		private IEnumerator CheckGongGaoPush(string text)
		{
			WWW wWW = new WWW(text);
			yield return wWW;
			if (!string.IsNullOrEmpty(wWW.error))
			{
				yield break;
			}
			XElement xContent = XElement.Parse(wWW.bytes);
			List<XElement> list = xContent.ElementsList("GongGao");
			if (list.Count > 0 && list[0].GetAttributeInt("GongGaoPush", -1) == 1 && bIsOpen)
			{
				ShowGongGao();
			}
		}

		/// <summary>
		/// Works only once the player has agreed to the terms (stored flag not 0). If the terms
		/// dialog is open, the notice panel is hidden right away so it does not cover the dialog.
		/// </summary>
		private void ShowGongGao()
		{
			if (!Context.IsHaiwai && PlayerPrefs.GetInt(string.Format("{0}_GameLoginAgreement2", WGPlatformUnity.openId)) != 0)
			{
				GongGaoLogic.type = 0;
				GongGaoLogic gongGaoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GongGao) as GongGaoLogic;
				if (gongGaoLogic == null || !gongGaoLogic.isOpen())
				{
					DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GongGao, true, false, true, true);
				}
				if (m_FuWuTiaoKuanRuKou.GetComponent<FuWuTiaoKuanRuKou>().FuWuTiaoKuanIsOpen && gongGaoLogic != null && gongGaoLogic.isOpen() && gongGaoLogic.aTmUIPanel != null)
				{
					gongGaoLogic.aTmUIPanel.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// A manual server pick cancels any queued automatic choice. When selectServerIsCheck is -1
		/// or positive, the user server list is made sure to exist before the full list is shown.
		/// </summary>
		public void OnSelectServerBtnClick(object _obj)
		{
			if (WaitSelectServerInfo != null)
			{
				WaitSelectServerInfo = null;
				ChangeIdButtonIsClick = true;
			}
			TMTools.PlaySoundAudio(42);
			int systemParamIntNumByName = ConfigSystemParam.GetSystemParamIntNumByName("selectServerIsCheck");
			bool flag = systemParamIntNumByName == -1 || systemParamIntNumByName > 0;
			if (flag)
			{
				if ((bool)MainGame._current)
				{
					StartCoroutine(getServerList(), "LoginLogic.getServerList");
				}
			}
			else if ((bool)MainGame._current)
			{
				StartCoroutine(GetAllData(), "LoginLogic.GetAllData");
			}
		}

		/// <summary>
		/// Fetches the user list only if it is missing. If it is still missing after GetData, the
		/// selection window is not opened.
		/// </summary>
		private IEnumerator getServerList()
		{
			if (Global.Data == null || Global.Data.ServerData == null)
			{
				if ((bool)MainGame._current)
				{
					yield return MainGame._current.StartCoroutine(GetData());
					if (Global.Data == null || Global.Data.ServerData == null)
					{
						yield break;
					}
				}
			}
			if ((bool)MainGame._current)
			{
				StartCoroutine(GetAllData(), "LoginLogic.GetAllData");
			}
		}

		/// <summary>
		/// Waits 9 seconds and shows the notice only if the window is still open then.
		/// </summary>
		private void StartShowGongGao()
		{
			if (!Context.IsHaiwai)
			{
				UIHelper.DelayInvoke(9f, delegate
				{
					if (bIsOpen)
					{
						ShowGongGao();
					}
				});
			}
		}

		/// <summary>
		/// Checks the gates in order and stops at the first one that fails. First the agreement
		/// toggle must be on. Then a server marked Forceup "1" whose CliVersion is higher than
		/// Global.AppLevelUpVerCode asks for an app update: "105" against "104" prompts. Next the
		/// four config tables must be loaded, and if not a 500 ms poll takes over. Last, the
		/// connect-strategy cooldown must have run out.
		/// </summary>
		private void OnLoginBtnClick(object _obj)
		{
			TMAudioManager.Instance.PlaySound("INTERFACE_Button_Entergame", 1f);
			GSDKGame.ClickEnterGameEvent();
			if (!m_TongYi.value)
			{
				Super.HintMainText(DalbeNo.GetStringByLocalization("STR_TENCENT_USE_PRO_HINT"));
				return;
			}
			if (!MainGame.IsGloudUpdate && CurServerInfoVO != null && CurServerInfoVO.Forceup == "1" && ConvertExt.SafeConvertToInt32(CurServerInfoVO.CliVersion) > ConvertExt.SafeConvertToInt32(Global.AppLevelUpVerCode))
			{
				string content = TMLocalization.Get("STR_DANGQIANQUFUXUYAO6387");
				DalbeNo.MessageBox(content, delegate
				{
					PlatSDKMgr.ToUpdateGame();
				}, delegate
				{
				});
				return;
			}
			if (ConfigVO<TaskVO>.Instance.GetData().Count <= 0 || ConfigVO<GoodVO>.Instance.GetData().Count <= 0 || ConfigVO<NPCInfoVO>.Instance.GetData().Count <= 0 || ConfigVO<MonsterVO>.Instance.GetData().Count <= 0)
			{
				MUDebug.Log("ConfigVO<TaskVO>.Instance.GetData().Count:" + ConfigVO<TaskVO>.Instance.GetData().Count);
				MUDebug.Log("ConfigVO<GoodVO>.Instance.GetData().Count:" + ConfigVO<GoodVO>.Instance.GetData().Count);
				MUDebug.Log("ConfigVO<NPCInfoVO>.Instance.GetData().Count:" + ConfigVO<NPCInfoVO>.Instance.GetData().Count);
				MUDebug.Log("ConfigVO<MonsterVO>.Instance.GetData().Count:" + ConfigVO<MonsterVO>.Instance.GetData().Count);
				// A timer is made only if none exists, so pressing login again while waiting does
				// not add more timers.
				if (UITimer == null)
				{
					UITimer = new DispatcherTimer("platformUserLogin_wait_for_data_UITimer");
					UITimer.Interval = TimeSpan.FromMilliseconds(500.0);
					UITimer.Tick = UITimer_Tick;
					UITimer.Start();
					Super.ShowNetWaiting(null);
					Debug.Log("Wait Data Load");
				}
				return;
			}
			bool flag = ConfigSystemParam.GetSystemParamIntNumByName("OpenConnectStrategy") == 1;
			if (flag)
			{
				float connectLeftTime = ConnectStrategy.Instance.GetConnectLeftTime();
				if (connectLeftTime > 0f)
				{
					// The remaining cooldown is rounded up for the hint, so 2.3 seconds shows as
					// 3.
					Super.HintMainText(string.Format(TMLocalization.Get("STR_QINGMIAOHOUDENGLU3333"), Math.Ceiling(connectLeftTime)));
					return;
				}
			}
			LoginGame();
		}

		/// <summary>
		/// While the gate is closed, a click only schedules it to reopen 5 seconds later (once) and
		/// does nothing else. The next click after that logs in again.
		/// </summary>
		private void OnChangeIdBtnClick(object _obj)
		{
			if (!ChangeIdButtonIsClick)
			{
				UIHelper.DelayInvokeOnlyOnce(5f, delegate
				{
					ChangeIdButtonIsClick = true;
				});
				return;
			}
			PlatSDKMgr.ReLogin();
		}

		private void OnGongGaoBtnClick(object _obj)
		{
			ShowGongGao();
		}

		private void OnLanguageBtnClick(object _obj)
		{
			SelectLanguageLogic selectLanguageLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SelectLangugae) as SelectLanguageLogic;
			// 选了语言后登录界面的文字换成新语言
			selectLanguageLogic.Next = delegate
			{
				InitLabelStr();
				SetCurServerInfo(CurServerInfoVO);
			};
			DalbeNo.UI(E_UIWindows_Type.E_UIWindows_SelectLangugae, true, false, true, true);
		}

		/// <summary>
		/// Runs the same four table checks as OnLoginBtnClick. The timer is stopped before
		/// LoginGame so the login starts only once.
		/// </summary>
		private void UITimer_Tick(object sender, object e)
		{
			if (ConfigVO<TaskVO>.Instance.GetData().Count > 0 && ConfigVO<GoodVO>.Instance.GetData().Count > 0 && ConfigVO<NPCInfoVO>.Instance.GetData().Count > 0 && ConfigVO<MonsterVO>.Instance.GetData().Count > 0)
			{
				StopUITimer();
				Super.HideNetWaiting();
				LoginGame();
			}
		}

		/// <summary>
		/// Stops and disposes the timer and clears its Tick handler, so no tick still queued can
		/// call LoginGame again.
		/// </summary>
		private void StopUITimer()
		{
			if (UITimer != null)
			{
				UITimer.Stop();
				UITimer.Dispose();
				UITimer.Tick = null;
				UITimer = null;
			}
		}

		/// <summary>
		/// Login mode "0" is the game's own account: it copies the typed name and password, and if
		/// a server is chosen, goes straight to OnGameServerLoginSuccess with g_bReconnRoleManager
		/// set. Any other mode needs a chosen server. Status 7 shows the maintenance box and
		/// fetches the list again. Otherwise the server address goes into Global.RootParams, the
		/// choice is saved, and the login-server connection starts, after a gray update when
		/// IsGloudUpdate is set.
		/// </summary>
		private void LoginGame()
		{
			if (Global.FilterFieldsDict == null)
			{
				Global.InitFilterFieldsForTencent();
			}
			if ("0" == Global.GetLoginMode())
			{
				// 游戏自己的账号: 面板上的账号和密码(空的不收), 账号就是用户ID
				if (string.IsNullOrEmpty(m_UserNameInput.value) || string.IsNullOrEmpty(m_PassWordInput.value))
				{
					Super.HintMainText(TMLocalization.Get("STR_QINGSHURUZHENGQUEYONG7141"));
					return;
				}
				Global.g_strUserName = m_UserNameInput.value;
				Global.g_strPassWord = m_PassWordInput.value;
				Global.RootParams["uid"] = Global.g_strUserName;
			}
			// Colons are removed because the login packet joins its fields with ':'. A colon
			// inside the uid would otherwise shift every later field.
			string value = Global.StringReplaceAll(Super.GetXapParamByName("uid"), ":", string.Empty);
			if ("-1" == value)
			{
				PlatSDKMgr.TWLogin();
				return;
			}
			string loginMode = Global.GetLoginMode();
			if ("0" != loginMode)
			{
				if (CurServerInfoVO != null)
				{
					BuffServerInfo curServerInfo = CurServerInfoVO;
					if (curServerInfo.mStatus == 7)
					{
						if ((bool)MainGame._current)
						{
							MainGame._current.StartCoroutine(GetData());
						}
						ShowWeiHuMsgBox(curServerInfo);
						return;
					}
					MUDebug.LogWarning("PlatSDKEventListening.IsOpenFreeFlag:" + PlatSDKEventListening.IsOpenFreeFlag + ",infoVo.freeport:" + curServerInfo.freeport + ",infoVo.freeip:" + curServerInfo.freeip);
					// The free-flow address is used only when the SDK flag is on, the server has
					// both freeip and freeport, and the flow info reports isFree 1. Otherwise
					// strURL and nServerPort are used.
					if (PlatSDKEventListening.IsOpenFreeFlag && !string.IsNullOrEmpty(curServerInfo.freeport) && !string.IsNullOrEmpty(curServerInfo.freeip) && TencentPluginMgr._freeFlowInfo != null && TencentPluginMgr._freeFlowInfo.isFree == 1)
					{
						Global.RootParams["serverip"] = curServerInfo.freeip;
						Global.RootParams["gameport"] = string.Empty + curServerInfo.freeport;
						Global.RootParams["loginport"] = string.Empty + curServerInfo.freeport;
					}
					else
					{
						Global.RootParams["serverip"] = curServerInfo.strURL;
						Global.RootParams["gameport"] = string.Empty + curServerInfo.nServerPort;
						Global.RootParams["loginport"] = string.Empty + curServerInfo.nServerPort;
					}
					if (Global.Data.ServerData != null)
					{
						Global.Data.ServerData.LastServer = curServerInfo;
					}
					// The saved "NewLastServerInfoID" key is separate from the "LastServerInfoID"
					// key that GetData reads as a fallback.
					PlayerPrefs.SetInt("NewLastServerInfoID", curServerInfo.nServerID);
					RecordSelectServerID = curServerInfo.nServerID;
					Global.Data.GameServerID = curServerInfo.nServerID;
					if (MainGame.IsGloudUpdate && MainGame._current != null)
					{
						// The second CheckAndUpdateVersion argument follows IsReLoad. In the
						// reload case the callback clears IsReLoad before calling LoginGame again,
						// so the second pass connects instead of updating again.
						if (IsReLoad)
						{
							Super.ShowLoginGrayUpdate(MainGame._current.Stage, delegate
							{
								IsReLoad = false;
								if (Super.GetUpdateGameInstance != null)
								{
									Super.GetUpdateGameInstance.NextStep = null;
									Super.SetUpdateGameToNull();
								}
								LoginGame();
							});
							if (Super.GetUpdateGameInstance != null)
							{
								Super.GetUpdateGameInstance.CheckAndUpdateVersion(true, true);
							}
						}
						else
						{
							Super.ShowLoginGrayUpdate(MainGame._current.Stage, delegate
							{
								if (Super.GetUpdateGameInstance != null)
								{
									Super.GetUpdateGameInstance.NextStep = null;
									Super.SetUpdateGameToNull();
								}
								ConnectToLoginServer();
							});
							if (Super.GetUpdateGameInstance != null)
							{
								Super.GetUpdateGameInstance.CheckAndUpdateVersion(true, false);
							}
						}
					}
					else
					{
						ConnectToLoginServer();
					}
				}
				else
				{
					// Login was pressed with no server chosen, so the list is fetched again;
					// RefreshByServerData will pick a server when it arrives.
					DebugOutLogFile.OutLog(TMLocalization.Get("STR_WANJIADIANJIKAISHI6388"));
					if ((bool)MainGame._current)
					{
						MainGame._current.StartCoroutine(GetData());
					}
				}
			}
			else if (CurServerInfoVO != null)
			{
				// 游戏自己的账号: 角色管理带着账号和密码连登录服务器(命令1), 通过后连选中区的游戏服务器
				Global.RootParams["serverip"] = CurServerInfoVO.strURL;
				Global.RootParams["gameport"] = string.Empty + CurServerInfoVO.nServerPort;
				Global.RootParams["loginport"] = string.Empty + CurServerInfoVO.nServerPort;
				Global.Data.GameServerID = CurServerInfoVO.nServerID;
				Global.g_bReconnRoleManager = true;
				Super.OnGameServerLoginSuccess();
			}
		}

		/// <summary>
		/// Inside China only the start time is shown. With Context.IsHaiwai the start time, end
		/// time and maintenance text are joined with newlines. The box has no buttons.
		/// </summary>
		private void ShowWeiHuMsgBox(BuffServerInfo infoVo)
		{
			string empty = string.Empty;
			empty = ((!Context.IsHaiwai) ? infoVo.strMaintainStarTime : TMTools.GetStringWithSplitStr("\n", string.Format(TMLocalization.Get("STR_WeiHu_StartTime"), infoVo.strMaintainStarTime), string.Format(TMLocalization.Get("STR_WeiHu_EndTime"), infoVo.strMaintainTerminalTime), infoVo.strMaintainTxt));
			MsgBoxUILogic.MsgBoxStyle msgBoxStyle = new MsgBoxUILogic.MsgBoxStyle();
			msgBoxStyle.ContentTxtAlign = NGUIText.Alignment.Center;
			msgBoxStyle.BtnType = MsgBoxUILogic.MsgBoxBtnType.None;
			DalbeNo.MessageBox(empty, null, null, msgBoxStyle);
		}

		/// <summary>
		/// Starts the login-server connection. The result comes later through SocketConnect.
		/// </summary>
		public void ConnectToLoginServer()
		{
			// A fresh client with fresh handlers ensures that events from an earlier attempt
			// cannot reach this one.
			ResetTCPClient();
			UserControl_Loaded();
			string xapParamByName = Super.GetXapParamByName("serverip", "192.168.0.206");
			MyLoginIP = xapParamByName;
			Super.ShowNetWaiting(TMLocalization.Get("STR_Login_Connecting"), false);
			// The host comes from the serverip parameter that LoginGame set, with a built-in
			// default if it is missing. The port comes from Global.GetUserLoginPort.
			tcpClient.Connect(xapParamByName, Global.GetUserLoginPort());
			if (CurServerInfoVO != null)
			{
				MUDebug.Log(string.Format("---------------connect       ip:{0} port:{1}  sername:{2}", xapParamByName, Global.GetUserLoginPort(), CurServerInfoVO.strServerName));
			}
			else
			{
				MUDebug.Log(string.Format("---------------connect       CurServerInfoVO==NULL"));
			}
		}

		/// <summary>
		/// Each call adds the handlers again, so it must run once per client instance;
		/// ConnectToLoginServer calls it right after ResetTCPClient. When OpenConnectStrategy is 1,
		/// the strategy handler is added first and so runs before SocketConnect.
		/// </summary>
		private void UserControl_Loaded()
		{
			bool flag = ConfigSystemParam.GetSystemParamIntNumByName("OpenConnectStrategy") == 1;
			if (flag)
			{
				tcpClient.SocketConnect += ConnectStrategy.Instance.ProcessSockect;
			}
			tcpClient.SocketConnect += SocketConnect;
		}

		/// <summary>
		/// Socket events are handled on the main thread through MainGame.QueueOnMainThread, since
		/// every case touches UI. 0 is the connect result, 1 a send failure, 3 a disconnect, 4 the
		/// login reply and 2 is ignored. Any other type throws.
		/// </summary>
		private void SocketConnect(object sender, MUSocketConnectEventArgs e)
		{
			MainGame.QueueOnMainThread(delegate
			{
				switch (e.NetSocketType)
				{
				case 0:
					if (e.Error == "Success")
					{
						string value = string.Empty;
						byte[] array = null;
						int num = -1;
						string value2 = Global.StringReplaceAll(Super.GetXapParamByName("uid"), ":", string.Empty);
						string value3 = Global.StringReplaceAll(Super.GetXapParamByName("n"), ":", string.Empty);
						string text = Global.StringReplaceAll(Super.GetXapParamByName("t"), ":", string.Empty);
						string value4 = Global.StringReplaceAll(Super.GetXapParamByName("cm"), ":", string.Empty);
						string value5 = Global.StringReplaceAll(Super.GetXapParamByName("token"), ":", string.Empty);
						num = 28;
						int zoneID = GetZoneID();
						// The payload joins the constant 20140624, uid, n, t, cm, token and zone
						// id with ':'. For a zone id of 5 it ends in ":5", and with no last server
						// it ends in ":-1". It is sent UTF-8 encoded with command id 28.
						value = TMTools.GetStringWithSplitStr(":", 20140624, value2, value3, text, value4, value5, zoneID);
						array = new UTF8Encoding().GetBytes(value);
						TCPOutPacket packet = new TCPOutPacket();
						packet.PacketCmdID = (short)num;
						packet.FinalWriteData(array, 0, array.Length);
						tcpClient.SendData(packet);
					}
					else
					{
						ActiveDisconnect = true;
						Super.HideNetWaiting();
						DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_Login_ConnectError"), null, false);
						// After a failed connect the server list is fetched again without
						// refreshing the labels, but only if the panel is still active.
						if (this != null && NGUITools.GetActive(aTmUIPanel) && (bool)MainGame._current)
						{
							MainGame._current.StartCoroutine(GetData(false));
						}
					}
					break;
				case 1:
					ActiveDisconnect = true;
					Super.HideNetWaiting();
					DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_Login_SendUserInfoError"), null, false);
					break;
				case 3:
					GScene.ServerStopGame();
					if (this != null && NGUITools.GetActive(aTmUIPanel) && (bool)MainGame._current)
					{
						MainGame._current.StartCoroutine(GetData());
					}
					// The disconnect box appears only for drops this side did not start; a failed
					// connect or a finished login has already set ActiveDisconnect.
					if (!ActiveDisconnect)
					{
						Super.HideNetWaiting();
						DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_Common_DisConnect"), null, false);
					}
					break;
				case 4:
					ActiveDisconnect = true;
					// fields[0] is either an error code ("-1" user, "-2" version, -11008 server
					// choice) or the user id. On success fields 1 and 2 are the name and token,
					// and a fourth field, if present, is the adult flag.
					tcpClient.Disconnect(SocketShutdown.Both);
					if ("-1" == e.fields[0])
					{
						Super.HideNetWaiting();
						DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_Login_UserError"), null, false);
					}
					else if ("-2" == e.fields[0])
					{
						Super.HideNetWaiting();
						DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_Login_VersionError"), null, false);
					}
					else if ((-11008).ToString() == e.fields[0])
					{
						Super.HideNetWaiting();
						DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_FUWUQIXUANZECUO6389"), null, false);
					}
					else
					{
						Game.CurrentSession.UserID = e.fields[0];
						Game.CurrentSession.UserName = e.fields[1];
						Game.CurrentSession.UserToken = e.fields[2];
						if (e.fields.Length > 3)
						{
							Game.CurrentSession.UserIsAdult = Global.SafeConvertToInt32(e.fields[3]);
						}
						Super.HideNetWaiting();
						// The client is unhooked and destroyed because the game-server login takes
						// over. The panel is hidden by scaling it to zero, not closed, and the
						// opening music is stopped.
						tcpClient.SocketConnect -= SocketConnect;
						tcpClient.Destroy();
						tcpClient = null;
						LGQualityManager.ApplyLoaderSceneSettings();
						aTmUIPanel.transform.localScale = Vector3.zero;
						Super.OnGameServerLoginSuccess();
						TMAudioManager.Instance.StopSound("CG_Opening_BGM");
					}
					break;
				case 2:
					break;
				default:
					throw new Exception(TMLocalization.Get("错误的Socket操作类型"));
				}
			});
		}

		/// <summary>
		/// Pings each backup server-list IP in turn and keeps the one with the lowest measured
		/// time. With two IPs answering in 0.2 s and 0.1 s the second wins. The MaxWaitTryIPTime
		/// budget is shared by all pings, and once it runs out the whole result is thrown away,
		/// even a fast IP found earlier. Times come from Time.time, so they are only as fine as one
		/// frame.
		/// </summary>
		public static IEnumerator ProcessGetServerListBackUpIP()
		{
			if (Global.BackUpServerListIP != null && Global.BackUpServerListIP.Count > 0)
			{
				float curentTime = 0f;
				string minTimeIP = string.Empty;
				float minTime = float.MaxValue;
				bool timeout = false;
				for (int i = 0; i < Global.BackUpServerListIP.Count; i++)
				{
					Ping ping = new Ping(Global.BackUpServerListIP[i]);
					float startTime = Time.time;
					while (!ping.isDone)
					{
						if (curentTime > MaxWaitTryIPTime)
						{
							timeout = true;
							break;
						}
						curentTime += Time.deltaTime;
						yield return null;
					}
					if (timeout)
					{
						break;
					}
					float deltaTime = Time.time - startTime;
					if (deltaTime < minTime)
					{
						minTime = deltaTime;
						minTimeIP = Global.BackUpServerListIP[i];
					}
				}
				if (!timeout && !string.IsNullOrEmpty(minTimeIP))
				{
					mGetServerListIP = minTimeIP;
				}
			}
		}

		/// <summary>
		/// Does nothing when the client is already null.
		/// </summary>
		public void ResetTCPClient()
		{
			if (tcpClient != null)
			{
				tcpClient.Disconnect(SocketShutdown.Both);
				tcpClient.Destroy();
				tcpClient = new TCPClient(2);
			}
		}

		private void OpenUI()
		{
			LoadUIByPath(UIConst.UI_LOGIN_PATH);
			OpenForm();
		}

		/// <summary>
		/// Clears ServerData and posts the stored server ids to the user server-list endpoint. The
		/// reply's record and recommended lists become a new XuanFuServerData, with LastServer
		/// taken from the first record or else the first recommended entry. It then waits for
		/// GetAllDataOnly to copy live statuses, and after that handles any queued server choice.
		/// If the request fails, it retries once through the backup IP or else shows a quit box.
		/// </summary>
		public IEnumerator GetData(bool isRefreshUI = true)
		{
			Super.ShowNetWaiting();
			if (Global.Data.ServerData != null)
			{
				Global.Data.ServerData.Clear();
			}
			string url2 = string.Empty;
			if (mGetServerListState == GetServerListState.Normal)
			{
				url2 = Global.ServerListURL + "getuserserverlist.php";
			}
			else if (mGetServerListState == GetServerListState.ConnectWithIP)
			{
				url2 = "http://" + mGetServerListIP;
			}
			string uid = Global.StringReplaceAll(Super.GetXapParamByName("uid"), ":", string.Empty);
			if (string.IsNullOrEmpty(uid) || uid == "-1")
			{
				uid = "LastServerInfoID";
			}
			// The id list is read from the PlayerPrefs key named after the uid, which
			// GetRecordData writes. For uid "u1" the key is "u1". If that key is empty, a positive
			// LastServerInfoID int is used as a list of one.
			string iDListForLogin = PlayerPrefs.GetString(uid);
			if (string.IsNullOrEmpty(iDListForLogin))
			{
				int lastServerInfoID = PlayerPrefs.GetInt("LastServerInfoID");
				if (lastServerInfoID > 0)
				{
					iDListForLogin = lastServerInfoID.ToString();
				}
			}
			byte[] post = null;
			if (IsChangeJson)
			{
				if (mGetServerListState == GetServerListState.Normal)
				{
					url2 = Global.ServerListURL + "getuserserverlist.php";
				}
				else if (mGetServerListState == GetServerListState.ConnectWithIP)
				{
					url2 = "http://" + mGetServerListIP;
				}
				MUDebug.Log("ischangeJson=true url=" + url2);
				string lTime = TimeManager.GetCorrectLocalTime().ToString();
				// The MD5 of a fixed prefix joined to the local time string is sent with the same
				// time as lTime.
				string md5 = Server.Tools.MD5Helper.get_md5_string("YOUR_SERVER_LIST_SIGN_KEY" + lTime);
				string openid = Msdk.WGPlatformUnity.openId;
				string ptId = PlatSDKMgr.MSDKPlatId();
				string areaId = PlatSDKMgr.MSDKAreaId();
				Hashtable jsonHashTable = new Hashtable();
				jsonHashTable["lTime"] = lTime;
				jsonHashTable["strMD5"] = md5;
				jsonHashTable["strUID"] = openid;
				jsonHashTable["AppLevelUpVerCode"] = Global.AppLevelUpVerCode;
				jsonHashTable["AreaId"] = areaId;
				jsonHashTable["PtId"] = ptId;
				jsonHashTable["ServerIds"] = iDListForLogin;
				MUDebug.Log("@devA-------------------------------tb:" + MUJson.jsonEncode(jsonHashTable));
				post = Encoding.UTF8.GetBytes(MUJson.jsonEncode(jsonHashTable));
			}
			else
			{
				ClientServerListData clientServerListData = new ClientServerListData();
				clientServerListData.lTime = TimeManager.GetCorrectLocalTime();
				clientServerListData.strMD5 = Server.Tools.MD5Helper.get_md5_string("YOUR_SERVER_LIST_SIGN_KEY" + clientServerListData.lTime);
				clientServerListData.ServerIds = iDListForLogin;
				clientServerListData.PtId = PlatSDKMgr.MSDKPlatId();
				clientServerListData.AreaId = PlatSDKMgr.MSDKAreaId();
				post = DataHelperEx.ObjectToBytes(clientServerListData);
			}
			Dictionary<string, string> colHeads = new Dictionary<string, string>();
			colHeads.Add("Content-Type", "application/x-www-form-urlencoded");
			// The header is the byte length of the body, as a decimal string.
			colHeads.Add("Content-Length", post.Length + string.Empty);
			WWW www = new WWW(url2, post, colHeads);
			yield return www;
			MUDebug.Log("getseverdata url=" + url2);
			if (!string.IsNullOrEmpty(www.error))
			{
				MUDebug.Log("getserverlist wwwerror=" + www.error);
				Super.HideNetWaiting();
				GSDKGame.GetServerListEvent(false, -1);
				// Switches to the backup IP and restarts once, only when the request failed in
				// Normal state and a backup IP is known. Since the state stays ConnectWithIP, a
				// second failure falls through to the quit box.
				if (mGetServerListState == GetServerListState.Normal && !string.IsNullOrEmpty(mGetServerListIP))
				{
					mGetServerListState = GetServerListState.ConnectWithIP;
					if ((bool)MainGame._current)
					{
						StartCoroutine(GetData(), "LoginLogic.GetData");
					}
					yield break;
				}
				MsgBoxUILogic.MsgBoxStyle msbs = new MsgBoxUILogic.MsgBoxStyle();
				msbs.ContentTxtAlign = NGUIText.Alignment.Center;
				msbs.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
				DalbeNo.MessageBox(DalbeNo.GetStringByLocalization("STR_Common_NotConnected"), OnMsgBoxDisConnectYesClick, null, msbs);
				ChangeIdButtonIsClick = true;
			}
			else
			{
				BuffServerListDataEx listDataEx = www.bytes.BytesToObject<BuffServerListDataEx>(0, www.bytes.Length);
				MUDebug.Log("@devA--------------------------------------------------------www.bytes:" + ((www.bytes != null) ? www.bytes.Length : 0));
				// A reply that cannot be read drops any queued choice and reopens the change-ID
				// gate, so the screen is not left locked.
				if (listDataEx == null)
				{
					GSDKGame.GetServerListEvent(false, -2);
					Super.HideNetWaiting();
					WaitSelectServerInfo = null;
					ChangeIdButtonIsClick = true;
					MUDebug.LogError(url2 + ":没有找到远程的ServerList.xml:listDataEx == null" + (listDataEx == null));
					if (listDataEx != null)
					{
						MUDebug.LogError(url2 + ":没有找到远程的ServerList.xml:listDataEx.RecommendListServerData == null:" + (listDataEx.RecommendListServerData == null));
						if (listDataEx.RecommendListServerData != null)
						{
							MUDebug.LogError(url2 + ":没有找到远程的ServerList.xml:listDataEx.RecommendListServerData.Count == 0:" + (listDataEx.RecommendListServerData.Count == 0));
						}
					}
				}
				else
				{
					Global.Data.ServerData = new XuanFuServerData();
					Global.Data.ServerData.RecordServerInfos = listDataEx.ListServerData;
					Global.Data.ServerData.RecommendServerInfos = listDataEx.RecommendListServerData;
					if (listDataEx.RecommendListServerData != null && listDataEx.RecommendListServerData.Count > 0)
					{
						Global.Data.ServerData.RecommendServer = listDataEx.RecommendListServerData[0];
						MUDebug.Log("@devA-----------------------------recomond:" + Global.Data.ServerData.RecommendServer.strServerName);
					}
					else
					{
						MUDebug.Log("@devA-----------------------------RecommendListServerData == null:" + Global.Data.ServerData.RecommendServer);
					}
					// The most recent record server is preferred as LastServer, with the first
					// recommended server next.
					if (listDataEx.ListServerData != null && listDataEx.ListServerData.Count > 0)
					{
						Global.Data.ServerData.LastServer = listDataEx.ListServerData[0];
					}
					else if (listDataEx.RecommendListServerData != null && listDataEx.RecommendListServerData.Count > 0)
					{
						Global.Data.ServerData.LastServer = listDataEx.RecommendListServerData[0];
					}
					if (Context.IsHaiwai)
					{
						Global.Data.ServerData.ClientInfo = Global.SafeConvertToInt32(listDataEx.ClientInfo);
						MUDebug.Log("listDataEx.ClientInfo:" + listDataEx.ClientInfo);
					}
					if (isRefreshUI)
					{
						RefreshByServerData();
					}
					Super.HideNetWaiting();
					GSDKGame.GetServerListEvent(true, -1);
					www.Dispose();
					www = null;
					Dictionary<string, string> eventInfo = new Dictionary<string, string>();
					eventInfo.Add("serverid", Global.Data.GameServerID + string.Empty);
					eventInfo.Add("openid", WGPlatformUnity.openId);
					Msdk.WGPlatform.Instance.WGReportEvent("selectserver", eventInfo);
					if ((bool)MainGame._current)
					{
						// Waits for the full list so statuses are copied before the queued
						// server's id is checked.
						yield return MainGame._current.StartCoroutine(GetAllDataOnly());
					}
					if (WaitSelectServerInfo != null)
					{
						// The queued server is used only if the full list still has its id. Either
						// way the queue is cleared and the change-ID gate opened.
						if (Global.Data != null && Global.Data.ServerData != null && Global.Data.ServerData.GetServerInfo(WaitSelectServerInfo.nServerID) != null)
						{
							SetCurServerInfo(WaitSelectServerInfo);
							OnLoginBtnClick(null);
						}
						WaitSelectServerInfo = null;
						ChangeIdButtonIsClick = true;
					}
					else if (Context.IsHaiwai)
					{
						QMQJJava.MellaliaReport(6, PlatSDKMgr._uid);
					}
				}
			}
		}

		private void OnMsgBoxDisConnectYesClick(GameObject go)
		{
			Application.Quit();
		}

		/// <summary>
		/// Picks LastServer, or else RecommendServer. If both are missing the current choice stays
		/// as it was.
		/// </summary>
		private void RefreshByServerData()
		{
			if (Global.Data.ServerData == null)
			{
				return;
			}
			if (Global.Data.ServerData.LastServer != null)
			{
				SetCurServerInfo(Global.Data.ServerData.LastServer);
			}
			else if (Global.Data.ServerData.RecommendServer != null)
			{
				SetCurServerInfo(Global.Data.ServerData.RecommendServer);
			}
		}

		/// <summary>
		/// A status 7 server always brings up the maintenance box. The choice and labels change
		/// only while the window is open, so calls made after Close leave CurServerInfoVO
		/// unchanged.
		/// </summary>
		public void SetCurServerInfo(BuffServerInfo serverVO)
		{
			if (serverVO != null)
			{
				if (serverVO.mStatus == 7)
				{
					ShowWeiHuMsgBox(serverVO);
				}
				if (isOpen())
				{
					CurServerInfoVO = serverVO;
					m_TextServerName.text = serverVO.strServerName;
					if (serverVO.mStatus == 7)
					{
						ShowWeiHuMsgBox(serverVO);
						m_TextServerState.text = GetStrByServerHotState(serverVO.mStatus, true);
					}
					else
					{
						m_TextServerState.text = GetStrByServerHotState(serverVO.mStatus, true);
					}
				}
			}
		}

		public void SetCurServerInfoNull()
		{
			CurServerInfoVO = null;
			m_TextServerName.text = TMLocalization.Get("STR_Common_None");
		}

		/// <summary>
		/// Maps a server status to a label text and icon. 7 gives STR_Login_WeiHu in colour 878787,
		/// 5 or 6 gives STR_Login_ChangTong in 3eb431, and 4 gives STR_Login_YongJi in e0a11a. 1 to
		/// 3 gives STR_Login_FanMang in 9e2d1e, and any other value falls back to the 5 or 6
		/// result. withColor wraps the text in NGUI colour tags, for example "[e0a11a]…[-]" for 4.
		/// </summary>
		private string GetStrByServerHotState(int value, bool withColor = false)
		{
			resetServerIconState(value);
			if (value == 7)
			{
				return withColor ? ("[878787]" + TMLocalization.Get("STR_Login_WeiHu") + "[-]") : TMLocalization.Get("STR_Login_WeiHu");
			}
			if (value == 6 || value == 5)
			{
				return withColor ? ("[3eb431]" + TMLocalization.Get("STR_Login_ChangTong") + "[-]") : TMLocalization.Get("STR_Login_ChangTong");
			}
			if (value == 4)
			{
				return withColor ? ("[e0a11a]" + TMLocalization.Get("STR_Login_YongJi") + "[-]") : TMLocalization.Get("STR_Login_YongJi");
			}
			if (value == 3 || value == 2 || value == 1)
			{
				return withColor ? ("[9e2d1e]" + TMLocalization.Get("STR_Login_FanMang") + "[-]") : TMLocalization.Get("STR_Login_FanMang");
			}
			return withColor ? ("[3eb431]" + TMLocalization.Get("STR_Login_ChangTong") + "[-]") : TMLocalization.Get("STR_Login_ChangTong");
		}

		/// <summary>
		/// Hides the state label and leaves exactly one of the hong, huang, lv and hui children
		/// active, using the same status groups as GetStrByServerHotState.
		/// </summary>
		private void resetServerIconState(int value)
		{
			m_TextServerState.gameObject.SetActive(false);
			GameObject stateSpr = m_StateSpr;
			if (value == 7)
			{
				stateSpr.transform.Find("hong").gameObject.SetActive(false);
				stateSpr.transform.Find("huang").gameObject.SetActive(false);
				stateSpr.transform.Find("lv").gameObject.SetActive(false);
				stateSpr.transform.Find("hui").gameObject.SetActive(true);
			}
			else if (value == 6 || value == 5)
			{
				stateSpr.transform.Find("hong").gameObject.SetActive(false);
				stateSpr.transform.Find("huang").gameObject.SetActive(false);
				stateSpr.transform.Find("lv").gameObject.SetActive(true);
				stateSpr.transform.Find("hui").gameObject.SetActive(false);
			}
			else if (value == 4)
			{
				stateSpr.transform.Find("hong").gameObject.SetActive(false);
				stateSpr.transform.Find("huang").gameObject.SetActive(true);
				stateSpr.transform.Find("lv").gameObject.SetActive(false);
				stateSpr.transform.Find("hui").gameObject.SetActive(false);
			}
			else if (value == 3 || value == 2 || value == 1)
			{
				stateSpr.transform.Find("hong").gameObject.SetActive(true);
				stateSpr.transform.Find("huang").gameObject.SetActive(false);
				stateSpr.transform.Find("lv").gameObject.SetActive(false);
				stateSpr.transform.Find("hui").gameObject.SetActive(false);
			}
			else
			{
				stateSpr.transform.Find("hong").gameObject.SetActive(false);
				stateSpr.transform.Find("huang").gameObject.SetActive(false);
				stateSpr.transform.Find("lv").gameObject.SetActive(true);
				stateSpr.transform.Find("hui").gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Runs Init3DMap as a coroutine on the given behaviour, so it outlives this window unless
		/// the returned handle is stopped.
		/// </summary>
		public static Coroutine LoadLoginScene<T>(TTMonoBehaviour ttMono, Action actLoadFinish)
		{
			return ttMono.StartCoroutine(Init3DMap(actLoadFinish));
		}

		/// <summary>
		/// The login map bundle is loaded once and kept in Global.Login3DBakMapLoader. If WWW gives
		/// no bundle, the bytes go through Program.DecryptSceneData and are loaded from memory,
		/// with timings written to TestGUIData. The scene is loaded only when this call loaded the
		/// bundle, so with a cached bundle it is not loaded again. The callback runs in every case,
		/// failure included.
		/// </summary>
		private static IEnumerator Init3DMap(Action actLoadFinish)
		{
			bool initScene = false;
			if (null == Global.Login3DBakMapLoader)
			{
				float begin = Time.realtimeSinceStartup;
				WWW www = new WWW(PathUtils.WebPath(string.Format("Map/{0}", "000a_denglu.unity3d")));
				CubeApmAgent.MarkLoadlevel("000a_denglu.unity3d");
				yield return www;
				if (!string.IsNullOrEmpty(www.error))
				{
				}
				else if (www.assetBundle != null)
				{
					Global.Login3DBakMapLoader = www.assetBundle;
				}
				else
				{
					byte[] decryptDate = Program.DecryptSceneData(www.bytes);
					TestGUIData.DecryptName = "000a_denglu.unity3d";
					TestGUIData.DecryptBeginTime = Time.realtimeSinceStartup - begin;
					AssetBundleCreateRequest ABCR = AssetBundle.LoadFromMemoryAsync(decryptDate);
					yield return ABCR;
					TestGUIData.DecryptEndTime = Time.realtimeSinceStartup - begin;
					Global.Login3DBakMapLoader = ABCR.assetBundle;
				}
				if (null != Global.Login3DBakMapLoader)
				{
					initScene = true;
				}
				www.Dispose();
				www = null;
			}
			if (initScene)
			{
				if (CameraShake.Instance != null)
				{
					CameraShake.Instance.StopShake();
				}
				LoadingMapUILogic.ClearSpeicalMapEffect();
				string levelName = "000a_denglu";
				AsyncOperation o = SceneManager.LoadSceneAsync(levelName);
				yield return o;
				CubeApmAgent.MarkLoadlevelCompleted();
			}
			if (actLoadFinish != null)
			{
				actLoadFinish();
			}
		}

		/// <summary>
		/// Returns at once if the full list is already present. Otherwise it fetches it and, when
		/// IsAllPause is set, builds ServerCount entries numbered from 1, all with status 7 and the
		/// shared maintenance texts. Then it copies each server's live status by id onto the
		/// recommended, record, last and recommended-server entries. If ServerInfos has id 12 at
		/// status 4 and LastServer is id 12 at status 6, LastServer becomes 4.
		/// </summary>
		private IEnumerator GetAllDataOnly()
		{
			if (Global.Data != null && Global.Data.ServerData != null && Global.Data.ServerData.ServerInfos != null && Global.Data.ServerData.ServerInfos.Count > 0)
			{
				yield break;
			}
			Super.ShowNetWaiting();
			string url2 = Global.ServerListURL + "getserverlist.aspx";
			byte[] post = null;
			if (IsChangeJson)
			{
				url2 = Global.ServerListURL + "getserverlist.php";
				string uid = Global.StringReplaceAll(Super.GetXapParamByName("uid"), ":", string.Empty);
				string lTime = TimeManager.GetCorrectLocalTime().ToString();
				string md5 = Server.Tools.MD5Helper.get_md5_string("YOUR_SERVER_LIST_SIGN_KEY" + lTime.ToString());
				string ptId = PlatSDKMgr.MSDKPlatId().ToString();
				string AreaId = PlatSDKMgr.MSDKAreaId().ToString();
				Hashtable jsonHashTable = new Hashtable();
				jsonHashTable["lTime"] = lTime;
				jsonHashTable["strMD5"] = md5;
				jsonHashTable["strUID"] = uid;
				jsonHashTable["AppLevelUpVerCode"] = Global.AppLevelUpVerCode;
				jsonHashTable["AreaId"] = AreaId;
				jsonHashTable["PtId"] = ptId;
				jsonHashTable["ServerIds"] = string.Empty;
				post = Encoding.UTF8.GetBytes(MUJson.jsonEncode(jsonHashTable));
			}
			else
			{
				ClientServerListData uCData = new ClientServerListData();
				string uid2 = Global.StringReplaceAll(Super.GetXapParamByName("uid"), ":", string.Empty);
				uCData.strUID = uid2;
				uCData.lTime = TimeManager.GetCorrectLocalTime();
				uCData.strMD5 = Server.Tools.MD5Helper.get_md5_string("YOUR_SERVER_LIST_SIGN_KEY" + uCData.lTime.ToString());
				uCData.PtId = PlatSDKMgr.MSDKPlatId();
				uCData.AreaId = PlatSDKMgr.MSDKAreaId();
				post = DataHelperEx.ObjectToBytes(uCData);
			}
			Dictionary<string, string> colHeads = new Dictionary<string, string>();
			colHeads.Add("Content-Type", "application/x-www-form-urlencoded");
			colHeads.Add("Content-Length", post.Length + string.Empty);
			WWW www = new WWW(url2, post, colHeads);
			MUDebug.Log(string.Format("ServerListURL GetServerList:{0}", url2));
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Super.HideNetWaiting();
				DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_YONGSHININDEWANGLUO3338"), delegate
				{
					Debug.Log("Call Application Quit  " + new StackTrace().ToString());
					MellaliaSdkTools.CloseApp();
				}, false);
			}
			else if (Global.Data != null && Global.Data.ServerData != null)
			{
				BuffServerListData listDataEx = www.bytes.BytesToObject<BuffServerListData>(0, www.bytes.Length);
				if (listDataEx != null)
				{
					Global.Data.ServerData.zhuanShuInfo = listDataEx.ListZhuanShuData;
					if (!listDataEx.IsAllPause)
					{
						if (listDataEx.listServerData.Count == 0)
						{
							Super.HideNetWaiting();
						}
						if (listDataEx != null)
						{
							Global.Data.ServerData.ServerInfos = listDataEx.listServerData;
						}
					}
					else
					{
						List<BuffServerInfo> list = new List<BuffServerInfo>();
						int serverCount = listDataEx.ServerCount;
						for (int j = 0; j < serverCount; j++)
						{
							BuffServerInfo buffServerInfo = new BuffServerInfo();
							buffServerInfo.strServerName = string.Format(TMLocalization.Get("STR_Login_ServerName"), j + 1);
							buffServerInfo.strMaintainTxt = listDataEx.strMaintainTxt;
							buffServerInfo.strMaintainStarTime = listDataEx.strMaintainStarTime;
							buffServerInfo.strMaintainTerminalTime = listDataEx.strMaintainTerminalTime;
							buffServerInfo.nOnlineNum = 0;
							buffServerInfo.mStatus = 7;
							buffServerInfo.nServerID = j + 1;
							buffServerInfo.nServerOrder = j + 1;
							list.Add(buffServerInfo);
						}
						Global.Data.ServerData.ServerInfos = list;
					}
				}
				if (Global.Data.ServerData.ServerInfos != null)
				{
					int count = Global.Data.ServerData.ServerInfos.Count;
					int i2;
					for (i2 = 0; i2 < count; i2++)
					{
						if (Global.Data.ServerData.RecommendServerInfos != null && Global.Data.ServerData.RecommendServerInfos.Count > 0)
						{
							for (int num = 0; num < Global.Data.ServerData.RecommendServerInfos.Count; num++)
							{
								if (Global.Data.ServerData.RecommendServerInfos[num].nServerID == Global.Data.ServerData.ServerInfos[i2].nServerID)
								{
									Global.Data.ServerData.RecommendServerInfos[num].mStatus = Global.Data.ServerData.ServerInfos[i2].mStatus;
								}
							}
						}
						if (Global.Data.ServerData.RecordServerInfos != null && Global.Data.ServerData.RecordServerInfos.Count > 0)
						{
							for (int k = 0; k < Global.Data.ServerData.RecordServerInfos.Count; k++)
							{
								if (Global.Data.ServerData.RecordServerInfos[k].nServerID == Global.Data.ServerData.ServerInfos[i2].nServerID)
								{
									Global.Data.ServerData.RecordServerInfos[k].mStatus = Global.Data.ServerData.ServerInfos[i2].mStatus;
								}
							}
						}
						if (Global.Data.ServerData.LastServer != null && Global.Data.ServerData.LastServer.nServerID == Global.Data.ServerData.ServerInfos[i2].nServerID)
						{
							Global.Data.ServerData.LastServer.mStatus = Global.Data.ServerData.ServerInfos[i2].mStatus;
						}
						if (Global.Data.ServerData.RecommendServer != null && Global.Data.ServerData.RecommendServer.nServerID == Global.Data.ServerData.ServerInfos[i2].nServerID)
						{
							Global.Data.ServerData.RecommendServer.mStatus = Global.Data.ServerData.ServerInfos[i2].mStatus;
						}
					}
				}
				www.Dispose();
				www = null;
				Super.HideNetWaiting();
			}
		}

		/// <summary>
		/// Always fetches the full list, unlike GetAllDataOnly, and copies statuses the same way.
		/// Then it opens the select-server window, shows its friend view when asked, and sets
		/// DPSelectedItem. Event id 1 reselects from ServerData and 2 selects the server sent in
		/// e.Data. Id 3 fetches again through ShowXuanFuFirstPart, and also fetches the user list
		/// again when the recommended server's nStatus is 1, 2 or 3.
		/// </summary>
		private IEnumerator GetAllData(bool isClickMyFriend = false)
		{
			Super.ShowNetWaiting();
			string url2 = Global.ServerListURL + "getserverlist.aspx";
			byte[] post = null;
			if (IsChangeJson)
			{
				url2 = Global.ServerListURL + "getserverlist.php";
				string uid = Global.StringReplaceAll(Super.GetXapParamByName("uid"), ":", string.Empty);
				string lTime = TimeManager.GetCorrectLocalTime().ToString();
				string md5 = Server.Tools.MD5Helper.get_md5_string("YOUR_SERVER_LIST_SIGN_KEY" + lTime.ToString());
				string ptId = PlatSDKMgr.MSDKPlatId().ToString();
				string AreaId = PlatSDKMgr.MSDKAreaId().ToString();
				Hashtable jsonHashTable = new Hashtable();
				jsonHashTable["lTime"] = lTime;
				jsonHashTable["strMD5"] = md5;
				jsonHashTable["strUID"] = uid;
				jsonHashTable["AppLevelUpVerCode"] = Global.AppLevelUpVerCode;
				jsonHashTable["AreaId"] = AreaId;
				jsonHashTable["PtId"] = ptId;
				jsonHashTable["ServerIds"] = string.Empty;
				MUDebug.LogError("@devA---------------------------------tb getalldata:" + MUJson.jsonEncode(jsonHashTable));
				post = Encoding.UTF8.GetBytes(MUJson.jsonEncode(jsonHashTable));
			}
			else
			{
				ClientServerListData uCData = new ClientServerListData();
				string uid2 = Global.StringReplaceAll(Super.GetXapParamByName("uid"), ":", string.Empty);
				uCData.strUID = uid2;
				uCData.lTime = TimeManager.GetCorrectLocalTime();
				uCData.strMD5 = Server.Tools.MD5Helper.get_md5_string("YOUR_SERVER_LIST_SIGN_KEY" + uCData.lTime.ToString());
				uCData.PtId = PlatSDKMgr.MSDKPlatId();
				uCData.AreaId = PlatSDKMgr.MSDKAreaId();
				post = DataHelperEx.ObjectToBytes(uCData);
			}
			Dictionary<string, string> colHeads = new Dictionary<string, string>();
			colHeads.Add("Content-Type", "application/x-www-form-urlencoded");
			colHeads.Add("Content-Length", post.Length + string.Empty);
			WWW www = new WWW(url2, post, colHeads);
			MUDebug.Log(string.Format("ServerListURL GetServerList:{0}", url2));
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Super.HideNetWaiting();
				DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_YONGSHININDEWANGLUO3338"), delegate
				{
					Debug.Log("Call Application Quit  " + new StackTrace().ToString());
					MellaliaSdkTools.CloseApp();
				}, false);
			}
			else if (Global.Data != null && Global.Data.ServerData != null)
			{
				BuffServerListData listDataEx = www.bytes.BytesToObject<BuffServerListData>(0, www.bytes.Length);
				MUDebug.LogWarning("devA<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<<www.bytes:" + ((www.bytes != null) ? www.bytes.Length : 0));
				if (listDataEx != null)
				{
					MUDebug.LogWarning("@devA -------------------------------listDataEx != null");
					Global.Data.ServerData.zhuanShuInfo = listDataEx.ListZhuanShuData;
					if (Global.Data.ServerData.zhuanShuInfo != null)
					{
						MUDebug.Log("@devA-----------------------------zhuanShuInfo:" + Global.Data.ServerData.zhuanShuInfo.Count);
					}
					else
					{
						MUDebug.Log("@devA-----------------------------zhuanShuInfo == null");
					}
					if (!listDataEx.IsAllPause)
					{
						if (listDataEx.listServerData.Count == 0)
						{
							Super.HideNetWaiting();
						}
						if (listDataEx != null)
						{
							Global.Data.ServerData.ServerInfos = listDataEx.listServerData;
							MUDebug.Log("@devA----------------------------IsAllPause-ServerInfos:" + Global.Data.ServerData.ServerInfos.Count);
						}
					}
					else
					{
						List<BuffServerInfo> list = new List<BuffServerInfo>();
						int serverCount = listDataEx.ServerCount;
						for (int j = 0; j < serverCount; j++)
						{
							BuffServerInfo buffServerInfo = new BuffServerInfo();
							buffServerInfo.strServerName = string.Format(TMLocalization.Get("STR_Login_ServerName"), j + 1);
							buffServerInfo.strMaintainTxt = listDataEx.strMaintainTxt;
							buffServerInfo.strMaintainStarTime = listDataEx.strMaintainStarTime;
							buffServerInfo.strMaintainTerminalTime = listDataEx.strMaintainTerminalTime;
							buffServerInfo.nOnlineNum = 0;
							buffServerInfo.mStatus = 7;
							buffServerInfo.nServerID = j + 1;
							buffServerInfo.nServerOrder = j + 1;
							list.Add(buffServerInfo);
						}
						Global.Data.ServerData.ServerInfos = list;
						MUDebug.Log("@devA-----------------------------ServerInfos:" + Global.Data.ServerData.ServerInfos.Count);
					}
				}
				if (Global.Data.ServerData.ServerInfos != null)
				{
					int count = Global.Data.ServerData.ServerInfos.Count;
					int i2;
					for (i2 = 0; i2 < count; i2++)
					{
						if (Global.Data.ServerData.RecommendServerInfos != null && Global.Data.ServerData.RecommendServerInfos.Count > 0)
						{
							for (int num = 0; num < Global.Data.ServerData.RecommendServerInfos.Count; num++)
							{
								if (Global.Data.ServerData.RecommendServerInfos[num].nServerID == Global.Data.ServerData.ServerInfos[i2].nServerID)
								{
									Global.Data.ServerData.RecommendServerInfos[num].mStatus = Global.Data.ServerData.ServerInfos[i2].mStatus;
								}
							}
						}
						if (Global.Data.ServerData.RecordServerInfos != null && Global.Data.ServerData.RecordServerInfos.Count > 0)
						{
							for (int k = 0; k < Global.Data.ServerData.RecordServerInfos.Count; k++)
							{
								if (Global.Data.ServerData.RecordServerInfos[k].nServerID == Global.Data.ServerData.ServerInfos[i2].nServerID)
								{
									Global.Data.ServerData.RecordServerInfos[k].mStatus = Global.Data.ServerData.ServerInfos[i2].mStatus;
								}
							}
						}
						if (Global.Data.ServerData.LastServer != null && Global.Data.ServerData.LastServer.nServerID == Global.Data.ServerData.ServerInfos[i2].nServerID)
						{
							Global.Data.ServerData.LastServer.mStatus = Global.Data.ServerData.ServerInfos[i2].mStatus;
						}
						if (Global.Data.ServerData.RecommendServer != null && Global.Data.ServerData.RecommendServer.nServerID == Global.Data.ServerData.ServerInfos[i2].nServerID)
						{
							Global.Data.ServerData.RecommendServer.mStatus = Global.Data.ServerData.ServerInfos[i2].mStatus;
						}
					}
				}
				www.Dispose();
				www = null;
				Super.HideNetWaiting();
				DalbeNo.UI(E_UIWindows_Type.E_UIWindows_SelectServer, true, false, true, true);
				if (isClickMyFriend)
				{
					SelectServerLogic selectServerLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SelectServer) as SelectServerLogic;
					if (selectServerLogic != null && selectServerLogic.isOpen())
					{
						selectServerLogic.ChooseMyFriendState();
					}
				}
				SelectServerLogic.DPSelectedItem = delegate(object s, DPSelectedItemEventArgs e)
				{
					if (e.ID == 1)
					{
						RefreshByServerData();
					}
					else if (e.ID == 2)
					{
						BuffServerInfo serverVO = (BuffServerInfo)e.Data;
						SetCurServerInfo(serverVO);
					}
					else if (e.ID == 3)
					{
						if ((bool)MainGame._current)
						{
							MainGame._current.StartCoroutine(ShowXuanFuFirstPart(Super.MainWindowRoot));
						}
						if (Global.Data.ServerData != null && Global.Data.ServerData.RecommendServer != null)
						{
							bool flag = Global.Data.ServerData.RecommendServer.nStatus == 3 || Global.Data.ServerData.RecommendServer.nStatus == 2 || Global.Data.ServerData.RecommendServer.nStatus == 1;
							if (flag && (bool)MainGame._current)
							{
								MainGame._current.StartCoroutine(GetData(false));
							}
						}
					}
				};
			}
		}

		/// <summary>
		/// Fetches record data only when RemainRefreshTime has run down, then sets it to 30 and
		/// starts the one-second TickProc if it is not already running. The full list is fetched
		/// every time.
		/// </summary>
		public IEnumerator ShowXuanFuFirstPart(SpriteSL root)
		{
			if (Global.Data.ServerData == null)
			{
				yield return null;
			}
			if (Global.Data.ServerData != null)
			{
				if (RemainRefreshTime <= 0)
				{
					RemainRefreshTime = 30;
					if (!aTmUIPanel.IsInvoking("TickProc"))
					{
						aTmUIPanel.InvokeRepeating("TickProc", 0f, 1f);
					}
					if ((bool)MainGame._current)
					{
						MainGame._current.StartCoroutine(GetRecordData());
					}
				}
				if ((bool)MainGame._current)
				{
					MainGame._current.StartCoroutine(GetAllData());
				}
			}
		}

		/// <summary>
		/// Throws away the current server data and waits for a fresh user list before running
		/// ShowXuanFuFirstPart.
		/// </summary>
		public IEnumerator ShowXuanFuFirstPartEx(SpriteSL root)
		{
			Global.Data.ServerData = null;
			if ((bool)MainGame._current)
			{
				yield return MainGame._current.StartCoroutine(GetData(false));
			}
			if (Global.Data.ServerData == null)
			{
				yield return null;
			}
			if ((bool)MainGame._current)
			{
				MainGame._current.StartCoroutine(ShowXuanFuFirstPart(root));
			}
		}

		/// <summary>
		/// Needs a platform uid; without one ("" or "-1") it only shows a notice. Step one gets the
		/// player's server id text and stores it in PlayerPrefs under the uid, for GetData to read.
		/// Step two posts that text to the user server-list endpoint and puts the returned list
		/// into RecordServerInfos. A failure in step one ends quietly, while a failure in step two
		/// offers only to close the app.
		/// </summary>
		public IEnumerator GetRecordData()
		{
			string uid = Global.StringReplaceAll(Super.GetXapParamByName("uid"), ":", string.Empty);
			if (string.IsNullOrEmpty(uid) || uid == "-1")
			{
				Super.ShowMessageBoxEx(Global.MainStage, 0, TMLocalization.Get("STR_NOTICE"), TMLocalization.Get("STR_ZANWEIDENGLUPINGTAI3340"), -1, -1, -1, -1, false);
				yield break;
			}
			Super.ShowNetWaiting();
			string url2 = Global.ServerListURLSecond + "getuserserverid.aspx";
			byte[] post = null;
			if (IsChangeJson)
			{
				url2 = Global.ServerListURLSecond + "getuserserverid.php";
				string lTime = TimeManager.GetCorrectLocalTime().ToString();
				string md5 = MD5Helper.get_md5_string("YOUR_SERVER_LIST_SIGN_KEY" + lTime);
				string ptId = PlatSDKMgr.MSDKPlatId();
				string AreaId = PlatSDKMgr.MSDKAreaId();
				Hashtable jsonHashTable = new Hashtable();
				jsonHashTable["lTime"] = lTime;
				jsonHashTable["strMD5"] = md5;
				jsonHashTable["strUID"] = uid;
				jsonHashTable["AreaId"] = AreaId;
				jsonHashTable["PtId"] = ptId;
				jsonHashTable["ServerIds"] = string.Empty;
				post = Encoding.UTF8.GetBytes(MUJson.jsonEncode(jsonHashTable));
			}
			else
			{
				ClientServerListData uCData = new ClientServerListData();
				uCData.strUID = uid;
				uCData.lTime = TimeManager.GetCorrectLocalTime();
				uCData.strMD5 = MD5Helper.get_md5_string("YOUR_SERVER_LIST_SIGN_KEY" + uCData.lTime);
				uCData.PtId = PlatSDKMgr.MSDKPlatId();
				uCData.AreaId = PlatSDKMgr.MSDKAreaId();
				post = DataHelperEx.ObjectToBytes(uCData);
			}
			Dictionary<string, string> colHeads = new Dictionary<string, string>();
			colHeads.Add("Content-Type", "application/x-www-form-urlencoded");
			colHeads.Add("Content-Length", post.Length + string.Empty);
			WWW www = new WWW(url2, post, colHeads);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Super.HideNetWaiting();
				yield break;
			}
			string text = www.text;
			if (string.IsNullOrEmpty(text))
			{
				Super.HideNetWaiting();
				yield break;
			}
			PlayerPrefs.SetString(uid, text);
			www.Dispose();
			www = null;
			url2 = Global.ServerListURL + "getuserserverlist.php";
			if (IsChangeJson)
			{
				url2 = Global.ServerListURL + "getuserserverlist.php";
				string lTime2 = TimeManager.GetCorrectLocalTime().ToString();
				string md2 = MD5Helper.get_md5_string("YOUR_SERVER_LIST_SIGN_KEY" + lTime2);
				string PtId2 = PlatSDKMgr.MSDKPlatId();
				string AreaId2 = PlatSDKMgr.MSDKAreaId();
				Hashtable jsonHashTable2 = new Hashtable();
				jsonHashTable2["lTime"] = lTime2;
				jsonHashTable2["strMD5"] = md2;
				jsonHashTable2["strUID"] = string.Empty;
				jsonHashTable2["AreaId"] = AreaId2;
				jsonHashTable2["AppLevelUpVerCode"] = Global.AppLevelUpVerCode;
				jsonHashTable2["PtId"] = PtId2;
				jsonHashTable2["ServerIds"] = text;
				post = Encoding.UTF8.GetBytes(MUJson.jsonEncode(jsonHashTable2));
			}
			else
			{
				ClientServerListData uCData2 = new ClientServerListData();
				uCData2.lTime = TimeManager.GetCorrectLocalTime();
				uCData2.strMD5 = MD5Helper.get_md5_string("YOUR_SERVER_LIST_SIGN_KEY" + uCData2.lTime);
				uCData2.PtId = PlatSDKMgr.MSDKPlatId();
				uCData2.AreaId = PlatSDKMgr.MSDKAreaId();
				uCData2.ServerIds = text;
				post = DataHelperEx.ObjectToBytes(uCData2);
			}
			colHeads["Content-Type"] = "application/x-www-form-urlencoded";
			colHeads["Content-Length"] = post.Length + string.Empty;
			www = new WWW(url2, post, colHeads);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Super.HideNetWaiting();
				DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_YONGSHININDEWANGLUO3341"), delegate
				{
					Debug.Log("Call Application Quit  " + new StackTrace().ToString());
					MellaliaSdkTools.CloseApp();
				}, false);
				yield break;
			}
			BuffServerListDataEx listDataEx = www.bytes.BytesToObject<BuffServerListDataEx>(0, www.bytes.Length);
			if (listDataEx == null || listDataEx.RecommendListServerData == null || listDataEx.RecommendListServerData.Count == 0)
			{
				Super.HideNetWaiting();
			}
			if (listDataEx != null)
			{
				Global.Data.ServerData.RecordServerInfos = listDataEx.ListServerData;
			}
			www.Dispose();
			www = null;
			Super.HideNetWaiting();
		}

		/// <summary>
		/// Called every second. Starting from 30, the 30th tick leaves 0 and the 31st leaves -1,
		/// which cancels the repeat; ShowXuanFuFirstPart accepts both 0 and -1 as ready.
		/// </summary>
		protected void TickProc()
		{
			RemainRefreshTime--;
			if (RemainRefreshTime < 0)
			{
				aTmUIPanel.CancelInvoke("TickProc");
			}
		}

		public static void DestroyLogin3Map()
		{
			if (null != Global.Login3DBakMapLoader)
			{
				// Unload(false) frees the bundle but keeps objects already loaded from it. The
				// camera colour and ambient light are reset only if an object tagged MainCamera
				// exists.
				Global.Login3DBakMapLoader.Unload(false);
				Global.Login3DBakMapLoader = null;
				GameObject gameObject = GameObject.FindWithTag("MainCamera");
				if (null != gameObject)
				{
					Global.MainCamera.backgroundColor = Color.black;
					RenderSettings.ambientLight = new Color(1f, 1f, 1f);
				}
			}
		}

		/// <summary>
		/// Gives the LastServer id for the login packet, or -1 when there is no server data or no
		/// last server.
		/// </summary>
		public static int GetZoneID()
		{
			int result = -1;
			if (Global.Data != null && Global.Data.ServerData != null && Global.Data.ServerData.LastServer != null)
			{
				result = Global.Data.ServerData.LastServer.nServerID;
			}
			return result;
		}
	}
}
