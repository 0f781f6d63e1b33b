/*
 * Configuration row for one wedding reception kind, read from XML: the activity, the cost type and
 * amount, the map, NPC and coordinates, registration and other time windows, a participation
 * total, and two reward strings. GetEnumrator walks every loaded row. The two reward getters
 * return an empty string instead of null, so callers can split the result without checking for
 * null.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class WeddingReceptionVO : TableVO
{
    public int ActivityID;
    public int CostNum;
    public int CostType;
    public int MapID;
    public int NPCID;
    /// <summary>
    /// The time windows are kept as unparsed strings.
    /// </summary>
    public string OtherEndTime;
    public string OtherStartTime;
    public string RegistrationEndTime;
    public string RegistrationStartTime;
    /// <summary>
    /// The party list shows this as the denominator of a party's attendance.
    /// </summary>
    public int TotalParticipation;
    public int XCoordinate;
    public int YCoordinate;
    public string WeddingPartyReward;
    public string TakePartReward;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseStr("TakePartReward", ref TakePartReward);
        xml.ParseStr("WeddingPartyReward", ref WeddingPartyReward);
        xml.ParseInt("ActivityID", ref ActivityID);
        xml.ParseInt("CostNum", ref CostNum);
        xml.ParseInt("CostType", ref CostType);
        xml.ParseInt("MapID", ref MapID);
        xml.ParseInt("NPCID", ref NPCID);
        xml.ParseStr("OtherEndTime", ref OtherEndTime);
        xml.ParseStr("OtherStartTime", ref OtherStartTime);
        xml.ParseStr("RegistrationEndTime", ref RegistrationEndTime);
        xml.ParseStr("RegistrationStartTime", ref RegistrationStartTime);
        xml.ParseInt("TotalParticipation", ref TotalParticipation);
        xml.ParseInt("XCoordinate", ref XCoordinate);
        xml.ParseInt("YCoordinate", ref YCoordinate);
    }

    public static DictionaryView<int, WeddingReceptionVO>.Enumerator GetEnumrator()
    {
        return ConfigVO<WeddingReceptionVO>.Instance.GetData().GetEnumerator();
    }

    /// <summary>
    /// 举办婚宴的奖励（"物品ID,数量,…|…"）
    /// </summary>
    public string GetWeddingpartyRewardString()
    {
        // The field has no initializer and can stay null; the ?? turns that into an empty string.
        return WeddingPartyReward ?? string.Empty;
    }

    /// <summary>
    /// 参加婚宴的奖励（"物品ID,数量,…|…"）
    /// </summary>
    public string GetTakePartRewardString()
    {
        return TakePartReward ?? string.Empty;
    }
}
