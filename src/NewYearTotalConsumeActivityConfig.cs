/*
 * Builds the reward tiers of one activity. It scans every row of the "NewYearTotalConsume" table,
 * keeps the rows whose ActivityID matches, and indexes them by row ID.
 */
using System.Collections.Generic;
using AldaRix.Common;

/// <summary>
/// 新春累计消费活动的配置：活动的各档奖励（档的ID → 档）
/// </summary>
public class NewYearTotalConsumeActivityConfig
{
    public Dictionary<int, NewYearTotalConsumeActivityConfigItem> AwardDict = new Dictionary<int, NewYearTotalConsumeActivityConfigItem>();

    /// <summary>
    /// 活动 activityID 的配置：表里 ActivityID 为它的各行，按表里的顺序
    /// </summary>
    public static NewYearTotalConsumeActivityConfig GetConfig(int activityID)
    {
        NewYearTotalConsumeActivityConfig config = new NewYearTotalConsumeActivityConfig();
        // The whole table is scanned and a new config is built on every call. An activityID with
        // no rows gives an empty AwardDict.
        ListView<NewYearTotalConsumeActivityConfigItem> rows = ConfigVO<NewYearTotalConsumeActivityConfigItem>.GetInstance("NewYearTotalConsume").GetDataList();
        for (int i = 0; i < rows.Count; i++)
        {
            if (rows[i].ActivityID == activityID)
            {
                // The indexer is used instead of Add, so a later row with the same ID replaces the
                // earlier one rather than throwing.
                config.AwardDict[rows[i].ID] = rows[i];
            }
        }

        return config;
    }
}
