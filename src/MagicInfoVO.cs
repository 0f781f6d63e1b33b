/*
 * Loads one row of the skill (magic) config table from an XML element, and lists the skills an
 * occupation has to learn by hand. CopyFrom lets TableVO read its part of the row first; ID, used
 * by GetManuLearnSkill, is inherited from there. It then copies each attribute into its field,
 * splits CheckStatusC into ints, and finally swaps Description, FanWeiDescription and Name for
 * their localized text. GetManuLearnSkill reads the rows held by the ConfigVO singleton, so it
 * only sees rows after that table has been filled.
 */
using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class MagicInfoVO : TableVO
{
    public int AutoStart;
    public int CDGroup;
    public int CDTime;
    public int[] CheckStatusC;
    public string DelayDecoration;
    public string Description;
    public string FanWeiDescription;
    public string FlyDecoration;
    public string MagicCode;
    public int MagicIcon;
    public string MagicTime;
    public int MagicType;
    public int MoveDelay;
    public string Name;
    public int NextMagicID;
    public int NextSkillID;
    public int ParentMagicID;
    public int PubCDTime;
    public int ResetTime;
    public int SkillType;
    public string TargetDecoration;
    public int Uifx;
    public int ToOccupation;
    public int ManuLearn;
    public int DelayDecoToMap;

    public override void CopyFrom(XElement xml)
    {
        // Runs before the field parsing so the TableVO part of the row is filled from the same
        // element.
        base.CopyFrom(xml);
        xml.ParseInt("CDTime", ref CDTime);
        xml.ParseInt("DelayDecoToMap", ref DelayDecoToMap);
        xml.ParseInt("ManuLearn", ref ManuLearn);
        xml.ParseInt("ToOccupation", ref ToOccupation);
        string checkStatusC = xml.GetAttributeStr("CheckStatusC");
        // An absent or empty attribute leaves CheckStatusC null rather than an empty array, so
        // readers must check for null; "3,5" becomes {3, 5}.
        CheckStatusC = string.IsNullOrEmpty(checkStatusC) ? null : XElementExtend.SplitToInts(checkStatusC, ',');
        xml.ParseInt("AutoStart", ref AutoStart);
        xml.ParseInt("CDGroup", ref CDGroup);
        xml.ParseStr("DelayDecoration", ref DelayDecoration);
        xml.ParseStr("Description", ref Description);
        xml.ParseStr("FanWeiDescription", ref FanWeiDescription);
        xml.ParseStr("FlyDecoration", ref FlyDecoration);
        xml.ParseStr("MagicCode", ref MagicCode);
        xml.ParseInt("MagicIcon", ref MagicIcon);
        xml.ParseStr("MagicTime", ref MagicTime);
        xml.ParseInt("MagicType", ref MagicType);
        xml.ParseInt("MoveDelay", ref MoveDelay);
        xml.ParseStr("Name", ref Name);
        xml.ParseInt("NextMagicID", ref NextMagicID);
        xml.ParseInt("NextSkillID", ref NextSkillID);
        xml.ParseInt("ParentMagicID", ref ParentMagicID);
        xml.ParseInt("PubCDTime", ref PubCDTime);
        xml.ParseInt("ResetTime", ref ResetTime);
        xml.ParseInt("SkillType", ref SkillType);
        xml.ParseStr("TargetDecoration", ref TargetDecoration);
        xml.ParseInt("Uifx", ref Uifx);

        // Localization runs only after all parsing, so until these lines the three fields hold the
        // table's text keys.
        Description = TMLocalization.Get(Description);
        FanWeiDescription = TMLocalization.Get(FanWeiDescription);
        Name = TMLocalization.Get(Name);
    }

    /// <summary>
    /// 这个职业要手动学习的技能（ManuLearn 为 1 的技能），按表里的顺序
    /// </summary>
    public static List<int> GetManuLearnSkill(int occupation)
    {
        // The result is an empty list, never null, when no row matches.
        List<int> list = new List<int>();
        ListView<MagicInfoVO> dataList = ConfigVO<MagicInfoVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            MagicInfoVO vo = dataList[i];
            // Both conditions must hold. With occupation 2 and rows (ID 101, ManuLearn 1,
            // ToOccupation 2), (102, 0, 2) and (103, 1, 3), the result is [101], kept in table
            // order.
            if (vo.ManuLearn == 1 && vo.ToOccupation == occupation)
            {
                list.Add(vo.ID);
            }
        }

        return list;
    }
}
