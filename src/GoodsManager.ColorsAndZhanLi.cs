/*
 * Maps an item's data to display colors, quality labels and sprite names, checks whether an item
 * ID is in one of three configured ID lists, and scores items and stat points as one combat-power
 * number. The scores computed here divide a stat amount by a per-stat factor from
 * ConfigMisc.GetCombatForceInfo, keyed by the integer stat IDs that item property arrays and role
 * properties also use. GetOneStepAttribZhanLi passes the output of GetErJiAttribVal, which turns
 * primary points into derived stats, to GetErJiAttribZhanLi, which scores them. The private
 * Get*Change and Get*Add helpers read the static CombatForceInfoArr without loading it, so it must
 * already be filled, as GetErJiAttribZhanLi does on first use. The three ID lists are likewise
 * cached in static fields on first lookup.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;
using SolidColorBrush = AldaRix.GameEngine.SolidColorBrush;
using Super = AldaRix.GameFramework.Logic.Super;

public partial class GoodsManager
{
	/// <summary>
	/// Returns a display color packed as a 0xRRGGBB uint. Item categories 0 through 33 are colored
	/// by how many excellence attributes the item has: 1–2, 3–4 and 5–6 each pick a tier, while 0
	/// or more than 6 keep the default. Any other category parses the color string from the item
	/// config. For example, a category-5 item with 4 excellence attributes takes the second tier.
	/// </summary>
	public static uint GetColorByGoodsData(GoodsData goodsData)
	{
		uint num = 16773588u;
		if (GoodVOLogic.GetGoodsCatetoriy(goodsData.GoodsID) >= 0 && GoodVOLogic.GetGoodsCatetoriy(goodsData.GoodsID) <= 33)
		{
			int zhuoyueAttributeCount = EquipManager.GetZhuoyueAttributeCount(goodsData.ExcellenceDic);
			if (zhuoyueAttributeCount > 0 && zhuoyueAttributeCount <= 2)
			{
				num = 4109361u;
			}
			else if (zhuoyueAttributeCount >= 3 && zhuoyueAttributeCount <= 4)
			{
				num = 2131410u;
			}
			else if (zhuoyueAttributeCount >= 5 && zhuoyueAttributeCount <= 6)
			{
				num = 10180061u;
			}
		}
		else
		{
			// Outside the 0–33 category range the tier logic is skipped, so excellence attributes
			// never affect the color.
			num = Global.ParseStringColorToUint(GoodVOLogic.GetGoodsColorString(goodsData.GoodsID));
		}
		return num;
	}

	/// <summary>
	/// String form of GetColorByGoodsData, with the same category and excellence-count branches,
	/// returning six-digit hex text. Keep the two methods in step when a tier changes.
	/// </summary>
	public static string GetStrColorByGoodsData(GoodsData goodsData)
	{
		string result = "fff1d4";
		if (GoodVOLogic.GetGoodsCatetoriy(goodsData.GoodsID) >= 0 && GoodVOLogic.GetGoodsCatetoriy(goodsData.GoodsID) <= 33)
		{
			int zhuoyueAttributeCount = EquipManager.GetZhuoyueAttributeCount(goodsData.ExcellenceDic);
			if (zhuoyueAttributeCount > 0 && zhuoyueAttributeCount <= 2)
			{
				result = "3eb431";
			}
			else if (zhuoyueAttributeCount >= 3 && zhuoyueAttributeCount <= 4)
			{
				result = "2085d2";
			}
			else if (zhuoyueAttributeCount >= 5 && zhuoyueAttributeCount <= 6)
			{
				result = "9b55dd";
			}
		}
		else
		{
			// The config string is returned as stored, without parsing.
			result = GoodVOLogic.GetGoodsColorString(goodsData.GoodsID);
		}
		return result;
	}

	/// <summary>
	/// Casts the configured quality number straight to GoodsColor, so the enum order must match the
	/// config's quality numbering. An unknown item ID falls back to White.
	/// </summary>
	public static GoodsColor GetGoodsColorByGoodsData(GoodsData goodsData)
	{
		GoodVO goodsXmlNodeByID = ConfigGoods.GetGoodsXmlNodeByID(goodsData.GoodsID);
		if (goodsXmlNodeByID != null)
		{
			return (GoodsColor)goodsXmlNodeByID.GoodsQuality;
		}
		return GoodsColor.White;
	}

	/// <summary>
	/// Unpacks the packed color into Unity's 0–1 float channels, and this Color constructor leaves
	/// alpha at 1. For example, 0x3366CC gives 0x33/255 = 0.2, 0x66/255 = 0.4 and 0xCC/255 = 0.8.
	/// </summary>
	public static Color GetColorByGoodsDataUnityColor(GoodsData goodsData)
	{
		uint colorByGoodsData = GetColorByGoodsData(goodsData);
		return new Color(((colorByGoodsData >> 16) & 0xFF) / 255f, ((colorByGoodsData >> 8) & 0xFF) / 255f, ((colorByGoodsData >> 0) & 0xFF) / 255f);
	}

	/// <summary>
	/// Builds a brush from the item's configured color string. An unknown ID gets a brush built
	/// from uint.MaxValue, which has all bits set.
	/// </summary>
	public static SolidColorBrush GetGoodsColor(int id)
	{
		GoodVO data = ConfigVO<GoodVO>.Instance.GetData(id);
		if (data == null)
		{
			return new SolidColorBrush(uint.MaxValue);
		}
		string goodsColor = data.GoodsColor;
		return Global.ParseStringColor(goodsColor);
	}

	/// <summary>
	/// Works like GetGoodsColor but reads the item's FallGoodsColor field.
	/// </summary>
	public static SolidColorBrush GetFallGoodsColor(int id)
	{
		GoodVO data = ConfigVO<GoodVO>.Instance.GetData(id);
		if (data == null)
		{
			return new SolidColorBrush(uint.MaxValue);
		}
		string fallGoodsColor = data.FallGoodsColor;
		return Global.ParseStringColor(fallGoodsColor);
	}

	/// <summary>
	/// Returns an eight-digit hex color for Green, Blue and Purple. Every other quality, including
	/// White, Orange and Red, keeps the default.
	/// </summary>
	public static string GetEnchanceStrColor(GoodsQuality gq)
	{
		string result = "FFFFFFFF";
		if (gq == GoodsQuality.Green)
		{
			result = "FF00FF00";
		}
		else if (gq == GoodsQuality.Blue)
		{
			result = "FF1F8DC1";
		}
		else if (gq == GoodsQuality.Purple)
		{
			result = "FFFF00FF";
		}
		return result;
	}

	/// <summary>
	/// Numeric counterpart that takes a raw quality from 1 to 4. Any other value, including 0 and
	/// negatives, returns 0.
	/// </summary>
	public static uint GetEnchanceColor(int gq)
	{
		uint result = 0u;
		if (gq == 1)
		{
			result = 65280u;
		}
		else if (gq == 2)
		{
			result = 2067905u;
		}
		else if (gq == 3)
		{
			result = 16711935u;
		}
		else if (gq == 4)
		{
			result = 16776960u;
		}
		return result;
	}

	/// <summary>
	/// Maps quality 0 to 5 onto a six-digit hex text color. Values outside that range keep the
	/// fallback assigned before the switch.
	/// </summary>
	public static string GetGoodsQualityColor(int Quality)
	{
		string result = "ffffff";
		switch (Quality)
		{
		case 0:
			result = "d2daf1";
			break;
		case 1:
			result = "88f2a6";
			break;
		case 2:
			result = "89c1f5";
			break;
		case 3:
			result = "c982f8";
			break;
		case 4:
			result = "ffc259";
			break;
		case 5:
			result = "ff77ac";
			break;
		}
		return result;
	}

	/// <summary>
	/// Picks a sprite name from the item's quality. Qualities 3 and 4 share one sprite, and 0
	/// shares the fallback with every unlisted quality.
	/// </summary>
	public static string GetSpriteTitleBak(GoodVO goodVO)
	{
		string result = string.Empty;
		switch (goodVO.GoodsQuality)
		{
		case 0:
			result = "BaiPinJie";
			break;
		case 1:
			result = "LvPinJie";
			break;
		case 2:
			result = "LanPinJie";
			break;
		case 3:
		case 4:
			result = "ZiPinJie";
			break;
		default:
			result = "BaiPinJie";
			break;
		}
		return result;
	}

	/// <summary>
	/// Looks up the localized quality name. Qualities not listed return an empty string, not a key.
	/// </summary>
	public static string GetEnchanceText(GoodsQuality gq)
	{
		string result = string.Empty;
		switch (gq)
		{
		case GoodsQuality.Green:
			result = TMLocalization.Get("STR_Common_ColorGreen");
			break;
		case GoodsQuality.Blue:
			result = TMLocalization.Get("STR_Common_ColorBlue");
			break;
		case GoodsQuality.Purple:
			result = TMLocalization.Get("STR_Common_ColorPurple");
			break;
		case GoodsQuality.Orange:
			result = TMLocalization.Get("STR_CHENGSE573");
			break;
		case GoodsQuality.White:
			result = TMLocalization.Get("STR_Common_ColorWhite");
			break;
		case GoodsQuality.Red:
			result = TMLocalization.Get("STR_HONGSE574");
			break;
		}
		return result;
	}

	/// <summary>
	/// Checks whether the ID is in the configured list, which is loaded once into the static
	/// ForgeGoodsIDs and reused. ID 0 returns false without touching config, so it never matches
	/// even if the list contains it.
	/// </summary>
	public static bool IsForgeRockGoodsID(int goodId)
	{
		if (goodId != 0)
		{
			if (ForgeGoodsIDs == null)
			{
				ForgeGoodsIDs = ConfigSystemParam.GetSystemParamIntArrayByName("ForgeGoodsIDs");
			}
			if (Array.IndexOf(ForgeGoodsIDs, goodId) != -1)
			{
				return true;
			}
		}
		return false;
	}

	public static bool IsShengyoufuGoodsID(int goodId)
	{
		if (goodId != 0)
		{
			if (ShengyoufuGoodsIDs == null)
			{
				// The lookup uses this exact key string, which is spelled differently from the
				// field name.
				ShengyoufuGoodsIDs = ConfigSystemParam.GetSystemParamIntArrayByName("ShenyoufuGoodsIDs");
			}
			if (Array.IndexOf(ShengyoufuGoodsIDs, goodId) != -1)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Follows the same caching pattern, backed by the LuckyGoodsIDs field.
	/// </summary>
	public static bool IsLuckyGoodsID(int goodId)
	{
		if (goodId != 0)
		{
			if (LuckyGoodsIDs == null)
			{
				LuckyGoodsIDs = ConfigSystemParam.GetSystemParamIntArrayByName("ForgeLuckyGoodsIDs");
			}
			if (Array.IndexOf(LuckyGoodsIDs, goodId) != -1)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Scores one item's combat power from its configured EquipProps, which are indexed by stat ID.
	/// It returns 0 when gd is null, the item config is missing, EquipProps is null, the factor
	/// table is empty, or EquipProps does not hold exactly 119 entries. Each main stat counts only
	/// when both the item value and its factor are nonzero. Several stats are boosted by a role
	/// percentage from Global.GetCurrentRoleProp. Extra props then come from the item itself for
	/// the player's own role, or from fumo for another role.
	/// </summary>
	public static double GetGoodsDataZhanLiByWear(GoodsData gd, bool isMySelf = true, int qianghuaLevel = 1000, int zhulingLevel = 1000, Dictionary<int, double> fumo = null, bool haveExcellence = false)
	{
		if (gd == null)
		{
			return 0.0;
		}
		Dictionary<int, double> dictionary = fumo;
		double num = 0.0;
		GoodVO data = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
		if (data == null)
		{
			return num;
		}
		Dictionary<int, double> combatForceInfo = ConfigMisc.GetCombatForceInfo();
		double[] equipProps = data.EquipProps;
		if (equipProps == null || combatForceInfo.Count <= 0)
		{
			return 0.0;
		}
		// Truncates each property toward zero for the integer calls below, so 12.9 becomes 12.
		int[] array = Array.ConvertAll(data.EquipProps, (double d) => (int)d);
		if (equipProps.Length != 119)
		{
			return 0.0;
		}
		if (array[13] != 0 && combatForceInfo[13] != 0.0)
		{
			// Worked example: a base value of 200 with role prop 0.1 and factor 4 adds 200 × 1.1 /
			// 4 = 55.
			num += GetAttributeAddBaseValue(gd, array, 13, isMySelf, qianghuaLevel, zhulingLevel) * (1.0 + Global.GetCurrentRoleProp(2, 1143)) / combatForceInfo[13];
		}
		if (array[15] != 0 && combatForceInfo[15] != 0.0)
		{
			// This stat is used raw from config, without going through GetAttributeAddBaseValue
			// and without a role multiplier.
			num += array[15] / combatForceInfo[15];
		}
		if (array[4] != 0 && combatForceInfo[4] != 0.0)
		{
			// The check looks at ID 4, but ID 3 is added with it using its own factor. Both share
			// role multiplier 1132, so if ID 4 is 0 the ID 3 value is not counted either.
			int attributeAddBaseValue = GetAttributeAddBaseValue(gd, array, 4, isMySelf, qianghuaLevel, zhulingLevel);
			int attributeAddBaseValue2 = GetAttributeAddBaseValue(gd, array, 3, isMySelf, qianghuaLevel, zhulingLevel);
			num += attributeAddBaseValue * (1.0 + Global.GetCurrentRoleProp(2, 1132)) / combatForceInfo[4] + attributeAddBaseValue2 * (1.0 + Global.GetCurrentRoleProp(2, 1132)) / combatForceInfo[3];
		}
		if (array[6] != 0 && combatForceInfo[6] != 0.0)
		{
			int attributeAddBaseValue3 = GetAttributeAddBaseValue(gd, array, 6, isMySelf, qianghuaLevel, zhulingLevel);
			int attributeAddBaseValue4 = GetAttributeAddBaseValue(gd, array, 5, isMySelf, qianghuaLevel, zhulingLevel);
			num += attributeAddBaseValue3 * (1.0 + Global.GetCurrentRoleProp(2, 1133)) / combatForceInfo[6] + attributeAddBaseValue4 * (1.0 + Global.GetCurrentRoleProp(2, 1133)) / combatForceInfo[5];
			// Inside the ID 6 branch, washed props for IDs 1131 and 5 are added as they are,
			// without dividing by any factor.
			num += GetGoodsWashProps(gd, 1131) + GetGoodsWashProps(gd, 5);
		}
		if (array[8] != 0 && combatForceInfo[8] != 0.0)
		{
			int attributeAddBaseValue5 = GetAttributeAddBaseValue(gd, array, 8, isMySelf, qianghuaLevel, zhulingLevel);
			int attributeAddBaseValue6 = GetAttributeAddBaseValue(gd, array, 7, isMySelf, qianghuaLevel, zhulingLevel);
			num += attributeAddBaseValue5 * (1.0 + Global.GetCurrentRoleProp(2, 1131)) / combatForceInfo[8] + attributeAddBaseValue6 * (1.0 + Global.GetCurrentRoleProp(2, 1131)) / combatForceInfo[7];
		}
		if (array[10] != 0 && combatForceInfo[10] != 0.0)
		{
			int attributeAddBaseValue7 = GetAttributeAddBaseValue(gd, array, 10, isMySelf, qianghuaLevel, zhulingLevel);
			int attributeAddBaseValue8 = GetAttributeAddBaseValue(gd, array, 9, isMySelf, qianghuaLevel, zhulingLevel);
			num += attributeAddBaseValue7 * (1.0 + Global.GetCurrentRoleProp(2, 1131)) / combatForceInfo[10] + attributeAddBaseValue8 * (1.0 + Global.GetCurrentRoleProp(2, 1131)) / combatForceInfo[9];
		}
		if (array[48] != 0 && combatForceInfo[47] != 0.0)
		{
			int attributeAddBaseValue9 = GetAttributeAddBaseValue(gd, array, 48, isMySelf, qianghuaLevel, zhulingLevel);
			int attributeAddBaseValue10 = GetAttributeAddBaseValue(gd, array, 47, isMySelf, qianghuaLevel, zhulingLevel);
			num += attributeAddBaseValue9 * (1.0 + Global.GetCurrentRoleProp(2, 1131)) / combatForceInfo[48] + attributeAddBaseValue10 * (1.0 + Global.GetCurrentRoleProp(2, 1131)) / combatForceInfo[47];
		}
		if (array[18] != 0 && combatForceInfo[18] != 0.0)
		{
			num += array[18] / combatForceInfo[18];
		}
		if (array[19] != 0 && combatForceInfo[19] != 0.0)
		{
			// Among the raw stats, only ID 19 gets a role multiplier, taken from property 1135.
			num += array[19] * (1.0 + Global.GetCurrentRoleProp(2, 1135)) / combatForceInfo[19];
		}
		if (array[27] != 0 && combatForceInfo[27] != 0.0)
		{
			num += array[27] / combatForceInfo[27];
		}
		if (array[38] != 0 && combatForceInfo[38] != 0.0)
		{
			num += array[38] / combatForceInfo[38];
		}
		if (array[44] != 0 && combatForceInfo[44] != 0.0)
		{
			num += array[44] / combatForceInfo[44];
		}
		if (array[45] != 0 && combatForceInfo[45] != 0.0)
		{
			num += array[45] / combatForceInfo[45];
		}
		if (array[46] != 0 && combatForceInfo[46] != 0.0)
		{
			num += array[46] / combatForceInfo[46];
		}
		// Extra props are counted from exactly one source: the item's washed props for the current
		// player, or the supplied fumo map for another role. With isMySelf false and fumo null, no
		// extra props are added.
		if (isMySelf)
		{
			// Washed props count only when the item fits the player's occupation (or its
			// ToOccupation is 4 or higher) and the player's sex (or ToSex is -1). These divisions
			// do not check the factor first, so the table must hold each of these IDs.
			if (Global.Data.roleData.Occupation == (int)data.ToOccupation || (int)data.ToOccupation >= 4)
			{
				if (Global.Data.roleData.RoleSex == data.ToSex || data.ToSex == -1)
				{
					num += GetGoodsWashProps(gd, 13) / combatForceInfo[13];
					num += GetGoodsWashProps(gd, 18) / combatForceInfo[18];
					num += GetGoodsWashProps(gd, 19) / combatForceInfo[19];
					num += GetGoodsWashProps(gd, 27) / combatForceInfo[27];
					num += GetGoodsWashProps(gd, 38) / combatForceInfo[38];
					num += GetGoodsWashProps(gd, 44) / combatForceInfo[44];
					num += GetGoodsWashProps(gd, 45) / combatForceInfo[45];
					num += GetGoodsWashProps(gd, 46) / combatForceInfo[46];
				}
			}
		}
		else if (dictionary != null)
		{
			// Only IDs present in fumo add to the score, and each uses the same factor as the
			// washed-prop path.
			if (dictionary.ContainsKey(13))
			{
				num += dictionary[13] / combatForceInfo[13];
			}
			if (dictionary.ContainsKey(18))
			{
				num += dictionary[18] / combatForceInfo[18];
			}
			if (dictionary.ContainsKey(19))
			{
				num += dictionary[19] / combatForceInfo[19];
			}
			if (dictionary.ContainsKey(27))
			{
				num += dictionary[27] / combatForceInfo[27];
			}
			if (dictionary.ContainsKey(38))
			{
				num += dictionary[38] / combatForceInfo[38];
			}
			if (dictionary.ContainsKey(44))
			{
				num += dictionary[44] / combatForceInfo[44];
			}
			if (dictionary.ContainsKey(45))
			{
				num += dictionary[45] / combatForceInfo[45];
			}
			if (dictionary.ContainsKey(46))
			{
				num += dictionary[46] / combatForceInfo[46];
			}
		}
		// Math.Round uses banker's rounding by default, so 12.5 becomes 12 and 13.5 becomes 14.
		return Math.Round(num);
	}

	/// <summary>
	/// Turns primary points straight into a score: GetErJiAttribVal applies hard-coded
	/// coefficients, then GetErJiAttribZhanLi divides by the looked-up factors.
	/// </summary>
	public static double GetOneStepAttribZhanLi(float strength, float dexterity, float constitution, float intelligence)
	{
		GetErJiAttribVal(strength, dexterity, constitution, intelligence, out var addGongJi, out var addWuFang, out var addFaFang, out var addShengMing);
		return GetErJiAttribZhanLi(addGongJi, addWuFang, addFaFang, addShengMing);
	}

	/// <summary>
	/// Config-driven counterpart of GetErJiAttribVal. It truncates each point count to an int (7.9
	/// becomes 7), loads the coefficient maps for the current occupation, and lets each of the four
	/// maps add into the shared outputs. Every output starts at 0, so a missing config row returns
	/// all zeros.
	/// </summary>
	public static void GetErJiAttribValue(float strength, float dexterity, float constitution, float intelligence, out int addWuGongJiUp, out int addWuGongJiDown, out int addMoGongJiUp, out int addMoGongJiDown, out int addWuFangUp, out int addWuFangDown, out int addFaFangUp, out int addFaFangDown, out int addShengMing, out int shanBi, out int mingzhong)
	{
		addWuGongJiUp = 0;
		addWuGongJiDown = 0;
		addWuFangUp = 0;
		addWuFangDown = 0;
		addFaFangUp = 0;
		addFaFangDown = 0;
		addShengMing = 0;
		shanBi = 0;
		mingzhong = 0;
		addMoGongJiDown = 0;
		addMoGongJiUp = 0;
		int num = (int)strength;
		int num2 = (int)dexterity;
		int num3 = (int)constitution;
		int num4 = (int)intelligence;
		Occupation key = (Occupation)Global.Data.roleData.Occupation;
		PointToShuXingVO data = ConfigVO<PointToShuXingVO>.Instance.GetData((int)key);
		if (data != null)
		{
			// Call order does not change the totals because each call only adds. Each call
			// truncates its own products, though, so a sum of truncated parts can come out below
			// the truncated whole.
			GetPointToProperty(data.strengthDir, num, ref addWuGongJiUp, ref addWuGongJiDown, ref addWuFangUp, ref addWuFangDown, ref addFaFangUp, ref addFaFangDown, ref addShengMing, ref shanBi, ref mingzhong, ref addMoGongJiUp, ref addMoGongJiDown);
			GetPointToProperty(data.IntelligencehDir, num4, ref addWuGongJiUp, ref addWuGongJiDown, ref addWuFangUp, ref addWuFangDown, ref addFaFangUp, ref addFaFangDown, ref addShengMing, ref shanBi, ref mingzhong, ref addMoGongJiUp, ref addMoGongJiDown);
			GetPointToProperty(data.AgileDir, num2, ref addWuGongJiUp, ref addWuGongJiDown, ref addWuFangUp, ref addWuFangDown, ref addFaFangUp, ref addFaFangDown, ref addShengMing, ref shanBi, ref mingzhong, ref addMoGongJiUp, ref addMoGongJiDown);
			GetPointToProperty(data.VigorDir, num3, ref addWuGongJiUp, ref addWuGongJiDown, ref addWuFangUp, ref addWuFangDown, ref addFaFangUp, ref addFaFangDown, ref addShengMing, ref shanBi, ref mingzhong, ref addMoGongJiUp, ref addMoGongJiDown);
		}
	}

	/// <summary>
	/// Adds one primary stat's share to each derived stat named in the map, whose keys are ExtProp
	/// member names as text. For each key present, it multiplies the point count by the coefficient
	/// and truncates toward zero before adding, so 7 points × 1.5 = 10.5 adds 10. A null or empty
	/// map leaves every ref unchanged.
	/// </summary>
	private static void GetPointToProperty(Dictionary<string, float> strengthDir, int addVal1, ref int addWuGongJiUp, ref int addWuGongJiDown, ref int addWuFangUp, ref int addWuFangDown, ref int addFaFangUp, ref int addFaFangDown, ref int addShengMing, ref int shanBi, ref int mingzhong, ref int addMoGongJiUp, ref int addMoGongJiDown)
	{
		float num = 0f;
		if (strengthDir == null || strengthDir.Count <= 0)
		{
			return;
		}
		if (strengthDir.ContainsKey(ExtProp.MaxAttack.ToString()))
		{
			num = addVal1 * strengthDir[ExtProp.MaxAttack.ToString()];
			addWuGongJiUp += (int)num;
		}
		if (strengthDir.ContainsKey(ExtProp.MinAttack.ToString()))
		{
			num = addVal1 * strengthDir[ExtProp.MinAttack.ToString()];
			addWuGongJiDown += (int)num;
		}
		if (strengthDir.ContainsKey(ExtProp.MaxDefense.ToString()))
		{
			num = addVal1 * strengthDir[ExtProp.MaxDefense.ToString()];
			addWuFangUp += (int)num;
		}
		if (strengthDir.ContainsKey(ExtProp.MinDefense.ToString()))
		{
			num = addVal1 * strengthDir[ExtProp.MinDefense.ToString()];
			addWuFangDown += (int)num;
		}
		if (strengthDir.ContainsKey(ExtProp.MaxMDefense.ToString()))
		{
			num = addVal1 * strengthDir[ExtProp.MaxMDefense.ToString()];
			addFaFangUp += (int)num;
		}
		if (strengthDir.ContainsKey(ExtProp.MinMDefense.ToString()))
		{
			num = addVal1 * strengthDir[ExtProp.MinMDefense.ToString()];
			addFaFangDown += (int)num;
		}
		if (strengthDir.ContainsKey(ExtProp.MaxLifeV.ToString()))
		{
			num = addVal1 * strengthDir[ExtProp.MaxLifeV.ToString()];
			addShengMing += (int)num;
		}
		if (strengthDir.ContainsKey(ExtProp.Dodge.ToString()))
		{
			num = addVal1 * strengthDir[ExtProp.Dodge.ToString()];
			shanBi += (int)num;
		}
		if (strengthDir.ContainsKey(ExtProp.HitV.ToString()))
		{
			num = addVal1 * strengthDir[ExtProp.HitV.ToString()];
			mingzhong += (int)num;
		}
		if (strengthDir.ContainsKey(ExtProp.MaxMAttack.ToString()))
		{
			num = addVal1 * strengthDir[ExtProp.MaxMAttack.ToString()];
			addMoGongJiUp += (int)num;
		}
		if (strengthDir.ContainsKey(ExtProp.MinMAttack.ToString()))
		{
			num = addVal1 * strengthDir[ExtProp.MinMAttack.ToString()];
			addMoGongJiDown += (int)num;
		}
	}

	/// <summary>
	/// Uses hard-coded per-occupation coefficients to turn primary points into addGongJi,
	/// addWuFang, addFaFang and addShengMing. An occupation not listed in a branch gets nothing
	/// from that stat. Each product is truncated: a Warrior with 10 strength gains (int)18.8 = 18,
	/// and a Magician with 10 dexterity gets 16 and 22.
	/// </summary>
	public static void GetErJiAttribVal(float strength, float dexterity, float constitution, float intelligence, out int addGongJi, out int addWuFang, out int addFaFang, out int addShengMing)
	{
		addGongJi = 0;
		addWuFang = 0;
		addFaFang = 0;
		addShengMing = 0;
		float num = strength;
		float num2 = dexterity;
		float num3 = constitution;
		float num4 = intelligence;
		Occupation occupation = (Occupation)Global.Data.roleData.Occupation;
		// Strength adds to addGongJi only for Warrior and Archer. Intelligence, further down, adds
		// to the same total only for Magician and Wizzard.
		if (num != 0.0)
		{
			if (occupation == Occupation.Warrior)
			{
				addGongJi += (int)(num * 1.88f);
			}
			else if (occupation == Occupation.Archer)
			{
				addGongJi += (int)(num * 2f);
			}
		}
		if (num2 != 0.0)
		{
			if (occupation == Occupation.Warrior)
			{
				addWuFang += (int)(num2 * 2.3f);
				addFaFang += (int)(num2 * 1.5f);
			}
			else if (occupation == Occupation.Magician)
			{
				addWuFang += (int)(num2 * 1.6f);
				addFaFang += (int)(num2 * 2.2f);
			}
			else if (occupation == Occupation.Archer)
			{
				addWuFang += (int)(num2 * 2f);
				addFaFang += (int)(num2 * 1.8f);
			}
			else if (occupation == Occupation.Wizzard)
			{
				addWuFang += (int)(num2 * 2.2f);
				addFaFang += (int)(num2 * 2f);
			}
		}
		if (num3 != 0.0)
		{
			if (occupation == Occupation.Warrior)
			{
				addShengMing += (int)(num3 * 13f);
			}
			else if (occupation == Occupation.Magician)
			{
				addShengMing += (int)(num3 * 9.5f);
			}
			else if (occupation == Occupation.Archer)
			{
				addShengMing += (int)(num3 * 10.5f);
			}
			else if (occupation == Occupation.Wizzard)
			{
				addShengMing += (int)(num3 * 11f);
			}
		}
		if (num4 != 0.0)
		{
			if (occupation == Occupation.Magician)
			{
				addGongJi += (int)(num4 * 2.08f);
			}
			else if (occupation == Occupation.Wizzard)
			{
				addGongJi += (int)(num4 * 2.06f);
			}
		}
	}

	/// <summary>
	/// Scores derived stats with the lazily cached factor table. addGongJi is divided by factors 7
	/// and 8, addWuFang by 3 and 4, addFaFang by 5 and 6, and addShengMing by 13. A missing key
	/// skips that term, and values of 0 or below add nothing. Example: addGongJi 18 with factors 2
	/// and 3 scores 9 + 6 = 15.
	/// </summary>
	public static double GetErJiAttribZhanLi(int addGongJi, int addWuFang, int addFaFang, int addShengMing)
	{
		if (CombatForceInfoArr == null)
		{
			// The table is loaded on the first call and kept. The private helpers further down
			// rely on this field already being set.
			CombatForceInfoArr = ConfigMisc.GetCombatForceInfo();
		}
		double num = 0.0;
		if (addGongJi > 0)
		{
			int combatType = 7;
			int combatType2 = 8;
			if (CombatForceInfoArr.ContainsKey(combatType))
			{
				// The int numerator is divided by a double factor, so the result keeps its
				// fraction.
				num += addGongJi / CombatForceInfoArr[combatType];
			}
			if (CombatForceInfoArr.ContainsKey(combatType2))
			{
				num += addGongJi / CombatForceInfoArr[combatType2];
			}
		}
		if (addWuFang > 0)
		{
			int combatType3 = 3;
			int combatType4 = 4;
			if (CombatForceInfoArr.ContainsKey(combatType3))
			{
				num += addWuFang / CombatForceInfoArr[combatType3];
			}
			if (CombatForceInfoArr.ContainsKey(combatType4))
			{
				num += addWuFang / CombatForceInfoArr[combatType4];
			}
		}
		if (addFaFang > 0)
		{
			int combatType5 = 5;
			int combatType6 = 6;
			if (CombatForceInfoArr.ContainsKey(combatType5))
			{
				num += addFaFang / CombatForceInfoArr[combatType5];
			}
			if (CombatForceInfoArr.ContainsKey(combatType6))
			{
				num += addFaFang / CombatForceInfoArr[combatType6];
			}
		}
		if (addShengMing > 0)
		{
			int combatType7 = 13;
			if (CombatForceInfoArr.ContainsKey(combatType7))
			{
				num += addShengMing / CombatForceInfoArr[combatType7];
			}
		}
		return num;
	}

	/// <summary>
	/// Delegates entirely to CombatforceCtr.GetGoodsDataCombatForce with the same arguments.
	/// </summary>
	public static double GetEquipZhanLi(GoodsData data, bool isSelf = true)
	{
		return CombatforceCtr.GetGoodsDataCombatForce(data, isSelf);
	}

	public static double GetGoodZhanLi(GoodsData data)
	{
		double result = CalcuateBasicZhanLi(data);
		return result;
	}

	/// <summary>
	/// Returns how much a mount item's score exceeds that of the mounted item in the same category,
	/// as new minus old truncated toward zero: 120.7 − 100.2 = 20.5 gives 20, and −3.9 gives −3.
	/// The loop stops at the first same-category match. If there is no match, the whole new score
	/// counts as the gain.
	/// </summary>
	public static int CompareMountEquipZhanLi(GoodsData newGoodsData)
	{
		if (newGoodsData == null)
		{
			return 0;
		}
		GoodVO data = ConfigVO<GoodVO>.Instance.GetData(newGoodsData.GoodsID);
		if (data == null)
		{
			return 0;
		}
		double equipZhanLi = GetEquipZhanLi(newGoodsData);
		double num = 0.0;
		foreach (KeyValuePair<long, GoodsData> mountUsingGoodsData in Super.GData.MountUsingGoodsDataList)
		{
			// Every mounted item's ID must resolve in config, because Categoriy is read without a
			// null check.
			GoodVO data2 = ConfigVO<GoodVO>.Instance.GetData(mountUsingGoodsData.Value.GoodsID);
			if (data2.Categoriy == data.Categoriy)
			{
				num = GetEquipZhanLi(mountUsingGoodsData.Value);
				break;
			}
		}
		return (int)(equipZhanLi - num);
	}

	/// <summary>
	/// Sends mount items to CompareMountEquipZhanLi and all other items to SetEquipGoodsZhanLiStat,
	/// called with a null first argument and false, then truncates that result to int. Null input
	/// or an unknown ID gives 0.
	/// </summary>
	public static int CompareAllEquipZhanLi(GoodsData newGoodsData)
	{
		if (newGoodsData == null)
		{
			return 0;
		}
		GoodVO data = ConfigVO<GoodVO>.Instance.GetData(newGoodsData.GoodsID);
		if (data == null)
		{
			return 0;
		}
		if (EquipManager.IsMountEquip(data.Categoriy))
		{
			return CompareMountEquipZhanLi(newGoodsData);
		}
		return (int)SetEquipGoodsZhanLiStat(null, newGoodsData, false);
	}

	/// <summary>
	/// Scores a defense change against the role's current values in two halves, IDs 3 and 4 (5 and
	/// 6 when isDefense is false). Each half starts from the role property and adds the item's own
	/// propDir entry. With isJiacheng it also adds bonus ID 98 (or 99) from both the item and the
	/// role. The base is then multiplied by value clamped at 0 and divided by its factor. Example:
	/// base 12, value 3, factor 4 adds 9.
	/// </summary>
	private static double GetDefenseChange(GoodsData goodData, double value, bool isDefense = true, bool isJiacheng = false)
	{
		double currentRoleProp = Global.GetCurrentRoleProp(2, (!isDefense) ? 5 : 3);
		double num = 0.0;
		if (goodData.propDir.ContainsKey((!isDefense) ? 5 : 3))
		{
			currentRoleProp += goodData.propDir[(!isDefense) ? 5 : 3];
		}
		if (isJiacheng)
		{
			if (goodData.propDir.ContainsKey((!isDefense) ? 99 : 98))
			{
				currentRoleProp += goodData.propDir[(!isDefense) ? 99 : 98];
			}
			currentRoleProp += Global.GetCurrentRoleProp(2, (!isDefense) ? 99 : 98);
		}
		num += currentRoleProp * Math.Max(0.0, value) / CombatForceInfoArr[(!isDefense) ? 5 : 3];
		// Only this second base truncates the role property to int first, so a role value of 2.7
		// counts as 2 here.
		currentRoleProp = (int)Global.GetCurrentRoleProp(2, (!isDefense) ? 6 : 4);
		if (goodData.propDir.ContainsKey((!isDefense) ? 6 : 4))
		{
			currentRoleProp += goodData.propDir[(!isDefense) ? 6 : 4];
		}
		if (isJiacheng)
		{
			if (goodData.propDir.ContainsKey((!isDefense) ? 99 : 98))
			{
				currentRoleProp += goodData.propDir[(!isDefense) ? 99 : 98];
			}
			currentRoleProp += Global.GetCurrentRoleProp(2, (!isDefense) ? 99 : 98);
		}
		num += currentRoleProp * Math.Max(0.0, value) / CombatForceInfoArr[(!isDefense) ? 6 : 4];
		return num;
	}

	/// <summary>
	/// Divides value by two factors, 7 and 8 (9 and 10 when isAttack is false), and returns the
	/// sum. Example: value 12 with factors 3 and 4 gives 4 + 3 = 7.
	/// </summary>
	private static double GetAttackAdd(GoodsData goodData, double value, bool isAttack = true)
	{
		double num = 0.0;
		double num2 = value;
		double num3 = value;
		num += num2 / CombatForceInfoArr[(!isAttack) ? 9 : 7];
		return num + num3 / CombatForceInfoArr[(!isAttack) ? 10 : 8];
	}

	/// <summary>
	/// Defense counterpart of GetAttackAdd, using factors 3 and 4 (5 and 6 when isDefense is
	/// false).
	/// </summary>
	private static double GetDefenseAdd(GoodsData goodData, double value, bool isDefense = true)
	{
		double num = 0.0;
		double num2 = value;
		double num3 = value;
		num += num2 / CombatForceInfoArr[(!isDefense) ? 5 : 3];
		return num + num3 / CombatForceInfoArr[(!isDefense) ? 6 : 4];
	}

	/// <summary>
	/// Attack counterpart of GetDefenseChange. The bases come from IDs 7 and 8 (9 and 10 when
	/// isAttack is false), and isJiacheng adds bonus ID 95 (or 96). A negative value is clamped to
	/// 0, so a loss scores 0, and the second base truncates the role property to int.
	/// </summary>
	private static double GetAttackChange(GoodsData goodData, double value, bool isAttack = true, bool isJiacheng = false)
	{
		double currentRoleProp = Global.GetCurrentRoleProp(2, (!isAttack) ? 9 : 7);
		double num = 0.0;
		if (goodData.propDir.ContainsKey((!isAttack) ? 9 : 7))
		{
			currentRoleProp += goodData.propDir[(!isAttack) ? 9 : 7];
		}
		if (isJiacheng)
		{
			if (goodData.propDir.ContainsKey((!isAttack) ? 96 : 95))
			{
				currentRoleProp += goodData.propDir[(!isAttack) ? 96 : 95];
			}
			currentRoleProp += Global.GetCurrentRoleProp(2, (!isAttack) ? 96 : 95);
		}
		num += currentRoleProp * Math.Max(0.0, value) / CombatForceInfoArr[(!isAttack) ? 9 : 7];
		currentRoleProp = (int)Global.GetCurrentRoleProp(2, (!isAttack) ? 10 : 8);
		if (goodData.propDir.ContainsKey((!isAttack) ? 10 : 8))
		{
			currentRoleProp += goodData.propDir[(!isAttack) ? 10 : 8];
		}
		if (isJiacheng)
		{
			if (goodData.propDir.ContainsKey((!isAttack) ? 96 : 95))
			{
				currentRoleProp += goodData.propDir[(!isAttack) ? 96 : 95];
			}
			currentRoleProp += Global.GetCurrentRoleProp(2, (!isAttack) ? 96 : 95);
		}
		num += currentRoleProp * Math.Max(0.0, value) / CombatForceInfoArr[(!isAttack) ? 10 : 8];
		return num;
	}
}
