/*
 * Holds one task award row loaded from XML, with five experience ranks and five gold amounts, and
 * finds the row that fits a given task and player level.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class TeShuTaskAwardVO : TableVO
{
    public string Des;
    public int ExpRank1;
    public int ExpRank2;
    public int ExpRank3;
    public int ExpRank4;
    public int ExpRank5;
    public string TaskRule;
    public int ZMGold1;
    public int ZMGold2;
    public int ZMGold3;
    public int ZMGold4;
    public int ZMGold5;
    public int TaskID;
    public int MinLevel;
    public int MaxLevel;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("MaxLevel", ref MaxLevel);
        xml.ParseInt("MinLevel", ref MinLevel);
        xml.ParseInt("TaskID", ref TaskID);
        xml.ParseStr("Des", ref Des);
        xml.ParseInt("ExpRank1", ref ExpRank1);
        xml.ParseInt("ExpRank2", ref ExpRank2);
        xml.ParseInt("ExpRank3", ref ExpRank3);
        xml.ParseInt("ExpRank4", ref ExpRank4);
        xml.ParseInt("ExpRank5", ref ExpRank5);
        xml.ParseStr("TaskRule", ref TaskRule);
        xml.ParseInt("ZMGold1", ref ZMGold1);
        xml.ParseInt("ZMGold2", ref ZMGold2);
        xml.ParseInt("ZMGold3", ref ZMGold3);
        xml.ParseInt("ZMGold4", ref ZMGold4);
        xml.ParseInt("ZMGold5", ref ZMGold5);

        // Des and TaskRule are parsed as localization keys and then overwritten with their
        // localized text, so after CopyFrom they hold display strings, not keys.
        Des = TMLocalization.Get(Des);
        TaskRule = TMLocalization.Get(TaskRule);
    }

    /// <summary>
    /// 任务 taskID 在等级 level（MinLevel 到 MaxLevel 之间）的奖励行，没有时为 null
    /// </summary>
    public static TeShuTaskAwardVO GetDataByLv(int level, int taskID)
    {
        ListView<TeShuTaskAwardVO> dataList = ConfigVO<TeShuTaskAwardVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            TeShuTaskAwardVO vo = dataList[i];
            // Both level bounds are inclusive and the first row in table order that matches wins:
            // a row with MinLevel 20 and MaxLevel 40 serves levels 20 through 40 for its TaskID.
            if (vo.TaskID == taskID && level >= vo.MinLevel && level <= vo.MaxLevel)
            {
                return vo;
            }
        }

        return null;
    }
}
