using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using Xunit;
using RoleState = GameServer.RoleState;

namespace Game.Tests
{
    /// <summary>
    /// A role whose client quit inside an activity: on its next entry the activity is over for it, and the role is
    /// where leaving would have put it.
    /// </summary>
    public class ActivityLeaveJobTests
    {
        [Fact]
        public void ARoleWhoseClientQuitInTheCastleWarEntersOnTheMapItCameFrom()
        {
            using (GameSession s = new GameSession())
            using (SocialJobTests.Peer bob = MarryRedBagJobTests.InOneGuild(s, a => { }))
            {
                RoleState alice = s.Servers.World.GetRole(Global.Data.roleData.RoleID);
                int from = alice.Data.MapCode;
                ActivityJobTests.OpenCard(s, "RightGrid", 2701);
                Assert.True(s.RunUntil(() => s.IsOpen(E_UIWindows_Type.E_UIWindow_CastleWarUI)));
                s.RunUntil(() => false, 40);
                s.Click("UI Root/GUI_CastleWarMainUI/CastleWarBtnApply");
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == 2024 && alice.InMap));

                MarryRedBagJobTests.Reenter(s, alice, a => { });
                Assert.True(s.RunUntil(() => Global.Data.roleData.MapCode == from && alice.InMap));
                Assert.NotEqual(2024, from);
            }
        }
    }
}
