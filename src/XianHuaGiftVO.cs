/*
 * Holds one row of the flower-gift effect table. CopyFrom fills the fields from an XML row, and
 * the static lookup scans every loaded row for a matching flower and count. IsShowUIEffect decides
 * from the world fields and Broadcast whether the gift needs a server-wide effect.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class XianHuaGiftVO : TableVO
{
    public float Broadcast;
    public string GiverWord;
    public string ReceivePersonalBarrage;
    public string ReceivePersonalMagics;
    public string ReceiveWord;
    public string Word;
    public string WorldBarrage;
    public string WorldMagics;
    public int FlowerID;
    public int Num;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Num", ref Num);
        xml.ParseInt("FlowerID", ref FlowerID);
        xml.ParseStr("Word", ref Word);
        Word = TMLocalization.Get(Word);
        xml.ParseFloat("Broadcast", ref Broadcast);
        xml.ParseStr("GiverWord", ref GiverWord);
        xml.ParseStr("ReceivePersonalBarrage", ref ReceivePersonalBarrage);
        xml.ParseStr("ReceivePersonalMagics", ref ReceivePersonalMagics);
        xml.ParseStr("ReceiveWord", ref ReceiveWord);
        xml.ParseStr("WorldBarrage", ref WorldBarrage);
        xml.ParseStr("WorldMagics", ref WorldMagics);

        // Only Word, GiverWord and ReceiveWord go through localization; the barrage and magic
        // fields keep the raw text from the row.
        GiverWord = TMLocalization.Get(GiverWord);
        ReceiveWord = TMLocalization.Get(ReceiveWord);
    }

    /// <summary>
    /// 送 num 朵鲜花 flowerID 的赠送效果，没有时为 null
    /// </summary>
    public static XianHuaGiftVO GetXianHuaData(int flowerID, int num)
    {
        ListView<XianHuaGiftVO> dataList = ConfigVO<XianHuaGiftVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // This is a linear scan that returns the first row matching both values, so a later
            // row with the same flower and count is never returned.
            if (dataList[i].FlowerID == flowerID && dataList[i].Num == num)
            {
                return dataList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 有全服特效、弹幕或广播
    /// </summary>
    public bool IsShowUIEffect()
    {
        // Either world field being non-empty is enough. With both empty, a Broadcast of 0 or below
        // gives false.
        return !string.IsNullOrEmpty(WorldMagics) || !string.IsNullOrEmpty(WorldBarrage) || Broadcast > 0f;
    }
}
