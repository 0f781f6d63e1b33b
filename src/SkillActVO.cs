/*
 * Reads one skill activation row: the child skill list, lock flag, main skill and level,
 * requirements and display name. GetSkillIDByGoods maps a required goods id to a skill, and
 * IsActiveSkill checks that skill against SkillManager.
 */
using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class SkillActVO : TableVO
{
    public List<int> ChildSkill;
    public bool Lock;
    public int MainSLevel;
    public int MainSkillID;
    public int NeedGoods;
    public int NeedGoodsNum;
    public int NeedLevel;
    public int NeedMoney;
    public int NeedTask;
    public int SPIcon;
    public string SPName;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("NeedLevel", ref NeedLevel);
        // "11,12" gives the list [11, 12].
        int[] childSkill = XElementExtend.SplitToInts(xml.GetAttributeStr("ChildSkill"), ',');
        ChildSkill = new List<int>(childSkill);
        // Any nonzero value sets Lock.
        Lock = xml.GetAttributeInt("Lock", 0) != 0;
        xml.ParseInt("MainSLevel", ref MainSLevel);
        xml.ParseInt("MainSkillID", ref MainSkillID);
        xml.ParseInt("NeedGoods", ref NeedGoods);
        xml.ParseInt("NeedGoodsNum", ref NeedGoodsNum);
        xml.ParseInt("NeedMoney", ref NeedMoney);
        xml.ParseInt("NeedTask", ref NeedTask);
        xml.ParseInt("SPIcon", ref SPIcon);
        xml.ParseStr("SPName", ref SPName);

        // Replaces the key with its localized text, so SPName holds the display string afterwards.
        SPName = TMLocalization.Get(SPName);
    }

    /// <summary>
    /// 用这个物品激活的技能，没有时为 0
    /// </summary>
    public static int GetSkillIDByGoods(int goodsID)
    {
        ListView<SkillActVO> dataList = ConfigVO<SkillActVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // Returns the ID of the first matching row in table order.
            if (dataList[i].NeedGoods == goodsID)
            {
                return dataList[i].ID;
            }
        }

        return 0;
    }

    /// <summary>
    /// 用这个物品激活的技能已经学会
    /// </summary>
    public static bool IsActiveSkill(int goodsID)
    {
        int skillID = GetSkillIDByGoods(goodsID);
        // True only when a row uses the goods and SkillManager has data for that skill.
        return skillID != 0 && SkillManager.GetSkillDataByID(skillID) != null;
    }
}
