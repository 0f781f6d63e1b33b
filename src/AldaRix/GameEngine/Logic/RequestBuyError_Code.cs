/*
 * Maps each failing result of a purchase request, -1 through -6, to its localized message text.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 求购（交易行）的错误码与提示文字：回复的 nResult 在表中即为失败
    /// </summary>
    public static class RequestBuyError_Code
    {
        /// <summary>
        /// The texts are fetched once, when the class is first used, and are not refreshed
        /// afterwards; a result missing from the table, such as 0, has no entry.
        /// </summary>
        public static Dictionary<int, string> error_str = new Dictionary<int, string>()
        {
            { -1, TMLocalization.Get("STR_QIUGOU_ERR_PARAM") },
            { -2, TMLocalization.Get("STR_QIUGOU_ERR_NOGOODS") },
            { -3, TMLocalization.Get("STR_BEIBAOYIMANGOUMAI5684") },
            { -4, TMLocalization.Get("STR_QIUGOU_ERR_MONEY") },
            { -5, TMLocalization.Get("STR_QIUGOU_ERR_MAXNUM") },
            { -6, TMLocalization.Get("STR_QIUGOU_ERR_SELF") },
        };
    }
}
