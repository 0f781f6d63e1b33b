/*
 * Parses one merge-store row: the purchase limit goumaicishu, the reward string jiangli, and the
 * current and old prices with their money types. The store window shows useMoneyNum as the price
 * and oldMoneyNum as the old price.
 */
using Mellalia.Xml;

public class HeFuHuoDongStoreVO : TableVO
{
    public int goumaicishu;
    public string jiangli;
    public int oldMoneyNum;
    public int oldMoneyType;
    public int useMoneyNum;
    public int useMoneyType;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("goumaicishu", ref goumaicishu);
        xml.ParseStr("jiangli", ref jiangli);
        xml.ParseInt("oldMoneyNum", ref oldMoneyNum);
        xml.ParseInt("oldMoneyType", ref oldMoneyType);
        xml.ParseInt("useMoneyNum", ref useMoneyNum);
        xml.ParseInt("useMoneyType", ref useMoneyType);
    }
}
