using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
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
    /// the launch settings (version.xml) pointing at them, the start script run to the login screen. Frames
    /// run at the host's pace; clicks and typing go through the same events as the host's commands.
    /// Dispose puts the engine's shared state back.
    /// </summary>
    public sealed class GameSession : IDisposable
    {
        public readonly Servers Servers = new Servers();

        private readonly string m_DataDir = Path.Combine(Path.GetTempPath(), "game-session-" + Guid.NewGuid().ToString("N"));
        private readonly string m_PersistentDataPath = Application.persistentDataPath;
        private readonly string m_StreamingAssetsPath = Application.streamingAssetsPath;
        private readonly RuntimePlatform m_Platform = Application.platform;
        private readonly string m_GameResRoot = XmlManager.GameResRoot;
        private readonly GData m_Data = Global.Data;
        private readonly TCPGame m_Game = GameInstance.Game;
        private readonly Dictionary<string, string> m_RootParams = Global.RootParams;
        private readonly List<Transform> m_RootsBefore = new List<Transform>(EngineLoop.GetRoots());

        public GameSession()
        {
            string repo = HostSettings.FindRepoRoot();
            int webPort = FreePort();
            int loginPort = FreePort();
            Servers.Start(Path.Combine(repo, "src", "Res"), webPort, loginPort, loginPort, 1, "Test");

            Directory.CreateDirectory(m_DataDir);
            HostSettings.Apply(repo, m_DataDir);
            // the shipped launch settings, with this run's ports
            XDocument settings = XDocument.Load(Path.Combine(Application.streamingAssetsPath, "version.xml"));
            XElement info = settings.Root.Element("Info");
            string web = string.Format("127.0.0.1:{0}/", webPort);
            foreach (string name in new string[] { "serverlisturl", "serverlisturlsecond", "verifyaccountserverip", "payserverip" })
            {
                info.SetAttributeValue(name, web);
            }
            info.SetAttributeValue("loginport", loginPort);
            info.SetAttributeValue("gameport", loginPort);
            Application.streamingAssetsPath = Path.Combine(m_DataDir, "StreamingAssets");
            Directory.CreateDirectory(Application.streamingAssetsPath);
            settings.Save(Path.Combine(Application.streamingAssetsPath, "version.xml"));

            new GameObject("MainGame").AddComponent<MainGame>();
            EngineLoop.Tick();
            Assert.True(RunUntil(() => IsOpen(E_UIWindows_Type.E_UIWindows_LoginUI)), "login screen not open");
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Runs frames until the condition holds (true) or frames run out (false).</summary>
        public bool RunUntil(Func<bool> condition, int frames = 600)
        {
            for (int i = 0; i < frames; i++)
            {
                if (condition())
                {
                    return true;
                }
                EngineLoop.Tick();
                Thread.Sleep(5);
            }
            return condition();
        }

        public T Screen<T>(E_UIWindows_Type type) where T : TMUIBase
        {
            return GameUIFrameLogic.GetInstance().GetUIInstanceByType(type) as T;
        }

        public bool IsOpen(E_UIWindows_Type type)
        {
            TMUIBase ui = Screen<TMUIBase>(type);
            return null != ui && ui.isOpen();
        }

        /// <summary>The object at a path from a root, as the host's "show" prints it.</summary>
        public GameObject Find(string path)
        {
            GameObject go = GameObject.Find(path);
            Assert.True(null != go, "not found: " + path);
            return go;
        }

        /// <summary>The host's "click": the UI kit's click on the object, then a frame.</summary>
        public void Click(GameObject go)
        {
            UICamera.Notify(go, "OnClick", null);
            EngineLoop.Tick();
        }

        public void Click(string path)
        {
            Click(Find(path));
        }

        /// <summary>The host's "type": sets the input's value and submits it, then a frame.</summary>
        public void Type(GameObject go, string text)
        {
            UIInput input = go.GetComponent<UIInput>();
            input.value = text;
            UICamera.Notify(go, "OnSubmit", null);
            EngineLoop.Tick();
        }

        /// <summary>The test's own sign-in: the MSDK stand-in's login record (empty openId: not signed in).</summary>
        public void SignIn(string openId, string token)
        {
            WGPlatformUnity.openId = openId;
            WGPlatformUnity._acctoken = token;
        }

        /// <summary>
        /// Signs in with QQ as openId, takes the zone the server list offers, agrees to the terms and clicks
        /// "start game"; true once the role screens are open.
        /// </summary>
        public bool Login(string openId)
        {
            SignIn(openId, "token-" + openId);
            Click("UI Root/GUI_LOGIN/QQBtn");
            LoginLogic login = Screen<LoginLogic>(E_UIWindows_Type.E_UIWindows_LoginUI);
            if (!RunUntil(() => null != login.CurServerInfo))
            {
                return false;
            }
            UIToggle agree = Find("UI Root/GUI_LOGIN/TongYi").GetComponent<UIToggle>();
            if (!agree.value)
            {
                Click(agree.gameObject);
            }
            Click("UI Root/GUI_LOGIN/Login_Button");
            return RunUntil(() => IsOpen(E_UIWindows_Type.E_UIWindows_SelectRoleUI) || IsOpen(E_UIWindows_Type.E_UIWindows_CreateRoleUI));
        }

        public void Dispose()
        {
            if (null != GameInstance.Game)
            {
                GameInstance.Game.Disconnect();
            }
            Servers.Stop();
            GameUIFrameLogic.GetInstance().Release();
            foreach (Transform t in EngineLoop.GetRoots())
            {
                if (!m_RootsBefore.Contains(t))
                {
                    UnityEngine.Object.DestroyImmediate(t.gameObject);
                }
            }
            SignIn(string.Empty, string.Empty);
            PlatSDKMgr._loginPlat = string.Empty;
            PlatSDKMgr._uid = string.Empty;
            PlatSDKMgr.PlatName = string.Empty;
            MainGame._current = null;
            GameAppRoot.m_MainGame = null;
            Global.Data = m_Data;
            GameInstance.Game = m_Game;
            Global.RootParams = m_RootParams;
            Application.persistentDataPath = m_PersistentDataPath;
            Application.streamingAssetsPath = m_StreamingAssetsPath;
            Application.platform = m_Platform;
            XmlManager.GameResRoot = m_GameResRoot;
            Directory.Delete(m_DataDir, true);
        }
    }
}
