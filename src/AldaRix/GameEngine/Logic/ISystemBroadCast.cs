/*
 * Keeps three bounded broadcast histories behind a lazily created singleton and echoes each new
 * broadcast into the chat box. The three public Add methods differ only in the list they hand to
 * the private Add. That method builds the item, trims the list to its limit, and posts the
 * translated text. GetText is static, so it can be called without the instance.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 系统广播: 竞技场连胜/终结、战神塔、圣魔战场的杀敌、公告等服务器广播. 每条广播放进它的队列
    /// (最多 MaxCount 条, 新的挤掉最老的), 并作为系统提示显示在聊天框里.
    /// 广播的参数以'|'分隔, 是翻译键(STR_开头)的字段先翻译.
    /// </summary>
    public class ISystemBroadCast
    {
        public class BroadCastItem
        {
            public MsgWithGoodsType MsgType;
            public string Param;
            public string Text;
        }

        public const int MaxCount = 50;

        private static ISystemBroadCast s_Instance;

        /// <summary>
        /// Created on first access and reused for every later access.
        /// </summary>
        public static ISystemBroadCast instance
        {
            get
            {
                if (null == s_Instance)
                {
                    s_Instance = new ISystemBroadCast();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// 竞技场、战神塔的广播
        /// </summary>
        public List<BroadCastItem> MsgList = new List<BroadCastItem>();

        /// <summary>
        /// 圣魔战场的广播
        /// </summary>
        public List<BroadCastItem> ShengMoMsgList = new List<BroadCastItem>();

        /// <summary>
        /// 公告(泡泡堂)
        /// </summary>
        public List<BroadCastItem> GongGaoList = new List<BroadCastItem>();

        /// <summary>
        /// Goes to MsgList; the ShengMo and GongGao variants run the same private Add on their own
        /// lists.
        /// </summary>
        public void AddMsgInof(MsgWithGoodsType msgType, string param)
        {
            Add(MsgList, msgType, param);
        }

        public void AddShengMoMsgInof(MsgWithGoodsType msgType, string param)
        {
            Add(ShengMoMsgList, msgType, param);
        }

        public void AddNewMsgGongGaoInfo(MsgWithGoodsType msgType, string param)
        {
            Add(GongGaoList, msgType, param);
        }

        /// <summary>
        /// 广播的文字: 各字段(翻译键先翻译)以空格连接
        /// </summary>
        public static string GetText(string param)
        {
            if (string.IsNullOrEmpty(param))
            {
                return string.Empty;
            }
            // Empty fields, as in "a||b" or after a trailing '|', are skipped, so separators never
            // produce double spaces; for example "STR_X|5|" gives the translation of STR_X, a
            // space, then "5".
            string[] fields = param.Split('|');
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < fields.Length; i++)
            {
                if (string.IsNullOrEmpty(fields[i]))
                {
                    continue;
                }
                if (sb.Length > 0)
                {
                    sb.Append(' ');
                }
                // Only fields that begin with STR_ are looked up as translation keys; every other
                // field is used as written.
                sb.Append(fields[i].StartsWith("STR_") ? TMLocalization.Get(fields[i]) : fields[i]);
            }
            return sb.ToString();
        }

        private void Add(List<BroadCastItem> list, MsgWithGoodsType msgType, string param)
        {
            BroadCastItem item = new BroadCastItem();
            item.MsgType = msgType;
            // Param keeps the raw string, with null stored as empty; GetText also returns empty
            // for null, so both fields agree.
            item.Param = param ?? string.Empty;
            item.Text = GetText(param);
            list.Add(item);
            // Removes from the front, so the list keeps the newest MaxCount items; adding the 51st
            // item drops index 0, the oldest.
            while (list.Count > MaxCount)
            {
                list.RemoveAt(0);
            }
            // Broadcasts whose text comes out empty are still stored but are not shown in the chat
            // box.
            if (!string.IsNullOrEmpty(item.Text))
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Hot, ShowGameInfoTypes.OnlyBox, item.Text);
            }
        }
    }
}
