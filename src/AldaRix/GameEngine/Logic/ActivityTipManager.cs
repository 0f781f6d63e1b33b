using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 活动提示(红点)管理: every red point of the game is an ActivityTipItem keyed by an int type
    /// (ActivityTipTypes, ActivityTipItemType, table tip indexes, the E_ActivityType_ ids below).
    /// Windows register a handler for a type and are told whenever the type's state changes; game
    /// code sets the states. Also the activity schedule helpers (time lists of
    /// (start, end) seconds of the day) the activity windows share.
    /// </summary>
    public static class ActivityTipManager
    {
        // 主界面入口红点
        public const int E_ActivityType_RoleActivityTip = 24001;
        public const int E_ActivityType_SkillActivityTip = 24002;
        public const int E_ActivityType_DailyActivityTip = 24003;
        public const int E_ActivityType_TeamTargetUpdate = 24004;
        public const int E_ActivityType_MinXiangHongDian = 24005;
        public const int E_ActivityType_ZhuZhanDaoFuYin = 24006;
        public const int E_ActivityType_XiuLianKeyiYulan = 24007;
        public const int E_ActivityType_UIEntranceOnTipTime = 24008;
        public const int E_ActivityType_UIEntranceHolyServantTiShi = 24009;
        public const int E_ActivityType_UIEntrancePetTongShuai = 24010;
        public const int E_ActivityType_MingWenMenuHongDian = 24011;
        public const int E_ActivityType_UIEntranceZhanMengActivityTip = 24012;
        public const int E_ActivityType_UIEntranceChiBang = 24013;
        public const int E_ActivityType_UIEntranceFashion = 24014;
        public const int E_ActivityType_ShiPinRedPoint = 24015;
        public const int E_ActivityType_GodHead17 = 24016;
        public const int E_ActivityType_GodHead20 = 24017;
        public const int E_ActivityType_HeChengElementOrnament = 24018;
        public const int E_ActivityType_HeChengEquip = 24019;
        public const int E_ActivityType_HeChengItem = 24020;
        public const int E_ActivityType_GemOpenAll = 24021;
        public const int E_ActivityType_NewVerticalMountLevelUp = 24022;
        public const int E_ActivityType_NewVerticalSkowing = 24023;
        public const int E_ActivityType_ChengJiu = 24024;
        public const int E_ActivityType_ShiLuoTower = 24025;
        public const int E_ActivityType_ShengHui = 24026;
        public const int E_ActivityType_BossInfo = 24027;
        public const int E_ActivityType_OtherActivity = 24028;

        /// <summary>
        /// 其他提示类型
        /// </summary>
        public static class ActivityTipType
        {
            public const int ResourceGet = 24100;
            // PlayZone.Responds.ModGoods 点亮的同三个红点：1601 背包满 (IsBagFull)，20016 果实 (haveFruit)，20038 可镶嵌宝石 (CanEquipBaoShi)
            public const int BagTip = 1601;
            public const int BaoShiEquipTip = 20038;
            public const int BaoGuoTip = 20016;
        }

        /// <summary>
        /// 任务面板提示
        /// </summary>
        public enum TIP_TYPES
        {
            TASK_TEAM = 24200,
        }

        /// <summary>
        /// 一天的秒数
        /// </summary>
        private const int DAY_SECS = 24 * 3600;

        /// <summary>
        /// 失落之塔每日可领取的层数奖励 (tower floor the tip compares against)
        /// </summary>
        private static int s_ShiLuoLayer = 0;

        private static Dictionary<int, ActivityTipItem> s_Items = new Dictionary<int, ActivityTipItem>();

        #region 提示项
        private static ActivityTipItem GetOrCreate(int type)
        {
            ActivityTipItem item;
            if (!s_Items.TryGetValue(type, out item))
            {
                item = new ActivityTipItem(type);
                s_Items[type] = item;
            }
            return item;
        }

        public static ActivityTipItem GetActivityTipItem(int type)
        {
            ActivityTipItem item;
            s_Items.TryGetValue(type, out item);
            return item;
        }

        public static ActivityTipItem GetActivityTipItem(ActivityTipTypes type)
        {
            return GetActivityTipItem((int)type);
        }

        /// <summary>
        /// 注册提示回调; the handler is told the current state at once. A null handler removes every
        /// handler of the type (a window clearing its registrations on close).
        /// </summary>
        public static void RegActivityTipItem(int type, ActivityTipEventHandler handler)
        {
            ActivityTipItem item = GetOrCreate(type);
            if (handler == null)
            {
                item.Handlers = null;
                return;
            }
            item.Handlers -= handler;
            item.Handlers += handler;
            handler(type, item);
        }

        public static void RegActivityTipItem(ActivityTipTypes type, ActivityTipEventHandler handler)
        {
            RegActivityTipItem((int)type, handler);
        }

        /// <summary>
        /// 注销提示回调; with clearWhenEmpty the tip itself is dropped once no handler is left.
        /// </summary>
        public static void UnRegActivityTipItem(int type, ActivityTipEventHandler handler, bool clearWhenEmpty = false)
        {
            ActivityTipItem item;
            if (!s_Items.TryGetValue(type, out item))
            {
                return;
            }
            if (handler != null)
            {
                item.Handlers -= handler;
            }
            if (clearWhenEmpty && item.Handlers == null)
            {
                s_Items.Remove(type);
            }
        }

        public static void UnRegActivityTipItem(ActivityTipTypes type, ActivityTipEventHandler handler, bool clearWhenEmpty = false)
        {
            UnRegActivityTipItem((int)type, handler, clearWhenEmpty);
        }

        /// <summary>
        /// 点亮/熄灭提示
        /// </summary>
        public static ActivityTipItem SetActivityTipItemActive(int type, bool active)
        {
            ActivityTipItem item = GetOrCreate(type);
            item.IsActive = active;
            item.Notify();
            return item;
        }

        public static ActivityTipItem SetActivityTipItemActive(ActivityTipTypes type, bool active)
        {
            return SetActivityTipItemActive((int)type, active);
        }

        public static bool IsActive(int type)
        {
            ActivityTipItem item = GetActivityTipItem(type);
            return item != null && item.IsActive;
        }

        public static bool IsActive(ActivityTipTypes type)
        {
            return IsActive((int)type);
        }

        /// <summary>
        /// 计数型提示: lit while the count is above zero.
        /// </summary>
        public static void OnChangeItemCountValue(int type, int count)
        {
            ActivityTipItem item = GetOrCreate(type);
            item.Count = count;
            item.IsActive = count > 0;
            item.Notify();
        }

        /// <summary>
        /// 普通活动的红点 (an activity tab with RedPoint > 0): the tip redPoint belongs to the group's
        /// window uiID.
        /// </summary>
        public static void AddNormalActivityTips(int group, int redPoint, int uiID)
        {
            ActivityTipItem item = GetOrCreate(redPoint);
            item.Group = group;
            item.UIID = uiID;
        }

        /// <summary>
        /// 建立游戏提示项: every ActivityTipTypes tip exists (unlit) so lookups find it.
        /// </summary>
        public static void InitActivityTipItem()
        {
            foreach (ActivityTipTypes type in Enum.GetValues(typeof(ActivityTipTypes)))
            {
                GetOrCreate((int)type);
            }
        }

        /// <summary>
        /// 退出游戏: every tip and handler goes.
        /// </summary>
        public static void Reset()
        {
            s_Items.Clear();
            s_ShiLuoLayer = 0;
        }

        /// <summary>
        /// 重新通知: the handlers of the type are told its state again.
        /// </summary>
        private static void RefreshTip(int type)
        {
            ActivityTipItem item = GetActivityTipItem(type);
            if (item != null)
            {
                item.Notify();
            }
        }
        #endregion

        #region 游戏事件
        /// <summary>
        /// 进入游戏: the tips computed from the role's data are set once.
        /// </summary>
        public static void OnEnterGame()
        {
            InitActivityTipItem();
            ChiBangUpTip();
            WaiGuanUpTip();
            WaiGuanClothesTip();
            QiangHuaTip();
            ZhuiJia();
            CheckJingLianHongDian();
            RefreshHunQiTip();
            PetTip();
            ShengHuiTip(Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.ShengWang));
        }

        /// <summary>
        /// 完成任务: the daily activity and achievement entries may change.
        /// </summary>
        public static void OnCompleteTask()
        {
            RefreshTip(E_ActivityType_DailyActivityTip);
            ChengJiuGetTip();
        }

        /// <summary>
        /// 每帧(计时)检查: activities whose time window holds now light their tip.
        /// </summary>
        public static void OnTimer(long nowTicks)
        {
            foreach (ActivityTipItem item in s_Items.Values)
            {
                if (item.Group >= 0 && item.Handlers != null)
                {
                    item.Notify();
                }
            }
        }

        /// <summary>
        /// Boss刷新信息: the boss tip is lit while a boss is alive (no next refresh time).
        /// </summary>
        public static void OnGetBossInfoDict(Dictionary<int, BossData> bossDict, bool isWorldBoss)
        {
            bool alive = false;
            if (bossDict != null)
            {
                foreach (BossData data in bossDict.Values)
                {
                    if (data != null && string.IsNullOrEmpty(data.NextTime))
                    {
                        alive = true;
                        break;
                    }
                }
            }
            SetActivityTipItemActive(isWorldBoss ? (int)ActivityTipTypes.ShiJieBoss : E_ActivityType_BossInfo, alive);
        }

        /// <summary>
        /// 副本次数: the dungeon's tip counts the entries left today.
        /// </summary>
        public static void OnQueryFuBenInfoResult(int fuBenID, int quickPassTimer, int enterNum, object extData, int maxNum, int finishNum, int dayID)
        {
            FuBenVO vo = ConfigVO<FuBenVO>.Instance.GetData(fuBenID);
            int total = maxNum >= 0 ? maxNum : (vo != null ? vo.EnterNumber : 0);
            OnChangeItemCountValue(fuBenID, Math.Max(0, total - enterNum));
        }

        /// <summary>
        /// 玩家在其他活动中: the reply names the activity the role is busy with.
        /// </summary>
        public static void RespondPlayerInOtherActivity(MUSocketConnectEventArgs e)
        {
            if (e == null || e.fields == null || e.fields.Length < 1)
            {
                return;
            }
            int activity = Global.SafeConvertToInt32(e.fields[0]);
            SetActivityTipItemActive(E_ActivityType_OtherActivity, activity > 0);
            if (activity > 0)
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUSHIHUODONG5077"), 0, MainHintLogic.HintIconType.Goods);
            }
        }

        /// <summary>
        /// 活动开启提示框: with showNow the hints of activities already running are shown at once.
        /// </summary>
        public static void InitActivityMsgBoxHint(bool showNow = true)
        {
            int nowSecs = NowSecondOfDay();
            DictionaryView<int, ActivityAllVO>.Enumerator enumerator = ActivityAllVO.GetEnumrator();
            while (enumerator.MoveNext())
            {
                ActivityAllVO vo = enumerator.Current.Value;
                if (vo == null || string.IsNullOrEmpty(vo.StartTips) || Global.Data.roleData.Level < vo.MinLevel)
                {
                    continue;
                }
                bool running = false;
                List<KeyValuePair<int, int>> times = ParseTimes(vo.OpenTime);
                for (int i = 0; i < times.Count; i++)
                {
                    if (nowSecs >= times[i].Key && nowSecs < times[i].Value)
                    {
                        running = true;
                        break;
                    }
                }
                SetActivityTipItemActive(vo.ID, running);
                if (running && showNow)
                {
                    Super.HintMainText(vo.StartTips, 0, MainHintLogic.HintIconType.Goods);
                }
            }
        }
        #endregion

        #region 系统红点
        public static void ChiBangUpTip()
        {
            RefreshTip(E_ActivityType_UIEntranceChiBang);
        }

        public static void WaiGuanUpTip()
        {
            RefreshTip(E_ActivityType_UIEntranceFashion);
        }

        public static void WaiGuanClothesTip()
        {
            RefreshTip(E_ActivityType_UIEntranceFashion);
        }

        public static void QiangHuaTip()
        {
            RefreshTip(E_ActivityType_RoleActivityTip);
        }

        public static void ZhuiJia()
        {
            RefreshTip(E_ActivityType_RoleActivityTip);
        }

        public static void CheckJingLianHongDian()
        {
            RefreshTip(E_ActivityType_RoleActivityTip);
        }

        public static void CheckSkillIconRedPoint()
        {
            RefreshTip(E_ActivityType_SkillActivityTip);
        }

        public static void ChengJiuGetTip()
        {
            RefreshTip(E_ActivityType_ChengJiu);
        }

        public static void RefreshHunQiTip()
        {
            RefreshTip((int)ActivityTipTypes.HunQi);
        }

        public static void PetTip()
        {
            RefreshTip(E_ActivityType_UIEntrancePetTongShuai);
        }

        public static void PetCaoWeiTip()
        {
            PetTip();
        }

        public static void PetLevelUpTip()
        {
            PetTip();
        }

        public static void PetStarTip()
        {
            PetTip();
        }

        public static void PetTuJianTip()
        {
            PetTip();
        }

        /// <summary>
        /// 巨龙宝藏: lit while a free draw is available.
        /// </summary>
        public static void RefreshDragonTip(bool canDraw)
        {
            SetActivityTipItemActive(ActivityTipTypes.DragonChouJiang, canDraw);
        }

        /// <summary>
        /// 宝藏仓库: lit while the dragon vault holds goods.
        /// </summary>
        public static void RefreshDragonBackTip()
        {
            List<GoodsData> list = Global.Data.JinDanGoodsDataList;
            SetActivityTipItemActive(ActivityTipTypes.BaoZangChouJiang, list != null && list.Count > 0);
        }

        /// <summary>
        /// 圣徽: lit while the role's reputation reaches the next shield level.
        /// </summary>
        public static void ShengHuiTip(int shengWang)
        {
            int need = ConfigSystemParam.GetSystemParamIntNumByName("ShengHuiNeedShengWang");
            SetActivityTipItemActive(E_ActivityType_ShengHui, need > 0 && shengWang >= need);
        }

        /// <summary>
        /// 失落之塔: lit while the floor reached is above the one recorded.
        /// </summary>
        public static void RefreshShiLuoTip(int layer, int passTime)
        {
            bool newLayer = layer > s_ShiLuoLayer;
            if (newLayer)
            {
                s_ShiLuoLayer = layer;
            }
            SetActivityTipItemActive(E_ActivityType_ShiLuoTower, newLayer && passTime > 0);
        }
        #endregion

        #region 活动时间
        /// <summary>
        /// 现在是一天中的第几秒 (server time)
        /// </summary>
        private static int NowSecondOfDay()
        {
            DateTime now = Global.GetCorrectDateTime();
            return now.Hour * 3600 + now.Minute * 60 + now.Second;
        }

        /// <summary>
        /// "HH:mm-HH:mm|HH:mm-HH:mm" -> (start, end) seconds of the day
        /// </summary>
        private static List<KeyValuePair<int, int>> ParseTimes(string openTime)
        {
            List<KeyValuePair<int, int>> list = new List<KeyValuePair<int, int>>();
            if (string.IsNullOrEmpty(openTime))
            {
                return list;
            }
            string[] spans = openTime.Split('|');
            for (int i = 0; i < spans.Length; i++)
            {
                string[] se = spans[i].Split('-');
                if (se.Length != 2)
                {
                    continue;
                }
                list.Add(new KeyValuePair<int, int>(ParseClock(se[0]), ParseClock(se[1])));
            }
            return list;
        }

        private static int ParseClock(string clock)
        {
            string[] hm = clock.Trim().Split(':');
            int secs = 0;
            for (int i = 0; i < hm.Length && i < 3; i++)
            {
                secs += Global.SafeConvertToInt32(hm[i]) * (i == 0 ? 3600 : (i == 1 ? 60 : 1));
            }
            return secs;
        }

        /// <summary>
        /// 下一个(或当前)时段: its start and end second of the day; crossDay when the next one is
        /// tomorrow's first.
        /// </summary>
        public static void GetActivityTimes(List<KeyValuePair<int, int>> timeList, int nowSecond, out int beginSecs, out int endSecs, out bool crossDay)
        {
            beginSecs = 0;
            endSecs = 0;
            crossDay = false;
            if (timeList == null || timeList.Count == 0)
            {
                return;
            }
            for (int i = 0; i < timeList.Count; i++)
            {
                if (nowSecond < timeList[i].Value)
                {
                    beginSecs = timeList[i].Key;
                    endSecs = timeList[i].Value;
                    return;
                }
            }
            crossDay = true;
            beginSecs = timeList[0].Key + DAY_SECS;
            endSecs = timeList[0].Value + DAY_SECS;
        }

        /// <summary>
        /// 活动阶段: true when today's sessions are over; otherwise leftSecs is the time to the next
        /// start and stage tells whether entry (prepareTime before the start) is already open;
        /// isTimeToBegin while a session (with its prepare time) is running.
        /// </summary>
        public static bool GetActivityStage(List<KeyValuePair<int, int>> timeList, int prepareTime, out Enum_Activity_Stage stage, out int leftSecs, out bool isTimeToBegin)
        {
            stage = Enum_Activity_Stage.None;
            leftSecs = 0;
            int now = NowSecondOfDay();
            int begin, end;
            bool crossDay;
            GetActivityTimes(timeList, now, out begin, out end, out crossDay);
            isTimeToBegin = !crossDay && null != timeList && timeList.Count > 0 && now >= begin - prepareTime && now < end;
            if (timeList == null || timeList.Count == 0 || crossDay)
            {
                return true;
            }
            if (now >= begin)
            {
                stage = Enum_Activity_Stage.Remind;
                leftSecs = end - now;
                return false;
            }
            leftSecs = begin - now;
            stage = leftSecs <= prepareTime ? Enum_Activity_Stage.Ready2Join : Enum_Activity_Stage.Ready2Open;
            return false;
        }

        /// <summary>
        /// 倒计时文字: the time to the next start (or left of the running one); isTimeToBegin while a
        /// session (with its prepare time) is running.
        /// </summary>
        public static string GetActivityTimeStr(List<KeyValuePair<int, int>> timeList, int prepareTime, out bool isTimeToBegin, out bool crossDay)
        {
            isTimeToBegin = false;
            int now = NowSecondOfDay();
            int begin, end;
            GetActivityTimes(timeList, now, out begin, out end, out crossDay);
            if (timeList == null || timeList.Count == 0)
            {
                return TMLocalization.Get("STR_DANGQIANBUSHIHUODONG5077");
            }
            if (now >= begin - prepareTime && now < end)
            {
                isTimeToBegin = true;
                return UIHelper.FormatSecs(end - now);
            }
            return UIHelper.FormatSecs(begin - now);
        }

        /// <summary>
        /// 倒计时文字, 以及 timeToOpen: 活动阶段(GetActivityStage)给出的秒数(提醒阶段为剩余时间, 准备阶段为距开启)
        /// </summary>
        public static string GetActivityTimeStr(List<KeyValuePair<int, int>> timeList, int prepareTime, out bool isTimeToBegin, out int timeToOpen, out bool crossDay)
        {
            Enum_Activity_Stage stage;
            bool stageTimeToBegin;
            GetActivityStage(timeList, prepareTime, out stage, out timeToOpen, out stageTimeToBegin);
            return GetActivityTimeStr(timeList, prepareTime, out isTimeToBegin, out crossDay);
        }

        /// <summary>
        /// 距下次开启: the text (format with {0}, or the time alone) and the seconds.
        /// </summary>
        public static string GetActivityTimeStrNext(List<KeyValuePair<int, int>> timeList, out int leftSecs, string format)
        {
            int now = NowSecondOfDay();
            int begin, end;
            bool crossDay;
            GetActivityTimes(timeList, now, out begin, out end, out crossDay);
            leftSecs = begin > now ? begin - now : 0;
            string time = UIHelper.FormatSecs(leftSecs);
            return string.IsNullOrEmpty(format) ? time : string.Format(format, time);
        }

        /// <summary>
        /// 当前场次剩余秒数 of the activity; -1 when it is not running.
        /// </summary>
        public static int GetRemainTimeByActivity(ActivityTeamType teamType)
        {
            int now = NowSecondOfDay();
            ListView<ActivityAllVO> vos = ActivityShowUIBaseLogic.GetVoData(teamType);
            for (int i = 0; i < vos.Count; i++)
            {
                List<KeyValuePair<int, int>> times = ParseTimes(vos[i].OpenTime);
                for (int j = 0; j < times.Count; j++)
                {
                    if (now >= times[j].Key && now < times[j].Value)
                    {
                        return times[j].Value - now;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 活动次数: entries left today and the day's total (config times plus VIP bonus).
        /// </summary>
        public static void GetActivityTimesInfo(ActivityAllVO vo, out int leftTimes, out int totalTimes)
        {
            leftTimes = 0;
            totalTimes = 0;
            if (vo == null)
            {
                return;
            }
            totalTimes = vo.ActivityTime;
            FuBenData data = Global.GetFuBenData(vo.HuoDongMap);
            int entered = data != null ? data.EnterNum : 0;
            leftTimes = Math.Max(0, totalTimes - entered);
        }
        #endregion
    }
}
