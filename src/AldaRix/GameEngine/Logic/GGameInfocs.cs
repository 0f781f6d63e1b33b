/*
 * Queues game messages for display: AddGameInfoMessage builds a numbered GameInfoTextItem, appends
 * it to GameInfoTextList and raises NotifyGameInfoMessage so a subscriber can pull and show it.
 * ClearEvents drops both the subscribers and any pending items.
 */
using System;
using System.Collections.Generic;
using Server.Data;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 游戏信息(错误, 提示, 系统消息)的队列: 加入一条后通知PlayZone(NotifyGameInfoMessage), 由它按显示方式显示
    /// </summary>
    public static class GGameInfocs
    {
        /// <summary>
        /// 等待显示的信息, 新的在最后
        /// </summary>
        public static List<GameInfoTextItem> GameInfoTextList = new List<GameInfoTextItem>();

        /// <summary>
        /// 加入一条信息后触发
        /// </summary>
        public static event EventHandler NotifyGameInfoMessage;

        /// <summary>
        /// Shared counter that is incremented before use, so the first item gets 1; ClearEvents
        /// does not reset it, so numbers keep rising.
        /// </summary>
        private static int s_Index = 0;

        /// <summary>
        /// 加入一条游戏信息
        /// </summary>
        /// <param name="errCode">提示的错误码(如缺少物品时引导购买)</param>
        /// <param name="toX">显示的位置, -1为默认</param>
        /// <param name="toBuyGoodsID">引导购买的物品</param>
        /// <param name="showTicks">显示的毫秒数</param>
        /// <returns>发给聊天的消息数据(没有文字时为null)</returns>
        public static GMessageData AddGameInfoMessage(GameInfoTypeIndexes gameInfoTypeIndex, ShowGameInfoTypes showGameInfoType, string textMsg, int errCode = 0, int toX = -1, int toY = -1, int toBuyGoodsID = 0, int showTicks = 10000)
        {
            // Null or empty text is dropped without queuing an item or raising the event.
            if (string.IsNullOrEmpty(textMsg))
            {
                return null;
            }
            GameInfoTextItem item = new GameInfoTextItem();
            item.Index = ++s_Index;
            item.GameInfoTypeIndex = gameInfoTypeIndex;
            item.ShowGameInfoType = showGameInfoType;
            item.TextMsg = textMsg;
            item.ErrCode = errCode;
            item.ToX = toX;
            item.ToY = toY;
            item.ToBuyGoodsID = toBuyGoodsID;
            item.ShowTicks = showTicks;
            GameInfoTextList.Add(item);

            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a null invocation; the sender is null because the class is static.
            EventHandler handler = NotifyGameInfoMessage;
            if (null != handler)
            {
                handler(null, EventArgs.Empty);
            }
            // Every queued message returns a newly constructed GMessageData; nothing from the item
            // is copied into it here.
            return new GMessageData();
        }

        /// <summary>
        /// 物品变化(包裹满等)的信息: count为变化的个数, goodsID为物品(-1为没有)
        /// </summary>
        public static void AddGoodsChanageGameInfoMessage(GameInfoTypeIndexes gameInfoTypeIndex, ShowGameInfoTypes showGameInfoType, string textMsg, int count, int goodsID)
        {
            // goodsID is passed on only when positive, so -1 or 0 both become 0.
            AddGameInfoMessage(gameInfoTypeIndex, showGameInfoType, textMsg, 0, -1, -1, goodsID > 0 ? goodsID : 0);
        }

        /// <summary>
        /// 去掉所有通知的处理(重新进入游戏时)
        /// </summary>
        public static void ClearEvents()
        {
            NotifyGameInfoMessage = null;
            GameInfoTextList.Clear();
        }
    }
}
