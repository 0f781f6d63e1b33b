/*
 * These tests check static game rules: the weapon stance, error texts, free attribute points,
 * master tiers, duration texts, chat filtering, saved settings, class lineage, teleport routes and
 * per-account server lists. Several tests replace process-wide statics with fresh values and put
 * the old values back in a finally block, so the tests that follow see the state they expect. The
 * statics replaced include Global.Data, XmlManager.GameResRoot, Application.persistentDataPath,
 * Global.RootParams and the filter dictionary. Tests that read configuration point GameResRoot at
 * the repository's src/Res folder. Expected texts are looked up through TMLocalization, so they
 * follow the loaded table rather than fixed wording.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AldaRix.Common;
using AldaRix.Drawing;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GlobalRulesTests
    {
        /// <summary>
        /// Resolves the resource folder under the repository root that HostSettings.FindRepoRoot
        /// finds; tests assign it to XmlManager.GameResRoot so configuration reads come from the
        /// shipped files.
        /// </summary>
        private static string ShippedRes()
        {
            return Path.Combine(HostSettings.FindRepoRoot(), "src", "Res");
        }

        /// <summary>
        /// Expected strings go through the same localization lookup as the code under test, so the
        /// assertions compare keys' texts, not literal wording.
        /// </summary>
        private static string Text(string key)
        {
            return TMLocalization.Get(key);
        }

        [Fact]
        public void WeaponStanceComesFromTheEquippedWeapon()
        {
            // The old root is kept so the finally block can restore it; GameResRoot is static and
            // shared with every other test.
            string gameResRoot = XmlManager.GameResRoot;
            XmlManager.GameResRoot = ShippedRes();
            try
            {
                RoleData role = new RoleData();
                role.Occupation = 1;
                role.RoleCommonUseIntPamams = new Dictionary<int, int>();
                // Using = 1 marks this item as the one in hand; its GoodsID 1102 is the entry
                // whose configured ActionType the next assertion expects as the stance.
                role.GoodsDataList = new List<GoodsData>() { new GoodsData() { Id = 7, GoodsID = 1102, Using = 1, BagIndex = 0 } };
                // The bow in hand gives its action type as the stance.
                Assert.Equal((WeaponStates)ConfigVO<GoodVO>.Instance.GetData(1102).ActionType, RoleDataHelper.GetWeaponState(role));

                // Nothing in hand and no default weapon configured for the class: no stance.
                role.GoodsDataList.Clear();
                Assert.Equal(WeaponStates.None, RoleDataHelper.GetWeaponState(role));
            }
            finally
            {
                XmlManager.GameResRoot = gameResRoot;
            }
        }

        [Fact]
        public void LiveServiceErrorCodesFindTheirTexts()
        {
            // The live service's codes are 3610xx (361014: the request timed out); the pusher's are -130x.
            Assert.Equal(Text("STR_QINGQIUCHAOSHI7119"), ExceptionUtils.getErroMessage(361014));
            // The pusher's code -1301 maps to a different text key than the live service's 361014.
            Assert.Equal(Text("STR_DAKAISHEXIANGTOUSHI7131"), ExceptionUtils.getErroMessage(-1301));
            // A code with no entry gives an empty string, not null and not a key.
            Assert.Equal(string.Empty, ExceptionUtils.getErroMessage(424242));
        }

        [Fact]
        public void FreePointsAreTheLevelUpPointsLeftAfterTheFourAttributes()
        {
            GData data = Global.Data;
            // A fresh GData leaves CurrentPropData unset, which is the -1 case below; the original
            // is put back in finally.
            Global.Data = new GData();
            try
            {
                // No attribute data yet reads as -1.
                Assert.Equal(-1, Global.GetCurrentRoleProp(0, 1));

                // Worked numbers: 100 level-up points less 30 + 20 + 10 + 5 spent leaves 35 free.
                // TEMPStrength 4 is not part of that sum, so both views below report 35.
                Global.Data.CurrentPropData = new EquipPropsData()
                {
                    PointsByLevelUp = 100, Strength = 30, Intelligence = 20, Dexterity = 10, Constitution = 5, TEMPStrength = 4,
                };
                // Row 0, column 0 reads the level-up total as given, 100.
                Assert.Equal(100, Global.GetCurrentRoleProp(0, 0));
                // Row 0, column 1 is the free count: 100 − (30 + 20 + 10 + 5) = 35.
                Assert.Equal(35, Global.GetCurrentRoleProp(0, 1));
                // The add-point screen's view (without the temporary boost) counts the same free points.
                Assert.Equal(35, Global.GetCurrentRolePropOutGuoShi(0, 1));
                // Strength without the temporary boost: 30 − 4 = 26.
                Assert.Equal(26, Global.GetCurrentRolePropOutGuoShi(1, 0));
                // Level 1 lists strength, intelligence, dexterity, constitution; level 4 drops the boost.
                Assert.Equal(20, Global.GetCurrentRoleProp(1, 1));
                // Row 1 runs strength, intelligence, dexterity, constitution, so column 2 is
                // dexterity, 10.
                Assert.Equal(10, Global.GetCurrentRoleProp(1, 2));
                // Row 4, column 0 gives the same 26 as the add-point view, strength less
                // TEMPStrength.
                Assert.Equal(26, Global.GetCurrentRoleProp(4, 0));
            }
            finally
            {
                Global.Data = data;
            }
        }

        [Fact]
        public void LevelsFromFourHundredAreShownAsMasterTiers()
        {
            // Below 400 there is no master tier and the shown level is the level itself.
            Assert.Equal(0, Global.GetDaShiLevel(399));
            Assert.Equal(399, Global.GetNormalLevel(399));
            // From 400 each tier spans 100 levels: the tier is (level − 400) / 100 + 1 and the
            // level within it is (level − 400) % 100 + 1. So 400 gives tier 1, level 1.
            Assert.Equal(1, Global.GetDaShiLevel(400));
            Assert.Equal(1, Global.GetNormalLevel(400));
            // 499 gives (99) % 100 + 1 = 100, the top of tier 1.
            Assert.Equal(100, Global.GetNormalLevel(499));
            // 500 gives tier 2 and restarts at level 1.
            Assert.Equal(2, Global.GetDaShiLevel(500));
            Assert.Equal(1, Global.GetNormalLevel(500));

            // A level below 400, with the default arguments, is formatted into the plain level
            // text.
            Assert.Equal(string.Format(Text("STR_JI1986"), 35), Global.SetLevel(35));
            // With these flags the result is the bare number.
            Assert.Equal("35", Global.SetLevel(35, true, false));
            // 523 gives tier (123) / 100 + 1 = 2, shown as the roman II, and level 123 % 100 + 1 =
            // 24, both formatted into the master-level text.
            Assert.Equal(string.Format(Text("STR_DASHIJI72"), "II", 24), Global.SetLevel(523, false));
            // With these flags the master prefix text is followed by the roman tier, a closing [-]
            // colour tag, a space and the level within the tier.
            Assert.Equal(Text("STR_DASHI71") + "II[-] 24", Global.SetLevel(523, true, false));
        }

        [Fact]
        public void DurationsAreWrittenFromTheirLargestUnit()
        {
            string day = Text("STR_TIAN506");
            string hour = Text("STR_XIAOSHI1935");
            string min = Text("STR_FEN1936");
            string sec = Text("STR_MIAO1937");

            // 3725 s is 1 h 2 min 5 s. Each number is padded to two digits, and the zero day count
            // is left out.
            Assert.Equal("01" + hour + "02" + min + "05" + sec, Global.GetTimeStrBySecEx(3725));
            // 90061.7 s is 86400 + 3600 + 60 + 1 plus 0.7. The fraction is dropped and every unit
            // reads 01.
            Assert.Equal("01" + day + "01" + hour + "01" + min + "01" + sec, Global.GetTimeStrBySecEx(90061.7));
            // Zero seconds gives an empty string, not a string of zero units.
            Assert.Equal(string.Empty, Global.GetTimeStrBySecEx(0));

            // Down to minutes; less than a minute has a text of its own.
            Assert.Equal("01" + hour + "02" + min, Global.GetTimeStrBySecExG(3725));
            Assert.Equal(Text("STR_FENZHONG1938"), Global.GetTimeStrBySecExG(59));

            // The largest unit only.
            Assert.Equal("01" + day, Global.GetTimeStrBySecExF(90061));
            // Under a minute, the largest-unit form also switches to a text of its own with no
            // number in it.
            Assert.Equal(Text("STR_FEN1939"), Global.GetTimeStrBySecExF(30));

            // How long ago: hours, then days, 30-day months, half a year, 365-day years.
            Assert.Equal("5" + Text("STR_XIAOSHIQIAN1941"), Global.GetTimeBHStrBySecExF(5 * 3600 + 10));
            // 75 days / 30 = 2.5, truncated to 2 months.
            Assert.Equal("2" + Text("STR_YUEQIAN1944"), Global.GetTimeBHStrBySecExF(75 * 86400));
            // 200 days is past the month range and reads as half a year, not as 6 months.
            Assert.Equal(Text("STR_BANNIANQIAN1945"), Global.GetTimeBHStrBySecExF(200 * 86400));
            // 800 days / 365 = 2 years, truncated.
            Assert.Equal("2" + Text("STR_NIANQIAN1946"), Global.GetTimeBHStrBySecExF(800 * 86400));
        }

        [Fact]
        public void ChatTextLosesTheShippedFilterWords()
        {
            string gameResRoot = XmlManager.GameResRoot;
            Dictionary<string, List<string>> words = Global.FilterFieldsDict;
            XmlManager.GameResRoot = ShippedRes();
            // With the dictionary cleared, the test starts as if no list had been read; the
            // original is kept above and restored in finally.
            Global.FilterFieldsDict = null;
            try
            {
                // Before the list is read, text passes unchanged.
                Assert.Equal("买外挂", Global.ReplaceFilterFileds("买外挂"));
                // While the dictionary is null, no text counts as containing a filtered word.
                Assert.False(Global.IncludeReplaceFilterFileds("买外挂"));

                // Reads the word list; GameResRoot was pointed at the shipped resources above, so
                // the shipped words apply.
                Global.InitFilterFieldsForTencent();
                // Each matched word becomes ***, whatever its length: the two-character words here
                // each turn into three asterisks.
                Assert.Equal("买***找***", Global.ReplaceFilterFileds("买外挂找代练"));
                Assert.True(Global.IncludeReplaceFilterFileds("找代练"));
                Assert.False(Global.IncludeReplaceFilterFileds("你好"));
            }
            finally
            {
                Global.FilterFieldsDict = words;
                XmlManager.GameResRoot = gameResRoot;
            }
        }

        [Fact]
        public void SettingsSavedForARoleComeBackWhenItEntersAgain()
        {
            GData data = Global.Data;
            string persistentDataPath = Application.persistentDataPath;
            TMQualitySetting quality = LGQualityManager.QualitySetting;
            // A unique temporary folder per run keeps saved files from mixing with other runs or
            // with real player data.
            string dataDir = Path.Combine(Path.GetTempPath(), "game-settings-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            // Load and save both go through persistentDataPath, so redirecting it confines this
            // test's files to the temporary folder.
            Application.persistentDataPath = dataDir;
            Global.Data = new GData();
            // The role id is set because the settings are stored per role, and both the load and
            // the save need it.
            Global.Data.roleData = new RoleData() { RoleID = 1001 };
            Global.Data.SysSetting = new SystemSettingData();
            try
            {
                // Nothing stored for the role: defaults, with counter-attack on.
                Global.LoadSystemSettings();
                // With nothing stored, loading creates the auto-fight data with its defaults.
                Global.LoadAutoFightSettings();
                Assert.False(Global.Data.SysSetting.RefusePrivateChat);
                Assert.True(Global.Data.AutoFightData.AutoAntiAttack);

                Global.Data.SysSetting.RefusePrivateChat = true;
                Global.Data.SysSetting.PlayerNum = 15;
                Global.Data.SysSetting.RefuseShowFlowerEffect = true;
                // CloseGameAudio is a static on Global, but it is saved and loaded with the system
                // settings.
                Global.CloseGameAudio = true;
                Global.Data.AutoFightData.FightRadius = 9;
                Global.Data.AutoFightData.AutoAntiAttack = false;
                Global.Data.AutoFightData.SkillID = 1203;
                Global.Data.AutoFightData.AutoBuyDrug = true;
                Global.Data.AutoFightData.Color_Zi = false;
                Global.Data.AutoFightData.Color_Hong = false;
                // Both groups are saved before the in-memory objects are discarded below.
                Global.SaveSystemSettings();
                Global.SaveAutoFightSettings();

                Global.Data.SysSetting = new SystemSettingData();
                // Nulling AutoFightData makes the asserts below read only what
                // LoadAutoFightSettings brings back.
                Global.Data.AutoFightData = null;
                Global.LoadSystemSettings();
                Global.LoadAutoFightSettings();
                Assert.True(Global.Data.SysSetting.RefusePrivateChat);
                Assert.Equal(15, Global.Data.SysSetting.PlayerNum);
                // The stored player count of 15 reaches the quality manager as one less, 14.
                Assert.Equal(14, LGQualityManager.MaxVisiblePlayer);
                Assert.True(Global.Data.SysSetting.RefuseShowFlowerEffect);
                Assert.True(Global.CloseGameAudio);
                Assert.Equal(9, Global.Data.AutoFightData.FightRadius);
                Assert.False(Global.Data.AutoFightData.AutoAntiAttack);
                Assert.Equal(1203, Global.Data.AutoFightData.SkillID);
                Assert.True(Global.Data.AutoFightData.AutoBuyDrug);
                Assert.False(Global.Data.AutoFightData.Color_Zi);
                Assert.False(Global.Data.AutoFightData.Color_Hong);
            }
            finally
            {
                Global.Data = data;
                LGQualityManager.QualitySetting = quality;
                // The test changed MaxVisiblePlayer through loading, so it is set back to -1 here.
                LGQualityManager.MaxVisiblePlayer = -1;
                Application.persistentDataPath = persistentDataPath;
                // Recursive delete removes the settings files written under the temporary folder.
                Directory.Delete(dataDir, true);
            }
        }

        [Fact]
        public void AdvancedClassesLeadBackToTheirBaseClass()
        {
            // A class id that is itself the base, 2, and an advanced id on its line, 32, both lead
            // back to Archer.
            Assert.Equal(Occupation.Archer, Global.CalcOriginalOccupationID(2));
            Assert.Equal(Occupation.Archer, Global.CalcOriginalOccupationID(32));
            // The change steps run Archer → 31 → 32.
            Assert.Equal((Occupation)31, Global.CalcChangeOccupationID(Occupation.Archer));
            Assert.Equal((Occupation)32, Global.CalcChangeOccupationID((Occupation)31));
            // The lineage of 32 is listed from the base class up: 2, 31, 32.
            Assert.Equal(new List<int>() { 2, 31, 32 }, Global.GetOccupationsInherit(32));

            // A requirement of None is met by any class.
            Assert.True(Global.ValidOccupation(Occupation.None, (Occupation)32));
            // The requirement is met when the required class is in the held class's lineage; 2 is
            // in 32's list.
            Assert.True(Global.ValidOccupation(Occupation.Archer, (Occupation)32));
            // Warrior is not in 32's lineage, so the requirement is not met.
            Assert.False(Global.ValidOccupation(Occupation.Warrior, (Occupation)32));
        }

        [Fact]
        public void AClassIsValidOnlyForTheStepsItHasReachedOfItsOwnLine()
        {
            // the archer (2) has not reached 31, nor 31 its next step 32; 31 is no warrior's (0) step
            Assert.False(Global.ValidOccupation((Occupation)31, Occupation.Archer));
            // The first argument is the required class and the second is the held one: 31 holding
            // 32's requirement fails, since 32 is above 31.
            Assert.False(Global.ValidOccupation((Occupation)32, (Occupation)31));
            // 31 is not in the Warrior's lineage.
            Assert.False(Global.ValidOccupation((Occupation)31, Occupation.Warrior));
            // 31 is in 32's lineage [2, 31, 32], so a holder of 32 meets it.
            Assert.True(Global.ValidOccupation((Occupation)31, (Occupation)32));
        }

        /// <summary>
        /// The points encode their source: TeleportPos is (key, 1) and ToMapPos is (toMap, 2). So
        /// Teleport(21, 3) arrives at (3, 2), the point the map-only road expects.
        /// </summary>
        private static MapTeleportItem Teleport(int key, int toMap)
        {
            return new MapTeleportItem() { TeleportKey = key, TeleportPos = new Point(key, 1), ToMapID = toMap, ToMapPos = new Point(toMap, 2) };
        }

        [Fact]
        public void AutoRoadGoesThroughTheTeleportsThatReachTheMap()
        {
            GData data = Global.Data;
            Global.Data = new GData();
            // The role stands on map 1, where every road below starts.
            Global.Data.roleData = new RoleData() { MapCode = 1 };
            try
            {
                // No teleport table yet.
                Assert.Null(Global.FindAutoRoadItems(3, new Point(5, 6)));

                // Map 1 leads to 4 (a dead end back to 1) and to 2; map 2 leads to 3.
                Global.Data.MapTeleportsDict = new Dictionary<int, MapTeleports>();
                // The dead end 12 → 4 is listed first, and map 4 leads back to 1. The search has
                // to skip that loop and still find 11 → 2.
                Global.Data.MapTeleportsDict[1] = new MapTeleports() { MapCode = 1, TeleportsList = new List<MapTeleportItem>() { Teleport(12, 4), Teleport(11, 2) } };
                Global.Data.MapTeleportsDict[4] = new MapTeleports() { MapCode = 4, TeleportsList = new List<MapTeleportItem>() { Teleport(41, 1) } };
                Global.Data.MapTeleportsDict[2] = new MapTeleports() { MapCode = 2, TeleportsList = new List<MapTeleportItem>() { Teleport(21, 3) } };

                // Expected road: leave map 1 by teleport 11, leave map 2 by teleport 21, then walk
                // on map 3.
                ListView<RoadItem> road = Global.FindAutoRoadItems(3, new Point(5, 6));
                Assert.Equal(3, road.Count);
                Assert.Equal(1, road[0].MapID);
                Assert.Equal(11, road[0].TeleportKey);
                Assert.Equal(2, road[1].MapID);
                Assert.Equal(21, road[1].TeleportKey);
                Assert.Equal(3, road[2].MapID);
                // The last step uses no teleport (-1) and carries the requested target point.
                Assert.Equal(-1, road[2].TeleportKey);
                Assert.Equal(new Point(5, 6), road[2].ToPos);

                // To the map itself the road ends at the teleport's arrival point.
                road = Global.FindAutoRoadToMapItems(3);
                Assert.Equal(3, road.Count);
                // With no target point, the last step ends at the arrival point of teleport 21,
                // (3, 2).
                Assert.Equal(new Point(3, 2), road[2].ToPos);

                // On the map already: one step; no road to an unreachable map.
                road = Global.FindAutoRoadItems(1, new Point(5, 6));
                // Already on the target map, the road is the single walking step on map 1.
                Assert.Equal(1, road.Count);
                Assert.Equal(1, road[0].MapID);
                // An unreachable map gives an empty list. Null is returned only while there is no
                // teleport table.
                Assert.Equal(0, Global.FindAutoRoadItems(9, new Point(5, 6)).Count);
                // Unlike FindAutoRoadItems, asking for the road to the current map gives no steps
                // at all.
                Assert.Equal(0, Global.FindAutoRoadToMapItems(1).Count);
            }
            finally
            {
                Global.Data = data;
            }
        }

        [Fact]
        public void ServersWithARoleAreRememberedPerAccount()
        {
            string persistentDataPath = Application.persistentDataPath;
            Dictionary<string, string> rootParams = Global.RootParams;
            string dataDir = Path.Combine(Path.GetTempPath(), "game-server-roles-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dataDir);
            Application.persistentDataPath = dataDir;
            // The account id comes from the "uid" root parameter, which keys the stored server
            // list.
            Global.RootParams = new Dictionary<string, string>() { { "uid", "u1" } };
            try
            {
                ServerRoleInfo.GAddRoleInfoToRms(12);
                ServerRoleInfo.GAddRoleInfoToRms(30);
                // Adding 12 a second time keeps one entry. The list is stored in PlayerPrefs under
                // "SELECT_SERVER_" plus the uid, comma-joined in first-added order.
                ServerRoleInfo.GAddRoleInfoToRms(12);
                Assert.Equal("12,30", PlayerPrefs.GetString("SELECT_SERVER_u1"));
                Assert.True(ServerRoleInfo.Instance.RmsIsHaveServerData(12));
                Assert.False(ServerRoleInfo.Instance.RmsIsHaveServerData(5));
                // The singleton is destroyed after each change, so the checks that follow go
                // through a new Instance.
                ServerRoleInfo.Instance.Destroy();

                // Removing 12 leaves 30 in the stored list.
                ServerRoleInfo.GRemoveRoleInfoFromRms(12);
                Assert.False(ServerRoleInfo.Instance.RmsIsHaveServerData(12));
                Assert.True(ServerRoleInfo.Instance.RmsIsHaveServerData(30));
                ServerRoleInfo.Instance.Destroy();

                // Another account on the device has a list of its own.
                Global.RootParams["uid"] = "u2";
                // Under uid u2 the key differs, so the list stored for u1 is not seen.
                Assert.False(ServerRoleInfo.Instance.RmsIsHaveServerData(30));
            }
            finally
            {
                // Destroying again keeps an instance built for u2 from outliving the test.
                ServerRoleInfo.Instance.Destroy();
                Global.RootParams = rootParams;
                Application.persistentDataPath = persistentDataPath;
                Directory.Delete(dataDir, true);
            }
        }
    }
}
