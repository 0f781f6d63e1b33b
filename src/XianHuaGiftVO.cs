using System.Collections.Generic;
using AldaRix.Common;
using Mellalia.Xml;

public class XianHuaGiftVO : TableVO
{
    public float Broadcast;
    public string GiverWord;
    public string ReceivePersonalBarrage;
    public string ReceivePersonalMagics;
    public string ReceiveWord;
    public int Word;
    public string WorldBarrage;
    public string WorldMagics;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseFloat("Broadcast", ref Broadcast);
        xml.ParseStr("GiverWord", ref GiverWord);
        xml.ParseStr("ReceivePersonalBarrage", ref ReceivePersonalBarrage);
        xml.ParseStr("ReceivePersonalMagics", ref ReceivePersonalMagics);
        xml.ParseStr("ReceiveWord", ref ReceiveWord);
        xml.ParseInt("Word", ref Word);
        xml.ParseStr("WorldBarrage", ref WorldBarrage);
        xml.ParseStr("WorldMagics", ref WorldMagics);
    }
}
