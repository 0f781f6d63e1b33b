/*
 * Reads skill action rows, each with a MagicCode and StartTime, and gathers them by skill through
 * GetSkillAction.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class SkillActionsVO : TableVO
{
    public int StartTime;
    public int MagicCode;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("MagicCode", ref MagicCode);
        xml.ParseInt("StartTime", ref StartTime);
    }

    /// <summary>
    /// 技能 magicCode 的各个动作，按表里的顺序；没有时为 null
    /// </summary>
    public static ListView<SkillActionsVO> GetSkillAction(int magicCode)
    {
        // The list is created lazily on the first match, so callers must check for null before
        // iterating.
        ListView<SkillActionsVO> list = null;
        ListView<SkillActionsVO> dataList = ConfigVO<SkillActionsVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].MagicCode == magicCode)
            {
                if (list == null)
                {
                    list = new ListView<SkillActionsVO>();
                }

                list.Add(dataList[i]);
            }
        }

        return list;
    }
}
