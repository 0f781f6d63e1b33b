/*
 * Exercises the game's calls into the platform libraries. Two tests start a GameSession and check
 * what its start and login leave behind: the Lua state and the network-quality session. The others
 * drive single library objects directly: the video engine's single instance and its notice parser,
 * the GameZone callback queue, and the GSDK logger. Shared static state a test touches, such as
 * the open delegate, the debug flag and Console.Out, is put back before it ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using com.tencent.gsdk;
using com.tencent.pandora;
using gcloud_video;
using GCloud.GameZone;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The game's side of the platform libraries, each through its stand-in: the Pandora start makes the
    /// Lua state with the binding lists; the network-quality session starts on entering the map; the
    /// video engine, the GameZone bridge and the GSDK log.
    /// </summary>
    public class PlatformAddOnTests
    {
        [Fact]
        public void ThePandoraStartMakesTheLuaStateInWhichAChunkSetsAGridsArrangementAndAPanelsRenderQueue()
        {
            // Clearing the state first means the NotNull below can only pass if the session's
            // start made a new one.
            Pandora.Instance.luaState = null;
            using (GameSession s = new GameSession())
            {
                LuaState lua = Pandora.Instance.luaState;
                Assert.NotNull(lua);
                UIGrid grid = new GameObject("LuaGrid").AddComponent<UIGrid>();
                UIPanel panel = new GameObject("LuaPanel").AddComponent<UIPanel>();
                UIIconTexturePartner partner = new GameObject("LuaIcon").AddComponent<UIIconTexturePartner>();
                // The three objects are handed to Lua as globals, so the chunk reaches them by
                // name.
                lua["grid"] = grid;
                lua["panel"] = panel;
                lua["icon"] = partner;
                // The chunk sets two enum properties and calls a method with two texture paths; of
                // the two paths, texturePath must end up holding the first.
                lua.doString("grid.arrangement = UIGrid.Arrangement.Vertical\n"
                    + "panel.renderQueue = UIPanel.RenderQueue.Explicit\n"
                    + "icon:ApplyTexture('Icon/1', 'Icon/0')");
                Assert.Equal(UIGrid.Arrangement.Vertical, grid.arrangement);
                Assert.Equal(UIPanel.RenderQueue.Explicit, panel.renderQueue);
                Assert.Equal("Icon/1", partner.texturePath);
                // Setting grid.sorting from Lua must make doString throw an Exception, unlike the
                // two assignments above.
                Assert.Throws<Exception>(() => lua.doString("grid.sorting = UIGrid.Sorting.Custom"));
            }
        }

        [Fact]
        public void TheNetworkQualitySessionStartsOnTheRolesZoneMapAndServer()
        {
            using (GameSession s = new GameSession())
            {
                // a new start of the app: no session yet
                GSDKGame.Clear();
                Assert.True(s.Login("gsdk"));
                Assert.True(s.CreateRole("Measurer", 0));
                // After login and role creation, the session runs with the role's zone id, its map
                // code as the tag, and the game connection's remote address as ip:port.
                Assert.True(GSDK.isRunning);
                Assert.Equal(Global.Data.roleData.ZoneID, GSDK.zoneId);
                Assert.Equal(Global.Data.roleData.MapCode.ToString(), GSDK.tag);
                Assert.Equal(string.Format("{0}:{1}", GameInstance.Game.GameClient.RemoteIP, GameInstance.Game.GameClient.RemotePort), GSDK.serverIp);
                // The port must be the world server's, the endpoint the client is connected to.
                Assert.EndsWith(":" + s.Servers.World.Port, GSDK.serverIp);
            }
        }

        [Fact]
        public void TheVideoEngineIsMadeOnceAndReadsANoticeAsTheNativeSideWritesIt()
        {
            IGVideo engine = GVideo.GetEngine();
            // GetEngine returns the same object on every call.
            Assert.Same(engine, GVideo.GetEngine());
            Assert.Equal("GVideoEngine", engine.gameObject.name);
            Assert.Equal(GVideoErrno.GVIDEO_SUCC, engine.Init());
            Assert.Equal(GVideoErrno.GVIDEO_SUCC, engine.SetLiveURL("rtmp://127.0.0.1/live"));

            MemoryStream buf = new MemoryStream();
            BinaryWriter w = new BinaryWriter(buf);
            // The notice is laid out as BinaryWriter writes it, each int as four little-endian
            // bytes. The order is what, intArg1 and intArg2, then the string's length 5 and its
            // bytes, then datalen 3 and that many custom bytes.
            w.Write(7);
            w.Write(1);
            w.Write(2);
            w.Write(5);
            w.Write(Encoding.Default.GetBytes("hello"));
            w.Write(3);
            w.Write(new byte[] { 9, 8, 7 });
            GVideoEngine.NoticeMessage msg = new GVideoEngine.NoticeMessage();
            msg.ParseFrom(buf.ToArray(), (int)buf.Length);
            Assert.Equal(new object[] { 7, 1, 2, "hello", 3 }, new object[] { msg.what, msg.intArg1, msg.intArg2, msg.strArg, msg.datalen });
            // Only the first datalen bytes of custom are compared, since the array may be longer.
            Assert.Equal(new byte[] { 9, 8, 7 }, new ArraySegment<byte>(msg.custom, 0, 3).ToArray());
        }

        [Fact]
        public void GameZoneHandsTheJavaSidesOpenMessagesToTheOpenHandlerOneAnUpdate()
        {
            List<bool> opened = new List<bool>();
            GameZoneImpl zone = (GameZoneImpl)GameZone.GetInstance();
            // Each Update takes one message off the queue. The first calls the delegate with true,
            // the second is not JSON and is dropped without a call, and the third gives false.
            zone.SetOpenDelegate(isOpen => opened.Add(isOpen));
            zone.AddToCallbackQueue("{\"cmd\":0,\"isOpen\":true}");
            zone.AddToCallbackQueue("not json");
            zone.AddToCallbackQueue("{\"cmd\":0,\"isOpen\":false}");
            zone.Update();
            Assert.Equal(new[] { true }, opened.ToArray());
            zone.Update();
            zone.Update();
            Assert.Equal(new[] { true, false }, opened.ToArray());
            // The delegate is cleared so later use of the shared instance doesn't add to this
            // test's list.
            zone.SetOpenDelegate(null);
        }

        [Fact]
        public void TheGsdkLogPrintsWithItsTagOnlyInDebugMode()
        {
            // GSDKUtils is looked up by name, and its Logger and isDebug are reached through
            // reflection.
            Type utils = typeof(GSDKGame).Assembly.GetType("com.tencent.gsdk.GSDKUtils");
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Console output is captured. The first call runs with isDebug as it stands, and the
            // second runs after it is set to false.
            Console.SetOut(output);
            try
            {
                utils.GetMethod("Logger").Invoke(null, new object[] { "shown" });
                utils.GetField("isDebug").SetValue(null, false);
                utils.GetMethod("Logger").Invoke(null, new object[] { "hidden" });
            }
            finally
            {
                // isDebug is set back to true and the console restored, even if a call throws.
                utils.GetField("isDebug").SetValue(null, true);
                Console.SetOut(console);
            }
            // Only the first message appears, prefixed with GSDKTag and a space.
            Assert.Equal("GSDKTag shown" + Environment.NewLine, output.ToString());
        }
    }
}
