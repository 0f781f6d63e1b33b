/*
 * Runs the role-management stage between account login and entering the game world. When its UI
 * finishes loading, it either signs in again with the login server over a TCPClient, or goes
 * straight to connecting GameInstance.Game to the game server. Login-server events arrive in
 * SocketConnect, and game-server events arrive in GameSocketFailed, GameSocketSuccess and
 * GameSocketCommand; each of them queues its work onto the main thread through
 * MainGame.QueueOnMainThread. Replies fill the select-role and create-role windows, open the
 * waiting-queue and delete-role windows, and on the final role-data reply set up the session and
 * many game managers. Failure paths unhook the game handlers, replace GameInstance.Game with a new
 * TCPGame and return to the login window that matches the login mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UnityEngine;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Scene;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network.Tools;
using AldaRix.GameEngine.Network.Protocol;
using AldaRix.JavaPlugins;
using Server.Tools;
using Server.Data;
using Msdk;

/// <summary>
/// A TMUIBase window that OnUILoadFinish registers as the static Instance. Instance is therefore
/// null until the first load finishes, and after that it refers to the most recently loaded window.
/// </summary>
public class RoleManagerUILogic : TMUIBase
{
	/// <summary>
	/// Child widget names that InitializeComponent passes to GetTMButton and GetLabel when it looks
	/// up the hint widgets.
	/// </summary>
	private const string n_YesButton = "YesButton";
	private const string n_ContentLb = "ContentLb";
	private const string n_timeLb = "timeLb";
	private const string n_DeleteRoleHint = "DeleteRoleHint";
	/// <summary>
	/// Counts consecutive -2 failures of command 80 during direct cross-server login in
	/// GameSocketFailed. It is static so that it survives the window being reopened by Reconnect.
	/// It is reset to 0 when the limit of 5 is reached, and again when OnUILoadFinish gets a
	/// cross-server address.
	/// </summary>
	public static int RetryConnectCount = 0;
	
	private static RoleManagerUILogic _instance;
	public SpriteSL root;
	/// <summary>
	/// Keyed by occupation number 0 to 3, and each value holds five sprite names in the same slot
	/// order for every occupation. Callers can therefore index a slot by position for any key. The
	/// order in which the keys are listed does not matter for lookup.
	/// </summary>
	public static readonly Dictionary<int, List<string>> OccuIconDic = new Dictionary<int, List<string>>()
	{
		{ 0, new List<string>{"TuBiao_JianShi_01", "TuBiao_JianShi_02", "ZhiYeMiaoShu_JianShi", "ZhiYeHuiZhang_JianShi", "TouXiang_JianShi" } },
		{ 2, new List<string>{"TuBiao_GongJianShou_01","TuBiao_GongJianShou_02","ZhiYeMiaoShu_GongJianShou", "ZhiYeHuiZhang_GongJianShou", "TouXiang_GongJianShou" } },
		{ 1, new List<string>{"TuBiao_MoFaShi_01","TuBiao_MoFaShi_02","ZhiYeMiaoShu_MoFaShi", "ZhiYeHuiZhang_MoFaShi", "TouXiang_MoFaShi" } },
		{ 3, new List<string>{"TuBiao_ShengDaoShi_01", "TuBiao_ShengDaoShi_02", "ZhiYeMiaoShu_ShengDaoShi", "ZhiYeHuiZhang_ShengDaoShi", "TouXiang_ShengDaoShi" } }
	};
	private TMButton m_YesButton;
	private UILabel m_ContentLb;
	private UILabel m_timeLb;
	
	/// <summary>
	/// Static, so it is shared across instances. When it is set, Close destroys it and clears it,
	/// so a later Open starts without it.
	/// </summary>
	public static GameObject DecoBackground = null;

	/// <summary>
	/// Non-null only between ShowDeleteRoleWindow and CloseDeleteRoleWindow. ShowDeleteRoleWindow
	/// does nothing while this field is set, which keeps a second delete window from being built
	/// over the first.
	/// </summary>
	protected DeleteRoleUIPartLogic m_DeleteRolePanle;
	[HideInInspector]
	public WaitingQueueUILogic waitingQueue;
	[HideInInspector]
	public MsgBoxUILogic serverBusy;

	public static RoleManagerUILogic Instance
	{
		get { return _instance; }
	}

    public DeleteRoleUIPartLogic DeleteRolePanle
    {
        get { return m_DeleteRolePanle; }
        set { m_DeleteRolePanle = value; }
    }

	public static readonly string TITLE_SELECT_SPRITENAME = "ZhiYe_XuanZhong";
	public static readonly string TITLE_NORMAL_SPRITENAME = "ZhiYeZhuangShiKuang";

    /// <summary>
    /// When true, GameSocketSuccess skips the role-list request and starts the game at once with
    /// InitPlayGame. UserControl_Loaded sets it when the selection panel is turned off.
    /// </summary>
    public bool DirectLogin { get; set; }

    /// <summary>
    /// Set by GameSocketFailed just before it calls StartGameByRole. StartGameByRole reads the flag
    /// and clears it, so that one failure causes exactly one return to the login window.
    /// </summary>
    public bool ConnectFailed { get; set; }

    public override E_UIWindows_Type UIWinowsType()
	{
		return E_UIWindows_Type.E_UIWindows_RoleManagerUI;
	}

	public override E_UIWindow_Level UIWindowLevel()
	{
        return E_UIWindow_Level.E_UIWindow_Level_MainUICloseTop;
	}
	
	/// <summary>
	/// Reopening closes the window first, so that Close's cleanup of the alert, sound, background
	/// and role windows runs before base.Open. The rest of the steps run in order: stop AuroraSdk
	/// outside the Haiwai build, close the GongNengYuGao window if it is open, load the prefab,
	/// show the form, and set the client state to SelectRole.
	/// </summary>
	public override void Open()
	{
		if (isOpen())
		{
			Close();
		}
		base.Open();
        if (!Context.IsHaiwai)
        {
            AuroraSdk.stop();
        }
        // Every link is null-checked, so Open also works before the frame or that window exists.
        if (GameUIFrameLogic.GetInstance() != null && 
            GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic != null &&
            GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic.bIsOpen)
            GameUIFrameLogic.GetInstance().m_iGongNengYuGaoUILogic.Close();
        LoadUIByPath(UIConst.UI_ROLEMANAGER_PATH);
        OpenForm();
        // The client state is set last, after the UI prefab load has been started.
        MainGame._current.m_clintState = ClientState.SelectRole;
	}

	/// <summary>
	/// Teardown runs in this order: dismiss the pending alert, stop the "RoleManager" sound,
	/// destroy the shared background, then close the select-role and create-role windows if they
	/// are open. base.Close runs last.
	/// </summary>
	public override void Close()
	{
		if (AlertInfo != null)
		{
			AlertInfo.Close();
			AlertInfo = null;
        }

        TMAudio.TMAudioManager.Instance.StopSound("RoleManager");
        if (DecoBackground != null)
        {
            GameObject.Destroy(DecoBackground);
            DecoBackground = null;
        }

        // The window is looked up by type. The null and isOpen checks let Close run even when the
        // select window was never created or is already hidden.
        SelectRoleUILogic selectRoleUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType( E_UIWindows_Type.E_UIWindows_SelectRoleUI )as SelectRoleUILogic;
        if (selectRoleUILogic != null && selectRoleUILogic.isOpen())
        {
           DalbeNo.UI(E_UIWindows_Type.E_UIWindows_SelectRoleUI, false, false, true, true);
        }
        selectRoleUILogic = null;

        CreateRoleUILogic createRoleUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType( E_UIWindows_Type.E_UIWindows_CreateRoleUI )as CreateRoleUILogic;
        if (createRoleUILogic!=null && createRoleUILogic.isOpen())
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_CreateRoleUI, false, false, true, true);
        }
        createRoleUILogic = null;

		
		base.Close();
	}

	/// <summary>
	/// When the UI failed to load, the window closes and returns before any widget lookup. On
	/// success, the time label starts at the current countdown value (3 the first time), and the
	/// Yes button ends the delete-role hint at once through CloseDeleteRoleHint instead of waiting
	/// for the countdown.
	/// </summary>
	protected override void InitializeComponent( bool bSuccess )
	{
		if (!bSuccess)
		{
			Close();
			return;
		}
		m_YesButton = GetTMButton(n_YesButton);
		m_ContentLb = GetLabel(n_ContentLb);
		m_timeLb = GetLabel(n_timeLb);
		m_timeLb.text = timeToCloseHint.ToString();
		m_YesButton.MouseLeftButtonUp = (GameObject e)=>{
			CloseDeleteRoleHint();
		};
	}

	/// <summary>
	/// 进入游戏失败后的处理
	/// </summary>
	public void EnterGameFailed()
	{
		//检验是否正在创建角色界面
		CreateRoleUILogic createRoleUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType( E_UIWindows_Type.E_UIWindows_CreateRoleUI ) as CreateRoleUILogic;
		// When the create-role panel is active in the hierarchy, only the net-waiting indicator is
		// hidden. The user stays on that panel, and no login state is changed.
		if (null != createRoleUILogic
			&& null != createRoleUILogic.aTmUIPanel
			&& createRoleUILogic.aTmUIPanel.gameObject.activeInHierarchy)	//创建角色界面已打开
		{
			Super.HideNetWaiting();
			return;
		}

		// 关闭角色回收站
		DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RoleManagerUI, false, false, true, true);
		// The failure flag is set before the login window is shown. Login mode "0" uses
		// ShowUserLogin, and any other mode value uses ShowPlatformUserLogin.
		Super.ConnectToGameServerFailed = true;
		string loginMode = Global.GetLoginMode();
		if (loginMode == "0")
		{
			Super.ShowUserLogin(root);
		}else
		{
			Super.ShowPlatformUserLogin(root, true);
		}
	}

	/// <summary>
	/// 通过角色选择直接进入游戏
	/// </summary>
	public void StartGameByRole(object sender, EventArgs e)
	{
        // The flag is copied and then cleared, so that only the call right after a
        // GameSocketFailed takes the return-to-login branch. Later calls, such as the one from
        // command 85, take the loading path.
        bool connectFailed = ConnectFailed;
        ConnectFailed = false;

		//检验是否正在创建角色界面
		CreateRoleUILogic createRoleUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType( E_UIWindows_Type.E_UIWindows_CreateRoleUI ) as CreateRoleUILogic;
		if (null != createRoleUILogic
			&& null != createRoleUILogic.aTmUIPanel
			&& createRoleUILogic.aTmUIPanel.gameObject.activeInHierarchy)	//创建角色界面已打开
		{
			Super.HideNetWaiting();
			return;
		}

		// 关闭角色回收站
		DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RoleManagerUI, false, false, true, true);
        // On the normal path, the login 3D map is destroyed, the failure flag is cleared and the
        // loading map is opened on root. The else branch does the same return to login as
        // EnterGameFailed.
        if (connectFailed == false)
        {
            LoginLogic.DestroyLogin3Map();
            Super.ConnectToGameServerFailed = false;
				DalbeNo.RoleManagerOpenLoadingUIMap(root);
		}
        else
        {
            Super.ConnectToGameServerFailed = true;
            string loginMode = Global.GetLoginMode();
            if (loginMode == "0")
            {
                Super.ShowUserLogin(root);
            }
            else
            {
                Super.ShowPlatformUserLogin(root, true);
            }
        }
	}
      /// <summary>
	/// 显示删除角色提示
	/// </summary>
    public void ShowDeleteRoleHint(string roleName)
    {
        // Shows the hint with the role name filled in, then starts a cyclic TimerCounter with
        // Interval 1. The TimerCounter is not driven by a clock of its own: Update calls
        // counter.Update each frame, and each tick runs UpdateDeleteRoleTime.
        Super.HintMainText(string.Format(TMLocalization.Get("STR_YIBEISHANCHU6629"), roleName), 0, MainHintLogic.HintIconType.Goods);  //角色 已经被删除
        counter = new TimerCounter();
        counter.Interval = 1;
        counter.ticker = new TimerCounter.CallBack(UpdateDeleteRoleTime);
        counter.IsCycle = true;
        counter.Start();

		     
    }
    /// <summary>
    /// Countdown shown in m_timeLb. Starting from 3, the hint closes on the third tick of the
    /// counter.
    /// </summary>
    int timeToCloseHint = 3;
    //定时关闭提示
	private void UpdateDeleteRoleTime(object data)
    {
        // Trace from 3: the first tick shows "2", the second shows "1", and the third reaches 0.
        // At 0 the counter is dropped, so Update stops ticking it, CloseDeleteRoleHint runs, and
        // the label then shows "0".
        timeToCloseHint--;
        if (timeToCloseHint <= 0)
        {
            counter = null;
            CloseDeleteRoleHint();
        }
        m_timeLb.text = timeToCloseHint.ToString();
    }
    /// <summary>
    /// Acts only when the select screen has no roles left. In that case it presses the create-role
    /// button on the selector and removes the stored role record for the current game server. When
    /// roles remain, nothing happens.
    /// </summary>
    private void CloseDeleteRoleHint()
    {
      SelectRoleUILogic roleSelector =GameUIFrameLogic.GetInstance().GetUIInstanceByType( E_UIWindows_Type.E_UIWindows_SelectRoleUI )as SelectRoleUILogic;
            if (roleSelector.GetRolesCount() <= 0)
            {
              roleSelector.CreateRoleBtn_MouseLeftButtonUp(null);
              if (Global.Data != null)
              {
                  ServerRoleInfo.GRemoveRoleInfoFromRms(Global.Data.GameServerID);
              }
            }
        
    }
	public RoleManagerUILogic(){}
    /// <summary>
    /// Connection to the login server, used only for the re-sign-in in OnUILoadFinish.
    /// SocketConnect destroys it and sets it to null after a successful reply or a refused connect,
    /// and both TcpReLoadProcInit overloads create it again when it is null.
    /// </summary>
    private TCPClient m_tcpClient = new TCPClient(2);
    /// <summary>
    /// Starts true. When it is false, UserControl_Loaded requests the role list at once and sets
    /// DirectLogin. Command 81 then either enters the game or opens role creation, without showing
    /// the selector.
    /// </summary>
    private bool ShowSelectPanel = true;
    /// <summary>
    /// Read only by the command 81 zero-role branch when ShowSelectPanel is false. An empty list
    /// sends the user to role creation; otherwise the game starts directly.
    /// </summary>
    private List<int> RoleIds = new List<int>();
	/// <summary>
	/// The last message box opened for a command 82 to 84 error. Close dismisses it and clears it.
	/// </summary>
	private MsgBoxUILogic AlertInfo;
	/// <summary>
	/// Null whenever no delete-role hint countdown is running. UpdateDeleteRoleTime clears it when
	/// the countdown reaches zero.
	/// </summary>
	private TimerCounter counter;

	/// <summary>
	/// The counter ticks only as often as this Update is called by the UI framework.
	/// </summary>
	public override void Update(float deltaTime)
	{
		base.Update(deltaTime);

		if(counter!=null)
			counter.Update();
	}

	/// <summary>
	/// Runs after the prefab has loaded. The reconnect flag chooses between two paths. One signs in
	/// with the login server again, using the cross-server address when LoginKuaFuServer provides
	/// one and otherwise the default login server. The other closes the login UI and goes straight
	/// to the game-server connection in UserControl_Loaded.
	/// </summary>
	protected override void OnUILoadFinish(bool bSuccess)
	{
		_instance = this;
        if (Global.g_bReconnRoleManager)
        {
            string ip;
            int port;
            if (KuaFuLoginManager.LoginKuaFuServer(out ip, out port))
            {
                RetryConnectCount = 0;
                TcpReLoadProcInit(ip, port);
            }
            else
            {
                TcpReLoadProcInit();
            }
        }
        if (!Global.g_bReconnRoleManager)
        {
            CloseLoginUI(null, new EventArgs());
            UserControl_Loaded();
        }
	}
    /// <summary>
    /// Connects to the login server given by the "serverip" launch parameter, which defaults to
    /// empty, on Global.GetUserLoginPort. The net-waiting indicator shown here is hidden by
    /// SocketConnect once a result arrives.
    /// </summary>
    public void TcpReLoadProcInit()
    {
        string ip = Super.GetXapParamByName("serverip", string.Empty);
        if (m_tcpClient == null)
        {
            m_tcpClient = new TCPClient(2);
        }
		// The handler is taken off before it is added, so a retry after a refused login keeps one.
		m_tcpClient.SocketConnect -= SocketConnect;
		m_tcpClient.SocketConnect+=SocketConnect;
        m_tcpClient.Connect(ip, Global.GetUserLoginPort());
        Super.ShowNetWaiting(TMLocalization.Get("STR_Login_Connecting"), false);
    }

    /// <summary>
    /// Same as the parameterless overload, but connects to an explicit address, such as the
    /// cross-server address from LoginKuaFuServer, and uses a different waiting text.
    /// </summary>
    public void TcpReLoadProcInit(string ip, int port)
    {
        if (m_tcpClient == null)
        {
            m_tcpClient = new TCPClient(2);
        }
        m_tcpClient.SocketConnect -= SocketConnect;
        m_tcpClient.SocketConnect += SocketConnect;
        m_tcpClient.Connect(ip, port);
        Super.ShowNetWaiting(TMLocalization.Get("STR_ZHENGZAIDUQUZHONG6630"), true);
    }
    /// <summary>
    /// The socket raises this off the main thread, so all handling is queued onto the main thread,
    /// where the UI can be touched. NetSocketType selects the case: 0 means the connect finished, 1
    /// means sending user info failed, 2 is ignored, 3 means the server disconnected, 4 means a
    /// reply arrived, and any other value throws inside the queued action.
    /// </summary>
    private void SocketConnect(object sender, MUSocketConnectEventArgs e)
    {
        MainGame.QueueOnMainThread(() =>
        {
            int socketType = e.NetSocketType;
            MUDebug.LogWarning("RoleManager Rec:" + e.NetSocketType);
            switch (socketType)
            {
                case 0:	//连接上服务器，发送登录数据
                    // On success, a colon-joined payload that starts with the constant 20140624 is
                    // UTF-8 encoded and sent. Login mode "0" with cross-server credentials sends
                    // packet 28 with the ticket fields and zone ID. Login mode "0" otherwise sends
                    // packet 1 with the user name and password. Any other mode sends packet 28
                    // with launch parameters and the zone ID.
                    if (e.Error == "Success")
                    {
                        string loginValue = string.Empty;
                        byte[] sendBytes = null;
                        int packetType = -1;
                        if ("0" == Global.GetLoginMode())
                        {
                            string ticket = string.Empty, a2_str = string.Empty, sdkUID = string.Empty, openkey = string.Empty, pf = string.Empty;
                            if (KuaFuLoginManager.IsKuaFuLoginMode1(ref ticket, ref a2_str, ref sdkUID, ref openkey, ref pf))
                            {
                                packetType = 28;
                                int zoneID = LoginLogic.GetZoneID();
                                loginValue = TMTools.GetStringWithSplitStr(":", 20140624, ticket, a2_str, sdkUID, openkey, pf, zoneID);
                                sendBytes = new UTF8Encoding().GetBytes(loginValue);
                            }
                            else
                            {
                                packetType = 1;
                                loginValue = TMTools.GetStringWithSplitStr(":", 20140624, Global.g_strUserName, Global.g_strPassWord);
                                sendBytes = new UTF8Encoding().GetBytes(loginValue);
                            }
                        }
                        else
                        {
                            // Colons are removed from every launch parameter because ":" separates
                            // the payload fields. A value such as "a:b" is sent as "ab" and keeps
                            // the later fields in their positions.
                            string punckidStr = Global.StringReplaceAll(Super.GetXapParamByName("uid", string.Empty), ":", string.Empty);
                            string nameStr = Global.StringReplaceAll(Super.GetXapParamByName("n", string.Empty), ":", string.Empty);
                            string urlStr = Global.StringReplaceAll(Super.GetXapParamByName("t", string.Empty), ":", string.Empty);
                            string adultStr = Global.StringReplaceAll(Super.GetXapParamByName("cm", string.Empty), ":", string.Empty);
                            string tokenStr = Global.StringReplaceAll(Super.GetXapParamByName("token", string.Empty), ":", string.Empty);
                            packetType = 28;
                            int zoneID = LoginLogic.GetZoneID();
                            loginValue = TMTools.GetStringWithSplitStr(":", 20140624, punckidStr, nameStr, urlStr, adultStr, tokenStr, zoneID);
                            sendBytes = new UTF8Encoding().GetBytes(loginValue);
                        }

                        // The packet command ID is the packetType chosen above, and the whole byte
                        // array is written as the body.
                        TCPOutPacket packet = new TCPOutPacket();
                        packet.PacketCmdID = (short)(packetType);
                        packet.FinalWriteData(sendBytes, 0, sendBytes.Length);
                        m_tcpClient.SendData(packet);
                        Super.HideNetWaiting();
                    }
                    else
                    {
                        // A refused connect shows a message box. On confirm, the platform login is
                        // shown and the client is torn down. The handler is removed before
                        // Destroy, so that a later client only ever carries one subscription.
                        Super.HideNetWaiting();
                        DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_LIANJIEYOUXIYONGHU6631"), (btnConfirm) =>
                        {
                            Super.ShowPlatformUserLogin(Super.MainWindowRoot, true);
                            m_tcpClient.SocketConnect -= SocketConnect;
                            m_tcpClient.Destroy();
                            m_tcpClient = null;
                        });
                    }
                    break;
                case 1:	//发送用户信息失败
                    Super.HideNetWaiting();
                    DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_Login_SendUserInfoError"));
                    break;
                case 2:	//连接失败
                    break;
                // A dropped login connection stops the scene's game through GScene.ServerStopGame
                // before the disconnect message is shown.
                case 3:  //服务器断开连接
                    GScene.ServerStopGame();
                    Super.HideNetWaiting();
                    DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_Common_DisConnect"));
                    break;
                case 4:	//接收到服务器数据

                    //断开自己
                    m_tcpClient.Disconnect(System.Net.Sockets.SocketShutdown.Both);
                    if ("-1" == e.fields[0])        //登录帐号错误
                    {
                        Super.HideNetWaiting();
                        DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_NINSHURUDEYONGHU3342"));
                    }
                    else if ("-2" == e.fields[0])   //服务器均段开，效验不了登录器发来的数据
                    {
                        Super.HideNetWaiting();
                        DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_DENGLUYONGHUFUWU3343"));
                    }
                    else if ("-100" == e.fields[0])
                    {
                        Super.HideNetWaiting();
                        DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_DENGLUKOULINGGUOQI6632"));
                    }
                    else if ((-11008).ToString() == e.fields[0])
                    {
                        Super.HideNetWaiting();
                        DalbeNo.MessageBoxStyle1(TMLocalization.Get("STR_FUWUQIXUANZECUO6389"));
                    }

                    else 
                    {
                        // The first four fields become the session's user ID, name, token and
                        // adult flag; the flag is parsed with Convert.ToInt32. The login client is
                        // then released, and the flow continues to the game server just as a load
                        // without reconnect does.
                        GameInstance.Game.CurrentSession.UserID = e.fields[0];
                        GameInstance.Game.CurrentSession.UserName = e.fields[1];
                        GameInstance.Game.CurrentSession.UserToken = e.fields[2];
                        GameInstance.Game.CurrentSession.UserIsAdult = Convert.ToInt32(e.fields[3]);
                        Super.HideNetWaiting();
                        m_tcpClient.SocketConnect -= SocketConnect;
                        m_tcpClient.Destroy();
                        m_tcpClient = null;
                        CloseLoginUI(null, new EventArgs());
                        UserControl_Loaded();

                    }
                    break;

                default:
                    throw new Exception(TMLocalization.Get("错误的Socket操作类型"));
            }
        });
    }
    /// <summary>
    /// When the current GameInstance.Game is already connected, it is replaced with a new TCPGame
    /// before the three handlers are subscribed. With no server list entry, the handlers are
    /// subscribed but no connection is started. Otherwise, the waiting text depends on whether this
    /// is a cross-server login, and the connection goes to the cross-server address or to the
    /// listed server IP and port.
    /// </summary>
    private void UserControl_Loaded()
    {
       	// Init GameInstance.
       	if (!ShowSelectPanel)
        	{
        		DirectLogin = true;
        		GameInstance.Game.GetRoleList(Global.Data.GameServerID);
        	}
	    if (GameInstance.Game.ConnectedState)
	    {
	    	GameInstance.Game = new TCPGame();
	    }
       	// These += subscriptions are what UnRegisterSocket removes later.
       	GameInstance.Game.SocketFailed += GameSocketFailed;
       	GameInstance.Game.SocketSuccess += GameSocketSuccess;
       	GameInstance.Game.SocketCommand += GameSocketCommand;

		if (Global.CurrentListData != null)
		{
            if (KuaFuLoginManager.IsKuaFuServer())
            {
				Super.ShowNetWaiting(TMLocalization.Get("STR_ZHENGZAIDUQUZHONG6630"), true);
            }
            else 
            {
				Super.ShowNetWaiting(TMLocalization.Get("STR_ZHENGZAILIANJIEYOUXI3442"), false);
            }
			Super.GData.FirstEnterGameServer = false;

            string ip=string.Empty;
            int port=0;
            if (KuaFuLoginManager.LoginKuaFuServer(out ip, out port))
            {
                GameInstance.Game.Connect(ip, port, true);
            }
            else
            {
                GameInstance.Game.Connect(Global.CurrentListData.GameServerIP, Global.CurrentListData.GameServerPort, true);
            }
        }
    }    
    public void OnRoleSelectorDeleteRoleHandler(object sender, EventArgs e)
    {
        ShowDeleteRoleWindow();
    }
    /// <summary>
    /// Closes this window and marks the game-server connection as failed. It then disconnects
    /// GameInstance.Game and replaces it with a new TCPGame, so the next login starts from an
    /// object with no subscribed handlers, and finally shows the login window for the current mode.
    /// When isClearAll3DObj is false, LoginLogic.isPlayOpnTween is turned off.
    /// </summary>
    public void GoBackEvent(bool isClearAll3DObj = true)
    {
        // 关闭角色回收站
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RoleManagerUI, false, false, true, true);

        // 切换界面不清空背景点
        if (!isClearAll3DObj)
        {
            LoginLogic.isPlayOpnTween = false;

        }
       
		Super.ConnectToGameServerFailed = true;
        GameInstance.Game.Disconnect();
        GameInstance.Game = null;
        GameInstance.Game = new TCPGame();

        string loginMode = Global.GetLoginMode();
        if (loginMode == "0")
        {
            Super.ShowUserLogin(root);
        }
        else
        {
            Super.ShowPlatformUserLogin(root, true);
        }

    }

    #region 服务器Socket事件处理
    /// <summary>
    /// The error code is parsed from the first field on the calling thread, before queuing; it
    /// stays 0 when the fields are missing or empty. During direct cross-server login with command
    /// 80, code -11007 switches back to the original server and reconnects after 0.2, while code -2
    /// retries after 1.3. All other failures take the generic path below.
    /// </summary>
    private void GameSocketFailed(object sender, MUSocketConnectEventArgs e)
    {
        int errorCode = 0;
        if (e != null && e.fields != null && e.fields.Length > 0)
        {
            errorCode = Convert.ToInt32(e.fields[0]);
        }

        MainGame.QueueOnMainThread(() =>
        {
            if (KuaFuLoginManager.DirectLogin() && e.CmdID == 80)
            {
                if (errorCode == -11007)
                {
                    // Clearing ShowMsgBox on the event args keeps the generic failure message from
                    // being shown for this silent server switch.
                    e.ShowMsgBox = false;
                    KuaFuLoginManager.ChangeToOriginalServer();


                    UnRegisterSocket();
                    GameInstance.Game.Disconnect();

                    Reconnect(0.2f);
                    return;
                }
                if (errorCode == -2)
                {
                    // Trace: failures 1 to 5 see counts 0 to 4 and retry, which leaves the count
                    // at 5. The sixth failure sees 5, gives up through EnterGameFailed and resets
                    // the count to 0.
                    if (RetryConnectCount >= 5)
                    {
                        EnterGameFailed();
                        RetryConnectCount = 0;
                    }
                    else
                    {
                        e.ShowMsgBox = false;
                        UnRegisterSocket();
                        GameInstance.Game.Disconnect();
                        RetryConnectCount++;
                        Reconnect(1.3f);
                    }
                    return;
                }
            }
            // A -5 on command 80 still shows the message box, but with StartTimer(5) started on
            // it.
            bool isLimLogin = false;
            if (e.CmdID == 80 && errorCode == -5)
            {
                isLimLogin = true;
            }
            // Generic failure: set ConnectFailed, unhook the handlers before disconnecting, show
            // the server's message if allowed, and install a new TCPGame. StartGameByRole then
            // sees ConnectFailed and returns to the login window.
            ConnectFailed = true;
            Super.HideNetWaiting();
            UnRegisterSocket();
            GameInstance.Game.Disconnect();
            if (e.ShowMsgBox)
            {
                var msgBox = DalbeNo.MessageBoxStyle1(e.ErrorMsg);
                if (isLimLogin)
                {
                    msgBox.StartTimer(5);
                }

            }
            GameInstance.Game = new TCPGame();
            StartGameByRole(null, EventArgs.Empty);
        });

    }
    /// <summary>
    /// Static, and created only on the first Reconnect call, then reused for every later delayed
    /// reconnect. It closes this window, installs a new TCPGame and reopens the role manager, which
    /// runs OnUILoadFinish and UserControl_Loaded again.
    /// </summary>
    private static EventHandler ehm;
    private void Reconnect(float waitTime)
    {
        float wa = waitTime;
        if (ehm == null)
        {
            ehm = (object sender, EventArgs e) =>
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_RoleManagerUI, false, false, true, true);
                GameInstance.Game = new TCPGame();
                Super.ShowRoleManager(Super.MainWindowRoot);
            };
        }
      
        // UIHelper.DelayInvoke runs the shared handler once waitTime has passed.
        UIHelper.DelayInvoke(wa, ehm);

    }
    /// <summary>
    /// On connect, and only when DirectLogin is off, the role list for the current game server is
    /// requested; the selector is then filled by command 81. When DirectLogin is on, a waiting text
    /// is shown (it depends on the cross-server check) and InitPlayGame starts the game directly.
    /// </summary>
    private void GameSocketSuccess(object sender, object e)
    {
        MainGame.QueueOnMainThread(() =>
        {
            if (!DirectLogin)
            {
                GameInstance.Game.GetRoleList(Global.Data.GameServerID);
            }
            Super.HideNetWaiting();
            if (DirectLogin)
            {
                if (KuaFuLoginManager.IsKuaFuServer())
                {
                    Super.ShowNetWaiting(TMLocalization.Get("STR_ZHENGZAIDUQUZHONG6630"), true);
                }
                else
                {
                    Super.ShowNetWaiting(TMLocalization.Get("STR_RoleManager_EnterGaming"), false);
                }
                GameInstance.Game.InitPlayGame();
            }
        });
    }
    /// <summary>
    /// Dispatches all game-server commands on the main thread in two passes. The first pass handles
    /// command 81 with a non-negative first field, which closes the waiting queue, and command
    /// 14990, which carries voice settings. The second pass always runs afterwards, so command 81
    /// also reaches the 81 to 84 block below.
    /// </summary>
    private void GameSocketCommand(object sender, MUSocketConnectEventArgs e)
    {
        MainGame.QueueOnMainThread(() =>
        {
            // Requires at least two fields and a first field of 0 or more. Only then is a
            // previously shown queue window closed.
            if (e.CmdID == 81
                && e.fields != null
                && e.fields.Length > 1
                && Convert.ToInt32(e.fields[0]) >= 0)
            {
                if (waitingQueue != null)
                {
                    CloseWaitingQueue();
                }
            }
            else if (e.CmdID == 14990)
            {
                // Stores the voice app ID and key from the decoded data. When decoding gives null,
                // an error is logged and the handler returns, which skips the second pass.
                GVoiceSceneData gVoiceSceneData = DataHelperEx.BytesToObject<GVoiceSceneData>(e.bytesData, 0, e.bytesData.Length);
                if (gVoiceSceneData == null)
                {
                    MUDebug.LogError("<color=yellow>进入主场景之前获取语音初始化数据 为空 appkey appid</color>");
                    return;
                }
                MUVoiceManager.VoiceAPP_ID = gVoiceSceneData.SDKGameID;
                MUVoiceManager.VoiceAPP_Key = gVoiceSceneData.SDKKey;
            }

            // Commands 81 to 84 split on the first field. A positive value fills the role lists. A
            // negative value is an error code. For command 81, any other value, or fewer than two
            // fields, means the account has no roles.
            if (e.CmdID >= 81
                && e.CmdID <= 84)
            {
                Super.HideNetWaiting();
                if (e.fields != null && e.fields.Length > 1 && Convert.ToInt32(e.fields[0]) > 0)
                {
                    // This selector lookup has no null check before its use below.
                    SelectRoleUILogic roleSelector = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SelectRoleUI) as SelectRoleUILogic;

                    // Command 84: the role record is stored and the create-role cutscene plays.
                    // When it ends, the new role is added, the game is entered directly, the
                    // create window is closed, the role creation is reported to the platform SDK,
                    // and player prefs are reset for the role ID.
                    if (e.CmdID == 84)
                    {
                        if (Global.Data != null)
                        {
                            ServerRoleInfo.GAddRoleInfoToRms(Global.Data.GameServerID);
                        }
                        Super.ShowNetWaiting(null, false);
                        CreateRoleUILogic tempCreateRoleCS = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_CreateRoleUI) as CreateRoleUILogic;
                        tempCreateRoleCS.PlayEndCreateCG(new EventHandler((object senderx, EventArgs exx) =>{
                            Super.HideNetWaiting();
                            roleSelector.AddRoleList(e.fields[1], (TCPGameServerCmds)e.CmdID);
                            roleSelector.DirectEnterGame(true);
                            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_CreateRoleUI, false, false, true, true);
                            PlatSDKMgr.OnCreateRole(PlatSDKMgr._lastCreateRole ,Global.GetTimeStamp().ToString());
                            PlatSDKMgr.CreateRoleReport();
                        
                            string ts = e.fields[1];
                            // The role ID is the part of fields[1] before the first '$'. For
                            // example, "1234$abc" gives 1234. int.Parse throws when that part is
                            // not a number.
                            string[] tsarr = ts.Split('$');
                            int RoloId = -1;
                            if(tsarr.Length>0)
                            {
                                RoloId = int.Parse(tsarr[0]);
                            }
                            SystemSettingUILogic.ResetPlayerPrefs(RoloId);
                        }));
                    }
                    else
                    {
                        // Commands 81 to 83: the role record is stored and the selector is opened
                        // if it is closed. Before opening it, the new stage is shown if it is
                        // inactive. The roles from fields[1] are then added, and the first game
                        // entry is reported as a success.
                        if (Global.Data != null)
                        {
                            ServerRoleInfo.GAddRoleInfoToRms(Global.Data.GameServerID);
                        }
                        if (!roleSelector.isOpen())
                        {
                            if(!GameAppRoot.m_MainGame.NewStage.gameObject.activeSelf)
                            {
                                TMUIBase.SetNewStageShow();
                            }
                            roleSelector.Open();
                        }
                        roleSelector.AddRoleList(e.fields[1], (TCPGameServerCmds)e.CmdID);
                        GSDKGame.FirstEnterGameEvent(true);
                    }
                    // The login UI is closed for every positive result, whichever branch ran
                    // above.
                    CloseLoginUI(null, new EventArgs());
                }
                else if (e.fields != null && e.fields.Length > 1 && Convert.ToInt32(e.fields[0]) < 0)
                {
                    Super.HideNetWaiting();
                    int errCode = Convert.ToInt32(e.fields[0]);
                    string strMsg = string.Empty;

                    // Command 81 errors: -1 opens the waiting queue, -2 opens the server-busy
                    // window, and -3 shows a hint. -4 shows the server text from fields[1] in a
                    // message box and in a hint, then goes back to login with the background kept.
                    // The early return means no alert box is stored for command 81.
                    if (e.CmdID == 81)
                    {
                        strMsg = TMLocalization.Get("STR_HUOQUYONGHUDEJIAO6633");
                        //登录队列上线特殊处理这个错误码
                        GSDKGame.FirstEnterGameEvent(false, errCode);
                        if (errCode == -1)
                        {
                            ShowWaitingQueue();
                        }
                        else if (errCode == -2)
                        {
                            ShowServerBusyWindow();
                        }
                        else if (errCode == -3)
                        {
                            Super.HintMainText(TMLocalization.Get("STR_MINGZIZHONGHANYOUFEI6634"), 0, MainHintLogic.HintIconType.Goods);
                            Super.HideNetWaiting();
                        }
                        else if (errCode == -4)
                        {
                            string RemoveRoleTs = e.fields[1];
                            Super.ShowMessageBoxEx(Global.MainStage, 0, TMLocalization.Get("STR_NOTICE"), RemoveRoleTs);
                            Super.HintMainText(RemoveRoleTs, 0, MainHintLogic.HintIconType.Goods);
                            GoBackEvent(false);
                        }
						return;
                    }
                    else
                    {
                        // Errors for commands 82 to 84 map to localized messages, and unknown
                        // codes fall back to a generic one. The result is stored in AlertInfo so
                        // that Close can dismiss it.
                        if (errCode == -2)
                        {
                            strMsg = TMLocalization.Get("STR_CHUANGJIANJIAOSESHIBAI6635");
                        }
                        else if (errCode == -3)
                        {
                            strMsg = TMLocalization.Get("STR_CHUANGJIANJIAOSESHIBAI6636");
                        }
                        else if (errCode == -4)
                        {
                            strMsg = TMLocalization.Get("STR_CHUANGJIANJIAOSESHIBAI6626");
                        }
                        else if (errCode == -7)
                        {
                            string timeStr = e.fields[1];
                            // For -7, fields[1] is a count of seconds. A positive value is
                            // formatted by GetTimeStrBySecEx into the message, and zero or less
                            // picks the message without a time. int.Parse throws on text that is
                            // not a number.
                            int time = int.Parse(timeStr);
                            if (time > 0)
                            {
                                string t = Global.GetTimeStrBySecEx(time);
                                strMsg = string.Format(TMLocalization.Get("STR_CHUANGJIANJIAOSEGUOYU6637"), t);
                            }
                            else
                            {
                                strMsg = TMLocalization.Get("STR_CHUANGJIANJIAOSEGUOYU6639");
                            }
                        }
                        else if (errCode == -8)
                        {
                            strMsg = TMLocalization.Get("STR_WANJIATAIREQINGLIAO6640");
                        }
                        else if (errCode == -9)
                        {
                            strMsg = TMLocalization.Get("STR_SUOXUANFUWUQIYU6641");
                        }
                        else if (errCode == -1001)
                        {
                            strMsg = e.fields[1];
                        }
                        else
                        {
                            strMsg = TMLocalization.Get("STR_CHUANGJIANJIAOSESHIBAI6626");
                        }
                    }
                    AlertInfo = DalbeNo.MessageBoxStyle1(strMsg);
                }
                else if (e.CmdID == 81)
                {
                    // With the selection panel off, an empty RoleIds list opens role creation
                    // (type 1), and otherwise the game starts directly.
                    if (!ShowSelectPanel)
                    {
                        if (RoleIds.Count <= 0)
                        {
                            CloseLoginUI(null, new EventArgs());
                            ShowCreateRolePanel(1);
                        }
                        else
                        {
                            Super.ShowNetWaiting(TMLocalization.Get("STR_RoleManager_EnterGaming"), false);
                            GameInstance.Game.InitPlayGame();
                        }
                    }
                    else
                    {
                        // With the selection panel on, the stored role record is removed because
                        // the server reported no roles.
                        if (Global.Data != null)
                        {
                            ServerRoleInfo.GRemoveRoleInfoFromRms(Global.Data.GameServerID);
                        }
                        SelectRoleUILogic roleSelector = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SelectRoleUI) as SelectRoleUILogic;
                        if (roleSelector.GetRolesCount() > 0)
                        {
                            roleSelector.ResetData();
                        }
                        // The count is read again after ResetData, so the create panel opens only
                        // when the selector ends up with no roles. The list box is shown first,
                        // but only while the selector is open.
                        if (roleSelector.GetRolesCount() <= 0)
                        {
                            if (roleSelector.bIsOpen)
                            {
                                roleSelector.ShowRoleListBox();
                            }
                            ShowCreateRolePanel(1);

                            GSDKGame.FirstEnterGameEvent(true);
                        }
                    }
                }
            }
            else if (e.CmdID == 3065)
            {
                Super.HideNetWaiting();
                Server.Data.SStoc_CreateRolePreCheckRet createPreChk = DataHelperEx.BytesToObject<Server.Data.SStoc_CreateRolePreCheckRet>(e.bytesData, 0, e.bytesData.Length);

                if (createPreChk == null)
                {
                    MUDebug.Log("创建角色预检查结果数据异常");
                    return;
                }

                // Pre-check result 100 runs the create-role handler, but only when the create
                // window is open. -1002 shows a fixed localized message, and any other result
                // shows the server's own text formatted by FormatServerInfoMsg.
                if (createPreChk.nMsgRet == 100)
                {
                    CreateRoleUILogic tempCreateRoleCS = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_CreateRoleUI) as CreateRoleUILogic;
                    if (tempCreateRoleCS != null && tempCreateRoleCS.isOpen())
                    {
                        tempCreateRoleCS.runCreateRoleHander();
                    }
                }
                else if(createPreChk.nMsgRet == -1002)
                {
					DalbeNo.MessageBoxStyle1Copy( TMLocalization.Get("STR_WANJIATAIREQINGLIAO6640"));	
				}
				else
				{
					DalbeNo.MessageBoxStyle1Copy(Global.FormatServerInfoMsg(createPreChk.strMsg));
				}
            }
            else if (e.CmdID == 79)
            {
                Super.HideNetWaiting();
                SelectRoleUILogic roleSelector = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SelectRoleUI) as SelectRoleUILogic;
                // Removes the role named by the first field. When fields is null, only the waiting
                // indicator is hidden.
                if (e.fields != null)
                {
                    roleSelector.RemoveRole(e.fields[0]);
                }
            }
            else if (e.CmdID == 98)
            {
                Super.HideNetWaiting();
                if (e.fields != null)
                {
                    // Reply to the delete window's confirmation: -10 and -20 show hints only. Any
                    // other code marks the role named by fields[0] removed, passing fields[1] when
                    // present or an empty string otherwise.
                    int nErrCode = int.Parse(e.fields[0]);
                    if (nErrCode == -10)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_ZHANMENGMENGZHUBUKE6642"), 0, MainHintLogic.HintIconType.Goods);
                    }
                    else if (nErrCode == -20)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_YIJIEHUNJIAOSEXU462"), 0, MainHintLogic.HintIconType.Goods);
                    }
                    else
                    {
                        // At least two fields forwards the second one, and a single field forwards
                        // an empty string.
                        if (2 <= e.fields.Length)
                        {
                            SelectRoleUILogic roleSelector = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SelectRoleUI) as SelectRoleUILogic;
                            roleSelector.UnRemoveRole(e.fields[0], e.fields[1]);
                        }
                        else
                        {
                            SelectRoleUILogic roleSelector = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SelectRoleUI) as SelectRoleUILogic;
                            roleSelector.UnRemoveRole(e.fields[0], string.Empty);
                        }
                    }

                }
            }
            else if (e.CmdID == 99)
            {
                SelectRoleUILogic roleSelector = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SelectRoleUI) as SelectRoleUILogic;
                Super.HideNetWaiting();
                // Needs at least one field. The selector lookup happens before the check and is
                // used without a null check.
                if (e.fields != null && 1 <= e.fields.Length)
                {
                    roleSelector.CancelUnRemoveRole(e.fields[0]);
                }
                
            }
            else if (e.CmdID == 513)
            {
                Super.HideNetWaiting();

                SelectRoleUILogic roleSelector = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SelectRoleUI) as SelectRoleUILogic;
                // The decoded selector data is passed on unchecked, so the selector receives null
                // when decoding fails.
                RoleData4Selector roleData = DataHelperEx.BytesToObject<RoleData4Selector>(e.bytesData, 0, e.bytesData.Length);
                roleSelector.GetRoleUsingGoodsDataList(roleData);
            }
            else if (e.CmdID == 17206)
            {
                // Commands 17206 to 17209 pass the raw event to the matching
                // SensitiveOperationUILogic responder.
                SensitiveOperationUILogic.RespondSensitive(e);
            }
            else if (e.CmdID == 17209)
            {
                SensitiveOperationUILogic.RespondSendSMS(e);
            }
            else if (e.CmdID == 17207)
            {
                SensitiveOperationUILogic.RespondBindPhone(e);
            }
            else if (e.CmdID == 17208)
            {
                SensitiveOperationUILogic.RespondVerifySMS(e);
            }
            else if (e.CmdID == 86)
            {
                // System info is sent before the reply is decoded. The login time is stored in
                // milliseconds, rounded up; for example, Time.time 12.3456 gives 12346. A null
                // RoleData shows the generic error message and hides the waiting indicator.
                GameInstance.Game.SendSystemInfo();
                Global.g_nLoginTime = Mathf.CeilToInt(Time.time * 1000);
                RoleData roleData = DataHelperEx.BytesToObject<RoleData>(e.bytesData, 0, e.bytesData.Length);
                if (roleData == null)
                {
					string msgstr = TMLocalization.Get("STR_CHUSHIHUAYOUXIDENG4425");
					DalbeNo.MessageBoxStyle1(msgstr);
					Super.HideNetWaiting();
                    return;
                }
                // A negative RoleID is an error code. -10 shows the server text carried in
                // RoleName. -20 and -50 format BodyCode divided by 60, truncated, so BodyCode 150
                // gives 2. -30 and -80 show fixed texts. -60 goes back to login silently. -11009
                // shows no box. -1010 looks up RoleName as a language key. -4 retries, and any
                // other code shows the generic error.
                if (roleData.RoleID < 0)
                {
                    string msgStr = string.Empty;
                    if (roleData.RoleID == -10)
                    {
                        msgStr = Global.FormatServerInfoMsg(roleData.RoleName);
                    }
                    else if (roleData.RoleID == -20)
                    {
                        msgStr = string.Format(TMLocalization.Get("STR_XITONGJIANCENINDE6643"), (int)(roleData.BodyCode / 60.0));
                    }
                    else if (roleData.RoleID == -30)
                    {
                        msgStr = TMLocalization.Get("STR_ERJIMIMASHANGWEI4426");
                    }
                    else if (roleData.RoleID == -50)
                    {
                        msgStr = string.Format(TMLocalization.Get("STR_XITONGJIANCENINDE6644"), (int)(roleData.BodyCode / 60.0));
                    }
                    else if (roleData.RoleID == -80)
                    {
                        msgStr = TMLocalization.Get("STR_CAOZUOGUOYUPINFAN6645");
                    }
                    else if (roleData.RoleID == -60)
                    {
                        Super.HideNetWaiting();
                        ClosedBySDK(true);
                        return;
                    }
                    else if (roleData.RoleID == -11009)
                    {
                        msgStr = string.Empty;
                    }
                    else if (roleData.RoleID == -1010)
                    {
                        msgStr = Global.GetLang(roleData.RoleName);
                    }
                    else
                    {
                        // -4 uses the static TCPGame.connectFailedCount. The first and second -4
                        // resend command 86 after a delay of 3, and the third resets the count and
                        // returns to login. The return skips HideNetWaiting, so the waiting
                        // indicator stays up during the retries.
                        if(roleData.RoleID == -4)
                        {
                            TCPGame.connectFailedCount++;
							if(TCPGame.connectFailedCount >= 3)
							{
								TCPGame.connectFailedCount = 0;
                            	ClosedBySDK(true);
							}else
							{
								UIHelper.DelayInvoke(3, (object s,EventArgs e1)=>{
									string jsondb = string.Empty;
				                    string jsondowntoken = WGPlatformUnity._acctoken;
				                    // The resent body is colon-joined: the user ID, then the role
				                    // ID, platform version and access token joined by '|', then
				                    // the system info string.
				                    jsondb = TMTools.GetStringWithSplitStr(":", GameInstance.Game.CurrentSession.UserID,  GameInstance.Game.CurrentSession.RoleID + "|" + PlatSDKMgr.Version + "|" + jsondowntoken, QMQJJava.GetSystermInfo(0));
				                    GameInstance.Game.GameClient.SendData(TCPOutPacket.MakeTCPOutPacket(GameInstance.Game.GameClient.OutPacketPool, jsondb, 86));
								});
							}
                            return;
                        }
                        msgStr = TMLocalization.Get("STR_CHUSHIHUAYOUXIDENG4425");
                    }
                    if (!string.IsNullOrEmpty(msgStr))
                    {
                        DalbeNo.MessageBoxStyle1(msgStr);
                    }
                    Super.HideNetWaiting();
                }
                else
                {
                    
                    // Exceptions from the platform event report are swallowed, so the steps that
                    // follow still run.
                    try
                    {
                        Dictionary<string, string> getGameFriend = new Dictionary<string, string>();
                        getGameFriend.Add("openId", WGPlatformUnity.openId);
                        WGPlatform.Instance.WGReportEvent("startEntergame", getGameFriend, true);
                    }
                    catch (Exception)
                    {
                    }
                    // The open ID and the large head picture URL are copied from Global.Data into
                    // the role data before it becomes the session's roleData. The picture is
                    // copied only when platform data exists.
                    roleData.openid = Global.Data.UserID;
                    if (Global.Data.RolePlatformData != null)
                    {
                        roleData.headIconURL = Global.Data.RolePlatformData.pictureLarge;
                    }

                    KuaFuLoginManager.OnChangeServerComplete();
                    
                    // The session's role data is set first. Time synchronization, the equipped
                    // goods and mount lists, red-dot tips, buffs and marriage data are then set up
                    // in this order.
                    GameInstance.Game.CurrentSession.roleData = roleData;
                    GameInstance.Game.TimeSynchronization();
                    GoodsManager.GetUsingGoodsDataList();
                    GoodsManager.GetMountUsingGoodsDataList();
                    ActivityTipManager.SetActivityTipItemActive(20016, GoodsManager.haveFruit());
                    ActivityTipManager.ChiBangUpTip();
                    ActivityTipManager.WaiGuanUpTip();
                    ActivityTipManager.WaiGuanClothesTip();
                    ActivityTipManager.QiangHuaTip();
                    ActivityTipManager.SetActivityTipItemActive(20038, BaoShiEquipUILogic.CanEquipBaoShi());
                    ActivityTipManager.ZhuiJia();
                    ActivityTipManager.CheckJingLianHongDian();
                    ActivityTipManager.RefreshHunQiTip();
                    NewBuffManager.Instance.Init();
                    MarrySystemUIManager.RequestDataList(false);
                    ActivityTipManager.InitActivityMsgBoxHint();
                    ShiPinManager.CheckAndShowRedPoint();
                    // The MSDK platform QQ maps to PLATFORM_QQ and Weixin maps to PLATFORM_WX. Any
                    // other platform stays PLATFORM_WEB, and then the friend data fetch is
                    // skipped.
                    Server.Data.PlatformType tt = Server.Data.PlatformType.PLATFORM_WEB;
                    ePlatform plat = PlatSDKMgr.MsdkPlatform;
                    if (plat == ePlatform.ePlatform_QQ)
                    {
                        tt = Server.Data.PlatformType.PLATFORM_QQ;
                    }
                    else if (plat == ePlatform.ePlatform_Weixin)
                    {
                        tt = Server.Data.PlatformType.PLATFORM_WX;
                    }
                    if (tt != Server.Data.PlatformType.PLATFORM_WEB)
                    {
                        ShareManager.GetLocalPlatFriendData(MainGame._current, tt);
                    }
                    WGPlatformUnity.MsdkGetMyUserInfo();
                    Global.LoadSystemSettings();
                    Global.LoadAutoFightSettings();
                    UserHelpManager.Instance.InitData();
                    // Both Pandora calls, the login and then the role-info notice, run only
                    // outside the Haiwai build.
                    if (!Context.IsHaiwai)
                    {
                        GamePandora.Instance.PandoraLogin();
                    }
                    if (!Context.IsHaiwai)
                    {
                        GamePandora.Instance.sendCanGetRoleInforMeeageToPandora();
                    }
                }
            }
            else if (e.CmdID == 85)
            {
                if (e.fields == null)
                {
                    return;
                }

                // Clock offset: fields[1] is taken as a tick value comparable to
                // MyDateTime.Now().Ticks, and half of the elapsed ticks is added to the server
                // time in fields[2]. For example, fields[1]=1000, now=1400 and fields[2]=5000 give
                // a server time of 5200 and LocalTimeSubServerTime = 1400 - 5200 = -3800.
                long currentServerTime = Convert.ToInt64(e.fields[1]);
                DateTime rectTime = AldaRix.GameEngine.Network.Tools.MyDateTime.Now();
                long revTime = rectTime.Ticks;
                long serverTime = Convert.ToInt64(e.fields[2]);

                // 加上传输通讯传输消耗的时间.
                serverTime += (revTime - currentServerTime) / 2;
                TimeManager.LocalTimeSubServerTime = revTime - serverTime;

                // After the sync, the login UI closes, the handlers are removed, and
                // StartGameByRole runs. With ConnectFailed cleared, it takes the loading-map path.
                CloseLoginUI(null, new EventArgs());
                UnRegisterSocket();
                StartGameByRole(null, EventArgs.Empty);
                Super.HideNetWaiting();

            }
            else if (e.CmdID == 264)
            {
                if (e.fields == null)
                {
                    return;
                }

                Super.HideNetWaiting();
                CreateRoleUILogic tempCreateRoleCS = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_CreateRoleUI) as CreateRoleUILogic;
                // The random name in fields[1] goes to the create window, which is used without a
                // null check.
                tempCreateRoleCS.SetRandomPreName(e.fields[1]);
            }
            else if (e.CmdID == 860)
            {
                if (e.fields == null)
                {
                    return;
                }
                // Two fields set whether a second password exists and whether it must be verified.
                Global.HasSecondPassword = Convert.ToInt32(e.fields[0]);
                Global.NeedVerifySecondPassword = Convert.ToInt32(e.fields[1]);

            }
			else if( e.CmdID == 862)
			{
                if (e.fields == null)
                {
                    return;
                }
                // Exactly three fields are required; otherwise AssertException gets a formatted
                // message and the handler returns. The flags are updated before the error code is
                // handled.
                if (!Global.AssertException(e.fields.Length == 3,
                        Server.Tools.StringUtil.substitute(TMLocalization.Get("命令参数个数错误: {0}, 命令: {1}"),
                         e.fields.Length, (TCPGameServerCmds)e.CmdID)))
                {
                    return;
                }
                int errorCode = Convert.ToInt32(e.fields[0]);
                Global.HasSecondPassword = Convert.ToInt32(e.fields[1]);
                Global.NeedVerifySecondPassword = Convert.ToInt32(e.fields[2]);
                Global.HandleSecondPasswordErrorCode(errorCode);
			}
            else if (e.CmdID == 948)
            {
                if (e.fields == null)
                {
                    return;
                }

                // Exactly three fields are required here too, so waitTime is always parsed after
                // this check.
                if (!Global.AssertException(e.fields.Length == 3,
                         Server.Tools.StringUtil.substitute(TMLocalization.Get("命令参数个数错误: {0}, 命令: {1}"),
                            e.fields.Length, (TCPGameServerCmds)e.CmdID)))
                {
                    return;
                }

                int errCode = Convert.ToInt32(e.fields[0]);
                int connCount = Convert.ToInt32(e.fields[1]);
                int waitTime = 0;
                if (e.fields.Length > 2)
                {
                    waitTime = Convert.ToInt32(e.fields[2]);
                }

                //登录队列上线特殊处理这个错误码
                if (waitingQueue != null && waitingQueue.isOpen())
                {
                    // Only acts while the queue window is open. A code of 0 or less closes it, and
                    // any other code refreshes it with the code and connCount.
                    if (errCode <= 0)
                    {
                        CloseWaitingQueue();
                        return;
                    }
                    waitingQueue.RefreshWaitingQueue(errCode, connCount);
                }
            }
			else if (e.CmdID == 3304)
            {
                SStocSetControlInfo bugly1 = DataHelperEx.BytesToObject<SStocSetControlInfo>(e.bytesData, 0, e.bytesData.Length);
                if (bugly1 != null)
                {
                    // Only the exact strings "true" and "false" change the crash-report setting.
                    // Any other value, or a null decode, leaves it as it is.
                    if (bugly1.bBuglyEnable == "true")
                    {
                        TencentPluginMgr.Enablebugly(true);
                    }
                    else if (bugly1.bBuglyEnable == "false")
                    {
                        TencentPluginMgr.Enablebugly(false);
                    }
                }
            }
        });
    }
    /// <summary>
    /// When the selection panel is in use, the selector is hidden first. The create window is
    /// opened if needed, and it then always gets the window type and is made visible. The default
    /// type is 0, and the callers in this class pass 1.
    /// </summary>
    public void ShowCreateRolePanel(int nType=0)
    {
        if (ShowSelectPanel)
        {
            SelectRoleUILogic roleSelector = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SelectRoleUI) as SelectRoleUILogic;
            roleSelector.bSetVisible = false;
        }
        CreateRoleUILogic createRolePanle = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_CreateRoleUI) as CreateRoleUILogic;
        if (!createRolePanle.isOpen())
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_CreateRoleUI, true, false, true, true);
        }
       
        createRolePanle.SetWindowType(nType);
        createRolePanle.bSetVisible = true;
    }
    #endregion

    #region 删除角色
    /// <summary>
    /// Builds the delete window only when none is showing. It copies the selector's pending delete
    /// info and warning name, then handles the buttons. Confirm (ID 0) compares the typed text with
    /// the shown code using an ordinal, case-insensitive comparison, so "ab12" matches "AB12". A
    /// match closes the window and sends UnRemoveRole with the role ID, which is answered by
    /// command 98. A mismatch shows a hint and keeps the window open. Cancel (ID 1) closes it.
    /// </summary>
    protected void ShowDeleteRoleWindow()
    {
        if (m_DeleteRolePanle == null)
        {
            SelectRoleUILogic roleSelector = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SelectRoleUI) as SelectRoleUILogic;
            m_DeleteRolePanle = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DeleteRoleUI) as DeleteRoleUIPartLogic;
            if (!m_DeleteRolePanle.isOpen())
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_DeleteRoleUI, true, false, true, true);
            }
            m_DeleteRolePanle.m_RoleInfo = roleSelector.m_DeleteRoleInfo;
            m_DeleteRolePanle.InitWarningTip(roleSelector.m_DeleteRoleInfo.strName);
            m_DeleteRolePanle.ItemEventHandler = new DPSelectedItemEventHandler((object sender, DPSelectedItemEventArgs e) =>
            {
                if (e.ID == 0)  // 确定
                {
                    string write = m_DeleteRolePanle.mInput.value;
                    string validate = m_DeleteRolePanle.mYanZhengMa.text;
                    int ret = String.Compare(write, validate, StringComparison.OrdinalIgnoreCase);
                    if (ret == 0)
                    {
                        CloseDeleteRoleWindow();
                        GameInstance.Game.UnRemoveRole(roleSelector.m_DeleteRoleInfo.nID);
                    }
                    else
                    {
                        string errTip = TMLocalization.Get("STR_YANZHENGMACUOWU6646");
                        Super.HintMainText(errTip, 0, MainHintLogic.HintIconType.Goods);
                    }
                }
                if (e.ID == 1)  // 取消
                {
                    CloseDeleteRoleWindow();
                }
            });
            
        }
    }
    /// <summary>
    /// Clearing the field is what lets the next ShowDeleteRoleWindow call build the window again.
    /// </summary>
    protected void CloseDeleteRoleWindow()
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_DeleteRoleUI, false, false, true, true);
        m_DeleteRolePanle = null;
    }
    #endregion

    #region 等待队列
	/// <summary>
	/// Has the EventHandler signature; the callers in this class pass null and a new EventArgs.
	/// </summary>
	public void CloseLoginUI(object sender, EventArgs e)
	{
		// 登录界面关掉(进入游戏失败时EnterGameFailed再打开它)
		DalbeNo.UI(E_UIWindows_Type.E_UIWindows_LoginUI, false, false);
    }
	/// <summary>
	/// The handlers are removed from the current GameInstance.Game before GoBackEvent disconnects
	/// it and replaces it.
	/// </summary>
	public void ClosedBySDK(bool isClearAll3DObj)
    {
		UnRegisterSocket();
        GoBackEvent(isClearAll3DObj);

    }

    /// <summary>
    /// 显示等待队列窗口
    /// </summary>
    protected void ShowWaitingQueue()
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_WaitingQueue, true, false, true, true);
        waitingQueue = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WaitingQueue) as WaitingQueueUILogic;
        if (waitingQueue != null)
        {
            if(waitingQueue.isOpen())
            {
                waitingQueue.TextFiled_1 =TMLocalization.Get("STR_FUWUQIFANMANGQING6647");
            }
            waitingQueue.turnClick = (s, e) =>
            {
                CloseWaitingQueue();
                ClosedBySDK(false);
                LoginLogic userLogin = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoginUI) as LoginLogic;
                if (userLogin != null)
                {
                    userLogin.OnSelectServerBtnClick(null);
                }
            };
            waitingQueue.buttonClick = (s, e) =>
            {
                CloseWaitingQueue();
                ClosedBySDK(false);
            };
            waitingQueue.quickEnterCallBack = (server, e) =>
            {
                CloseWaitingQueue();
                BuffServerInfo _serverInfo = server as BuffServerInfo;
                if (_serverInfo != null)
                {
                    LoginLogic.WaitSelectServerInfo = _serverInfo;
                }
                ClosedBySDK(false);
            };
        }
    }
    private void CloseWaitingQueue()
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_WaitingQueue, false, false, true, true);
    }
    /// <summary>
    /// Same window and callbacks as ShowWaitingQueue, with different text. Its quick-enter callback
    /// assigns the cast result to LoginLogic.WaitSelectServerInfo without checking it.
    /// </summary>
    protected void ShowServerBusyWindow()
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_WaitingQueue, true, false, true, true);
        waitingQueue = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_WaitingQueue) as WaitingQueueUILogic;
        if (waitingQueue != null)
        {
            if (waitingQueue.isOpen())
            {
                waitingQueue.TextFiled_1 = TMLocalization.Get("STR_PAIDUIDUILIEYIMAN6648");
            }
            waitingQueue.turnClick = (s, e) =>
            {
                CloseWaitingQueue();
                ClosedBySDK(false);
                LoginLogic userLogin = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoginUI) as LoginLogic;
                if (userLogin != null)
                {
                    userLogin.OnSelectServerBtnClick(null);
                }
            };
            waitingQueue.buttonClick = (s, e) =>
            {
                CloseWaitingQueue();
                ClosedBySDK(false);
            };
            waitingQueue.quickEnterCallBack = (server, e) =>
            {
                CloseWaitingQueue();
                BuffServerInfo _serverInfo = server as BuffServerInfo;
                LoginLogic.WaitSelectServerInfo = _serverInfo;
                ClosedBySDK(false);
            };
        }
    }
    #endregion

    #region SocketRegion
    /// <summary>
    /// Acts on whichever TCPGame is current at the time of the call. Callers therefore run it
    /// before GameInstance.Game is replaced, as GameSocketFailed does.
    /// </summary>
    public void UnRegisterSocket()
    {
        GameInstance.Game.SocketFailed -= GameSocketFailed;
        GameInstance.Game.SocketSuccess -= GameSocketSuccess;
        GameInstance.Game.SocketCommand -= GameSocketCommand;
    }
    #endregion
    //获取一个职业的性别
    public static int GetRoleSexByOccupation(Occupation occu)
    {
        if (occu == Occupation.Magician || occu == Occupation.Warrior)
        {
            return 0;
        }
        else if (occu == Occupation.Wizzard || occu == Occupation.Archer)
        {
            return 1;
        }
        return 0;
    }

}
