/*
 * Table row with Suit and Star read as ints from XML, plus a scan over all rows for the highest
 * pair.
 */
using AldaRix.Common;
using Mellalia.Xml;

public class HunQiVO : TableVO
{
    public int Suit;
    public int Star;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("Star", ref Star);
        xml.ParseInt("Suit", ref Suit);

    }

    /// <summary>
    /// 魂器的最高套装阶与最高星级
    /// </summary>
    public static void GetMaxSuitAndSatr(out int maxSuit, out int maxStar)
    {
        maxSuit = 0;
        maxStar = 0;
        ListView<HunQiVO> dataList = ConfigVO<HunQiVO>.Instance.GetDataList();
        for (int i = 0; i < dataList.Count; i++)
        {
            // Compares by Suit first, then by Star. Example: rows (1,5), (2,1), (2,3), (1,9) give
            // 2 and 3. An empty table leaves both at 0.
            if (dataList[i].Suit > maxSuit || (dataList[i].Suit == maxSuit && dataList[i].Star > maxStar))
            {
                maxSuit = dataList[i].Suit;
                maxStar = dataList[i].Star;
            }
        }
    }
}
