/*
 * Boots the game from its start script inside the test host and runs frames until the login screen
 * is open, then checks the screen's texts and the server list address read at launch. Every
 * process-wide value the engine reads or sets is captured first: paths, platform, resource roots,
 * global data, game connection, root parameters and scene roots. The finally block puts them all
 * back, so later tests in the same process start from the same state. Each run gets its own
 * temporary data folder, which is deleted at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartScriptRunsTheUpdateScreenThroughToTheOpenLoginScreen()
        {
            // The engine's state is the process's: keep what is there now and put it back afterwards.
            string persistentDataPath = Application.persistentDataPath;
            string streamingAssetsPath = Application.streamingAssetsPath;
            RuntimePlatform platform = Application.platform;
            string gameResRoot = XmlManager.GameResRoot;
            string resourcesFolder = EngineLoop.ResourcesFolder;
            GData data = Global.Data;
            TCPGame game = GameInstance.Game;
            Dictionary<string, string> rootParams = Global.RootParams;
            List<Transform> rootsBefore = new List<Transform>(EngineLoop.GetRoots());
            // A new GUID in the folder name keeps repeated or parallel runs from sharing a data
            // folder.
            string dataDir = Path.Combine(Path.GetTempPath(), "game-start-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            // Runs after the originals are captured, so the finally block can restore whatever
            // this changes.
            HostSettings.Apply(HostSettings.FindRepoRoot(), dataDir);
            try
            {
                // Adding the MainGame component is what starts the game. After one Tick the UI
                // frame already holds a login screen object, open or not.
                new GameObject("MainGame").AddComponent<MainGame>();
                EngineLoop.Tick();
                GameUIFrameLogic frame = GameUIFrameLogic.GetInstance();
                LoginLogic login = frame.GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoginUI) as LoginLogic;
                Assert.NotNull(login);
                // The screens wait on file and web loads that finish in the background: frames at the host's pace.
                for (int i = 0; i < 300 && !login.isOpen(); i++)
                {
                    // The loop allows at most 300 frames with 10 ms sleeps each, about three
                    // seconds plus frame time, before the assertion below fails.
                    EngineLoop.Tick();
                    Thread.Sleep(10);
                }

                Assert.True(login.isOpen());
                // The update screen closed itself; the launch settings (version.xml) were read.
                Assert.Null(frame.m_iUpdateUILogic);
                Assert.Equal("http://127.0.0.1:8080/", Global.ServerListURL);
                Assert.Equal(TMLocalization.Get("STR_Common_StartGame"), login.GetLabel("Login_Lable").text);
                Assert.Equal(TMLocalization.Get("STR_Common_None"), login.GetLabel("TextServerName").text);
                // the change-server button carries its text
                Assert.Equal(TMLocalization.Get("STR_Click_ChangeServer"), login.GetLabel("TextChangeServer", login.GetGameObject("SpriteChangeServer")).text);
                string phone = ConfigSystemParam.GetSystemParamByName("ServerPhoneNum", true);
                Assert.False(string.IsNullOrEmpty(phone));
                Assert.Equal(phone, login.GetLabel("ContactTal").text);
            }
            finally
            {
                // The UI frame releases its windows first, then every root object the run added is
                // destroyed, and only then are the static game references cleared and the captured
                // values restored.
                GameUIFrameLogic.GetInstance().Release();
                GameSession.DestroyRootsNotIn(rootsBefore);
                MainGame._current = null;
                GameAppRoot.m_MainGame = null;
                Global.Data = data;
                GameInstance.Game = game;
                Global.RootParams = rootParams;
                Application.persistentDataPath = persistentDataPath;
                Application.streamingAssetsPath = streamingAssetsPath;
                Application.platform = platform;
                XmlManager.GameResRoot = gameResRoot;
                EngineLoop.ResourcesFolder = resourcesFolder;
                Directory.Delete(dataDir, true);
            }
        }
    }
}
