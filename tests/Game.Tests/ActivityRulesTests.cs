/*
 * Unit checks of single client rules, each run inside a disposable RulesWorld whose Role and Hints
 * the asserts read. Replies go straight into the managers' static handlers. They are built either
 * as split text fields (Fields) or as a serialized body (Body). The tests then check the role's
 * data, the hint texts shown and, for the dragon battle, the buttons of a real window. Each
 * RulesWorld is disposed at the end of its test, and the one test that opens a window releases the
 * shared frame in a finally block.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Each test builds and disposes its own RulesWorld. The frame from GetInstance is the one
    /// object reached across tests, which is why its test releases it.
    /// </summary>
    public class ActivityRulesTests
    {
        /// <summary>
        /// Wraps text as a reply's fields array. The divorce, dragon battle error and tower award
        /// handlers read this form by position.
        /// </summary>
        private static MUSocketConnectEventArgs Fields(params string[] fields)
        {
            return new MUSocketConnectEventArgs() { fields = fields };
        }

        /// <summary>
        /// Serializes any reply object with DataHelperEx.ObjectToBytes into bytesData, the form the
        /// ornament handler reads.
        /// </summary>
        private static MUSocketConnectEventArgs Body<T>(T data)
        {
            byte[] bytes = DataHelperEx.ObjectToBytes(data);
            return new MUSocketConnectEventArgs() { bytesData = bytes };
        }

        [Fact]
        public void AnOrnamentLingWenUpdateTellsTheGainOverTheLingWenHeld()
        {
            using (RulesWorld world = new RulesWorld())
            {
                // The role holds 100 before the update, so the update to 150 below is a gain of
                // 50.
                world.Role.LingWenOfOrnament = 100;
                world.Role.FairyLingJingMoney = 500;   // another currency: plays no part

                ShiPinManager.RespondLingWenOfOranment(Body(new SOrnamentSys_UpdateLingWenOfOranment() { nRoleID = 4242, nLingWenMoneyValue = 150 }));
                Assert.Equal(150, world.Role.LingWenOfOrnament);
                // The hint is the localized text with the gain appended: 150 - 100 gives the "50"
                // suffix.
                Assert.Equal(new[] { TMLocalization.Get("STR_HUODELINGWEN499") + "50" }, world.Hints.ToArray());

                // Spending shows nothing; another role's update changes nothing.
                ShiPinManager.RespondLingWenOfOranment(Body(new SOrnamentSys_UpdateLingWenOfOranment() { nRoleID = 4242, nLingWenMoneyValue = 120 }));
                // Role ID 7 is not the world's role, whose updates arrive under 4242. Its 999 is
                // dropped, and the total stays at the 120 from the lower update.
                ShiPinManager.RespondLingWenOfOranment(Body(new SOrnamentSys_UpdateLingWenOfOranment() { nRoleID = 7, nLingWenMoneyValue = 999 }));
                Assert.Equal(120, world.Role.LingWenOfOrnament);
                // Still one hint: neither the fall from 150 to 120 nor the other role's update
                // adds one.
                Assert.Single(world.Hints);
            }
        }

        [Fact]
        public void ADivorceReplyTellsOfTheSentRequestOnlyForAFreeDivorce()
        {
            using (RulesWorld world = new RulesWorld())
            {
                // The free divorce text is looked up once so both checks below can compare against
                // it.
                string sent = TMLocalization.Get("STR_LIHUNXIAOXIFASONG487");

                // result : divorce type (0 forced, 1 free) : role
                MarrySystemUIManager.CMD_SPR_MARRY_DIVORCE(Fields("1", "0", "5"));
                // Result 1 with type 0, a forced divorce, shows nothing.
                Assert.Empty(world.Hints);
                MarrySystemUIManager.CMD_SPR_MARRY_DIVORCE(Fields("1", "1", "5"));
                Assert.Equal(new[] { sent }, world.Hints.ToArray());

                // An offline spouse gets its own text, a refused request the result's text, and a
                // reply of the wrong length nothing.
                MarrySystemUIManager.CMD_SPR_MARRY_DIVORCE(Fields("-7", "1", "5"));
                MarrySystemUIManager.CMD_SPR_MARRY_DIVORCE(Fields("-16", "1", "5"));
                MarrySystemUIManager.CMD_SPR_MARRY_DIVORCE(Fields("1", "1"));
                // Hints gather in order: the earlier free-divorce text, then result -7's text,
                // then result -16's. The two-field reply adds nothing, so there are three entries.
                Assert.Equal(new[] { sent, TMLocalization.Get("STR_DUIFANGBUZAIXIANQING486"), TMLocalization.Get("STR_MEIYOUJIEHUN503") },
                    world.Hints.ToArray());
            }
        }

        [Fact]
        public void SigningUpAndCancellingSwitchTheDragonBattleWindowsButtons()
        {
            using (RulesWorld world = new RulesWorld())
            {
                // GetInstance returns the one shared frame. The window logic added here stays
                // registered on it until Release in the finally block.
                GameUIFrameLogic frame = GameUIFrameLogic.GetInstance();
                frame.Add(new DragonBattleUILogic(), string.Empty);
                int type = (int)E_UIWindows_Type.E_UIWindows_DragonBattle;
                try
                {
                    frame.OpenUI(type, true, false);
                    TMUIBase window = frame.GetUIInstanceByType(type);
                    Assert.True(window.isOpen());
                    TMButton enter = window.GetTMButton("BtnEnter");
                    // The cancel button is looked up under ActivityPanel, passed as its parent
                    // object, while BtnEnter is found from the window root.
                    TMButton cancel = window.GetTMButton("BtnCancel", window.GetGameObject("ActivityPanel"));

                    // The error code travels as its int in the first field. AlreadySingUp puts the
                    // window in the signed-up look: cancel shown, enter hidden.
                    DragonBattleManager.RespondError(Fields(((int)BingHuo_Error.Error_SingUp_AlreadySingUp).ToString()));
                    Assert.True(cancel.gameObject.activeSelf);
                    Assert.False(enter.gameObject.activeSelf);

                    // UnSingUpSucceed clears IsSignUp and swaps the two buttons back.
                    DragonBattleManager.RespondError(Fields(((int)BingHuo_Error.Error_SingUp_UnSingUpSucceed).ToString()));
                    Assert.False(DragonBattleManager.IsSignUp);
                    Assert.True(enter.gameObject.activeSelf);
                    Assert.False(cancel.gameObject.activeSelf);
                }
                finally
                {
                    // Released even when an assert fails, so the window and its logic don't stay
                    // on the shared frame for later tests.
                    frame.Release();
                }
            }
        }

        [Fact]
        public void TheVipTypeComesFromTheUnexpiredVipBuffAndEachTypeHasItsOnceAwardBit()
        {
            using (RulesWorld world = new RulesWorld())
            {
                // With no VIP buff the type is 0 and no award bit is chosen.
                Assert.Equal(0, VipManager.GetVipType());
                Assert.Equal(0L, VipManager.GetVipOnceAwardFlagField());

                // A VIP buff started now and lasting 3600 seconds; the asserts below read its
                // BufferVal 3 as the season type.
                BufferData vip = new BufferData() { BufferID = (int)BufferID.BufferID_VIP, BufferVal = 3, StartTime = Global.GetCorrectLocalTime(), BufferSecs = 3600 };
                world.Role.BufferDataList = new List<BufferData>() { vip };
                Assert.True(VipManager.IsVipOfSeason());
                Assert.False(VipManager.IsVipOfMonth());
                // The season type's once-award bit is 0x04.
                Assert.Equal(0x04L, VipManager.GetVipOnceAwardFlagField());
                Assert.False(VipManager.IsVipOnceAwardTaked());
                // Setting exactly that bit in OnceAwardFlag marks the season award taken, while
                // the month check stays false with the same flag.
                world.Role.OnceAwardFlag = 0x04;
                Assert.True(VipManager.IsVipOnceAwardTaked());
                Assert.False(VipManager.IsMonthVipOnceAwardTaked());

                // An expired buff is no membership.
                vip.StartTime = Global.GetCorrectLocalTime() - 3601 * 1000L;
                // The buff started 3601 seconds ago (StartTime is in milliseconds, hence * 1000L)
                // and lasts 3600 seconds, so it has lapsed by one second. The type is 0 again, and
                // the 0x04 still in OnceAwardFlag no longer counts as taken.
                Assert.Equal(0, VipManager.GetVipType());
                Assert.False(VipManager.IsVipOnceAwardTaked());
            }
        }

        [Fact]
        public void TheTowerKeepsItsAwardStateAsLayerTimesTenPlusStateFromLookUpAndTakeReplies()
        {
            // SystemParams' BaBieTaTiaoCeng row gives the skip thresholds 10 and 20 that
            // GetEnterStep reads below.
            Dictionary<string, string> tables = new Dictionary<string, string>()
            {
                { "SystemParams", "<Param Name=\"BaBieTaTiaoCeng\" Value=\"10,20\" />" },
            };
            using (RulesWorld world = new RulesWorld(tables))
            {
                // The tower's award state lives in RoleCommonUseIntPamams at this index.
                int key = (int)RoleCommonUseIntParamsIndexs.BabelTowerAward;
                int layer;
                BaBieTaDataManager.BabelTowerAwardState state;

                // error : layer : state : rank : operation
                BaBieTaDataManager.RespondAwardUIData(Fields("0", "12", "1", "3", "0"));
                // Layer 12 and state 1 are stored as 12 * 10 + 1 = 121.
                Assert.Equal(121, world.Role.RoleCommonUseIntPamams[key]);
                // Decoding splits 121 back into layer 12 and state 1, which is GetAward.
                Assert.True(BaBieTaDataManager.DecodeBaBieTaRoleParamsValue(121, out layer, out state));
                Assert.Equal(12, layer);
                Assert.Equal(BaBieTaDataManager.BabelTowerAwardState.GetAward, state);

                // A rank-award reply and a failed one leave it; the failure is told.
                BaBieTaDataManager.RespondAwardUIData(Fields("0", "13", "2", "1", "2"));
                // Error 4 shows a hint and stores nothing. The operation-2 reply before it stores
                // nothing either, although its error is 0, so the value stays 121.
                BaBieTaDataManager.RespondAwardUIData(Fields("4", "14", "2", "1", "1"));
                Assert.Equal(121, world.Role.RoleCommonUseIntPamams[key]);
                Assert.Equal(new[] { TMLocalization.Get("STR_NINYIJINGLINGGUOJIANG345") }, world.Hints.ToArray());
                // A negative stored value doesn't decode, and the method returns false.
                Assert.False(BaBieTaDataManager.DecodeBaBieTaRoleParamsValue(-1, out layer, out state));

                // Entering starts one past the highest skip threshold reached.
                Assert.Equal(21, BaBieTaDataManager.GetEnterStep(25));
                // A threshold counts once reached exactly: 10 gives 11.
                Assert.Equal(11, BaBieTaDataManager.GetEnterStep(10));
                // Below the first threshold, entry starts at layer 1.
                Assert.Equal(1, BaBieTaDataManager.GetEnterStep(5));
            }
        }
    }
}
