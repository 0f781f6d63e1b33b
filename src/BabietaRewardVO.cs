/*
 * Config row of reward values: gold, Gongxian, Lingwen, a Reward string and a Type with two
 * integer parameters. Each attribute is read by name, so the order of the parse calls does not
 * matter. GetEnumrator walks every loaded row in the config's int-keyed dictionary.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class BabietaRewardVO : TableVO
{
    public int Gold;
    public int Gongxian;
    public int Lingwen;
    public string Reward;
    public int Type;
    public int param1;
    public int param2;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("param1", ref param1);
        xml.ParseInt("Gold", ref Gold);
        xml.ParseInt("Gongxian", ref Gongxian);
        xml.ParseInt("Lingwen", ref Lingwen);
        xml.ParseStr("Reward", ref Reward);
        xml.ParseInt("Type", ref Type);
        xml.ParseInt("param2", ref param2);
    }

    public static DictionaryView<int, BabietaRewardVO>.Enumerator GetEnumrator()
    {
        return ConfigVO<BabietaRewardVO>.Instance.GetData().GetEnumerator();
    }
}
