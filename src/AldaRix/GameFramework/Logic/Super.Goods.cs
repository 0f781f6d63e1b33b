/*
 * Answers equipment and item questions from the role's item lists and the GoodVO config table. It
 * finds which worn items sit in a category or slot, which ones a new item would replace, which
 * slot it goes to, and whether two weapons can be worn together. Slot lookups all start from
 * GetUsingGoodsList and GetHandBagIndex, and only categories 6 and 11 to 24 are treated as having
 * a left slot 0 and a right slot 1. Tooltip lookups search several global item lists in a fixed
 * order. Gain hints are built as colored text and queued per goods ID in the shared static
 * goodsHintDict, which ClearHintDatas empties together with other queued text.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using Server.Data;
using Server.Tools;
using TMAudio;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// 物品的辅助函数: 身上穿戴的装备, 品质, 图标, 获得物品的提示
    /// </summary>
    public static partial class Super
    {
        #region 身上的装备

        /// <summary>
        /// 左右手(戒指的左右)对应的装备位置: 左 0, 右 1
        /// </summary>
        private static int GetHandBagIndex(int handType)
        {
            // Both left-hand values map to slot 0 and both right-hand values to slot 1. Any other
            // value is returned unchanged, so callers compare the raw value with BagIndex, and
            // negative values stay negative.
            if (handType == (int)HandTypes.ZuoShou || handType == (int)HandTypes.Hand_Left)
            {
                return 0;
            }
            if (handType == (int)HandTypes.YouShou || handType == (int)HandTypes.Hand_Right)
            {
                return 1;
            }
            return handType;
        }

        private static int GetGoodsCategoriy(int goodsID)
        {
            // Returns -1 when the goods ID has no GoodVO row, so such items match no category
            // other than -1 in the filters below.
            GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsID);
            return (null != vo) ? vo.Categoriy : -1;
        }

        /// <summary>
        /// 身上穿戴的所有物品
        /// </summary>
        private static List<GoodsData> GetUsingGoodsList()
        {
            List<GoodsData> list = new List<GoodsData>();
            // If any level of the global role data is absent, the result is an empty list, so
            // every worn-equipment query below finds nothing.
            if (null == Global.Data || null == Global.Data.roleData || null == Global.Data.roleData.GoodsDataList)
            {
                return list;
            }
            List<GoodsData> goods = Global.Data.roleData.GoodsDataList;
            for (int i = 0; i < goods.Count; i++)
            {
                // Only entries with Using greater than zero count as worn, and null entries are
                // skipped.
                if (null != goods[i] && goods[i].Using > 0)
                {
                    list.Add(goods[i]);
                }
            }
            return list;
        }

        /// <summary>
        /// 身上穿戴的某类装备.
        /// handType(位置)不小于0时只找该位置的; 给了goodsData时, 它本身穿在身上就返回它, 否则返回同一位置的
        /// </summary>
        public static GoodsData FindUsingEuip(int categoriy, int handType = -1, GoodsData goodsData = null)
        {
            List<GoodsData> list = GetUsingGoodsList();
            // Without a hand type there is no slot filter (bagIndex -1).
            int bagIndex = (handType >= 0) ? GetHandBagIndex(handType) : -1;
            if (null != goodsData)
            {
                // If the given item is itself worn, it is returned whatever its category or slot.
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].Id == goodsData.Id)
                    {
                        return list[i];
                    }
                }
                // For two-slot categories (6 and 11 to 24) with no hand type, the given item's own
                // BagIndex becomes the slot to match. For example, a ring with BagIndex 1 looks
                // for the worn ring in slot 1.
                if (bagIndex < 0 && (6 == categoriy || (categoriy >= 11 && categoriy <= 24)))
                {
                    bagIndex = goodsData.BagIndex;
                }
            }
            GoodsData found = null;
            for (int i = 0; i < list.Count; i++)
            {
                if (GetGoodsCategoriy(list[i].GoodsID) != categoriy)
                {
                    continue;
                }
                // A match in the wrong slot is kept as a fallback only when goodsData was passed.
                // With goodsData, the first same-category item is returned if the wanted slot is
                // empty; without it, the result is null.
                if (bagIndex >= 0 && list[i].BagIndex != bagIndex)
                {
                    if (null == found && null != goodsData)
                    {
                        found = list[i];
                    }
                    continue;
                }
                // The first category match in the wanted slot, or any match when no slot is set,
                // ends the search in list order.
                return list[i];
            }
            return found;
        }

        /// <summary>
        /// 穿上某类装备时会被换下的身上装备
        /// </summary>
        public static List<GoodsData> FindEquip(int categoriy)
        {
            // Every worn item whose config category equals categoriy is returned in list order,
            // and an empty list means nothing would be replaced.
            List<GoodsData> result = new List<GoodsData>();
            List<GoodsData> list = GetUsingGoodsList();
            for (int i = 0; i < list.Count; i++)
            {
                if (GetGoodsCategoriy(list[i].GoodsID) == categoriy)
                {
                    result.Add(list[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// 穿上一把武器(actionType, handType)时会被换下的身上武器: 双手武器换下所有武器,
        /// 不能与新武器共存的换下, 同一只手的换下
        /// </summary>
        public static List<GoodsData> FindWuQi(int categoriy, int actionType, int handType)
        {
            List<GoodsData> result = new List<GoodsData>();
            List<GoodsData> list = GetUsingGoodsList();
            // For a hand type other than left or right, this is the raw value, which is compared
            // directly with each worn BagIndex below.
            int bagIndex = GetHandBagIndex(handType);
            for (int i = 0; i < list.Count; i++)
            {
                GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(list[i].GoodsID);
                // Only worn items whose config category lies in 11 to 24 are treated as weapons
                // here. Items with no config row are skipped.
                if (null == vo || vo.Categoriy < 11 || vo.Categoriy > 24)
                {
                    continue;
                }
                // A worn weapon is replaced if either weapon is two-handed, if CanCoexist rejects
                // the pair, or if it occupies the new weapon's slot. For example, a one-handed
                // right weapon with a matching action type replaces only the worn weapon in slot
                // 1.
                if (handType == (int)HandTypes.ShuangShou || handType == (int)HandTypes.Both_Hand
                    || vo.HandType == (int)HandTypes.ShuangShou || vo.HandType == (int)HandTypes.Both_Hand
                    || !CanCoexist(actionType, handType, list[i])
                    || list[i].BagIndex == bagIndex)
                {
                    result.Add(list[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// 坐骑身上的某类装备
        /// </summary>
        public static List<GoodsData> FindMountEquip(int categoriy)
        {
            List<GoodsData> result = new List<GoodsData>();
            // The mount list is a dictionary keyed by a long; only its values are scanned, and
            // null values are skipped.
            if (null == Global.Data || null == Global.Data.MountUsingGoodsDataList)
            {
                return result;
            }
            foreach (KeyValuePair<long, GoodsData> pair in Global.Data.MountUsingGoodsDataList)
            {
                if (null != pair.Value && GetGoodsCategoriy(pair.Value.GoodsID) == categoriy)
                {
                    result.Add(pair.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// 穿上某类装备时放到的位置: 两个位置的(戒指, 武器)先放空着的, 都不空时放左边
        /// </summary>
        public static int FindEquipBagIndex(int categoriy, int handType)
        {
            // Single-slot categories always go to slot 0.
            bool twoSlots = (6 == categoriy) || (categoriy >= 11 && categoriy <= 24);
            if (!twoSlots)
            {
                return 0;
            }
            int bagIndex = GetHandBagIndex(handType);
            // An explicit left or right hand decides the slot directly.
            if (0 == bagIndex || 1 == bagIndex)
            {
                return bagIndex;
            }
            // Otherwise slot 0 is tried first, then slot 1, and slot 0 is reused when both are
            // occupied. For example, a ring with only the left slot filled goes to slot 1.
            if (null == FindUsingEuip(categoriy, 0))
            {
                return 0;
            }
            if (null == FindUsingEuip(categoriy, 1))
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// 一把武器(actionType, handType)能否与身上的另一把武器同时装备: 双手武器不能与其他武器共存,
        /// 两把单手武器的动作类型相同时可以共存
        /// </summary>
        public static bool CanCoexist(int actionType, int handType, GoodsData goodsData)
        {
            // A null item, or one with no config row, never blocks the new weapon.
            if (null == goodsData)
            {
                return true;
            }
            GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
            if (null == vo)
            {
                return true;
            }
            // A two-handed weapon on either side rules out coexistence before action types are
            // compared.
            if (handType == (int)HandTypes.ShuangShou || handType == (int)HandTypes.Both_Hand
                || vo.HandType == (int)HandTypes.ShuangShou || vo.HandType == (int)HandTypes.Both_Hand)
            {
                return false;
            }
            // A negative action type on either weapon counts as compatible; otherwise the types
            // must be equal. So action 3 with action 3 can coexist, while 3 with 5 cannot.
            if (actionType < 0 || vo.ActionType < 0)
            {
                return true;
            }
            return vo.ActionType == actionType;
        }

        #endregion 身上的装备

        #region 物品信息

        /// <summary>
        /// 能否卖给商店: 非绑定, 表中允许出售
        /// </summary>
        public static bool CanSaleOutGoods(GoodsData goodsData)
        {
            // Null items and items without a config row cannot be sold.
            if (null == goodsData)
            {
                return false;
            }
            GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
            if (null == vo)
            {
                return false;
            }
            // Both conditions must hold: SaleStatus above zero and Binding zero or below.
            return vo.SaleStatus > 0 && goodsData.Binding <= 0;
        }

        /// <summary>
        /// 是否坐骑碎片(系统参数ZuoQiSuiPianGoodsIDs中的物品)
        /// </summary>
        public static bool IsZuoQiSuiPian(int goodsID)
        {
            // The system parameter is parsed as a comma-separated int list on every call and then
            // scanned linearly; a null result means no ID matches.
            int[] ids = ConfigSystemParam.GetSystemParamIntArrayByName("ZuoQiSuiPianGoodsIDs", ',');
            if (null == ids)
            {
                return false;
            }
            for (int i = 0; i < ids.Length; i++)
            {
                if (ids[i] == goodsID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 物品的品质(GoodsQuality): 表中的品质; goodsVO为null时按goodsID查表
        /// </summary>
        public static int GetGoodsQuality(int goodsID, GoodVO goodsVO)
        {
            // Passing a config row skips the lookup. With neither a row nor a config entry, the
            // quality falls back to White.
            if (null == goodsVO)
            {
                goodsVO = ConfigVO<GoodVO>.Instance.GetData(goodsID);
            }
            return (null != goodsVO) ? goodsVO.GoodsQuality : (int)GoodsQuality.White;
        }

        public static string GetIconCode(GoodVO goodsVO)
        {
            // A null row or a null IconCode gives an empty string rather than null.
            return (null != goodsVO && null != goodsVO.IconCode) ? goodsVO.IconCode : string.Empty;
        }

        /// <summary>
        /// 物品图标的地址
        /// </summary>
        public static string GetGoodsImageURLFromIconCode(string iconCode, string rootPath = "NetImages/GameRes/")
        {
            // For example, iconCode abc with the default root gives
            // NetImages/GameRes/MU2Images/Goods/abc.png. The root must carry its own trailing
            // slash.
            return string.Format("{0}MU2Images/Goods/{1}.png", rootPath, iconCode);
        }

        /// <summary>
        /// 显示物品提示用的数据: 按所在的地方(GoodsOwnerTypes)找自己的物品, 没有时按物品ID生成一个
        /// </summary>
        public static GoodsData GetShowGoodsDataBy(long goodsDbID, int goodsOwner, int goodsID)
        {
            GoodsData goodsData = null;
            // Own items are searched only for positive database IDs, in this order: bag list, worn
            // dictionary, portable list, JinDan list, JingLing list, then the pack lookup. The
            // first hit wins.
            if (goodsDbID > 0 && null != Global.Data)
            {
                if (null != Global.Data.roleData)
                {
                    goodsData = FindGoodsData(Global.Data.roleData.GoodsDataList, goodsDbID);
                }
                if (null == goodsData)
                {
                    GoodsData used;
                    if (Global.Data.RoleUsingGoodsDataList.TryGetValue(goodsDbID, out used))
                    {
                        goodsData = used;
                    }
                }
                if (null == goodsData)
                {
                    goodsData = FindGoodsData(Global.Data.PortableGoodsDataList, goodsDbID);
                }
                if (null == goodsData)
                {
                    goodsData = FindGoodsData(Global.Data.JinDanGoodsDataList, goodsDbID);
                }
                if (null == goodsData)
                {
                    goodsData = FindGoodsData(Global.Data.JingLingGoodsDataList, goodsDbID);
                }
                if (null == goodsData)
                {
                    goodsData = Global.GetPackGoodsDataByDbID(goodsDbID);
                }
            }
            // If no own item is found, a placeholder with count 1 is built from goodsID, keeping
            // goodsDbID as its Id and goodsOwner as its Site. goodsOwner matters only in this
            // case, and when goodsID is not positive the result is null.
            if (null == goodsData && goodsID > 0)
            {
                goodsData = new GoodsData();
                goodsData.Id = goodsDbID;
                goodsData.GoodsID = goodsID;
                goodsData.GCount = 1;
                goodsData.Site = goodsOwner;
            }
            return goodsData;
        }

        private static GoodsData FindGoodsData(List<GoodsData> list, long dbID)
        {
            // A null list or null entries are tolerated, and the first entry with a matching Id is
            // returned.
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

        #endregion 物品信息

        #region 获得物品的提示

        /// <summary>
        /// 获得物品的提示, 按物品ID排队, 由PlayZone逐条显示
        /// </summary>
        public static Dictionary<int, Queue<HintTextdata>> goodsHintDict = new Dictionary<int, Queue<HintTextdata>>();

        /// <summary>
        /// 获得新物品的提示("获得 物品名 x数量")
        /// </summary>
        public static void HintNewGoodsText(GoodsData goodsData, int count, int hintType = 1)
        {
            // Null items, non-positive counts and goods IDs with no config row produce no hint.
            if (null == goodsData || count <= 0)
            {
                return;
            }
            GoodVO vo = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
            if (null == vo)
            {
                return;
            }
            // Quality is clamped to 0 to 4 to index the five color strings. For example, quality 7
            // uses the last one and -1 the first.
            int quality = Math.Max(0, Math.Min(4, GetGoodsQuality(goodsData.GoodsID, vo)));
            string[] colors = new string[] { "7ae47a", "4fa3f9", "c74ff9", "f9a34f", "f94f4f" };
            string name = Global.GetColorStringForNGUIText(colors[quality], vo.Title);
            string msg = StringUtil.substitute(Global.GetLang("获得{0} x{1}"), name, count);

            Queue<HintTextdata> queue;
            // One queue per goods ID is created on demand, so repeated gains of the same item line
            // up behind each other in arrival order.
            if (!goodsHintDict.TryGetValue(goodsData.GoodsID, out queue))
            {
                queue = new Queue<HintTextdata>();
                goodsHintDict[goodsData.GoodsID] = queue;
            }
            HintTextdata data = new HintTextdata();
            data.Msg = msg;
            data.GoodsID = goodsData.GoodsID;
            data.Count = count;
            data.HintType = hintType;
            queue.Enqueue(data);

            // Hint type 0 is queued and also shown at once as a main hint with the goods icon.
            if (0 == hintType)
            {
                HintMainText(msg, 0, MainHintLogic.HintIconType.Goods, goodsData.GoodsID, count);
            }
        }

        /// <summary>
        /// 获得物品的音效
        /// </summary>
        public static void PlayGoodsSound(int goodsID)
        {
            int quality = GetGoodsQuality(goodsID, null);
            // Qualities at or above Purple, other than White, play the rare sound. Everything
            // else, including goods with no config row that fall back to White, plays the normal
            // sound.
            if (quality >= (int)GoodsQuality.Purple && quality != (int)GoodsQuality.White)
            {
                TMAudioManager.Instance.PlaySound("INTERFACE_Item_GetRare");
            }
            else
            {
                TMAudioManager.Instance.PlaySound("INTERFACE_Item_Get");
            }
        }

        /// <summary>
        /// 新手引导语音
        /// </summary>
        public static void PlayYinDaoSound(string fileName, bool stopOthers)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            // Stopping first keeps the new voice line from overlapping one already playing.
            if (stopOthers)
            {
                TMAudioManager.Instance.StopNPCTalkSound();
            }
            // A trailing .mp3 is stripped, so intro.mp3 becomes intro. The check is
            // case-sensitive, so a name ending in .MP3 is passed on unchanged.
            string name = fileName.EndsWith(".mp3") ? fileName.Substring(0, fileName.Length - 4) : fileName;
            TMAudioManager.Instance.PlayNPCTalkSound(name);
        }

        /// <summary>
        /// 退出登录时清掉排队中的提示
        /// </summary>
        public static void ClearHintDatas()
        {
            // All three reset steps run together, so no queued goods hint, game info text or
            // waiting indicator carries over after logout.
            goodsHintDict.Clear();
            GGameInfocs.GameInfoTextList.Clear();
            HideNetWaiting();
        }

        #endregion 获得物品的提示
    }
}
