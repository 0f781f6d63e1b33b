/*
 * Config row type for a month card, mapped with Newtonsoft.Json; FuLiPartYueKaLogic.SetInfo reads
 * BandZuanShiAward from it by cardID.
 */
using Newtonsoft.Json;
using AldaRix.UIEngine;

[JsonObject]
public class MonthCardVO : ConfigVO
{
	public int CardID { get; set; }

	public int BandItemID { get; set; }

	public int BandZuanShiAward { get; set; }

	public int ZhiGouID { get; set; }

	public string ResName { get; set; }

	public int MoneyValue { get; set; }
}
