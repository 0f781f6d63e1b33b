using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using GameServer;
using Msdk;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// One run of the game against the servers' stand-in, both in this process: the stand-in on free ports,
    /// the launch settings (the shipped version.xml with those ports), the start script run to the login
    /// screen. Frames run at the host's pace; clicks and typing raise the same events as the host's
    /// commands. The client can be quit and started again on the same servers. Dispose puts the engine's
    /// shared state back.
    /// </summary>
    public sealed class GameSession : IDisposable
    {
        public readonly Servers Servers = new Servers();

        private readonly string m_DataDir = Path.Combine(Path.GetTempPath(), "game-session-" + Guid.NewGuid().ToString("N"));
        private readonly string m_PersistentDataPath = Application.persistentDataPath;
        private readonly string m_StreamingAssetsPath = Application.streamingAssetsPath;
        private readonly RuntimePlatform m_Platform = Application.platform;
        private readonly string m_GameResRoot = XmlManager.GameResRoot;
        private readonly string m_ResourcesFolder = EngineLoop.ResourcesFolder;
        private readonly GData m_Data = Global.Data;
        private readonly TCPGame m_Game = GameInstance.Game;
        private readonly Dictionary<string, string> m_RootParams = Global.RootParams;
        private readonly Mellalia.Xml.XElement m_NetVersionXML = LogicResDownload.NetVersionXML;
        private readonly List<Transform> m_RootsBefore = new List<Transform>(EngineLoop.GetRoots());

        // what the client's connection queued for the main thread
        private static readonly FieldInfo s_Actions = typeof(MainGame).GetField("s_Actions", BindingFlags.NonPublic | BindingFlags.Static);

        public GameSession()
        {
            string repo = HostSettings.FindRepoRoot();
            int webPort = 0;
            int loginPort = 0;
            // a free port may be taken again before the stand-in listens on it: start again on others
            for (int attempt = 1; ; attempt++)
            {
                FreePorts(out webPort, out loginPort);
                try
                {
                    Servers.Start(Path.Combine(repo, "src", "Res"), webPort, loginPort, loginPort, 1, "Test");
                    break;
                }
                catch (Exception e) when (attempt < 5 && (e is SocketException || e is HttpListenerException))
                {
                    Servers.Stop();
                }
            }

            Directory.CreateDirectory(m_DataDir);
            HostSettings.Apply(repo, m_DataDir);
            XDocument settings = XDocument.Load(Path.Combine(Application.streamingAssetsPath, "version.xml"));
            XElement info = settings.Root.Element("Info");
            foreach (string name in new string[] { "serverlisturl", "serverlisturlsecond", "verifyaccountserverip", "payserverip" })
            {
                info.SetAttributeValue(name, string.Format("127.0.0.1:{0}/", webPort));
            }
            settings.Root.SetAttributeValue("URL", string.Format("http://127.0.0.1:{0}/update/", webPort));
            info.SetAttributeValue("loginport", loginPort);
            info.SetAttributeValue("gameport", loginPort);
            Application.streamingAssetsPath = Path.Combine(m_DataDir, "StreamingAssets");
            Directory.CreateDirectory(Application.streamingAssetsPath);
            settings.Save(Path.Combine(Application.streamingAssetsPath, "version.xml"));
            // the release's resources are installed: no update at start
            settings.Save(Path.Combine(m_DataDir, "version.xml"));
            StartClient();
        }

        /// <summary>
        /// Two distinct free ports: both are held until both are known.
        /// </summary>
        private static void FreePorts(out int first, out int second)
        {
            TcpListener one = new TcpListener(IPAddress.Loopback, 0);
            TcpListener two = new TcpListener(IPAddress.Loopback, 0);
            one.Start();
            two.Start();
            first = ((IPEndPoint)one.LocalEndpoint).Port;
            second = ((IPEndPoint)two.LocalEndpoint).Port;
            one.Stop();
            two.Stop();
        }

        /// <summary>
        /// Starts the client as a new start of the app (no game data, connection, timers, launch settings or
        /// local friend list kept from before) and runs the start script to the open login screen.
        /// </summary>
        public void StartClient()
        {
            Global.Data = null;
            GameInstance.Game = null;
            DispatcherTimerDriver.ClearAll();
            // nor what the quit client's connection queued for the main thread after it closed
            ((List<Action>)s_Actions.GetValue(null)).Clear();
            // nor the reconnect cycle that the quit client's closing connection started
            typeof(ReconnectionUI).GetField("netReconnectoinTimer", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // nor the UI root it found: the windows go under the new start's root
            typeof(TMUIBase).GetField("s_UIRootObject", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            LogicResDownload.NetVersionXML = null;
            ShareManager.ResetData();
            // nor the chats the quit client kept, nor the rankings it fetched
            ChatManager.GetInstance().Clear();
            GodHeadManager.Instance.ClearData();
            ITopListUI.Destroy();
            // nor the skill lists it kept for its role's occupation
            SkillUILogic.ResetSkillData();
            new GameObject("MainGame").AddComponent<MainGame>();
            EngineLoop.Tick();
            Assert.True(RunUntil(() => IsOpen(E_UIWindows_Type.E_UIWindows_LoginUI)), "login screen not open");
        }

        /// <summary>
        /// Quits the client as the player closing the app: its connection closes (what that queues runs out),
        /// its timers, screens and objects go, the platform sign-in ends. The servers keep their state.
        /// </summary>
        public void StopClient()
        {
            if (null != GameInstance.Game)
            {
                GameInstance.Game.Disconnect();
                RunUntil(() => false, 10);
            }
            DispatcherTimerDriver.ClearAll();
            WGPlatform.Instance.WGLogout();
            PlatSDKMgr._loginPlat = string.Empty;
            PlatSDKMgr._uid = string.Empty;
            PlatSDKMgr.PlatName = string.Empty;
            try
            {
                GameUIFrameLogic.GetInstance().Release();
            }
            finally
            {
                DestroyRootsNotIn(m_RootsBefore);
                MainGame._current = null;
                GameAppRoot.m_MainGame = null;
            }
        }

        /// <summary>Destroys the root objects that were not there before (what a test put in the scene).</summary>
        internal static void DestroyRootsNotIn(List<Transform> before)
        {
            foreach (Transform t in EngineLoop.GetRoots())
            {
                if (!before.Contains(t))
                {
                    UnityEngine.Object.DestroyImmediate(t.gameObject);
                }
            }
        }

        /// <summary>
        /// Runs frames until the condition holds (true) or the frames run out (false). Once it holds, the rest of
        /// the reply that made it hold comes in too: a reply is often several messages (the money, the bag, the
        /// result), and the condition may see only the first. A condition that reads an object not on the screen
        /// yet (Find, Text) does not hold until it is there; at the end it fails as Find does.
        /// </summary>
        public bool RunUntil(Func<bool> condition, int frames = 600)
        {
            for (int i = 0; i < frames; i++)
            {
                if (Holds(condition))
                {
                    Settle();
                    return true;
                }
                EngineLoop.Tick();
                Thread.Sleep(5);
            }
            if (condition())
            {
                Settle();
                return true;
            }
            return false;
        }

        private static bool Holds(Func<bool> condition)
        {
            try
            {
                return condition();
            }
            catch (Xunit.Sdk.XunitException)
            {
                return false;
            }
        }

        /// <summary>Waits for the servers to finish the request they are on, then runs what came in from them.</summary>
        private void Settle()
        {
            object serverLock = typeof(World).GetField("_Lock", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Servers.World);
            List<Action> queued = (List<Action>)s_Actions.GetValue(null);
            for (int i = 0; i < 20; i++)
            {
                lock (serverLock)
                {
                }
                Thread.Sleep(2);
                lock (queued)
                {
                    if (0 == queued.Count)
                    {
                        return;
                    }
                }
                EngineLoop.Tick();
            }
        }

        public T Screen<T>(E_UIWindows_Type type) where T : TMUIBase
        {
            return GameUIFrameLogic.GetInstance().GetUIInstanceByType(type) as T;
        }

        /// <summary>The text of the label at a path.</summary>
        public string Text(string path)
        {
            return Find(path).GetComponent<UILabel>().text;
        }

        /// <summary>The hints in the middle of the main screen, as the player reads them.</summary>
        public List<string> Hints()
        {
            List<string> hints = new List<string>();
            GameObject grid = GameObject.Find("UI Root/GUI_MAINHINT/HintGrid");
            for (int i = 0; null != grid && i < grid.transform.childCount; i++)
            {
                Transform item = grid.transform.GetChild(i);
                if (item.gameObject.activeSelf)
                {
                    hints.Add(item.Find("HintText").GetComponent<UILabel>().text);
                }
            }
            return hints;
        }

        public bool IsOpen(E_UIWindows_Type type)
        {
            TMUIBase ui = Screen<TMUIBase>(type);
            return null != ui && ui.isOpen();
        }

        /// <summary>The object at a path from a root, as the host's "show" prints it (name[N]: the Nth of that name).</summary>
        public GameObject Find(string path)
        {
            GameObject go = HostSettings.Find(path);
            Assert.True(null != go, "not found: " + path);
            return go;
        }

        /// <summary>The main screen's function buttons (bottom right): the menu (the entrance), bag, mall, direct-purchase mall, welfare.</summary>
        public const string FunctionButtons = "UI Root/GUI_MainUI/RBotBtnsPart/";

        /// <summary>From the main screen, as the player: the menu button opens the entrance.</summary>
        public void OpenEntrance()
        {
            Click(FunctionButtons + "RightBot_BtnMenu");
            Assert.True(IsOpen(E_UIWindows_Type.E_UIWindows_UIEntrance), "entrance not open");
        }

        /// <summary>
        /// From the main screen's task box, as the player: clicks the branch task (ZhiXian.xml) whose link opens a
        /// screen (a dungeon, the cross-server map …).
        /// </summary>
        public void ClickBranchTask(int taskID)
        {
            Assert.True(RunUntil(() => null != GameObject.Find("MainGame/NewStage/GUI_MAINLEFTBOX/TaskTable/F|" + taskID)), "no branch task " + taskID);
            Click("MainGame/NewStage/GUI_MAINLEFTBOX/TaskTable/F|" + taskID);
        }

        /// <summary>The host's "click": the UI kit's click on the object (a tap where it is a sprite on the map), then a frame.</summary>
        public void Click(string path)
        {
            Assert.True(HostSettings.Click(Find(path)), "not on the screen: " + path);
            EngineLoop.Tick();
        }

        /// <summary>The host's "type": sets the input's value and submits it, then a frame.</summary>
        public void Type(string path, string text)
        {
            GameObject go = Find(path);
            go.GetComponent<UIInput>().value = text;
            UICamera.Notify(go, "OnSubmit", null);
            EngineLoop.Tick();
        }

        /// <summary>
        /// Clicks QQ with the host's account setting at openId (the sign-in stand-in signs in as it), takes the
        /// zone the server list offers, agrees to the terms and clicks "start game"; true once the role screens
        /// are open.
        /// </summary>
        public bool Login(string openId)
        {
            HostSettings.SignInAs(openId);
            Click("UI Root/GUI_LOGIN/QQBtn");
            LoginLogic login = Screen<LoginLogic>(E_UIWindows_Type.E_UIWindows_LoginUI);
            if (!RunUntil(() => null != login.CurServerInfo))
            {
                return false;
            }
            if (!Find("UI Root/GUI_LOGIN/TongYi").GetComponent<UIToggle>().value)
            {
                Click("UI Root/GUI_LOGIN/TongYi");
            }
            Click("UI Root/GUI_LOGIN/Login_Button");
            return RunUntil(() => IsOpen(E_UIWindows_Type.E_UIWindows_SelectRoleUI) || IsOpen(E_UIWindows_Type.E_UIWindows_CreateRoleUI));
        }

        /// <summary>
        /// On the create role screen: types the name, picks the occupation's button (0 warrior, 1 magician,
        /// 2 archer, 3 wizard) and creates; true once the new role is in the game with the main screen open.
        /// </summary>
        public bool CreateRole(string name, int occupationButton)
        {
            Type("UI Root/GUI_CREATEROLE/NameInput", name);
            Click("UI Root/GUI_CREATEROLE/OccupationBtn" + occupationButton);
            Click("UI Root/GUI_CREATEROLE/CreateBtn");
            return RunUntil(() => null != PlayZone.GetInstance() && null != GameUIFrameLogic.GetInstance().m_MainUILogic
                && GameUIFrameLogic.GetInstance().m_MainUILogic.isOpen() && Global.Data.PlayGame);
        }

        public void Dispose()
        {
            try
            {
                StopClient();
            }
            finally
            {
                Servers.Stop();
                Global.Data = m_Data;
                GameInstance.Game = m_Game;
                Global.RootParams = m_RootParams;
                LogicResDownload.NetVersionXML = m_NetVersionXML;
                ShareManager.ResetData();
                Application.persistentDataPath = m_PersistentDataPath;
                Application.streamingAssetsPath = m_StreamingAssetsPath;
                Application.platform = m_Platform;
                XmlManager.GameResRoot = m_GameResRoot;
                EngineLoop.ResourcesFolder = m_ResourcesFolder;
                Directory.Delete(m_DataDir, true);
            }
        }
    }
}
