/*
 * Static helpers over the pack lists, pets, instance counts, map checks, activity times and
 * auto-fight settings kept in the shared Global.Data object. Add helpers create a missing list on
 * first use and then append to it. Lookups scan linearly by GoodsData.Id and treat a null list as
 * empty. Removes go through List.IndexOf, so they match by the item's Equals rather than by DbID.
 * Map values from the system parameters are cached in static fields once they are read. Most
 * helpers return a neutral value (null, 0, -1, false or an empty string) when no role is loaded.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    public static partial class Global
    {
        #region 各个包裹中的物品

        /// <summary>
        /// Linear scan that returns the first non-null entry whose Id equals dbID; a null list or
        /// no match gives null, and null slots are skipped.
        /// </summary>
        private static GoodsData FindGoodsDataByDbID(List<GoodsData> list, long dbID)
        {
            if (null == list)
            {
                return null;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (null != list[i] && list[i].Id == dbID)
                {
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the removed index, or -1 when the list or item is null or the item is absent;
        /// only the first equal entry is removed.
        /// </summary>
        private static int RemoveGoodsDataFromList(List<GoodsData> list, GoodsData goodsData)
        {
            if (null == list || null == goodsData)
            {
                return -1;
            }
            int index = list.IndexOf(goodsData);
            if (index >= 0)
            {
                list.RemoveAt(index);
            }
            return index;
        }

        /// <summary>
        /// 随身仓库(Site -1000)
        /// </summary>
        public static void AddPortableGoodsData(GoodsData goodsData)
        {
            // Null items are ignored and the list is created on the first add; duplicates are not
            // checked, so adding the same item twice stores it twice.
            if (null == goodsData)
            {
                return;
            }
            if (null == Data.PortableGoodsDataList)
            {
                Data.PortableGoodsDataList = new List<GoodsData>();
            }
            Data.PortableGoodsDataList.Add(goodsData);
        }

        public static GoodsData GetPortableGoodsDataByDbID(long dbID)
        {
            return FindGoodsDataByDbID(Data.PortableGoodsDataList, dbID);
        }

        public static void RemovePortableGoodsData(GoodsData goodsData)
        {
            RemoveGoodsDataFromList(Data.PortableGoodsDataList, goodsData);
        }

        /// <summary>
        /// 金袋(Site 2000, 砸金蛋所得)
        /// </summary>
        public static void AddJinDanGoodsData(GoodsData goodsData)
        {
            if (null == goodsData)
            {
                return;
            }
            // Same create-on-first-add pattern as the portable pack, also without a duplicate
            // check.
            if (null == Data.JinDanGoodsDataList)
            {
                Data.JinDanGoodsDataList = new List<GoodsData>();
            }
            Data.JinDanGoodsDataList.Add(goodsData);
        }

        public static GoodsData GetJinDanGoodsDataByDbID(long dbID)
        {
            return FindGoodsDataByDbID(Data.JinDanGoodsDataList, dbID);
        }

        public static void RemoveJinDanGoodsData(GoodsData goodsData)
        {
            RemoveGoodsDataFromList(Data.JinDanGoodsDataList, goodsData);
        }

        /// <summary>
        /// 元素背包(Site 3000), used为true时为已装备的元素(Site 3001)
        /// </summary>
        public static void AddYuansuGoodsData(GoodsData goodsData)
        {
            if (null == goodsData)
            {
                return;
            }
            // Site 3001 items go only to the equipped list; every other Site, including unexpected
            // ones, goes to the unequipped element list.
            if (goodsData.Site == 3001)
            {
                if (null == Data.YuansuUsingGoodsDataList)
                {
                    Data.YuansuUsingGoodsDataList = new List<GoodsData>();
                }
                Data.YuansuUsingGoodsDataList.Add(goodsData);
                return;
            }
            if (null == Data.YuansuGoodsDataList)
            {
                Data.YuansuGoodsDataList = new List<GoodsData>();
            }
            Data.YuansuGoodsDataList.Add(goodsData);
        }

        /// <summary>
        /// An explicit list takes priority over used; only when no list is passed does used choose
        /// between the equipped and unequipped lists.
        /// </summary>
        public static GoodsData GetYuansuGoodsDataByDbID(long dbID, List<GoodsData> list = null, bool used = false)
        {
            if (null == list)
            {
                list = used ? Data.YuansuUsingGoodsDataList : Data.YuansuGoodsDataList;
            }
            return FindGoodsDataByDbID(list, dbID);
        }

        /// <summary>
        /// 新得到的元素放入临时队列, 元素界面打开时取出显示
        /// </summary>
        public static void PushGoodsDataToTempQueue(GoodsData goodsData)
        {
            if (null == goodsData)
            {
                return;
            }
            // The queue is created on first push, so readers must allow for it being null before
            // anything has been pushed.
            if (null == TempYuansuGoodsDataQueue)
            {
                TempYuansuGoodsDataQueue = new Queue<GoodsData>();
            }
            TempYuansuGoodsDataQueue.Enqueue(goodsData);
        }

        /// <summary>
        /// 元素之心升级后的属性: 等级记在Forge_level, 灵力和等级记在Props
        /// </summary>
        public static void SetGoodsDataYuansuProps(GoodsData goodsData, int power, int level)
        {
            if (null == goodsData)
            {
                return;
            }
            // Props becomes "power|level", for example power 120 and level 3 give "120|3", and
            // Forge_level holds the same level.
            goodsData.Forge_level = level;
            goodsData.Props = string.Format("{0}|{1}", power, level);
        }

        /// <summary>
        /// 准备出战的精灵(已装备, Site 5000)
        /// </summary>
        public static GoodsData GetJingLingPrepareGoodsDataByDbID(long dbID)
        {
            return FindGoodsDataByDbID(Data.equipPet, dbID);
        }

        public static void RemoveJingLingPrepareGoodsData(GoodsData goodsData)
        {
            RemoveGoodsDataFromList(Data.equipPet, goodsData);
        }

        /// <summary>
        /// 精灵背包(Site 4000)
        /// </summary>
        public static GoodsData GetJingLingGoodsDataByDbID(long dbID)
        {
            return FindGoodsDataByDbID(Data.JingLingGoodsDataList, dbID);
        }

        /// <summary>
        /// 修行(冥想)中放入的物品
        /// </summary>
        public static GoodsData GetXiuXingGoodsDataByID(long dbID)
        {
            return FindGoodsDataByDbID(Data.XiuXingGoodsDataList, dbID);
        }

        /// <summary>
        /// 移除修行物品, 返回它在修行栏中的位置(BagIndex), 没有时为-1
        /// </summary>
        public static int RemoveXiuXingGoodsData(GoodsData goodsData)
        {
            // BagIndex is read only after a successful removal; a null item or one not in the list
            // gives -1 and leaves the list untouched.
            if (RemoveGoodsDataFromList(Data.XiuXingGoodsDataList, goodsData) < 0)
            {
                return -1;
            }
            return goodsData.BagIndex;
        }

        /// <summary>
        /// 宝石包裹(Site 8000)
        /// </summary>
        public static void AddBaoShiBaoGuoData(GoodsData goodsData)
        {
            if (null == goodsData)
            {
                return;
            }
            if (null == Data.BaoShiGoodsDataList)
            {
                Data.BaoShiGoodsDataList = new List<GoodsData>();
            }
            Data.BaoShiGoodsDataList.Add(goodsData);
        }

        public static GoodsData GetBaoShiGoodsDataByDbID(long dbID)
        {
            return FindGoodsDataByDbID(Data.BaoShiGoodsDataList, dbID);
        }

        /// <summary>
        /// 移除宝石, 返回剩下的宝石个数
        /// </summary>
        public static int RemoveBaoShiGoodsData(GoodsData goodsData)
        {
            // The remaining count is returned even when nothing was removed, and it is 0 when the
            // list was never created.
            RemoveGoodsDataFromList(Data.BaoShiGoodsDataList, goodsData);
            return (null != Data.BaoShiGoodsDataList) ? Data.BaoShiGoodsDataList.Count : 0;
        }

        /// <summary>
        /// 众神仓库
        /// </summary>
        public static GoodsData GetZhongShenCangKuByDbID(long dbID)
        {
            return FindGoodsDataByDbID(Data.ZhongShenGoodsDataList, dbID);
        }

        public static void RemoveZhongShenGoodsData(GoodsData goodsData)
        {
            RemoveGoodsDataFromList(Data.ZhongShenGoodsDataList, goodsData);
        }

        /// <summary>
        /// 从仓库取回到背包(MOD_GOODS 移动)
        /// </summary>
        public static void MoveGoodsToParcel(GoodsData goodsData, int site)
        {
            if (null == goodsData)
            {
                return;
            }
            // Sends a move request for the whole stack (GCount) to the given site; no local pack
            // list is changed here.
            GameInstance.Game.SpriteModGoods(3, goodsData.Id, goodsData.GoodsID, 0, site, goodsData.GCount, -1);
        }

        /// <summary>
        /// 在线时间到了自动开背包格子: 开始计时后的在线秒数(GData.OnLineTimeBagGrid)达到开下一格的时间(RoleData.OpenGridTime)时
        /// 向服务器请求免费扩展一格; 请求后等服务器回复(OpenGridTime清零)
        /// </summary>
        public static void AutoExpandBagGrid()
        {
            // Nothing is requested without a loaded role.
            if (null == Data || null == Data.roleData)
            {
                return;
            }
            RoleData roleData = Data.roleData;
            // An OpenGridTime of 0 or less means no timer is running, and a bag already at
            // MaxBagGridNum stops further requests.
            if (roleData.OpenGridTime <= 0 || roleData.BagNum >= MaxBagGridNum)
            {
                return;
            }
            // Example: with OpenGridTime 600, an OnLineTimeBagGrid of 599 keeps waiting and a
            // value of 600 sends the request.
            if (Data.OnLineTimeBagGrid < roleData.OpenGridTime)
            {
                return;
            }
            // OpenGridTime is zeroed before the request is sent, so later calls do not send it
            // again until a new positive time is set.
            roleData.OpenGridTime = 0;
            GameInstance.Game.SpriteExtBagNum(1, 0);
        }

        /// <summary>
        /// 使用物品时附带的Buffer(ExecMagic中带BUFF的公式的第一个参数), 没有时为-1
        /// </summary>
        public static int GetGoodsBindBufferID(int goodsID)
        {
            // ExecMagic entries are split on ';' and '|', and the first entry that contains BUFF
            // (in any case) and has non-empty parentheses supplies its first argument. Example:
            // for "ADD_HP(50);ADD_BUFF(12,30)" the first entry is skipped and 12 is returned.
            GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
            if (null == vo || string.IsNullOrEmpty(vo.ExecMagic))
            {
                return -1;
            }
            string[] magics = vo.ExecMagic.Split(new char[] { ';', '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < magics.Length; i++)
            {
                string magic = magics[i].Trim();
                if (magic.IndexOf("BUFF", StringComparison.OrdinalIgnoreCase) < 0)
                {
                    continue;
                }
                // Uses the first '(' and the first ')'; an entry with empty parentheses, or with
                // ')' before '(', is skipped.
                int start = magic.IndexOf('(');
                int end = magic.IndexOf(')');
                if (start < 0 || end <= start + 1)
                {
                    continue;
                }
                string[] args = magic.Substring(start + 1, end - start - 1).Split(',');
                int bufferID;
                // A non-numeric first argument moves on to the next entry instead of failing.
                if (int.TryParse(args[0].Trim(), out bufferID))
                {
                    return bufferID;
                }
            }
            return -1;
        }

        #endregion 各个包裹中的物品

        #region 精灵

        public static void AddPetData(PetData petData)
        {
            if (null == petData)
            {
                return;
            }
            if (null == Data.PetsDataList)
            {
                Data.PetsDataList = new List<PetData>();
            }
            // An entry with the same DbID is replaced in place, so this works as insert-or-update
            // and UpdatePetData simply forwards to it.
            for (int i = 0; i < Data.PetsDataList.Count; i++)
            {
                if (Data.PetsDataList[i].DbID == petData.DbID)
                {
                    Data.PetsDataList[i] = petData;
                    return;
                }
            }
            Data.PetsDataList.Add(petData);
        }

        public static void RemovePetData(int dbID)
        {
            if (null == Data.PetsDataList)
            {
                return;
            }
            // Walks backwards so RemoveAt does not shift entries not yet visited; every entry with
            // that DbID is removed, not just the first.
            for (int i = Data.PetsDataList.Count - 1; i >= 0; i--)
            {
                if (Data.PetsDataList[i].DbID == dbID)
                {
                    Data.PetsDataList.RemoveAt(i);
                }
            }
        }

        public static void UpdatePetData(PetData petData)
        {
            AddPetData(petData);
        }

        #endregion 精灵

        #region 副本

        /// <summary>
        /// 副本的进入次数等(按共用次数的TimesID保存; 参数为副本ID)
        /// </summary>
        public static FuBenData GetFuBenData(int fuBenID)
        {
            if (null == Data || null == Data.roleData || null == Data.roleData.FuBenDatas || null == Data.roleData.FuBenDatas.FuBenDataList)
            {
                return null;
            }
            // Instances that share counts are keyed by their TimesID; with no config, or a TimesID
            // of 0 or less, the instance ID itself is the key. Example: instance 5 configured with
            // TimesID 2 returns the entry whose TimesID is 2.
            int timesID = fuBenID;
            FuBenVO vo = FuBenVO.GetFuBenVOById(fuBenID);
            if (null != vo && vo.TimesID > 0)
            {
                timesID = vo.TimesID;
            }
            List<FuBenData> list = Data.roleData.FuBenDatas.FuBenDataList;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].TimesID == timesID)
                {
                    return list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 第一个该用途(FuBenUse)的副本的数据
        /// </summary>
        public static FuBenData GetFuBenDataByType(int fuBenUse, out FuBenVO fuBenVO)
        {
            fuBenVO = null;
            // Config order decides which instance counts as first; fuBenVO is set even when no
            // count entry exists, so a null return with a non-null fuBenVO means the instance
            // exists but has no counts yet.
            AldaRix.Common.ListView<FuBenVO> list = ConfigVO<FuBenVO>.Instance.GetDataList();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].FuBenUse == fuBenUse)
                {
                    fuBenVO = list[i];
                    return GetFuBenData(list[i].ID);
                }
            }
            return null;
        }

        /// <summary>
        /// 服务器通知的副本次数, 没有时加入
        /// </summary>
        public static void UpdateFuBenData(int timesID, int dayID, int enterNum, int finishNum, int starCount)
        {
            if (null == Data || null == Data.roleData)
            {
                return;
            }
            // Missing containers are created so the first notice can be stored.
            if (null == Data.roleData.FuBenDatas)
            {
                Data.roleData.FuBenDatas = new FuBenSystemData();
            }
            if (null == Data.roleData.FuBenDatas.FuBenDataList)
            {
                Data.roleData.FuBenDatas.FuBenDataList = new List<FuBenData>();
            }
            List<FuBenData> list = Data.roleData.FuBenDatas.FuBenDataList;
            FuBenData data = null;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].TimesID == timesID)
                {
                    data = list[i];
                    break;
                }
            }
            // An unknown TimesID appends a new entry; a known one is overwritten field by field,
            // so existing references to that object see the new values.
            if (null == data)
            {
                data = new FuBenData();
                data.TimesID = timesID;
                list.Add(data);
            }
            data.DayID = dayID;
            data.EnterNum = enterNum;
            data.FinishNum = finishNum;
            data.StarCount = starCount;
        }

        /// <summary>
        /// 当前副本地图的限时(分钟), 不在副本中为0
        /// </summary>
        public static int GetCurrentFuBenMapLimitTimeMinutes()
        {
            if (null == Data || null == Data.roleData)
            {
                return 0;
            }
            // Matches the role's current map against each instance's MapCode in config order and
            // returns the first MaxTime; a map that is not an instance gives 0.
            int mapCode = Data.roleData.MapCode;
            AldaRix.Common.ListView<FuBenVO> list = ConfigVO<FuBenVO>.Instance.GetDataList();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].MapCode == mapCode)
                {
                    return list[i].MaxTime;
                }
            }
            return 0;
        }

        #endregion 副本

        #region 地图

        public static string GetCurrentMapName()
        {
            if (null == Data || null == Data.roleData)
            {
                return string.Empty;
            }
            // An unknown map code gives an empty name rather than null.
            SettingMapVO vo = ConfigVO<SettingMapVO>.Instance.GetData(Data.roleData.MapCode);
            return (null != vo) ? vo.Name : string.Empty;
        }

        public static bool IsBattleMap()
        {
            if (null == Data || null == Data.roleData)
            {
                return false;
            }
            // The battle map code is read from the system parameters and cached in
            // mapCode_YanhuangZhanchang; while it is 0 or less it is read again on each call.
            if (mapCode_YanhuangZhanchang <= 0)
            {
                mapCode_YanhuangZhanchang = ConfigSystemParam.GetSystemParamIntNumByName("BattleMapCode");
            }
            // True for any map whose scene UI class is Battle, or for the configured battle map.
            return GetMapSceneUIClass() == SceneUIClasses.Battle || (mapCode_YanhuangZhanchang > 0 && Data.roleData.MapCode == mapCode_YanhuangZhanchang);
        }

        /// <summary>
        /// 是否在角斗场(战火孤城)
        /// </summary>
        public static bool IsInArenaBattleMap()
        {
            if (null == Data || null == Data.roleData)
            {
                return false;
            }
            return GetMapSceneUIClass() == SceneUIClasses.PKKing;
        }

        /// <summary>
        /// 领地ID对应的地图(系统参数LingDiMapCodes, 第i个为领地i的地图)
        /// </summary>
        public static int GetLingDiIDByMapCode2(int mapCode)
        {
            // LingDiMapCodes is parsed once; a missing parameter caches an empty array, so it is
            // not read again and every lookup then returns -1.
            if (null == LingDiIDs2MapCodes)
            {
                LingDiIDs2MapCodes = ConfigSystemParam.GetSystemParamIntArrayByName("LingDiMapCodes", ',');
                if (null == LingDiIDs2MapCodes)
                {
                    LingDiIDs2MapCodes = new int[0];
                }
            }
            // Returns the position of the first match in the list; for example, a list
            // "101,102,103" with mapCode 102 gives 1.
            for (int i = 0; i < LingDiIDs2MapCodes.Length; i++)
            {
                if (LingDiIDs2MapCodes[i] == mapCode)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 是否在王城或皇宫
        /// </summary>
        public static bool IsInWangChengOrHuangGong()
        {
            if (null == Data || null == Data.roleData)
            {
                return false;
            }
            // Each code is cached once it is positive; a missing one keeps being re-read and never
            // matches because of the > 0 checks below.
            if (shaChengMapCode <= 0)
            {
                shaChengMapCode = ConfigSystemParam.GetSystemParamIntNumByName("WangChengMapCode");
            }
            if (palaceMapCode <= 0)
            {
                palaceMapCode = ConfigSystemParam.GetSystemParamIntNumByName("HuangGongMapCode");
            }
            int mapCode = Data.roleData.MapCode;
            return (shaChengMapCode > 0 && mapCode == shaChengMapCode) || (palaceMapCode > 0 && mapCode == palaceMapCode);
        }

        /// <summary>
        /// 古墓(古战场)地图
        /// </summary>
        public static List<int> GetGuMuMapList()
        {
            // Built once from all map configs whose MapType is GuZhanChang, then cached; every
            // caller gets the same list instance, so changing it changes the cache.
            if (null == GuMuMapList)
            {
                GuMuMapList = new List<int>();
                AldaRix.Common.DictionaryView<int, SettingMapVO> maps = ConfigVO<SettingMapVO>.Instance.GetData();
                foreach (KeyValuePair<int, SettingMapVO> pair in maps)
                {
                    if ((SceneUIClasses)pair.Value.MapType == SceneUIClasses.GuZhanChang)
                    {
                        GuMuMapList.Add(pair.Key);
                    }
                }
            }
            return GuMuMapList;
        }

        /// <summary>
        /// 古墓各地图的等级段: 最低等级 -> 最高等级
        /// </summary>
        public static Dictionary<int, int> GetGuMuMapLevelLimit()
        {
            // The distinct levels of the GuMu maps are sorted, and each level maps to one below
            // the next level, with no cap on the highest. Example: levels 30, 50 and 70 give 30 to
            // 49, 50 to 69 and 70 to int.MaxValue.
            if (null == GuMuMaplevelList)
            {
                GuMuMaplevelList = new Dictionary<int, int>();
                List<int> maps = GetGuMuMapList();
                List<int> levels = new List<int>();
                for (int i = 0; i < maps.Count; i++)
                {
                    SettingMapVO vo = ConfigVO<SettingMapVO>.Instance.GetData(maps[i]);
                    // Maps without a config are skipped, and a level shared by several maps is
                    // kept only once.
                    if (null != vo && !levels.Contains(vo.Level))
                    {
                        levels.Add(vo.Level);
                    }
                }
                levels.Sort();
                for (int i = 0; i < levels.Count; i++)
                {
                    int maxLevel = (i + 1 < levels.Count) ? levels[i + 1] - 1 : int.MaxValue;
                    GuMuMaplevelList[levels[i]] = maxLevel;
                }
            }
            return GuMuMaplevelList;
        }

        public static bool IsGuMuMap(int mapCode)
        {
            return GetGuMuMapList().Contains(mapCode);
        }

        public static bool IsInGuMuMap()
        {
            return null != Data && null != Data.roleData && IsGuMuMap(Data.roleData.MapCode);
        }

        /// <summary>
        /// 冥界地图(系统参数MingJieMapCodes)
        /// </summary>
        public static bool IsMingJieMap(int mapCode)
        {
            // Unlike the cached lookups above, this reads and parses the parameter on every call;
            // a missing parameter means no map qualifies.
            int[] maps = ConfigSystemParam.GetSystemParamIntArrayByName("MingJieMapCodes", ',');
            if (null == maps)
            {
                return false;
            }
            for (int i = 0; i < maps.Length; i++)
            {
                if (maps[i] == mapCode)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsInMingJieMap()
        {
            return null != Data && null != Data.roleData && IsMingJieMap(Data.roleData.MapCode);
        }

        /// <summary>
        /// 限时地图今天还可以停留的秒数: 每天的限时(系统参数MapLimitSecs: "地图,秒|...")减去已停留的时间
        /// </summary>
        public static long GetMapLimitTime(int mapCode)
        {
            // Only the second number of a map's entry is used as the daily seconds; a map with no
            // entry, or an entry with fewer than two numbers, gives 0.
            Dictionary<int, int[]> limits = ConfigSystemParam.GetSystemParamIntDictByName("MapLimitSecs", '|', ',');
            int[] limit;
            if (null == limits || !limits.TryGetValue(mapCode, out limit) || null == limit || limit.Length < 2)
            {
                return 0;
            }
            long usedSecs = 0;
            if (null != Data)
            {
                Data.MapLimitUsedSecs.TryGetValue(mapCode, out usedSecs);
            }
            // Example: a limit of 3600 with 1000 seconds used gives 2600; usage above the limit
            // clamps to 0 instead of going negative.
            return Math.Max(0, limit[1] - usedSecs);
        }

        #endregion 地图

        #region 活动

        /// <summary>
        /// 正在显示时间内的活动个数(活动表的HuoDongTime, "时:分-时:分"以'|'分隔), 第一个这样的活动的时间和名字
        /// </summary>
        public static int GetActivityTipCountInShowTime(ActivityTime activityTime, out int activityState, out string activityInfo)
        {
            activityState = 0;
            activityInfo = string.Empty;
            // Without a role, level 0 is used, which filters out every activity with a positive
            // MinLevel.
            int level = (null != Data && null != Data.roleData) ? Data.roleData.Level : 0;
            DateTime now = GetCorrectDateTime();
            int count = 0;
            AldaRix.Common.ListView<ActivityAllVO> list = ConfigVO<ActivityAllVO>.Instance.GetDataList();
            for (int i = 0; i < list.Count; i++)
            {
                ActivityAllVO vo = list[i];
                // A MaxLevel of 0 or less means there is no upper level bound.
                if (string.IsNullOrEmpty(vo.HuoDongTime) || level < vo.MinLevel || (vo.MaxLevel > 0 && level > vo.MaxLevel))
                {
                    continue;
                }
                DateTime from, to;
                if (!FindActivityTimeRange(vo.HuoDongTime, now, out from, out to))
                {
                    continue;
                }
                // Only the first matching activity in config order fills the out values and
                // activityTime; later matches only add to the count.
                if (0 == count)
                {
                    activityState = 1;
                    activityInfo = vo.HuoDongName;
                    if (null != activityTime)
                    {
                        activityTime.FromTime = from;
                        activityTime.ToTime = to;
                    }
                }
                count++;
            }
            return count;
        }

        private static bool FindActivityTimeRange(string times, DateTime now, out DateTime from, out DateTime to)
        {
            from = now;
            to = now;
            // Ranges are separated by '|' or ',', and each one is start-end in TimeSpan form such
            // as "12:00-13:30"; malformed ranges are skipped.
            string[] ranges = times.Split(new char[] { '|', ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < ranges.Length; i++)
            {
                string[] pair = ranges[i].Split('-');
                if (pair.Length != 2)
                {
                    continue;
                }
                TimeSpan start, end;
                if (!TimeSpan.TryParse(pair[0].Trim(), out start) || !TimeSpan.TryParse(pair[1].Trim(), out end))
                {
                    continue;
                }
                // Both ends are inclusive and are placed on today's date; at 12:30, "12:00-13:30"
                // matches and sets from and to to today 12:00 and today 13:30.
                if (now.TimeOfDay >= start && now.TimeOfDay <= end)
                {
                    from = now.Date + start;
                    to = now.Date + end;
                    return true;
                }
            }
            return false;
        }

        #endregion 活动

        #region 挂机设置

        public static LocalAutoFightData CopyAutoFight(LocalAutoFightData data)
        {
            // A null source gives fresh defaults instead of null; otherwise the result is whatever
            // data.Clone returns.
            if (null == data)
            {
                return new LocalAutoFightData();
            }
            return data.Clone();
        }

        /// <summary>
        /// 自动拾取的各项, 每项一位, 与SetAutoGetThingsValus相同的顺序
        /// </summary>
        public static int GetAutoGetThingsFlag(LocalAutoFightData data)
        {
            if (null == data)
            {
                return 0;
            }
            bool[] values = GetAutoGetThingsValues(data);
            int flags = 0;
            // Bit i is set when entry i of GetAutoGetThingsValues is true; for example, YaoPin
            // (bit 0) and JinBi (bit 5) alone give 1 + 32 = 33.
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i])
                {
                    flags |= (1 << i);
                }
            }
            return flags;
        }

        public static void SetAutoGetThingsValus(LocalAutoFightData data, int flags)
        {
            if (null == data)
            {
                return;
            }
            // The post-increment walks bits 0 to 16 in the same order as GetAutoGetThingsValues;
            // if either side is reordered, stored flags no longer map back to the same switches.
            int i = 0;
            data.YaoPin = (flags & (1 << i++)) != 0;
            data.ZhuangBei = (flags & (1 << i++)) != 0;
            data.QiTaDaoJu = (flags & (1 << i++)) != 0;
            data.CaiLiao = (flags & (1 << i++)) != 0;
            data.YuanBao = (flags & (1 << i++)) != 0;
            data.JinBi = (flags & (1 << i++)) != 0;
            data.RenWuDaoJu = (flags & (1 << i++)) != 0;
            data.TuJianSuiPian = (flags & (1 << i++)) != 0;
            data.BaoShi = (flags & (1 << i++)) != 0;
            data.YuMao = (flags & (1 << i++)) != 0;
            data.MenPiaoCaiLiao = (flags & (1 << i++)) != 0;
            data.Color_Bai = (flags & (1 << i++)) != 0;
            data.Color_Lv = (flags & (1 << i++)) != 0;
            data.Color_Lan = (flags & (1 << i++)) != 0;
            data.Color_Zi = (flags & (1 << i++)) != 0;
            data.Color_Cheng = (flags & (1 << i++)) != 0;
            data.Color_Hong = (flags & (1 << i++)) != 0;
            // The raw flags are stored unchanged, so bits above 16 are kept here even though no
            // switch reads them.
            data.AutoPickThingFlags = flags;
        }

        private static bool[] GetAutoGetThingsValues(LocalAutoFightData data)
        {
            // This order defines the bit positions shared with SetAutoGetThingsValus, so any new
            // switch must be appended at the end on both sides to keep saved flags meaningful.
            return new bool[]
            {
                data.YaoPin, data.ZhuangBei, data.QiTaDaoJu, data.CaiLiao, data.YuanBao, data.JinBi, data.RenWuDaoJu,
                data.TuJianSuiPian, data.BaoShi, data.YuMao, data.MenPiaoCaiLiao,
                data.Color_Bai, data.Color_Lv, data.Color_Lan, data.Color_Zi, data.Color_Cheng, data.Color_Hong,
            };
        }

        #endregion 挂机设置

        #region 转生属性

        /// <summary>
        /// 把"属性ID,值0,值1|属性ID,值0,值1"(值1可省, 同值0)累加到dict中
        /// </summary>
        public static void ParseXmlAttributeValueExItemDict(Dictionary<int, AttributeValueEx> dict, string attributeStr)
        {
            if (null == dict || string.IsNullOrEmpty(attributeStr))
            {
                return;
            }
            // Each '|' item is "id,value0[,value1]"; items with fewer than two fields are skipped,
            // and a missing value1 takes value0.
            string[] items = attributeStr.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < items.Length; i++)
            {
                string[] fields = items[i].Split(',');
                if (fields.Length < 2)
                {
                    continue;
                }
                int id = SafeConvertToInt32(fields[0]);
                double value0 = SafeConvertToFloat(fields[1]);
                double value1 = (fields.Length > 2) ? SafeConvertToFloat(fields[2]) : value0;
                AttributeValueEx value;
                // Values are added onto existing entries, so several calls accumulate. Example:
                // "7,10|7,5,8" leaves id 7 with 15 and 18.
                if (!dict.TryGetValue(id, out value))
                {
                    value = new AttributeValueEx();
                    dict[id] = value;
                }
                value.AttributeValue0 += value0;
                value.AttributeValue1 += value1;
            }
        }

        #endregion 转生属性
    }
}
