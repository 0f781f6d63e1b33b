/*
 * Static table of activity tabs keyed by ActID, plus helpers that read it. GetListTips scans one
 * group and merges each item's red-point state into a dictionary keyed by RedPoint, and
 * RefreshTips then pushes that dictionary to ActivityTipManager, so callers can merge several
 * groups before one refresh. WorkImage reads an image position from an item's Param string, and
 * date checks use TimeManager's corrected time.
 */
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine.Network.Tools;
using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 活动页签表: 服务器发来的本服支持的活动 (ActID → 活动), 和按活动分组刷新红点
    /// </summary>
    public static class ActivityTabData
    {
        /// <summary>
        /// Filled outside this class; every helper reads it directly, and GetDataByID returns null
        /// for an unknown ID.
        /// </summary>
        public static DictionaryView<int, MActivityTabItem> m_ActivityTab = new DictionaryView<int, MActivityTabItem>();

        public static MActivityTabItem GetDataByID(int actID)
        {
            MActivityTabItem item;
            if (m_ActivityTab.TryGetValue(actID, out item))
            {
                return item;
            }
            return null;
        }

        /// <summary>
        /// 把一组(Group)活动的红点状态加进 tips (红点ID → 是否显示), tips 为null时新建.
        /// 一个活动的红点显示: 活动开着(Switch)且在它的日期内. onlyOpened 时只取开着的活动.
        /// </summary>
        public static void GetListTips(ref Dictionary<int, bool> tips, int group, bool onlyOpened = false)
        {
            if (null == tips)
            {
                tips = new Dictionary<int, bool>();
            }
            // The time is read once, so every item in one call is judged at the same moment.
            DateTime now = TimeManager.GetCorrectDateTime();
            foreach (KeyValuePair<int, MActivityTabItem> pair in m_ActivityTab)
            {
                MActivityTabItem item = pair.Value;
                // Items without a positive RedPoint have no red point and are skipped.
                if (null == item || item.Group != group || item.RedPoint <= 0)
                {
                    continue;
                }
                // With onlyOpened, switched-off items are left out entirely; without it they still
                // add a false entry, which RefreshTips then uses to turn that red point off.
                if (onlyOpened && !item.Switch)
                {
                    continue;
                }
                bool show = item.Switch && IsInDate(item, now);
                bool old;
                // Several items can share one red point, so the entry is OR-ed: false then true
                // gives true, and true then false stays true.
                tips[item.RedPoint] = tips.TryGetValue(item.RedPoint, out old) ? (old || show) : show;
            }
        }

        /// <summary>
        /// 按 tips 设置红点
        /// </summary>
        public static void RefreshTips(Dictionary<int, bool> tips)
        {
            if (null == tips)
            {
                return;
            }
            foreach (KeyValuePair<int, bool> pair in tips)
            {
                // Every entry is applied, including false ones, so red points are turned off as
                // well as on.
                ActivityTipManager.SetActivityTipItemActive(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// 活动图片的位置: Param 以'|'分隔, 第一个"x,y"两个数的字段; 没有时为 -1, -1.
        /// </summary>
        public static void WorkImage(MActivityTabItem item, out float x, out float y)
        {
            x = -1;
            y = -1;
            if (null == item || string.IsNullOrEmpty(item.Param))
            {
                return;
            }
            // For example, Param "bg|120, 45|7,8" gives x 120 and y 45: "bg" has no comma and is
            // skipped, the second field parses, and later fields are ignored.
            string[] fields = item.Param.Split('|');
            for (int i = 0; i < fields.Length; i++)
            {
                string[] xy = fields[i].Split(',');
                float fx, fy;
                // A field needs exactly two parts that both parse, so "1,2,3" or "a,2" is skipped.
                if (xy.Length == 2 && float.TryParse(xy[0].Trim(), out fx) && float.TryParse(xy[1].Trim(), out fy))
                {
                    x = fx;
                    y = fy;
                    return;
                }
            }
        }

        private static bool IsInDate(MActivityTabItem item, DateTime now)
        {
            // DateTime.MinValue means there is no bound on that side; a now equal to a bound still
            // counts as inside.
            if (item.FromDate != DateTime.MinValue && now < item.FromDate)
            {
                return false;
            }
            // The end date applies only when it is set and later than FromDate; a ToDate not after
            // FromDate means no end limit.
            if (item.ToDate != DateTime.MinValue && item.ToDate > item.FromDate && now > item.ToDate)
            {
                return false;
            }
            return true;
        }
    }
}
