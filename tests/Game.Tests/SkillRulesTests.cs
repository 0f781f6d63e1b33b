/*
 * Runs SkillManager and SkillIconData against a RulesWorld that holds only the Magics rows under
 * "MagicInfo", checking how many skills a scheme holds, how cooldown groups cool together, and how
 * a combo icon steps through its chain. SkillManager's state is static, so the test that replaces
 * NotifyAddCoolDown puts the saved handler back in a finally block, and every world is disposed
 * through using.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Server.Data;
using Xunit;

namespace Game.Tests
{
    public class SkillRulesTests
    {
        // 9101 and 9102 share cooldown group 77, 9103 cools alone; 9201 → 9202 → 9203 is a combo
        // whose last link is a finisher.
        private const string Magics =
            "<Magic ID=\"9101\" Name=\"a\" MagicType=\"1\" SkillType=\"0\" CDTime=\"5\" PubCDTime=\"0\" CDGroup=\"77\" NextSkillID=\"0\" ParentMagicID=\"0\" />\n" +
            "<Magic ID=\"9102\" Name=\"b\" MagicType=\"1\" SkillType=\"0\" CDTime=\"5\" PubCDTime=\"0\" CDGroup=\"77\" NextSkillID=\"0\" ParentMagicID=\"0\" />\n" +
            "<Magic ID=\"9103\" Name=\"c\" MagicType=\"1\" SkillType=\"0\" CDTime=\"5\" PubCDTime=\"0\" CDGroup=\"0\" NextSkillID=\"0\" ParentMagicID=\"0\" />\n" +
            "<Magic ID=\"9201\" Name=\"d\" MagicType=\"1\" SkillType=\"0\" CDTime=\"0\" ResetTime=\"800\" NextSkillID=\"9202\" ParentMagicID=\"0\" />\n" +
            "<Magic ID=\"9202\" Name=\"e\" MagicType=\"1\" SkillType=\"0\" CDTime=\"0\" ResetTime=\"800\" NextSkillID=\"9203\" ParentMagicID=\"0\" />\n" +
            "<Magic ID=\"9203\" Name=\"f\" MagicType=\"1\" SkillType=\"1\" CDTime=\"0\" ResetTime=\"800\" NextSkillID=\"0\" ParentMagicID=\"0\" />";

        /// <summary>
        /// Each call builds a fresh world, so no cooldown or combo state is carried between tests.
        /// </summary>
        private static RulesWorld World()
        {
            return new RulesWorld(new Dictionary<string, string>() { { "MagicInfo", Magics } });
        }

        [Fact]
        public void TheSkillWheelTurnsOnlyWhenTheChosenSchemeHoldsMoreThanFourSkills()
        {
            using (RulesWorld world = World())
            {
                // Zeros are empty slots: scheme 1 holds two skills and scheme 2 holds five.
                world.Role.ZhanHunSchemes = new Dictionary<int, ZhanHunSchemeData>()
                {
                    { 1, new ZhanHunSchemeData() { SkillIDs = new int[] { 9101, 9102, 0, 0, 0, 0, 0, 0 } } },
                    { 2, new ZhanHunSchemeData() { SkillIDs = new int[] { 9101, 9102, 9103, 9201, 9202, 0, 0, 0 } } },
                };

                world.Role.ZhanHunSchemeID = 2;
                // Five is more than four, so the wheel can be dragged; scheme 1's two skills
                // cannot.
                Assert.Equal(5, SkillManager.GetHaveSkillNum());
                Assert.True(SkillManager.CanDragSkillArea());

                world.Role.ZhanHunSchemeID = 1;
                Assert.Equal(2, SkillManager.GetHaveSkillNum());
                Assert.False(SkillManager.CanDragSkillArea());

                world.Role.ZhanHunSchemes = null;
                // With no schemes at all the count is 0 rather than an exception.
                Assert.Equal(0, SkillManager.GetHaveSkillNum());
            }
        }

        [Fact]
        public void ACastCoolsEverySkillOfItsCooldownGroupUntilTheCooldownIsCleared()
        {
            // The static handler is saved first so the finally block can restore it for other
            // tests.
            EventHandler notify = SkillManager.NotifyAddCoolDown;
            List<long> drawn = new List<long>();
            List<int> groups = new List<int>();
            // Each notification is recorded; the assertions show that its SkillID field carries
            // the cooldown group (77), not the cast skill's id.
            SkillManager.NotifyAddCoolDown = (s, e) =>
            {
                CoolDownEventArgs args = (CoolDownEventArgs)e;
                groups.Add(args.SkillID);
                drawn.Add(args.ToDrawTicks);
            };
            try
            {
                using (World())
                {
                    SkillManager.AddSkillCoolDown(9101);

                    Assert.True(SkillManager.SkillCoolDown(9101));
                    Assert.True(SkillManager.SkillCoolDown(9102));     // same group
                    Assert.False(SkillManager.SkillCoolDown(9103));    // its own group
                    // The remaining time lies within the 5000-tick cooldown and has not yet run
                    // out.
                    Assert.InRange(SkillManager.GetSkillCoolDownTicks(9102), 1, 5000);
                    Assert.True(SkillManager.SkillCoolDown(424242));   // unknown skills never count as ready
                    // One notification for the whole group, not one per skill, drawn for 5000
                    // ticks.
                    Assert.Equal(new[] { 77 }, groups.ToArray());
                    Assert.Equal(new[] { 5000L }, drawn.ToArray());

                    // Clearing the cooldown through 9102 also frees 9101, since they share group
                    // 77, and it sends a second group 77 notification with 0 ticks to draw.
                    SkillManager.RemoveSkillCoolDownTicks(9102);
                    Assert.False(SkillManager.SkillCoolDown(9101));
                    Assert.Equal(new[] { 77, 77 }, groups.ToArray());
                    Assert.Equal(0L, drawn[1]);
                }
            }
            finally
            {
                SkillManager.NotifyAddCoolDown = notify;
            }
        }

        [Fact]
        public void AComboIconStepsThroughItsChainAndStartsOverAfterTheLinkBeforeTheFinisher()
        {
            using (World())
            {
                // A new icon starts at the chain's first link, in the Normal state.
                SkillIconData combo = new SkillIconData(9201);
                Assert.Equal(9201, combo.CurSkillID);
                Assert.Equal(SkillIconState.Normal, combo.SkillState);

                combo.MoveNext();
                Assert.Equal(9202, combo.CurSkillID);
                Assert.Equal(SkillIconState.LianJi, combo.SkillState);
                // A step sets a reset deadline no earlier than the current corrected time, which
                // keeps the chain open for its ResetTime.
                Assert.True(combo.CurResetTimeTick >= Global.GetCorrectLocalTime());

                // The finisher is not part of the icon's chain: the next step starts over.
                combo.MoveNext();
                Assert.Equal(9201, combo.CurSkillID);
                Assert.Equal(SkillIconState.Normal, combo.SkillState);
                // Starting over clears the reset deadline to 0.
                Assert.Equal(0L, combo.CurResetTimeTick);
            }
        }
    }
}
