using System;
using System.IO;
using AldaRix.GameEngine.Logic;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// What the client asks of the servers on entering the game and on the main screen (the heartbeat, recharge
    /// states, pets, shield, the new-server carnival, the forbidden functions, the secret store, the rainbow
    /// activity's settings …): the servers' stand-in answers each, and the main screen shows what the answers say.
    /// </summary>
    public class EntryRepliesJobTests
    {
        [Fact]
        public void EveryQuestionAtEntryIsAnsweredAndTheMainScreenShowsTheAnswers()
        {
            using (GameSession s = new GameSession())
            {
                TextWriter console = Console.Out;
                StringWriter log = new StringWriter();
                Console.SetOut(log);
                try
                {
                    Assert.True(s.Login("asker"));
                    Assert.True(s.CreateRole("Asker", 0));
                    Assert.True(s.RunUntil(() => null != Global.Data.newSecreStoreInfo && null != Global.Data.leijiState));
                    s.RunUntil(() => false, 60);
                }
                finally
                {
                    Console.SetOut(console);
                }
                Assert.DoesNotContain("指令处理时发生异常", log.ToString());
                foreach (int cmd in new int[] { 29, 636, 890, 1803, 1910, 1928, 1948, 3008, 3068, 3105, 3109, 3114, 3293, 3305, 14996 })
                {
                    Assert.DoesNotContain("unknown command " + cmd + " ", log.ToString());
                }

                // the first recharge is still to do (its icon shows), the carnival of the new server is on
                Assert.Equal("0", Global.Data.leijiState[0]);
                Assert.NotNull(Global.Data.firstState);
                Assert.True(s.Find("UI Root/GUI_MainUI/ShouChongBtn").activeSelf);
                Assert.True(Global.Data.xinFuKuangHuanIsOpen);
                Assert.True(s.Find("UI Root/GUI_MainUI/XinFuKuangHuanBtn").activeSelf);
                // nothing forbidden, the shield at its start, the secret store open
                Assert.NotNull(Global.Data.forbidFunInfoList);
                Assert.Equal(0, Global.Data.roleData.MyShieldData.Level);
                Assert.Equal(1, Global.Data.newSecreStoreInfo.isOpen);
            }
        }
    }
}
