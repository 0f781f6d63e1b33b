/*
 * Static helpers on the partial Global class for dates, maps and role data. The date methods pack
 * a DateTime into yyyyMMdd-style integers and unpack it again, and MakeWeekStartTime uses both to
 * find the Monday that starts a week. The map methods write into the grids of
 * Global.CurrentMapData and classify map codes through configuration, keeping the last answer in
 * one cache entry (CacheMapCode, CacheMapClass). They also search the teleport graph in
 * Data.MapTeleportsDict for routes made of RoadItem entries, and CanBeTransport checks a teleport
 * against Data.AutoRoadItemsList. The remaining methods turn network role records into RoleData,
 * parse hex colour strings, merge cooldowns and capture the screen to a PNG through a coroutine.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Collections.Generic;

using ProtoBuf;
using System.Linq;


using AldaRix.Common;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Decoration;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Interface;
using AldaRix.Drawing;

using Server.Data;
using AldaRix.GameEngine.Network;


using AldaRix.GameEngine.Network.Tools;
using UnityEngine.SceneManagement;
using AldaRix.GameFramework.Logic;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace AldaRix.GameEngine.Logic
{
    public static partial class Global
    {
        /// <summary>
        /// 当前本地时间
        /// </summary>
        /// <returns></returns>
        public static DateTime GetCorrectDateTime()
        {
            // Only forwards to TimeManager.GetCorrectDateTime. The date helpers below never read
            // the clock themselves and work only on the DateTime the caller passes in.
            return TimeManager.GetCorrectDateTime();
        }

        /// <summary>
        /// 获取防止加速的本地时间
        /// </summary>
        /// <returns></returns>
        public static long GetFangZhiJiaSuTime()
        {
            // Returns the same long as GetCorrectLocalTime, not a DateTime, so it cannot go
            // straight into the date helpers below.
            return GetCorrectLocalTime();
        }

        #region 时间的处理函数

        /// <summary>
        /// yyyy 的时间格式化（整型）
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static int MakeYear(DateTime time)
        {
            return time.Year;
        }

        /// <summary>
        /// yyyyMM 的时间格式化（整型）
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static int MakeYearMonth(DateTime time)
        {
            // Packs the year and month as year*100+month, so month M of year Y becomes Y*100+M.
            // Because the month always takes two digits, these integers sort in calendar order.
            return Global.MakeYear(time) * 100 + time.Month;
        }

        /// <summary>
        /// yyyyMMdd 的时间格式化（整型）
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static int MakeYearMonthDay(DateTime time)
        {
            // Appends the day in the same way, giving Y*10000+M*100+D. ParseYearMonthDay reverses
            // this packing.
            return MakeYearMonth(time) * 100 + time.Day;
        }

        /// <summary>
        /// 取得周一
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static int MakeFirstWeekday(DateTime time)
        {
            // Moves back to the Monday of the same week and treats Sunday as the last day.
            // DayOfWeek counts Sunday as 0, so Sunday needs -6. Monday (1) moves by 1-1=0 and
            // Saturday (6) by 1-6=-5. The time of day is carried along but is lost when the result
            // is packed into an integer.
            time = time.AddDays(time.DayOfWeek == DayOfWeek.Sunday ? -6 : 1 - (int)time.DayOfWeek);
            return Global.MakeYearMonthDay(time);
        }

        /// <summary>
        /// 转换时间格式
        /// </summary>
        /// <param name="ymd"></param>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        public static void ParseYearMonthDay(int ymd, out int year, out int month, out int day)
        {
            // Splits the value by integer division. Y*10000+M*100+D gives year Y, the remainder
            // M*100+D gives month M, and the last two digits give day D. Input that is not in this
            // form is split the same way without any checks.
            year = ymd / 10000;
            ymd %= 10000;
            month = ymd / 100;
            ymd %= 100;
            day = ymd;
        }

        /// <summary>
        /// 取得开始时间
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static DateTime MakeWeekStartTime(DateTime time)
        {
            // Goes through the packed integer form so the result is the week's Monday at 00:00
            // with no time-of-day part. The DateTime constructor used here gives Kind Unspecified,
            // whatever the Kind of the input.
            int year, month, day;
            Global.ParseYearMonthDay(Global.MakeFirstWeekday(time), out year, out month, out day);
            DateTime dtWeekStart = new System.DateTime(year, month, day);

            dtWeekStart = dtWeekStart.AddTicks(-dtWeekStart.TimeOfDay.Ticks);

            return dtWeekStart;
        }
        #endregion



        /// <summary>
        /// 设置已知区域为安全区
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="gridNum"></param>
        public static void SetPartialSafeRegion(Point grid, int gridNum)
        {
            // With no map loaded there is nothing to mark, so the call returns without doing
            // anything.
            if (Global.CurrentMapData == null) return;

            //1. 先取AI障碍矩阵
            byte[,] terrain = Global.CurrentMapData.TerrainWithTeleports;


            //以客户端坐标计算出的格子坐标为中心,生成从中心向外扩散的左上角坐标以及右下角坐标,
            int xMin = Math.Max(0, grid.X - gridNum);
            // The square reaches gridNum cells each way from the centre and is clamped to the map.
            // On a large map, grid (2,3) with gridNum 5 covers x 0..7 and y 0..8. A negative
            // gridNum makes each minimum exceed its maximum, so the loops do nothing.
            int yMin = Math.Max(0, grid.Y - gridNum);
            int xMax = Math.Min(Global.CurrentMapData.GridSizeXNum - 1, grid.X + gridNum);
            int yMax = Math.Min(Global.CurrentMapData.GridSizeYNum - 1, grid.Y + gridNum);

            //遍历矩阵中左上角坐标和右下角坐标的范围,将格子元素值置为安全区域的值
            for (int x = xMin; x <= xMax; x++)
            {
                for (int y = yMin; y <= yMax; y++)
                {
                    // The grid is indexed [x, y] with x first, matching the GridSizeXNum bound
                    // used on the first index.
                    terrain[x, y] = 255;
                }
            }
        }

        /// <summary>
        /// 设置已知碰撞区域
        /// </summary>
        /// <param name="grid"></param>
        public static void SetPartialCollideRegion(Point grid, int npcID)
        {
            // Marks an NPC's footprint as blocked in the fixed obstruction grid, sizing it from
            // the NPC's config row.
            if (Global.CurrentMapData == null) return;

            //检测npc碰撞是否开启
            NPCInfoVO vo = ConfigVO<NPCInfoVO>.Instance.GetData(npcID);
            if (null != vo)
            {
                // ObstacleX and ObstacleY are half-widths around the NPC's grid cell. If both are
                // zero nothing is written, and a missing config row is skipped the same way.
                if (vo.ObstacleX != 0 || vo.ObstacleY != 0)
                {
                    int x = vo.ObstacleX;
                    int y = vo.ObstacleY;

                    //1. 先取固定障碍矩阵
                    byte[,] fixedObstruct = Global.CurrentMapData.fixedObstruction;


                    //以客户端坐标计算出的格子坐标为中心,生成从中心向外扩散N个格子的左上角坐标以及右下角坐标,
                    int xMin = Math.Max(0, grid.X - x);
                    // With grid (10,10), ObstacleX 2 and ObstacleY 1, the block spans x 8..12 and
                    // y 9..11, a 5 by 3 rectangle, clamped to the map edges.
                    int yMin = Math.Max(0, grid.Y - y);
                    int xMax = Math.Min(Global.CurrentMapData.GridSizeXNum - 1, grid.X + x);
                    int yMax = Math.Min(Global.CurrentMapData.GridSizeYNum - 1, grid.Y + y);
                    //遍历矩阵中左上角坐标和右下角坐标的范围,将N个格子元素值置为0,即不能走的区域
                    for (int indexX = xMin; indexX <= xMax; indexX++)
                    {
                        for (int indexY = yMin; indexY <= yMax; indexY++)
                        {
                            // Any earlier value inside the rectangle is overwritten; cells outside
                            // it keep their values.
                            fixedObstruct[indexX, indexY] = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 创建特效
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public static GDecoration GetDecoration(int code, Point pos)
        {
            // Looks up the decoration config by code. A missing row or an empty ResName logs an
            // error and returns null, so callers must check the result.
            DecorationVO vo = ConfigVO<DecorationVO>.Instance.GetData(code);
            if (vo == null || string.IsNullOrEmpty(vo.ResName))
            {
                MUDebug.LogError(string.Format("特效号{0}没有配置有效的资源", code));
                return null;
            }
            // Coordinate and HangPos are set before Start, so the object starts with its position
            // and hang point already in place.
            GDecoration obj = new GDecoration(vo.ResName);
            obj.Coordinate = pos;
            obj.HangPos = vo.HangPos;
            obj.Start();
            return obj;
        }

        public static RoleData FindRoleDataByID(int roleID)
        {
            RoleData receiverRole = null;
            // Looks only in Data.OtherRoles. On a miss, TryGetValue leaves receiverRole null and
            // that null is returned.
            Data.OtherRoles.TryGetValue(roleID, out receiverRole);
            return receiverRole;
        }

        public static string GetOccupationStr(Occupation occ)
        {
            // Starts with the None string, so None and any Occupation value not matched below both
            // give this text.
            string result = TMLocalization.Get("STR_TONGYONG1947");
            if (occ == Occupation.None)
            {
                result = TMLocalization.Get("STR_TONGYONG1947");
            }
            else if (occ == Occupation.Warrior)
            {
                result = TMLocalization.Get("STR_JIANSHI1547");
            }
            else if (occ == Occupation.Magician)
            {
                result = TMLocalization.Get("STR_RoleManager_RoleMoFaShi");
            }
            else if (occ == Occupation.Archer)
            {
                result = TMLocalization.Get("STR_RoleManager_RoleGongJianShou");
            }
            else if (occ == Occupation.Wizzard)
            {
                result = TMLocalization.Get("STR_RoleManager_RoleShengDaoShi");
            }
            return result;
        }

        /// <summary>
        /// 将客户端的缩减信息转化为角色信息
        /// </summary>
        /// <param name="roleDataMini"></param>
        /// <returns></returns>
        public static RoleData ClientDataToRoleDataMini(RoleDataMini roleDataMini)
        {
            // Builds a full RoleData from the reduced record sent for another role. Most fields
            // are copied straight across. Collection fields such as GoodsDataList and BuffDataList
            // are assigned by reference, so the new RoleData shares them with roleDataMini.
            // RoleName goes through TMLocalization.Get, and PetDbID is -1 when there is no
            // BattlePet.
            RoleData roleData = new RoleData()
            {
                RoleID = roleDataMini.RoleID,
                RoleName = TMLocalization.Get(roleDataMini.RoleName),
                RoleSex = roleDataMini.RoleSex,
                Occupation = roleDataMini.Occupation,
                Level = roleDataMini.Level,
                Faction = roleDataMini.Faction,
                PKMode = roleDataMini.PKMode,
                PKValue = roleDataMini.PKValue,
                MapCode = roleDataMini.MapCode,
                RoleDirection = roleDataMini.RoleDirection,
                PosX = roleDataMini.PosX,
                PosY = roleDataMini.PosY,
                MaxLifeV = roleDataMini.MaxLifeV,
                LifeV = roleDataMini.LifeV,
                MaxMagicV = roleDataMini.MaxMagicV,
                MagicV = roleDataMini.MagicV,
                BodyCode = roleDataMini.BodyCode,
                WeaponCode = roleDataMini.WeaponCode,
                OtherName = roleDataMini.OtherName,
                TeamID = roleDataMini.TeamID,
                TeamLeaderRoleID = roleDataMini.TeamLeaderRoleID,
                PKPoint = roleDataMini.PKPoint,
                StartPurpleNameTicks = roleDataMini.StartPurpleNameTicks,
                BattleNameStart = roleDataMini.BattleNameStart,
                BattleNameIndex = roleDataMini.BattleNameIndex,
                ZoneID = roleDataMini.ZoneID,
                BHName = roleDataMini.BHName,
                BHVerify = roleDataMini.BHVerify,
                BHZhiWu = roleDataMini.BHZhiWu,
                FSHuDunStart = roleDataMini.FSHuDunStart,
                BattleWhichSide = roleDataMini.BattleWhichSide,
                DSHideStart = roleDataMini.DSHideStart,
                FSHuDunSeconds = roleDataMini.FSHuDunSeconds,
                ZhongDuStart = roleDataMini.ZhongDuStart,
                ZhongDuSeconds = roleDataMini.ZhongDuSeconds,
                JieriChengHao = roleDataMini.JieriChengHao,
                DongJieStart = roleDataMini.DongJieStart,
                DongJieSeconds = roleDataMini.DongJieSeconds,
                GoodsDataList = roleDataMini.GoodsDataList,
                ChangeLifeCount = roleDataMini.ChangeLifeLev,
                StallName = roleDataMini.StallName,
                MyWingData = roleDataMini.MyWingData,
                VIPLevel = roleDataMini.VIPLevel,
                RoleEquipPartDataDic = roleDataMini.RoleEquipPartDataDic,
                TitleDatas = roleDataMini.TitleDatas,
                CurrZhanYin = roleDataMini.CurrZhanYin,

                PetDbID = roleDataMini.BattlePet == null ? -1 : roleDataMini.BattlePet.GoodsID,
                BuffDataList = roleDataMini.BuffDataList,
                BuffStatus = roleDataMini.BuffStatus,
                BuffEffects = roleDataMini.BuffEffects,

                TempCamp = roleDataMini.TempCamp,
                Camp = roleDataMini.Camp,

                TitleID1 = roleDataMini.TitleID1,
                TitleID2 = roleDataMini.TitleID2,

                ZhuanZhiLv = roleDataMini.ZhuanZhiLv,

                ChuanGongData = roleDataMini.ChuanGongData,

                FirstAttackerType = roleDataMini.FirstBossAttacker,
                KingOfBattleCaijiIconState = roleDataMini.KingOfBattleCaijiIconState,

                LuoLanCampFlag = roleDataMini.CampFlag,

                openid = roleDataMini.openid,
                headIconURL = roleDataMini.headIconURL,
                surfaceList = roleDataMini.surfaceList,

                HolyShieldHP = roleDataMini.ShieldHP,
                HolyShieldID = roleDataMini.ShieldID,
                GodHeadLevel = roleDataMini.ShengeLevel,
            };

            // mountsDataV2 is replaced only when the reduced record carries one; otherwise the
            // value left by the RoleData constructor stays.
            if (roleDataMini.MountsDataV2 != null)
                roleData.mountsDataV2 = roleDataMini.MountsDataV2;


            // The buffer list is always created, so it is empty rather than null when
            // BufferMiniInfo is null.
            roleData.BufferDataList = new List<BufferData>();
            //增益BUFF初始化
            if (roleDataMini.BufferMiniInfo != null)
            {
                for (int i = 0; i < roleDataMini.BufferMiniInfo.Count; i++)
                {
                    BufferDataMini bufferMini = roleDataMini.BufferMiniInfo[i];

                    BufferData bufferData = new BufferData()
                    {
                        BufferID = bufferMini.BufferID,
                        StartTime = bufferMini.StartTime,
                        BufferVal = bufferMini.BufferVal
                    };
                    // The reduced record supplies only the ID, start time and value of each
                    // buffer. BuffManager.RestoreBufferDataBufferSecs is called on every rebuilt
                    // entry before it is added.
                    BuffManager.RestoreBufferDataBufferSecs(bufferData);
                    roleData.BufferDataList.Add(bufferData);
                }
            }



            roleData.IsVIP = roleDataMini.IsVIP;
            roleData.BodyCode = roleDataMini.BodyCode;
            roleData.WeaponCode = roleDataMini.WeaponCode;

            // The keys are copied into an array and then read back one at a time.
            // RoleOtherCommonUseIntPamams must not be null here, because its Keys are read without
            // a check.
            int[] keys = new int[roleDataMini.RoleOtherCommonUseIntPamams.Keys.Count];
            roleDataMini.RoleOtherCommonUseIntPamams.Keys.CopyTo(keys, 0);
            if (keys != null && keys.Length > 0)
            {
                for (int i = 0; i < keys.Length; i++)
                {

                    // A key already in RoleCommonUseIntPamams keeps its existing value; only keys
                    // not yet present are added from the reduced record.
                    if (!roleData.RoleCommonUseIntPamams.ContainsKey(keys[i]))
                    {
                        roleData.RoleCommonUseIntPamams.Add(keys[i], roleDataMini.RoleOtherCommonUseIntPamams[keys[i]]);
                    }
                }
            }

            return roleData;
        }

        public static RoleData MonsterData2RoleData(MonsterData monster)
        {
            // A monster becomes role data only if its config row names a robot (RobotID above
            // zero) and that robot row exists. In every other case the method returns null.
            MonsterVO monsterVO = MonsterVO.GetMonsterVOById(monster.ExtensionID);
            if (monsterVO == null || monsterVO.RobotID <= 0)
                return null;

            RobotVO robot = RobotVO.GetDataByID(monsterVO.RobotID);
            if (robot == null)
                return null;

            RoleData roleData = new RoleData();
            roleData.RoleID = monster.RoleID;
            roleData.RoleName = monsterVO.SName;
            // The sex is derived from the robot's occupation; neither config row stores it.
            roleData.RoleSex = RoleManagerUILogic.GetRoleSexByOccupation((Occupation)robot.Occupation);
            roleData.Occupation = robot.Occupation;
            roleData.Level = monster.Level;
            roleData.RoleDirection = monster.RoleDirection;
            roleData.PosX = monster.PosX;
            roleData.PosY = monster.PosY;
            roleData.MaxLifeV = monster.MaxLifeV;
            // LifeV and MagicV are cast to int to fit the RoleData fields.
            roleData.LifeV = (int)monster.LifeV;
            roleData.MaxMagicV = monster.MaxMagicV;
            roleData.MagicV = (int)monster.MagicV;

            // ZoneID is taken from the local player, and BattleWhichSide comes from the robot's
            // camp rather than from the monster.
            roleData.ZoneID = Data.roleData.ZoneID;
            roleData.BattleWhichSide = robot.Camp;
            roleData.ZhongDuStart = monster.ZhongDuStart;
            roleData.ZhongDuSeconds = monster.ZhongDuSeconds;
            roleData.Camp = monster.Camp;
            roleData.TempCamp = monster.TempCamp;


            // Each equipment pair becomes a GoodsData marked as in use, with Key as the goods ID
            // and Value as the forge level. If the robot lists no equipment, GoodsDataList keeps
            // the value the constructor set.
            List<KeyValuePair<int, int>> equipDatas = robot.GetEquipData();
            if (equipDatas != null && equipDatas.Count > 0)
            {
                List<GoodsData> goodsList = new List<GoodsData>();
                for (int i = 0; i < equipDatas.Count; i++)
                {
                    GoodsData goods = new GoodsData();
                    goods.GoodsID = equipDatas[i].Key;
                    goods.Using = 1;
                    goods.Forge_level = equipDatas[i].Value;
                    goodsList.Add(goods);
                }
                roleData.GoodsDataList = goodsList;
            }

            // A wing is always attached, using robot.Wing as its ID whatever that value is.
            WingData wingData = new WingData();
            wingData.WingID = robot.Wing;
            wingData.Using = 1;
            roleData.MyWingData = wingData;

            // mountsDataV2 is created only if the constructor left it null. In either case it is
            // then marked as riding with the robot's mount ID.
            if (roleData.mountsDataV2 == null)
            {
                roleData.mountsDataV2 = new MountsDataV2();
                roleData.mountsDataV2.IsUse = true;
            }

            roleData.mountsDataV2.MountID = robot.ZuoQiMode;
            roleData.mountsDataV2.IsRiding = true;

            roleData.PetDbID = robot.PetMode;

            // Camp 0 sets HuangDiRoleID to the local player's RoleID, and camp 1 sets it to that
            // ID plus one. Any other camp leaves HuangDiRoleID unchanged.
            switch (robot.Camp)
            {
                case 0:
                    roleData.HuangDiRoleID = Data.RoleID;
                    break;
                case 1:
                    roleData.HuangDiRoleID = Data.RoleID + 1;
                    break;
                default:
                    break;
            }
            return roleData;
        }

        /// <summary>
        /// 根据技能属性字段取得技能ID
        /// </summary>
        /// <param name="attributeName"></param>
        /// <param name="gSprite"></param>
        /// <returns></returns>
        public static int GetMagicCode(string attributeName, GSprite gSprite)
        {
            // Only text that parses as a whole Int32 gives a code; null, empty or non-numeric text
            // returns -1.
            int skillCode = -1;
            if (!String.IsNullOrEmpty(attributeName))
            {
                if (Int32.TryParse(attributeName, out skillCode))
                    return skillCode;
            }

            return -1;
        }

        /// <summary>
        /// NPC任务状态
        /// </summary>
        /// <param name="npcID"></param>
        /// <returns></returns>
        public static NPCTaskState GetNPCTaskState(int npcID)
        {
            // Scans the list in order and returns the first entry with a matching NPCID. It
            // returns null when the list is null or nothing matches.
            if (Data.roleData.NPCTaskStateList == null)
                return null;

            for (int i = 0; i < Data.roleData.NPCTaskStateList.Count; i++)
            {
                if (Data.roleData.NPCTaskStateList[i].NPCID == npcID)
                    return Data.roleData.NPCTaskStateList[i];
            }
            return null;
        }

        /// <summary>
        /// 暂停NPC声音
        /// </summary>
        /// <param name="NpcId"></param>
        public static void CloseNPCAllSound(int NpcId = 0)
        {
            TMAudio.TMAudioManager.Instance.StopNPCTalkSound();
        }

        /// <summary>
        /// 控制角色显特效的总控
        /// </summary>
        /// <param name="isEffect"></param>
        public static void HideOtherRoleEffect(bool isEffect)
        {
            Dictionary<string, IObject>.Enumerator enumerator = ObjectsManager.GetEnumerator();
            while (enumerator.MoveNext())
            {
                OtherRoleSprite playerSprite = enumerator.Current.Value as OtherRoleSprite;
                if (playerSprite == null) continue;
            }
        }
        /// <summary>
        /// 截取全屏内容UI用
        /// </summary>
        /// <param name="capterMono"></param>
        /// <param name="callBack"></param>
        /// <param name="callBack1"></param>
        /// <param name="imgName"></param>
        /// <param name="imgPath"></param>
        /// <returns></returns>
        public static bool CaptureScreenUI(UnityEngine.MonoBehaviour capterMono, System.Action callBack = null, System.Action<Texture, byte[]> callBack1 = null, string imgName = "localImg4Share.png", string imgPath = "")
        {
            // Starts the capture coroutine on capterMono and returns true at once. The capture,
            // the file write and the callbacks happen later, after the current frame ends, so the
            // return value says nothing about success.
            capterMono.StartCoroutine(ComposeImgForShare(imgName, imgPath, callBack, callBack1));
            return true;
        }

        /// <summary>
        /// 生成供分享的截图并保存
        /// </summary>
        /// <returns></returns>
        private static IEnumerator ComposeImgForShare(string imgName, string imgPath, System.Action callBack = null, System.Action<Texture, byte[]> callBack1 = null)
        {
            // Waiting for the end of the frame lets ReadPixels read the fully rendered screen, UI
            // included, rather than a partly drawn frame.
            yield return new WaitForEndOfFrame();

            int width = Screen.width;
            int height = Screen.height;
            try
            {
                // RGB24 drops the alpha channel. The whole Screen.width by Screen.height area is
                // read, starting at the bottom-left corner.
                Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);
                texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
                texture.Apply();
                byte[] textureDatas = texture.EncodeToPNG();


                string filePath = imgName;
                if (!string.IsNullOrEmpty(imgPath))
                {
                    // With an explicit imgPath, a '/' is added only when missing, so "shots" and
                    // "shots/" both give "shots/" + imgName. The directory is created if it does
                    // not exist.
                    filePath = imgPath + ((!imgPath.EndsWith("/")) ? "/" : string.Empty) + imgName;
                    if (!Directory.Exists(imgPath))
                    {
                        Directory.CreateDirectory(imgPath);
                    }
                }
                else if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    // On Android and iOS the file goes under persistentDataPath, and any old file
                    // with that name is deleted first. Other platforms write under
                    // Application.dataPath and rely on WriteAllBytes to overwrite.
                    filePath = Application.persistentDataPath + "/" + imgName;
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                }
                else
                {
                    filePath = Application.dataPath + "/" + imgName;
                }
                File.WriteAllBytes(filePath, textureDatas);

                // The callbacks run only after the PNG has been written, and callBack1 receives
                // the texture together with the encoded bytes. An exception earlier in the block
                // is logged and neither callback runs.
                if (callBack != null)
                    callBack.Invoke();

                if (callBack1 != null)
                    callBack1.Invoke(texture, textureDatas);
            }
            catch (Exception e)
            {
                MUDebug.LogError("Share Image Error:" + e);
            }
        }

        /// <summary>
        /// Accepts "RRGGBB" or "AARRGGBB" hex once StringReplaceAll has been applied with "#" and
        /// an empty string. Null or empty input gives opaque white. For example, "#FF8000" reads as
        /// alpha 255, red 255, green 128, blue 0.
        /// </summary>
        public static SolidColorBrush ParseStringColor(string textColor)
        {
            try
            {
                if (string.IsNullOrEmpty(textColor))
                {
                    return new SolidColorBrush(0xffffffff);
                }
                string temp = textColor;
                temp = StringReplaceAll(temp, "#", string.Empty);

                int index = 0;

                int a255 = Convert.ToByte("ff", 16);
                // Only an 8-character string is read with a leading alpha pair. Any other length
                // is read as RGB from the first six characters. A string shorter than six
                // characters makes Substring throw; the exception is caught and logged, and the
                // result is opaque white.
                if (temp.Length == 8)
                {
                    a255 = Convert.ToByte(temp.Substring(index, 2), 16);
                    index = 2;
                }
                int r = Convert.ToByte(temp.Substring(index, 2), 16);
                index += 2;
                int g = Convert.ToByte(temp.Substring(index, 2), 16);
                index += 2;
                int b = Convert.ToByte(temp.Substring(index, 2), 16);
                uint clr = ColorSL.FromArgb((uint)a255, (uint)r, (uint)g, (uint)b);
                return new SolidColorBrush(clr);
            }
            catch (Exception ex)
            {
                MUDebug.LogException(ex);
            }
            return new SolidColorBrush(0xffffffff);
        }

        /// <summary>
        /// Parses the same way as ParseStringColor but returns the packed value from
        /// ColorSL.FromArgb directly. Any failure is logged and gives 0xffffffff.
        /// </summary>
        public static uint ParseStringColorToUint(string textColor)
        {
            try
            {
                if (string.IsNullOrEmpty(textColor))
                {
                    return 0xffffffff;
                }
                string temp = textColor;
                temp = StringReplaceAll(temp, "#", string.Empty);

                int index = 0;

                int a255 = Convert.ToByte("ff", 16);
                if (temp.Length == 8)
                {
                    a255 = Convert.ToByte(temp.Substring(index, 2), 16);
                    index = 2;
                }
                int r = Convert.ToByte(temp.Substring(index, 2), 16);
                index += 2;
                int g = Convert.ToByte(temp.Substring(index, 2), 16);
                index += 2;
                int b = Convert.ToByte(temp.Substring(index, 2), 16);
                uint clr = ColorSL.FromArgb((uint)a255, (uint)r, (uint)g, (uint)b);
                return clr;
            }
            catch (Exception ex)
            {
                MUDebug.LogException(ex);
            }
            return 0xffffffff;
        }

        /// <summary>
        /// 将技能CD时间统一保存起来，因为如果用户是通过药品CD
        /// 或者是公共CD到技能摆放界面打开的时候还是可以看到技能时间
        /// </summary>
        /// <param name="coolDownDict"></param>
        /// <param name="id"></param>
        /// <param name="startTicks"></param>
        /// <param name="cdTicks"></param>
        public static void AddCoolDownItem(Dictionary<int, CoolDownItem> coolDownDict, int id, long startTicks, long cdTicks)
        {
            // Keeps, for each id, the cooldown that ends latest. Suppose the existing entry has
            // start 100 and cd 50, so it ends at 150. A new start 120 with cd 20 ends at 140 and
            // is ignored, while start 120 with cd 40 ends at 160 and replaces it.
            CoolDownItem coolDownItem = null;
            coolDownDict.TryGetValue(id, out coolDownItem);
            if (coolDownItem == null)
            {
                coolDownItem = new CoolDownItem()
                {
                    ID = id,
                    StartTicks = startTicks,
                    CDTicks = cdTicks,
                };
                coolDownDict[id] = coolDownItem;
            }
            else if (startTicks + cdTicks > coolDownItem.StartTicks + coolDownItem.CDTicks)
            {
                // The existing item is updated in place, not replaced in the dictionary, so any
                // code holding a reference to it sees the new start and duration.
                coolDownItem.StartTicks = startTicks;
                coolDownItem.CDTicks = cdTicks;
            }
        }


        /// <summary>
        /// Depth-first search over the teleport graph from currentMapCode to toMapCode, adding
        /// items to roadItemsList as it goes. A teleport that leads straight to the target ends the
        /// search with two items: the exit teleport on this map, then a final item on the target
        /// map pointing at pos with TeleportKey -1. Otherwise each unvisited neighbour is tried in
        /// list order, and its item is removed again if that branch fails, so a failed search
        /// leaves the list as it found it.
        /// </summary>
        private static bool FintRoadItems(int currentMapCode, int toMapCode, Point pos, ListView<RoadItem> roadItemsList, Dictionary<int, bool> mapDict)
        {
            MapTeleports mapTeleports = null;
            if (!Data.MapTeleportsDict.TryGetValue(currentMapCode, out mapTeleports))
                return false;

            for (int i = 0; i < mapTeleports.TeleportsList.Count; i++)
            {
                if (toMapCode == mapTeleports.TeleportsList[i].ToMapID)
                {
                    RoadItem roadItem = new RoadItem()
                    {
                        MapID = currentMapCode,
                        ToPos = mapTeleports.TeleportsList[i].TeleportPos,
                        TeleportKey = mapTeleports.TeleportsList[i].TeleportKey,
                    };
                    roadItemsList.Add(roadItem);

                    roadItem = new RoadItem()
                    {
                        MapID = toMapCode,
                        ToPos = pos,
                        TeleportKey = -1,
                    };
                    roadItemsList.Add(roadItem);

                    return true;
                }
            }

            for (int i = 0; i < mapTeleports.TeleportsList.Count; i++)
            {
                // Teleports back to the player's current map are never followed. mapDict marks
                // each map the first time it is entered and the marks are never cleared, so each
                // map is expanded at most once in the whole search. The route found is the first
                // one in list order, not necessarily the shortest.
                if (Data.roleData.MapCode == mapTeleports.TeleportsList[i].ToMapID) continue;
                if (mapDict.ContainsKey(mapTeleports.TeleportsList[i].ToMapID)) continue;

                mapDict[mapTeleports.TeleportsList[i].ToMapID] = true;

                RoadItem roadItem1 = new RoadItem()
                {
                    MapID = currentMapCode,
                    ToPos = mapTeleports.TeleportsList[i].TeleportPos,
                    TeleportKey = mapTeleports.TeleportsList[i].TeleportKey,
                };
                roadItemsList.Add(roadItem1);

                if (FintRoadItems(mapTeleports.TeleportsList[i].ToMapID, toMapCode, pos, roadItemsList, mapDict))
                {
                    return true;
                }
                roadItemsList.RemoveAt(roadItemsList.Count - 1);
            }

            return false;
        }


        /// <summary>
        /// Runs the same search as FintRoadItems, except that the final item points at the
        /// teleport's own arrival point ToMapPos instead of a position given by the caller.
        /// </summary>
        private static bool FintRoadToMapItems(int currentMapCode, int toMapCode, ListView<RoadItem> roadItemsList, Dictionary<int, bool> mapDict)
        {
            MapTeleports mapTeleports = null;
            if (!Data.MapTeleportsDict.TryGetValue(currentMapCode, out mapTeleports))
                return false;

            for (int i = 0; i < mapTeleports.TeleportsList.Count; i++)
            {
                if (toMapCode == mapTeleports.TeleportsList[i].ToMapID)
                {
                    RoadItem roadItem = new RoadItem()
                    {
                        MapID = currentMapCode,
                        ToPos = mapTeleports.TeleportsList[i].TeleportPos,
                        TeleportKey = mapTeleports.TeleportsList[i].TeleportKey,
                    };
                    roadItemsList.Add(roadItem);

                    roadItem = new RoadItem()
                    {
                        MapID = toMapCode,
                        ToPos = mapTeleports.TeleportsList[i].ToMapPos,
                        TeleportKey = -1,
                    };
                    roadItemsList.Add(roadItem);

                    return true;
                }
            }

            for (int i = 0; i < mapTeleports.TeleportsList.Count; i++)
            {
                if (Data.roleData.MapCode == mapTeleports.TeleportsList[i].ToMapID) continue;
                if (mapDict.ContainsKey(mapTeleports.TeleportsList[i].ToMapID)) continue;

                mapDict[mapTeleports.TeleportsList[i].ToMapID] = true;

                RoadItem roadItem1 = new RoadItem()
                {
                    MapID = currentMapCode,
                    ToPos = mapTeleports.TeleportsList[i].TeleportPos,
                    TeleportKey = mapTeleports.TeleportsList[i].TeleportKey,
                };
                roadItemsList.Add(roadItem1);

                if (FintRoadToMapItems(mapTeleports.TeleportsList[i].ToMapID, toMapCode, roadItemsList, mapDict))
                {
                    return true;
                }
                roadItemsList.RemoveAt(roadItemsList.Count - 1);
            }

            return false;
        }

        /// <summary>
        /// Builds a one-item route to pos on mapCode without searching for teleports; TeleportKey
        /// keeps the RoadItem default.
        /// </summary>
        public static ListView<RoadItem> FindRoadItems(int mapCode, Point pos)
        {
            ListView<RoadItem> roadItemsList = new ListView<RoadItem>();
            RoadItem roaditem = new RoadItem()
            {
                MapID = mapCode,
                ToPos = pos,
            };
            roadItemsList.Add(roaditem);
            return roadItemsList;
        }

        public static ListView<RoadItem> FindAutoRoadItems(int toMapCode, Point pos)
        {
            // Returns null when no teleport data is loaded, a single item when the target is the
            // player's current map, and an empty list when the search finds no route.
            if (Data.MapTeleportsDict == null)
                return null;

            ListView<RoadItem> roadItemsList = new ListView<RoadItem>();

            if (toMapCode == Data.roleData.MapCode)
            {
                RoadItem roaditem = new RoadItem()
                {
                    MapID = toMapCode,
                    ToPos = pos,
                };
                roadItemsList.Add(roaditem);

                return roadItemsList;
            }

            Dictionary<int, bool> mapDict = new Dictionary<int, bool>();

            // The search's boolean result is ignored; success shows only in the contents of the
            // list.
            FintRoadItems(Data.roleData.MapCode, toMapCode, pos, roadItemsList, mapDict);

            return roadItemsList;
        }

        /// <summary>
        /// Works like FindAutoRoadItems, except that a target equal to the current map gives an
        /// empty list and the last item arrives at the teleport's ToMapPos.
        /// </summary>
        public static ListView<RoadItem> FindAutoRoadToMapItems(int toMapCode)
        {
            if (Data.MapTeleportsDict == null)
                return null;

            ListView<RoadItem> roadItemsList = new ListView<RoadItem>();

            if (toMapCode == Data.roleData.MapCode)
            {
                return roadItemsList;
            }

            Dictionary<int, bool> mapDict = new Dictionary<int, bool>();

            FintRoadToMapItems(Data.roleData.MapCode, toMapCode, roadItemsList, mapDict);

            return roadItemsList;
        }

        /// <summary>
        /// Decides whether the player may use teleport teleportKey on map mapCode. It is refused
        /// outside play, and during auto-fight it is allowed only in follow-fighting while a target
        /// is being followed. With no auto route, every teleport is allowed. With a route, only a
        /// teleport listed in the route for that map passes, or any teleport on the route's final
        /// map.
        /// </summary>
        public static bool CanBeTransport(int mapCode, int teleportKey)
        {
            if (!Data.PlayGame)
            {
                return false;
            }

            if (IsAutoFighting())
            {
                if (!Data.AutoFightData.FollowFighting || !Data.GameScene.IsFollowingTarget)
                    return false;
            }

            if (Data.AutoRoadItemsList == null)
            {
                return true;
            }

            if (Data.AutoRoadItemsList.Count <= 0)
                return true;

            for (int i = 0; i < Data.AutoRoadItemsList.Count; i++)
            {
                if (mapCode != Data.AutoRoadItemsList[i].MapID)
                    continue;

                if (Data.AutoRoadItemsList[i].TeleportKey == teleportKey)
                    return true;
            }

            // The last route item is the destination map (the route search gives it TeleportKey
            // -1), so once the player is there any teleport on that map passes.
            if (Data.AutoRoadItemsList[Data.AutoRoadItemsList.Count - 1].MapID == mapCode)
                return true;

            return false;
        }

        /// <summary>
        /// NPC&怪物的地图ID总会放在任务数据里；其他数据会放在角色自身的地图ID里
        /// 根据客户端的需求，做统一的适配
        /// </summary>
        public static int GetNPCOrMonsterMapCodeByID(int mapCode)
        {
            // Any negative code, not just -1, becomes the player's current map; zero is returned
            // as is.
            if (mapCode < 0)
                return Data.roleData.MapCode;
            return mapCode;
        }

        /// <summary>
        /// 特殊的地图码转换，不开放主界面
        /// </summary>
        public static bool IsSpecialNormalMapCode(int mapCode)
        {
            // The list is read again from the system parameters on every call. A missing or empty
            // parameter means no map counts as special.
            int[] specialMapCodes = ConfigSystemParam.GetSystemParamIntArrayByName("SpecialMapCodes", ',');
            if (specialMapCodes == null || specialMapCodes.Length <= 0)
            {
                return false;
            }
            for (int i = 0; i < specialMapCodes.Length; i++)
            {
                if (mapCode == specialMapCodes[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 是否是跨服玩法（战魂，这种）
        /// </summary>
        /// <returns></returns>
        public static bool isKuaFuMap(int mapCode = -1, bool showActivity = true)
        {
            // A mapCode of -1 is resolved to the current map inside GetMapSceneUIClass.
            AldaRix.GameFramework.Logic.SceneUIClasses tmp = GetMapSceneUIClass(mapCode);

            // The range test relies on the numeric order of SceneUIClasses: every value from
            // KingOfBattle through BattleFieldNew, inclusive, counts as cross-server.
            bool isKuafhu = (tmp >= SceneUIClasses.KingOfBattle && tmp <= SceneUIClasses.BattleFieldNew);

            // When showActivity is true, HuanYingSiYuan, ShuiJingHuanJing, BaBieTa and the three
            // ZhanMengShenYuan scenes also count; passing false leaves them out.
            if (showActivity)
                isKuafhu |= tmp == AldaRix.GameFramework.Logic.SceneUIClasses.HuanYingSiYuan || tmp == AldaRix.GameFramework.Logic.SceneUIClasses.ShuiJingHuanJing || IsShenYuanZhengBaScene(tmp) || tmp == SceneUIClasses.BaBieTa;

            return isKuafhu;
        }

        public static bool IsShenYuanZhengBaScene(SceneUIClasses tmp)
        {
            return tmp == SceneUIClasses.ZhanMengShenYuanA ||
                    tmp == SceneUIClasses.ZhanMengShenYuanB ||
                   tmp == SceneUIClasses.ZhanMengShenYuanC;
        }

        public static bool isDynamicMonsterMap()
        {
            // The current map code is used as the FuBenVO key. Zero or negative codes, and maps
            // with no row, return false.
            int mapCode = Data.roleData.MapCode;
            if (mapCode > 0)
            {
                FuBenVO baseFuben = ConfigVO<FuBenVO>.Instance.GetData(mapCode);
                if (baseFuben != null)
                {//副本类型：4 洞窟伏魔 5天界伏魔  6.异界入侵 7.传送联盟进攻 8.传送联盟防御
                    if ((baseFuben.FuBenUse >= 4 && baseFuben.FuBenUse <= 8) || baseFuben.FuBenUse == 1 || baseFuben.FuBenUse == 13 || baseFuben.FuBenUse == 14)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取地图的类型
        /// </summary>
        /// <param name="mapCode"></param>
        /// <returns></returns>
        public static SceneUIClasses GetMapSceneUIClass(int mapCode = -1)
        {
            // Without Data or roleData the result is Normal and the cache is left untouched.
            var scene = SceneUIClasses.Normal;
            if (Data != null && Data.roleData != null)
            {
                // A zero or negative mapCode selects the player's current map. The single-entry
                // cache returns the last answer when the same code is asked for again, so
                // switching between two codes reads the config on every call.
                mapCode = mapCode > 0 ? mapCode : Data.roleData.MapCode;
                if (CacheMapCode == mapCode)
                {
                    return CacheMapClass;
                }
                //优先读配置
                var v = ConfigVO<SettingMapVO>.Instance.GetData(mapCode);
                if (v != null)
                {
                    // A SettingMapVO row takes priority. ConfigMap.GetMapType is used only when
                    // that table has no row for the map.
                    scene = (SceneUIClasses)v.MapType;
                }
                else
                {
                    scene = (SceneUIClasses)ConfigMap.GetMapType(mapCode);
                }
                CacheMapClass = scene;
                CacheMapCode = mapCode;
            }
            return scene;
        }

        /// <summary>
        /// 是否需要解散队伍
        /// </summary>
        /// <param name="mapCode"></param>
        /// <returns></returns>
        public static bool NeedLeavelTeam(int mapCode)
        {
            // The target's class is read first. A later call to isKuaFuMap() with no arguments
            // resolves the current map and replaces the single cache entry.
            AldaRix.GameFramework.Logic.SceneUIClasses tmp = GetMapSceneUIClass(mapCode);

            // Returns true when moving from a non-cross-server map into a cross-server one, where
            // activity maps count because showActivity defaults to true. It also returns true when
            // the target's class is listed in NoTeamList.
            if (isKuaFuMap(mapCode) && !isKuaFuMap())
            {//去跨服地图，当前在非跨服地图
                return true;
            }
            else if (NoTeamList.Contains((int)tmp))
            {
                return true;
            }

            return false;
        }

        public static bool LeaveTeamEnter(int mapCode, Action callBack, bool force = false)
        {
            // By operator precedence this reads (mapCode >= 0 && NeedLeavelTeam) || force, so
            // force skips both checks. The method returns true only when the confirmation box is
            // shown. In that case the player leaves the team and callBack runs only after the
            // player confirms. In every other case false is returned and callBack is not called
            // here.
            if (mapCode >= 0 && NeedLeavelTeam(mapCode) || force)
            {
                bool isInCopyTeam = TeamUIManager.IsPlayerInCopyTeam(Data.roleData.RoleID);
                if (isInCopyTeam)
                {
                    //1. 提示进副本后会自动退队
                    DalbeNo.MessageBox(TMLocalization.Get("STR_DANGQIANWEIZUDUIZHUANG1948"), (g) =>
                    {
                        //2. 退队
                        TeamUIManager.RequestLeaveTeam(false);
                        if (null != callBack)
                        {
                            callBack();
                        }
                    }, null, null, TMLocalization.Get("STR_TUIDUIBINGJINRU1949"), TMLocalization.Get("STR_Common_Cancel"), false);//取消
                    return true;
                }
            }
            return false;
        }
        public static int GetMapCodeByUIClass(SceneUIClasses scene)
        {
            // Scans the SettingMapVO rows in dictionary enumeration order and returns the ID of
            // the first row with that map type, or -1 if none has it.
            var datas = ConfigVO<SettingMapVO>.Instance.GetData();
            foreach (var item in datas)
            {
                if ((SceneUIClasses)item.Value.MapType == scene)
                {
                    return item.Value.ID;
                }
            }
            return -1;
        }
        //是否在活动副本中
        public static bool InActivityMap()
        {

            // Checks only the current map's class against the listed activity types.
            var mapType = GetMapSceneUIClass();
            switch (mapType)
            {
                case SceneUIClasses.BloodCastle://怒嚎圣殿
                case SceneUIClasses.Demon://风云城战
                case SceneUIClasses.Battle://遗迹之争
                case SceneUIClasses.PKKing://战火孤城
                case SceneUIClasses.AngelTemple://恶魔神殿
                case SceneUIClasses.HuanYingSiYuan://逃出樊笼

                    return true;
            }
            return false;
        }



        /// <summary>
        /// 断言结果，若假，则抛异常(手动报异常)
        /// </summary>
        /// <param name="result"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool AssertException(bool result, string msg)
        {
            //断言
            if (result) return true;

            //输出错误
            Exception ex = new Exception(string.Format("AssertException: {0}", msg));
            // The exception is built and passed to GError.AddErrMsg but never thrown, so execution
            // continues and the caller gets false.
            GError.AddErrMsg(ex);

            return false;
        }
    }
}
