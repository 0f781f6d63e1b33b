using System.Collections.Generic;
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

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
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

        Des = TMLocalization.Get(Des);
    }
}
