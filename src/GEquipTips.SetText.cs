/*
 * Fills an equipment tip panel from one GoodsData record and the GoodVO config row found by its
 * GoodsID, writing into many labels, sprites and section objects held as fields of GEquipTips.
 * Control runs top to bottom: title, quality colors and awakening effect first, then level,
 * occupation and stat requirement lines checked against Global.Data.roleData, then one property
 * layout chosen by category (9 or 10, 500, 350 to 369, 720, or the rest), then refining, append,
 * extra attribute, capacity and gem sections, then price and identification parts chosen by owner
 * type. Some parts read the ShowData field instead of goodsData. The method also writes shared
 * fields such as PriceTypeIndex, BuyOnePrice, MaxBuyNum and BuyNum, and relies on
 * GetRongLiangAttributeDir and GetXMLData filling rongLianDir and LevelUpXmlData before they are
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Server.Data;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;

public partial class GEquipTips : MonoBehaviour
{
	/// <summary>
	/// goodsOwner picks which requirement colors, hand icon and price branches apply; priceInfo is
	/// expected as two comma-separated integers; handTypes reaches SetSwitchHandIcon only for bag
	/// or JiaoYiShuo items that are not in use; isSelfData is passed on to the gem lookup.
	/// </summary>
	private void SetText(AldaRix.GameFramework.Logic.GoodsOwnerTypes goodsOwner, GoodsData goodsData, string priceInfo = null, int handTypes = -1, bool isSelfData = true, int maxBuyCount = 0)
	{
		// Runs before the null checks, so it happens even when the method returns early with
		// nothing else filled.
		ShowEquip(false);

		if (goodsData == null)
		{
			return;
		}

		// A GoodsID with no config row ends the method here, leaving the panel as ShowEquip(false)
		// left it.
		GoodVO goodsVO = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
		if (goodsVO == null)
		{
			return;
		}

		// color is a scratch variable: it is overwritten by the quality switch, and later reused
		// for the level, occupation and stat requirement colors.
		string color = "FFF1d4";
		string txttitle = string.Empty;
		string suitName = string.Empty;

		// Quality picks the title background image and title color; qualities 2, 3 and 4 also
		// prefix txttitle with entries 0, 1 and 2 of UIHelper.ZuoyueTitleNames.
		switch (goodsVO.GoodsQuality)
		{
			case 0:
				SprTitleBak.URL = "NetImages/GameRes/MU2Images/Backpack/TIPS_Bai.png";
				color = "d2daf1";
				break;
			case 2:
				color = "88f2a6";
				txttitle += UIHelper.ZuoyueTitleNames[0];
				SprTitleBak.URL = "NetImages/GameRes/MU2Images/Backpack/TIPS_Lan.png";
				break;
			case 3:
				txttitle += UIHelper.ZuoyueTitleNames[1];
				color = "c982f8";
				SprTitleBak.URL = "NetImages/GameRes/MU2Images/Backpack/TIPS_Zi.png";
				break;
			case 4:
				txttitle += UIHelper.ZuoyueTitleNames[2];
				color = "ffc259";
				SprTitleBak.URL = "NetImages/GameRes/MU2Images/Backpack/TIPS_Cheng.png";
				break;
			case 1:
				color = "88f2a6";
				SprTitleBak.URL = "NetImages/GameRes/MU2Images/Backpack/TIPS_Lv.png";
				break;
			case 5:
				color = "ff77ac";
				SprTitleBak.URL = "NetImages/GameRes/MU2Images/Backpack/TIPS_fen.png";
				break;
			default:
				SprTitleBak.URL = "NetImages/GameRes/MU2Images/Backpack/TIPS_Bai";
				color = "d2daf1";
				break;
		}
		// isBind must have at least one child, since GetChild(0) throws otherwise; that child is
		// the holder for the top effect.
		Transform topeff = isBind.transform.GetChild(0);
		if (goodsData.EquipAwakeLevel > 0)
		{
			if (topeff != null)
			{
				GameObject effObj = AddTopEffect(topeff.gameObject);
				Vector3 panelpos = isBind.transform.localPosition;
				Vector3 spritepos = topeff.transform.localPosition;
				Vector3 titlepos = SprTitleBak.transform.localPosition;
				// Worked example: title at (10, 300), topeff at (5, 0) and isBind at (100, 50)
				// give the effect a local position of (-95, 250).
				effObj.transform.localPosition = titlepos - spritepos - panelpos;
			}
		}
		else
		{
			// With no awakening level, the first child under topeff is hidden, so an effect shown
			// for an earlier awakened item does not stay on screen.
			if (topeff != null && topeff.transform.childCount > 0)
			{
				Transform hideobj = topeff.transform.GetChild(0);
				if (hideobj != null)
				{
					hideobj.gameObject.SetActive(false);
				}
			}
		}

		txttitle += goodsVO.Title;
		// Categories 9 and 10 take their color from the config GoodsColor and drop any quality
		// prefix.
		if (goodsVO.Categoriy == 9 || goodsVO.Categoriy == 10)
		{
			color = goodsVO.GoodsColor;
			txttitle = goodsVO.Title;
		}
		txttitle = Global.GetColorStringForNGUIText(color, txttitle);

		if (goodsVO.Categoriy != 9 && goodsVO.Categoriy != 10)
		{
			int suitID = goodsVO.SuitID;

			ItemCategories itemCat = (ItemCategories)goodsVO.Categoriy;

			// A suit label is built only for categories 0 to 32 or mount equipment, and only when
			// SuitID is above zero.
			if ((((int)itemCat >= 0 && (int)itemCat < 33) || EquipManager.IsMountEquip(goodsData)) && suitID > 0)
			{
				suitName = suitName + string.Format(TMLocalization.Get("STR_JIE2314"), suitID);
			}
		}

		// The title is set again here: with any ZhuoYue attributes it gets the STR_ZHUOYUEDE1775
		// text in front of Title, or for Russian after it in brackets; otherwise it is the plain
		// Title.
		List<string> zhuoyue = GoodsManager.GetZhuoYueAttribute(goodsData);
		if (zhuoyue != null && zhuoyue.Count > 0)
		{
			txttitle = TMLocalization.Get("STR_ZHUOYUEDE1775") + goodsVO.Title;
			if (TMLocalization.CurLanguage == "ru")
			{
				txttitle = goodsVO.Title + "(" + TMLocalization.Get("STR_ZHUOYUEDE1775") + ")";
			}
		}
		else
		{
			txttitle = goodsVO.Title;
		}

		// suitName is rebuilt to hold only the forge level, so Forge_level 7 gives " +7" and 0
		// gives an empty string.
		suitName = string.Empty;
		if (goodsData.Forge_level > 0)
		{
			suitName = suitName + " +" + goodsData.Forge_level;
		}
		else
		{
			suitName += string.Empty;
		}

		//名字的颜色
		string grade1 = string.Empty;
		// grade1 is an NGUI color tag for the name; qualities outside 0 to 5 leave it empty, which
		// makes the title at the later branch go out without a color wrapper.
		switch (goodsVO.GoodsQuality)
		{
			case 0:
				grade1 = "[d2daf1]";
				break;
			case 1:
				grade1 = "[88f2a6]";
				break;
			case 2:
				grade1 = "[89c1f5]";
				break;
			case 3:
				grade1 = "[c982f8]";
				break;
			case 4:
				grade1 = "[ffc259]";
				break;
			case 5:
				grade1 = "[ff77ac]";
				break;
			default:
				break;
		}

		if (petZizhi != null)
		{
			// The aptitude sprite shows only for category 9 and when ShowData, not goodsData, has
			// an Id above zero.
			petZizhi.gameObject.SetActive(goodsVO.Categoriy == 9 && ShowData.Id > 0);
		}
		if (goodsVO.Categoriy == 9)
		{
			if (goodsData.Forge_level > 0)
			{
				// Forge levels of 400 and up are formatted by Global.SetLevel; lower levels use
				// grade1, the number and the STR_JI2630 suffix, or the STR_JI71 format when the
				// game runs in multi-language mode.
				if (goodsData.Forge_level >= 400)
				{
                    txtNum.text = "(" + Global.SetLevel(goodsData.Forge_level, true, true) + ")";
				}
				else
				{
					txtNum.text = "(" + grade1 + goodsData.Forge_level + TMLocalization.Get("STR_JI2630");
					if(Context.IsMultiLanguage)
					{
						txtNum.text = "(" + grade1 + string.Format(TMLocalization.Get("STR_JI71"), goodsData.Forge_level);
					}
				}
			}
			else
			{
				txtNum.text = string.Empty;
			}
			// The aptitude sprite name comes from PetDataController for items with a positive Id,
			// and MakePixelPerfect resizes the sprite to that image.
			if(petZizhi != null && goodsData.Id > 0)
            {
				petZizhi.spriteName = PetDataController.GetPetZiZhi(goodsData);
				petZizhi.MakePixelPerfect();
			}
		}
		else
		{
			txtNum.text = suitName;
		}
		txtNum1.text = string.Empty;

		// Categories 9, 500, 350 to 369 and 720 show no tier text; all others show SuitID with the
		// STR_JIE2631 suffix, or through the STR_JI1986 format in multi-language mode.
		if (goodsVO.Categoriy == 9 ||
			goodsVO.Categoriy == 500 ||
			(goodsVO.Categoriy >= 350 && goodsVO.Categoriy <= 369)
			|| goodsVO.Categoriy == 720)
		{
			jieShuLab.text = string.Empty;
		}
		else
		{
			jieShuLab.text = goodsVO.SuitID + TMLocalization.Get("STR_JIE2631");
			if(Context.IsMultiLanguage)
			{
				jieShuLab.text = string.Format(TMLocalization.Get("STR_JI1986"), goodsVO.SuitID);
			}
		}

		EquipType.text = GetEquipType(goodsVO.Categoriy, goodsVO.ActionType);

		// With grade1 set, the title is wrapped as tag + text + "[-]" so the color ends after the
		// name.
		if (string.IsNullOrEmpty(grade1))
		{
			txtTitle.Text = string.Format("{0}", txttitle);
		}
		else
		{
			txtTitle.Text = string.Format(grade1 + "{0}[-]", txttitle);
		}

		txtTitle.GetComponent<UILabel>().renderStyle = UILabel.RenderStyle.OUTLINE_COL;
		txtTitle1.Text = string.Empty;

		// The bind marker shows only when Binding equals 1; the equipped marker shows for any
		// Using value above zero.
		isBind.gameObject.SetActive(goodsData.Binding == 1);

		isEquip.gameObject.SetActive(goodsData.Using > 0);
		NetAtlasManagerEx.SetAtlasAndSprite(isEquip, "local_Atlas", "YiZhuangBei");
		int ZhuanSheng = goodsVO.ToZhuanSheng;
		int Level = goodsVO.ToLevel;

		// The level requirement color switches from 677880 to 9e2d1e only when the item is not
		// another role's and the player falls short: same ChangeLifeCount but lower Level, or a
		// lower ChangeLifeCount. Example: item needs 1 and 80; a player at 1 and 60 matches the
		// first test, at 0 and 300 the second, and at 2 and 10 neither, keeping 677880.
		color = "677880";
		if (goodsOwner != AldaRix.GameFramework.Logic.GoodsOwnerTypes.OtherRole
			&& Global.Data.roleData.ChangeLifeCount == ZhuanSheng
			&& Global.Data.roleData.Level < Level)
		{
			color = "9e2d1e";
		}
		else if (goodsOwner != AldaRix.GameFramework.Logic.GoodsOwnerTypes.OtherRole
			&& Global.Data.roleData.ChangeLifeCount < ZhuanSheng)
		{
			color = "9e2d1e";
		}

		// Levels of 400 and up are split by GetDaShiLevel and GetNormalLevel into the
		// STR_DASHIJI72 format; lower levels pass through GMax, so a ToLevel of 0 shows as 1.
		if (Level >= 400)
		{
			txtLevel.Text = Global.GetColorStringForNGUIText("677880", TMLocalization.Get("STR_DENGJI94"), color, string.Format(TMLocalization.Get("STR_DASHIJI72"), Global.GetDaShiLevel(Level), Global.GetNormalLevel(Level)));
		}
		else
		{
			txtLevel.Text = Global.GetColorStringForNGUIText("677880", TMLocalization.Get("STR_DENGJI94"), color, MathUtils.GMax(Level, 1));
		}

		color = "677880";
		// Categories 9, 10 and mount equipment show the STR_TONGYONG1947 occupation text;
		// txtSuitID gets the mount label for mounts and is cleared for the others.
		if (goodsVO.Categoriy == 9 || goodsVO.Categoriy == 10 || EquipManager.IsMountEquip(goodsVO))
		{
			txtOcc.Text = Global.GetColorStringForNGUIText("677880", TMLocalization.Get("STR_ZHIYE95"), color, TMLocalization.Get("STR_TONGYONG1947"));
			if (EquipManager.IsMountEquip(goodsVO))
			{
				txtSuitID.text = TMLocalization.Get("STR_Mount");
			}
			else
			{
				txtSuitID.text = string.Empty;
			}
		}
		else if (goodsVO.ToOccupation >= 0)
		{
			// The occupation color test compares the player's occupation after
			// CalcOriginalOccupationID, while the txtSuitID test below compares the raw Occupation
			// value.
			if (goodsOwner != AldaRix.GameFramework.Logic.GoodsOwnerTypes.OtherRole
				&& Global.CalcOriginalOccupationID(Global.Data.roleData.Occupation) != goodsVO.ToOccupation)
			{
				color = "9e2d1e";
			}
			txtOcc.Text = Global.GetColorStringForNGUIText("677880", TMLocalization.Get("STR_ZHIYE95"), color, Global.GetOccupationStr(goodsVO.ToOccupation));

			if ((int)goodsVO.ToOccupation == Global.Data.roleData.Occupation)
			{
				txtSuitID.text = "[CCE2F6FF]" + Global.GetOccupationStr(goodsVO.ToOccupation) + "[-]";
			}
			else
			{
				txtSuitID.text = "[f94f4f]" + Global.GetOccupationStr(goodsVO.ToOccupation) + "[-]";

				// On an occupation mismatch, the combat power label, the first ConstTexts label,
				// the tier label and the equip type label are recolored f94f4f as well.
				txtZhandouli.Label.color = NGUIText.ParseColor24("f94f4f", 0);
				ConstTexts[0].Label.color = NGUIText.ParseColor24("f94f4f", 0);
				jieShuLab.color = NGUIText.ParseColor24("f94f4f", 0);
				EquipType.color = NGUIText.ParseColor24("f94f4f", 0);
			}
		}
		else
		{
			txtOcc.Text = Global.GetColorStringForNGUIText("677880", TMLocalization.Get("STR_ZHIYE95"), color, TMLocalization.Get("STR_TONGYONG1947"));
			txtSuitID.text = TMLocalization.Get("STR_TONGYONG1947");
		}

		// For ToType "NeedAdvance", ToTypeProperty must split on '|' into exactly two parts: the
		// needed ZhuanZhiLv and the text shown as the requirement. With "3|text" and a player
		// ZhuanZhiLv of 2 the color becomes 9e2d1e; otherwise color keeps whatever the occupation
		// branch left in it.
		if (goodsVO.ToType == "NeedAdvance")
		{
			string[] toTypeproperty = goodsVO.ToTypeProperty.Split('|');
			if (toTypeproperty.Length == 2)
			{
				int needAdvance = Global.SafeConvertToInt32(toTypeproperty[0]);
				if (Global.Data.roleData.ZhuanZhiLv < needAdvance)
				{
					color = "9e2d1e";
				}
				txtOcc.Text = Global.GetColorStringForNGUIText("677880", TMLocalization.Get("STR_ZHIYE95"), color, toTypeproperty[1]);
				txtSuitID.text = toTypeproperty[1];
			}
		}

		if (AwakenLabel != null)
		{
			if (goodsData.EquipAwakeLevel > 0)
			{
				AwakenLabel.text = string.Format(DalbeNo.GetStringByLocalization("STR_EQUIPAWAKEN_SHOWNAME"), goodsData.EquipAwakeLevel);
			}
			else
			{
				AwakenLabel.text = string.Empty;
			}
		}

		int catgorty = goodsVO.Categoriy;
		txtType.Text = GoodsManager.GetGoodsNameByCategory(catgorty);

		// The switch hand icon gets handTypes only for bag or JiaoYiShuo items with Using equal to
		// 0; every other case passes -1.
		if (goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.packBag
		|| goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.JiaoYiShuo)
		{
			SetSwitchHandIcon(goodsData.Using == 0 ? handTypes : -1);
		}
		else
		{
			SetSwitchHandIcon(-1);
		}

		txtPeidaiMode.Text = string.Empty;
		// Categories 11 to 32 show a carry mode: -1 gives no text, 1 the one-hand GetLang text,
		// and any other value the two-hand text.
		if (catgorty >= 11 && catgorty < 33)
		{
			int nAction = GoodVOLogic.GetGoodsActionNameByID(goodsData.GoodsID);
			txtPeidaiMode.Text = (nAction == -1 ? string.Empty : (nAction == 1 ? Global.GetLang("单手") : Global.GetLang("双手")));
		}

		if (goodsVO != null)
		{
			// An empty IconCode falls back to the numeric item ID as the image file name.
			string code = goodsVO.IconCode;
			if (string.IsNullOrEmpty(code))
			{
				code = goodsVO.ID.ToString();
			}
			this.equipSprite.URL = string.Format("NetImages/GameRes/MU2Images/Goods/{0}.png", code);
			this.equipSprite.transform.localPosition = new Vector3(131f, 303f, 0);
			this.equipSprite.transform.localScale = Vector3.one;
		}

		// mingweiNum counts requirement lines shown below, and drives how far PropsList moves
		// down.
		int mingweiNum = 0;
		int conPosY = 98;
		int deltConY = 0;

		// 绝醒需求
		string strText = string.Empty;
		// An awakening level adds a ShenGe line, using the NEEDSHENGE format when GodHeadLevel
		// reaches ShenGeLimit and REDSHENGE otherwise; it counts as two lines.
		if (goodsData.EquipAwakeLevel > 0)
		{
			EquipJueXingVO eJVO = EquipJueXingVO.GetDataByID(goodsData.EquipAwakeLevel);
			if (eJVO != null)
			{
				if (Global.Data.roleData.GodHeadLevel >= eJVO.ShenGeLimit)
				{
					strText += string.Format(DalbeNo.GetStringByLocalization("STR_EQUIPTIPS_NEEDSHENGE"), eJVO.ShenGeLimit);
				}
				else
				{
					strText += string.Format(DalbeNo.GetStringByLocalization("STR_EQUIPTIPS_REDSHENGE"), eJVO.ShenGeLimit);
				}
				mingweiNum = mingweiNum + 2;
			}
		}

		// Mount equipment gets only a mount level line and skips the four stat lines. Non-Chinese
		// text puts STR_JI2636 before the number and Chinese after it; the number is ffffff when
		// the mount's level reaches ToLevel and f94f4f when it is lower or no mount data exists.
		if (EquipManager.IsMountEquip(goodsData))
		{
			strText += TMLocalization.Get("STR_ZUOQIDENGJI96");
			if (TMLocalization.CurLanguage != "zh")
			{
				strText += TMLocalization.Get("STR_JI2636");
			}

			if (Global.Data.roleData.mountsDataV2 != null && Global.Data.roleData.mountsDataV2.Level >= goodsVO.ToLevel)
			{
				strText = strText + "[ffffff]" + goodsVO.ToLevel;
			}
			else
			{
				strText = strText + "[f94f4f]" + goodsVO.ToLevel;
			}

			if (TMLocalization.CurLanguage == "zh")
			{
				strText += TMLocalization.Get("STR_JI2636");
			}
			mingweiNum++;
		}
		else
		{
			// 力量
			if (goodsVO.Strength > 0)
			{
				color = "8DACC8";

				// The second argument 0 to 3 selects, in the order used by the four stat blocks,
				// which current role value is compared with the item's need.
				int strength = (int)Global.GetCurrentRoleProp(6, 0);

				// A shortfall line appears only when the item is not another role's, the current
				// value is below the need, and the item's occupation equals the player's raw
				// Occupation or is None. Example: need 120 and current 95 show 120 followed by
				// STR_HUANXU2638, 25 and "）".
				if (goodsOwner != AldaRix.GameFramework.Logic.GoodsOwnerTypes.OtherRole && strength < goodsVO.Strength
					&& ((int)goodsVO.ToOccupation == Global.Data.roleData.Occupation || goodsVO.ToOccupation == Occupation.None))
				{
					color = "f94f4f";

					strText += Global.GetColorStringForNGUIText("8DACC8", TMLocalization.Get("STR_SUOXULILIANG2637")) + " "
						+ Global.GetColorStringForNGUIText(color, Global.GetLang(goodsVO.Strength.ToString()))
						+ Global.GetColorStringForNGUIText(color, TMLocalization.Get("STR_HUANXU2638") + (goodsVO.Strength - strength) + "）") + "\n";
				}
				else
				{
					// Otherwise the need is shown in ffffff with no gap text; each stat line ends
					// with "\n" and counts as one line.
					strText += Global.GetColorStringForNGUIText("8DACC8", TMLocalization.Get("STR_SUOXULILIANG2637")) + " "
						+ Global.GetColorStringForNGUIText("ffffff", Global.GetLang(goodsVO.Strength.ToString())) + "\n";
				}

				mingweiNum++;
			}

			// 智力
			if (goodsVO.Intelligence > 0)
			{
				color = "8DACC8";

				int intelligence = (int)Global.GetCurrentRoleProp(6, 1);

				if (goodsOwner != AldaRix.GameFramework.Logic.GoodsOwnerTypes.OtherRole && intelligence < goodsVO.Intelligence
					&& ((int)goodsVO.ToOccupation == Global.Data.roleData.Occupation || goodsVO.ToOccupation == Occupation.None))
				{
					color = "f94f4f";
					strText += Global.GetColorStringForNGUIText("8DACC8", TMLocalization.Get("STR_SUOXUZHILI2639")) + " "
						+ Global.GetColorStringForNGUIText(color, Global.GetLang(goodsVO.Intelligence.ToString()))
						+ Global.GetColorStringForNGUIText(color, TMLocalization.Get("STR_HUANXU2638") + (goodsVO.Intelligence - intelligence) + "）") + "\n";
				}
				else
				{
					strText += Global.GetColorStringForNGUIText("8DACC8", TMLocalization.Get("STR_SUOXUZHILI2639")) + " "
						+ Global.GetColorStringForNGUIText("ffffff", Global.GetLang(goodsVO.Intelligence.ToString())) + "\n";
				}

				mingweiNum++;
			}

			// 敏捷
			if (goodsVO.Dexterity > 0)
			{
				color = "8DACC8";

				int dexterity = (int)Global.GetCurrentRoleProp(6, 2);

				if (goodsOwner != AldaRix.GameFramework.Logic.GoodsOwnerTypes.OtherRole && dexterity < goodsVO.Dexterity
					&& ((int)goodsVO.ToOccupation == Global.Data.roleData.Occupation || goodsVO.ToOccupation == Occupation.None))
				{
					color = "f94f4f";

					strText += Global.GetColorStringForNGUIText("8DACC8", TMLocalization.Get("STR_SUOXUMINJIE2640")) + " "
						+ Global.GetColorStringForNGUIText(color, Global.GetLang(goodsVO.Dexterity.ToString()))
						+ Global.GetColorStringForNGUIText(color, TMLocalization.Get("STR_HUANXU2638") + (goodsVO.Dexterity - dexterity) + "）") + "\n";
				}
				else
				{
					strText += Global.GetColorStringForNGUIText("8DACC8", TMLocalization.Get("STR_SUOXUMINJIE2640")) + " "
						+ Global.GetColorStringForNGUIText("ffffff", Global.GetLang(goodsVO.Dexterity.ToString())) + "\n";
				}

				mingweiNum++;
			}

			// 体力
			if (goodsVO.Constitution > 0)
			{
				color = "8DACC8";

				int constitution = (int)Global.GetCurrentRoleProp(6, 3);

				if (goodsOwner != AldaRix.GameFramework.Logic.GoodsOwnerTypes.OtherRole && constitution < goodsVO.Constitution
					&& ((int)goodsVO.ToOccupation == Global.Data.roleData.Occupation || goodsVO.ToOccupation == Occupation.None))
				{
					color = "f94f4f";

					strText += Global.GetColorStringForNGUIText("8DACC8", TMLocalization.Get("STR_SUOXUTILI2641")) + " "
						+ Global.GetColorStringForNGUIText(color, Global.GetLang(goodsVO.Constitution.ToString()))
						+ Global.GetColorStringForNGUIText(color, TMLocalization.Get("STR_HUANXU2638") + (goodsVO.Constitution - constitution) + "）") + "\n";
				}
				else
				{
					strText += Global.GetColorStringForNGUIText("8DACC8", TMLocalization.Get("STR_SUOXUTILI2641")) + " "
						+ Global.GetColorStringForNGUIText("ffffff", Global.GetLang(goodsVO.Constitution.ToString())) + "\n";
				}

				mingweiNum++;
			}
		}

		// Every branch that appends text also raises mingweiNum, so it is at least 1 here.
		// PropsList starts at y 186 and moves 24 down per extra line: three lines give 186 - 48 =
		// 138.
		if (strText.Length > 0)
		{
			strText = ProcessStr(strText);

			txtTiaojian.Visibility = true;
			txtTiaojian.Text = strText;

			PropsList.transform.localPosition = new Vector3(-178f, 186f, 0) + new Vector3(0, -(mingweiNum - 1) * 24, 0);
		}
		else
		{
			txtTiaojian.Visibility = false;
		}

		// Category 9 hides the whole requirement block and pins PropsList at y 211, overriding the
		// offset set just above.
		if (goodsVO.Categoriy == 9)
		{
			txtTiaojian.Parent.gameObject.SetActive(false);
			PropsList.transform.localPosition = new Vector3(-178f, 211f, 0);
		}

		if (!txtSex.Visibility || txtSex.Text.Length <= 0)
		{
			conPosY = conPosY + txtSex.Label.height + deltConY;
		}

		// baseProperty feeds both the default base attribute text and the ZhuanSheng attribute
		// text further down.
		double[] baseProperty = GoodVOLogic.GetGoodsEquipPropsDoubleList(goodsData.GoodsID);
		// 宠物
		if (catgorty == 9 || catgorty == 10)
		{
			// Pet attribute lines are joined with '\n' between entries and none after the last.
			List<string> randArr = GoodsManager.GetPetAttribute(goodsData, 0);
			string basePropery = string.Empty;
			for (int i = 0; i < randArr.Count; ++i)
			{
				basePropery += randArr[i];
				if (i != randArr.Count - 1)
				{
					basePropery += '\n';
				}
			}

			UpdateBaseicProperUI(txtBaseValue, basePropery);
			this.QianghuaProgressBar.gameObject.SetActive(false);
			if (petSlider != null)
			{
				// Multiplying by 1.0f forces float division: AppendPropLev 3 with a MaxStarLevel
				// of 5 gives 0.6 instead of the integer result 0.
				petSlider.value = 1.0f * goodsData.AppendPropLev / PetStarVO.MaxStarLevel;
			}
		}
		// 铭文
		else if (catgorty == 500)
		{
			NGUITools.SetActive(chaiJieIcon.gameObject, false);
			double battle = 0;
			// 隐藏这一行，则属性的位置往上挪
			if (goodsVO.Strength < 0 && goodsVO.Dexterity < 0 && goodsVO.Intelligence < 0 && goodsVO.Constitution < 0)
			{
				this.uselimit.SetActive(false);
				PropsList.transform.localPosition = new Vector3(PropsList.transform.localPosition.x, 262);
				UITable uTable = PropsList.GetComponent<UITable>();
				if (uTable != null)
				{
					uTable.keepWithinPanel = true;
				}
			}

			// 基础属性固定项
			if (goodsData.Epigraph_BaseProps != null)
			{
				// Each base entry becomes "name|+value" for UpdateBaseicProperUI and adds value
				// times ZhanLi to battle. The separator test counts every key, so a key with no
				// EpigraphPropertyVO still adds a newline.
				Dictionary<long, double>.Enumerator enumerator = goodsData.Epigraph_BaseProps.GetEnumerator();
				int baseValueNum = goodsData.Epigraph_BaseProps.Keys.Count;
				int baseValueIndex = 0;
				string basePropery = string.Empty;
				while (enumerator.MoveNext())
				{
					KeyValuePair<long, double> p = enumerator.Current;
					EpigraphPropertyVO baseValue = EpigraphPropertyVO.GetKaiFuhuoDongChongJiVo(Convert.ToInt32(p.Key));
					if (baseValue != null)
					{
						basePropery += string.Format("{0}|{1}", "[8DACC8]" + MingWenLogic.GetPropertyName(baseValue.ShuXingID) + "[-]", "[ffffff]+" + SetMingWenPropTxt(baseValue.ShuXingID, enumerator.Current.Value));

						battle += (enumerator.Current.Value * baseValue.ZhanLi);
					}

					if (baseValueIndex < baseValueNum - 1)
					{
						basePropery += '\n';
					}

					++baseValueIndex;
				}
				UpdateBaseicProperUI(txtBaseValue, basePropery);
			}
			else
			{
				this.PropsBase.SetActive(false);
			}

			if (goodsData.Epigraph_RandomProps != null)
			{
				this.MingWenEWai.SetActive(true);
				Dictionary<long, double>.Enumerator enumerator = goodsData.Epigraph_RandomProps.GetEnumerator();
				// Epigraph_JinJieProps is enumerated without a null check, so it must be non-null
				// whenever Epigraph_RandomProps is.
				Dictionary<long, double>.Enumerator enumeratorJinJie = goodsData.Epigraph_JinJieProps.GetEnumerator();

				int addValueNum = goodsData.Epigraph_RandomProps.Keys.Count;
				int addValueIndex = 0;

				UILabel txtEwaiShuXing = this.MingWenEWai.transform.FindChild("shuXingParent").FindChild("txtValue").GetComponent<UILabel>();
				txtEwaiShuXing.text = string.Empty;
				// JinJie lines come first in FF77AC, each ending with its own newline; random
				// lines follow with newlines only between them. Both kinds add to battle.
				while (enumeratorJinJie.MoveNext())
				{
					KeyValuePair<long, double> p = enumeratorJinJie.Current;
					EpigraphPropertyVO resultValue = EpigraphPropertyVO.GetKaiFuhuoDongChongJiVo(Convert.ToInt32(p.Key));
					if (resultValue != null)
					{
						txtEwaiShuXing.text += string.Format("{0} {1}", "[FF77AC]" + MingWenLogic.GetPropertyName(resultValue.ShuXingID), "+" + SetMingWenPropTxt(resultValue.ShuXingID, enumeratorJinJie.Current.Value) + "[-]\n");
						battle += (enumeratorJinJie.Current.Value * resultValue.ZhanLi);
					}
				}

				while (enumerator.MoveNext())
				{
					KeyValuePair<long, double> p = enumerator.Current;
					EpigraphPropertyVO resultValue = EpigraphPropertyVO.GetKaiFuhuoDongChongJiVo(Convert.ToInt32(p.Key));
					if (resultValue != null)
					{
						txtEwaiShuXing.text += string.Format("{0} {1}", "[8DACC8]" + MingWenLogic.GetPropertyName(resultValue.ShuXingID) + "[-]", "[ffffff]+" + SetMingWenPropTxt(resultValue.ShuXingID, enumerator.Current.Value) + "[-]");
						battle += (enumerator.Current.Value * resultValue.ZhanLi);
					}

					if (addValueIndex < addValueNum - 1)
					{
						txtEwaiShuXing.text += '\n';
					}

					++addValueIndex;
				}
			}
			else
			{
				this.MingWenEWai.SetActive(false);
			}
			// 计算战斗力

			txtZhandouli.text = Convert.ToInt32(battle).ToString();

			this.MingWenSuitProp.SetActive(true);
			// 套装属性
			UILabel txtSuitProp = this.MingWenSuitProp.transform.FindChild("shuXingParent").FindChild("txtValue").GetComponent<UILabel>();
			txtSuitProp.text = string.Empty;

			EpigraphSuitVO suitVO = null;
			// The first entry for the suit ID supplies the suit name; the same lookup is repeated
			// for the count in the name label.
			if (EpigraphSuitVO.GetEpigraphSuitVOWithSuitID(goodsData.Epigraph_SuitId).Count > 0)
			{
				suitVO = EpigraphSuitVO.GetEpigraphSuitVOWithSuitID(goodsData.Epigraph_SuitId)[0];
			}

			int currentNum = 0;
			// currentNum comes back through the out argument and marks the last suit entry counted
			// as reached.
			AldaRix.Common.ListView<MySuitProp> currentSuitProp = MingWenLogic.ListMySuitProp(goodsData.Epigraph_SuitId, out currentNum);

			if (suitVO != null)
			{
				Transform suitPropName = this.MingWenSuitProp.transform.FindChild("txtName");
				if (suitPropName != null)
				{
					// Example: currentNum 1 with four suit entries gives "(2/4)" after the suit
					// name.
					suitPropName.GetComponent<UILabel>().text = string.Format("[ {0} ]({1}/{2})", suitVO.SuitName, currentNum + 1, EpigraphSuitVO.GetEpigraphSuitVOWithSuitID(goodsData.Epigraph_SuitId).Count);
				}
			}
			else
			{
				MUDebug.LogError("铭文套装的 suitID是不是正确，请检查，goodsData.Epigraph_SuitId ==  " + goodsData.Epigraph_SuitId);
			}

			if (goodsData.Forge_level <= 0)
			{
				txtNum.text = string.Empty;
			}
			else
			{
				txtNum.text = "+" + goodsData.Forge_level;
			}

			// Category 500 moves the title and second title to fixed rows and sets their font
			// sizes.
			txtTitle.transform.localPosition = new Vector3(-122, 359, 0);
			this.txtTitle.FontSize = 19;
			if (string.IsNullOrEmpty(grade1))
			{
				if (suitVO != null)
				{
					txtTitle1.Text = string.Format("{0}", suitVO.SuitName);
				}
			}
			else
			{
				if (suitVO != null)
				{
					txtTitle1.Text = string.Format(grade1 + "{0}[-]", suitVO.SuitName);
				}
			}
			txtTitle1.transform.localPosition = new Vector3(-122, 337, 0);
			txtNum1.transform.localPosition = new Vector3(txtNum1.transform.localPosition.x, 337, 0);
			this.txtTitle1.FontSize = 22;
			txtTitle1.GetComponent<UILabel>().renderStyle = UILabel.RenderStyle.OUTLINE_COL;

			// Entries at index up to currentNum use STR_JIAN2643 with 8DACC8 names and ffffff
			// values; later ones use STR_JIAN2642 in 8e8e8f. With currentNum 1, indices 0 and 1
			// use the first style. PropType 1 prints the raw PropValue, while other types go
			// through GetFormatValue.
			for (int i = 0; i < currentSuitProp.Count; i++)
			{
				if (i > currentNum)
				{
                    if (currentSuitProp[i].PropType == 1)
                    {
                        txtSuitProp.text += string.Format(TMLocalization.Get("STR_JIAN2642"), currentSuitProp[i].NeedNum, "[8e8e8f]" + MingWenLogic.GetPropertyNameWithSiWei(currentSuitProp[i].PropID) + "[-]", "[8e8e8f]+" + currentSuitProp[i].PropValue + "[-]");
                    }
                    else if (currentSuitProp[i].PropType == 3)
                    {
                        txtSuitProp.text += string.Format(TMLocalization.Get("STR_JIAN2642"), currentSuitProp[i].NeedNum, "[8e8e8f]" + MingWenLogic.GetPropertyNameFormEpigraphTips(currentSuitProp[i].PropID) + "[-]", "[8e8e8f]+" + currentSuitProp[i].GetFormatValue(currentSuitProp[i]).StrPropValue + "[-]");
                    }
					else
					{
						txtSuitProp.text += string.Format(TMLocalization.Get("STR_JIAN2642"), currentSuitProp[i].NeedNum, "[8e8e8f]" + MingWenLogic.GetPropertyName(currentSuitProp[i].PropID) + "[-]", "[8e8e8f]+" + currentSuitProp[i].GetFormatValue(currentSuitProp[i]).StrPropValue + "[-]");
					}
				}
				else
				{
                    if (currentSuitProp[i].PropType == 1)
                    {
                        txtSuitProp.text += string.Format(TMLocalization.Get("STR_JIAN2643"), currentSuitProp[i].NeedNum, "[8DACC8]" + MingWenLogic.GetPropertyNameWithSiWei(currentSuitProp[i].PropID) + "[-]", "[ffffff]+" + currentSuitProp[i].PropValue + "[-]");
                    }
                    else if (currentSuitProp[i].PropType == 3)
                    {
                        txtSuitProp.text += string.Format(TMLocalization.Get("STR_JIAN2643"), currentSuitProp[i].NeedNum, "[8DACC8]" + MingWenLogic.GetPropertyNameFormEpigraphTips(currentSuitProp[i].PropID) + "[-]", "[ffffff]+" + currentSuitProp[i].GetFormatValue(currentSuitProp[i]).StrPropValue + "[-]");
                    }
					else
					{
						txtSuitProp.text += string.Format(TMLocalization.Get("STR_JIAN2643"), currentSuitProp[i].NeedNum, "[8DACC8]" + MingWenLogic.GetPropertyName(currentSuitProp[i].PropID) + "[-]", "[ffffff]+" + currentSuitProp[i].GetFormatValue(currentSuitProp[i]).StrPropValue + "[-]");
					}
				}

				if (i < currentSuitProp.Count - 1)
				{
					txtSuitProp.text += '\n';
				}
			}
		}
		// 逍遥子
		else if (catgorty >= 350 && catgorty <= 369)
		{
			// Categories 350 to 369 leave their property layout entirely to SetElementProp.
			SetElementProp(goodsData);
		}
		//生饰
		else if (catgorty == 720)
		{
			NGUITools.SetActive(chaiJieIcon.gameObject, false);
			NGUITools.SetActive(BtnSell.gameObject, false);
			// The click handler is assigned with "=", so each call replaces the previous one. It
			// shows a hint and stops when the Ornament function is not opened, stops silently when
			// IsForbidFun(12103) is true, and otherwise opens the ShiPin HuiShou window.
			huishouIcon.MouseLeftButtonUp = delegate (GameObject s)
			{
				if (!GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Ornament))
				{
					AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_SHIPINXITONGHUANWEI146"), 0);
					return;
				}

				if (Global.IsForbidFun(12103))
				{
					return;
				}
				DalbeNo.UI(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_ShiPin_HuiShou);
			};
			// 隐藏这一行，则属性的位置往上挪
			if (goodsVO.Strength < 0 && goodsVO.Dexterity < 0 && goodsVO.Intelligence < 0 && goodsVO.Constitution < 0)
			{
				this.uselimit.SetActive(false);
				PropsList.transform.localPosition = new Vector3(PropsList.transform.localPosition.x, 262);
				UITable uTable = PropsList.GetComponent<UITable>();
				if (uTable != null)
				{
					uTable.keepWithinPanel = true;
				}
			}

			// 显示基础属性相加总和
			var baseDict = ShiPinManager.GetBaseProperty(goodsData);
			if (baseDict != null && baseDict.Count > 0)
			{
				this.PropsBase.SetActive(true);
				var enumerator = baseDict.GetEnumerator();
				int baseValueNum = baseDict.Count;
				int baseValueIndex = 0;
				string basePropery = string.Empty;
				while (enumerator.MoveNext())
				{
					var kickoff = enumerator.Current;
					var value = RoleTipVO.GetVoByZiDuan(kickoff.Key);
					if (value == null)
					{
						// A key with no RoleTipVO is skipped with continue, which also skips its
						// separator and the index increment.
						continue;
					}
					if (RoleTipVO.IsInt(value))
                    {
						if (kickoff.Value.Count == 1)
						{
							basePropery += string.Format("[8DACC8]{0}[-]|{1}", value.Name,
							(int)enumerator.Current.Value[0]);
						}
						else
                        {
							basePropery += string.Format("[8DACC8]{0}[-]|{1}-{2}", value.Name,
							(int)enumerator.Current.Value[0], (int)enumerator.Current.Value[1]);
						}
                    }
					else
                    {
						if (kickoff.Value.Count == 1)
						{
							basePropery += string.Format("[8DACC8]{0}[-]|{1}%", value.Name, (enumerator.Current.Value[0] * 100).ToString("f2"));
						}
						else
						{
							basePropery += string.Format("[8DACC8]{0}[-]|{1}%-{2}%", value.Name, (enumerator.Current.Value[0] * 100).ToString("f2"), (enumerator.Current.Value[1] * 100).ToString("f2") );
						}
					}
					if (baseValueIndex < baseValueNum - 1)
					{
						basePropery += '\n';
					}

					++baseValueIndex;
				}
				UpdateBaseicProperUI(txtBaseValue, basePropery);
			}
			else
			{
				this.PropsBase.SetActive(false);
			}
			// 隨機属性
			var randomDict = ShiPinManager.GetRandomProperty(goodsData);
			if (randomDict != null && randomDict.Count > 0)
			{
				this.PropsZhuoyue.SetActive(true);
				var enumerator = randomDict.GetEnumerator();
				int addValueNum = randomDict.Count;
				int addValueIndex = 0;
				string addRandomPropqery = string.Empty;

				while (enumerator.MoveNext())
				{
					var kick = enumerator.Current;
					// Each random entry needs both a SuiJiShuXingVO for its key and a RoleTipVO
					// for that row's Property; the line starts with the color for the entry's
					// quality.
					var randomVO = SuiJiShuXingVO.GetDataByID(kick.Key);
					if (randomVO == null)
					{
						continue;
					}
					var value = RoleTipVO.GetVoByZiDuan(randomVO.Property);
					if (value == null)
					{
						continue;
					}
					var tempRandomProp = enumerator.Current.Value;
					string qualityColor = GoodsManager.GetColorByQuality(tempRandomProp.quality);
					if (RoleTipVO.IsInt(value))
					{
						addRandomPropqery += string.Format("{0}{1} +{2}", qualityColor, value.Name,
							(int)enumerator.Current.Value.value);
					}
					else
                    {
						addRandomPropqery += string.Format("{0}{1} +{2}%", qualityColor, value.Name,
							(enumerator.Current.Value.value * 100).ToString("f2"));
                    }
					if (addValueIndex < addValueNum - 1)
					{
						addRandomPropqery += '\n';
					}

					++addValueIndex;
				}
				txtZhuoyueName.text = TMLocalization.Get("STR_FUJIASHUXING147");
				txtZhuoyueValue.text = addRandomPropqery;
			}
			else
			{
				this.PropsZhuoyue.SetActive(false);
			}
			// 进阶显示
			int strengID = goodsData.AppendPropLev;
			ShiPinShuXingVO shiPinVO = ShiPinShuXingVO.GetDataByID(goodsData.GoodsID);
			// shiPinVO is used without a null check, so every category 720 GoodsID needs a
			// ShiPinShuXingVO row.
			var jinJieList = ShiPinJinJieVO.GetDataListByJinJieID(shiPinVO.JinJieID);
			if (jinJieList != null && jinJieList.Count > 0)
			{
				// 本身的进阶属性查询
				ShiPinJinJieProp.SetActive(true);
				GameObject Table = ShiPinJinJieProp.transform.FindChild("StarBasicPropertyItem").gameObject;
				GameObject Table1 = ShiPinJinJieProp.transform.FindChild("StarBasicItem").gameObject;
				var theTable = ShiPinJinJieProp.transform.FindChild("Table").GetComponent<UITable>();
				// Rows start at index 1, so entry 0 is never drawn. An entry is marked as not
				// reached when AppendPropLev is below its index: level 2 with five entries marks
				// indices 3 and 4.
				for (int i = 1; i < jinJieList.Count; i++)
				{
					var detailItem = jinJieList[i];
					bool isLevelNotEnought = strengID < i;
					BuildJinJiePropertyItem(Table1, Table, theTable.gameObject, detailItem, isLevelNotEnought);
				}
				theTable.Reposition();
			}
			else
			{
				ShiPinJinJieProp.SetActive(false);
			}
			txtZhandouli.text = ShiPinManager.GetShiPinCombatForce(goodsData).ToString();

			// 强化显示
			if (goodsData.Forge_level == 0)
			{
				txtNum.text = string.Empty;
			}
			else
			{
				// The forge number shows through STR_JI148 together with AppendPropLev; a
				// Forge_level of 0 leaves it empty.
				txtNum.text = string.Format(TMLocalization.Get("STR_JI148"), goodsData.Forge_level, goodsData.AppendPropLev);
			}

			txtTitle1.text = string.Empty;
			txtTitle1.transform.localPosition = new Vector3(-122, 337, 0);
			txtNum1.transform.localPosition = new Vector3(txtNum1.transform.localPosition.x, 337, 0);
			this.txtTitle1.FontSize = 22;
			txtTitle1.GetComponent<UILabel>().renderStyle = UILabel.RenderStyle.OUTLINE_COL;
		}
		else
		{
			string strText1 = string.Empty;
			string otherAttribute = GetBaseAttributeStr(goodsData, baseProperty, catgorty, true);
			if (!string.IsNullOrEmpty(otherAttribute))
			{
				StringBuilder baseText = new StringBuilder();
				// Each line of the base text is wrapped in its own [8DACC8]...[-] pair, so "A\nB"
				// becomes "[8DACC8]A[-]\n[8DACC8]B[-]".
				if (otherAttribute.Contains("\n"))
				{
					var baseStr = otherAttribute.Split('\n');
					if (baseStr != null && baseStr.Length > 0)
					{
						for (int i = 0; i < baseStr.Length; ++i)
						{
							baseText.Append(string.Format("[8DACC8]{0}[-]", baseStr[i]));
							if (i != baseStr.Length - 1)
							{
								baseText.Append("\n");
							}
						}
					}
				}
				else
				{
					baseText.Append(string.Format("[8DACC8]{0}[-]", otherAttribute));
				}
				strText1 = baseText.ToString();
				baseText = null;
			}

			UpdateBaseicProperUI(txtBaseValue, strText1);
		}

		if (petSlider != null)
		{
			petSlider.gameObject.SetActive(goodsVO.Categoriy == 9);
		}

		Transform basePropers = txtBaseValue.gameObject.transform;
		// 部分物体不显示这个
		{
			this.PropsJingLian.SetActive(true);
			GameObject pItem = this.PropsJingLian.transform.Find("PropItem").gameObject;
			GameObject itemGrid = this.PropsJingLian.transform.Find("PropScrollView").Find("PropGrid").gameObject;
			UIGrid grid = itemGrid.GetComponent<UIGrid>();
			// The grid is cleared before rows are added, so rows from an earlier call do not pile
			// up.
			grid.Clear();
			GameObject AddTemp = null;

			// Refining_Props must be non-null here. JinBiShuXing is split on ';' into entries and
			// the first ','-field of each is a property id, so "5,0;6,0" yields rows for ids 5 and
			// 6.
			if (goodsVO.JingLianID >= 0 && goodsData.Refining_Props.Count > 0)
			{
				PropsJingLian.SetActive(true);
				GoodVO goodsParent = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
				JingLianShuXingVO goodTh = JingLianShuXingVO.GetJingLianShuXingVO(goodsParent.JingLianID);
				foreach (string r in goodTh.JinBiShuXing.Split(';'))
				{
					long shuXingId = long.Parse(r.Split(',')[0]);
					AddTemp = NGUITools.AddChild(itemGrid, pItem);
					if (goodsData.Refining_Props.ContainsKey(shuXingId))
					{
						float upValue = JingLianLogic.GetPropUpperLimit(goodsData, shuXingId);
						string showValue = SetMingWenPropTxt(Convert.ToInt32(shuXingId), goodsData.Refining_Props[shuXingId]);
						(AddTemp.transform.Find("txtValue").GetComponent<UILabel>()).text = string.Format("{0} {1}", "[8DACC8]" + MingWenLogic.GetPropertyName(Convert.ToInt32(shuXingId)) + "[-]", "[ffffff]+" + showValue);
						// The cap test parses the formatted display string, so it compares the
						// value as SetMingWenPropTxt shows it against GetPropUpperLimit.
						if (Global.SafeConvertToFloat(showValue) >= upValue)
						{
							(AddTemp.transform.Find("txtValueMax").GetComponent<UILabel>()).text = TMLocalization.Get("STR_YIDASHANGXIAN6319");
							(AddTemp.transform.Find("txtValueMax").GetComponent<UILabel>()).color = DalbeNo.HexToColorEx(0xFFAA30u);
						}
						else
						{
							(AddTemp.transform.Find("txtValueMax").GetComponent<UILabel>()).text = string.Format(TMLocalization.Get("STR_SHANGXIAN149"), upValue);
						}
						AddTemp.SetActive(true);
					}
					else
					{
						(AddTemp.transform.Find("txtValue").GetComponent<UILabel>()).text = string.Format("{0} {1}", "[8DACC8]" + MingWenLogic.GetPropertyName(Convert.ToInt32(shuXingId)) + "[-]", "[ffffff]+" + SetMingWenPropTxt(Convert.ToInt32(shuXingId), 0));
						(AddTemp.transform.Find("txtValueMax").GetComponent<UILabel>()).text = string.Format(TMLocalization.Get("STR_SHANGXIAN149"), JingLianLogic.GetPropUpperLimit(goodsData, shuXingId));
						AddTemp.SetActive(true);
					}
				}
			}
			else if (goodsVO.JingLianID >= 0 && goodsData.Refining_Props.Count == 0)
			{
				PropsJingLian.SetActive(true);
				GoodVO goodsParent = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
				JingLianShuXingVO goodTh = JingLianShuXingVO.GetJingLianShuXingVO(goodsParent.JingLianID);
				if (goodTh != null)
				{
					string[] jinBiShuxing = goodTh.JinBiShuXing.Split(';');
					if (jinBiShuxing != null)
					{
						for (int i = 0; i < jinBiShuxing.Length; i++)
						{
							AddTemp = NGUITools.AddChild(itemGrid, pItem);
							(AddTemp.transform.Find("txtValue").GetComponent<UILabel>()).text = string.Format("{0} {1}", "[8DACC8]" + MingWenLogic.GetPropertyName(Convert.ToInt32(jinBiShuxing[i].Split(',')[0])) + "[-]", "[ffffff]+" + 0);
							(AddTemp.transform.Find("txtValueMax").GetComponent<UILabel>()).text = string.Format(TMLocalization.Get("STR_SHANGXIAN149"), JingLianLogic.GetPropUpperLimit(goodsData, long.Parse(jinBiShuxing[i].Split(',')[0])));
							AddTemp.SetActive(true);
						}
					}
				}
			}
			else
			{
				PropsJingLian.SetActive(false);
			}
			// Reposition lays out the rows added above inside the grid.
			grid.Reposition();
		}

		// 部分物体不显示这个
		{
			if (goodsData.AppendPropLev > 0 && goodsVO.Categoriy != 9 && goodsVO.Categoriy != 720)
			{
				PropsZhuijia.SetActive(true);
				UILabel txtZJ = this.PropsZhuijia.transform.FindChild("shuXingParent").FindChild("txtValue").GetComponent<UILabel>();
				GameObject tiShi = this.PropsZhuijia.transform.FindChild("shuXingParent").FindChild("TiShi").gameObject;
				UISlider zhuiJiaJingDu = this.PropsZhuijia.transform.FindChild("shuXingParent").FindChild("Slider").GetComponent<UISlider>();

				string conValue = ConfigSystemParam.GetSystemParamByName("ZhuiJiaQuality_LevelMax", true);
				// ZhuiJiaQuality_LevelMax is a comma list indexed by GoodsQuality. With
				// "10,20,30,40,50,60" and quality 3 the max is 40, so AppendPropLev 12 gives a
				// slider of 0.3 and the text "12/40".
				float temp = float.Parse(conValue.Split(',')[goodsVO.GoodsQuality]);
				zhuiJiaJingDu.value = goodsData.AppendPropLev / temp;
				JingDuZhi.text = goodsData.AppendPropLev + "/" + temp;
				// The TiShi hint shows only when AppendPropLev is above the max, not when equal to
				// it.
				if (goodsData.AppendPropLev > temp)
				{
					tiShi.SetActive(true);
				}
				else
				{
					tiShi.SetActive(false);
				}

				// Integer division sets the tick count: a max of 40 gives 40 / 10 - 1 = 3 ticks.
				LianLuZhuiJiaLogic.SetKeDuLine(this.m_KeDuLine, Convert.ToInt32(conValue.Split(',')[goodsVO.GoodsQuality]) / 10 - 1, -102, 354);

				this.txtZhuiJiaLv.gameObject.SetActive(true);
				this.txtZhuiJiaLv.text = TMLocalization.Get("STR_ZHUI2644") + goodsData.AppendPropLev;
				if (this.txtZhuiJiaLv1 != null)
				{
					this.txtZhuiJiaLv1.text = string.Empty;
				}

				if (goodsData.ZhuiJiaDic != null)
				{
					// Each ZhuiJiaDic entry overwrites txtZJ.text, so the label ends with the last
					// entry enumerated.
					var derictEnumerator = goodsData.ZhuiJiaDic.GetEnumerator();
					while (derictEnumerator.MoveNext())
					{
						var vo = ConfigVO<RoleTipVO>.Instance.GetData(derictEnumerator.Current.Key);
						txtZJ.text = vo.Name + " +" + Convert.ToInt32(derictEnumerator.Current.Value).ToString();
					}
				}
			}
			else
			{
				PropsZhuijia.SetActive(false);
				this.txtZhuiJiaLv.gameObject.SetActive(false);
			}
			// The base value label sits at y -20 for categories 30, 9 and 10 and at -22 for all
			// others.
			if (catgorty == 30 || catgorty == 9 || catgorty == 10)
			{
				basePropers.localPosition = new Vector3(basePropers.localPosition.x, -20, basePropers.localPosition.z);
			}
			else
			{
				basePropers.localPosition = new Vector3(basePropers.localPosition.x, -22, basePropers.localPosition.z);
			}

			// 求转生属性
			txtZhuanshengValue.Text = GetZhuanshengAttributeStr(goodsData, baseProperty);
			PropsZhuansheng.SetActive((!string.IsNullOrEmpty(txtZhuanshengValue.Text)));

			if (goodsVO.Categoriy != 720)
			{
				// 求随机属性
				string zs = GetZhuoyueAttributeStr(goodsData);
				txtZhuoyueValue.Text = zs;

				// For unidentified items the section's visibility follows the computed text, but
				// the label then shows STR_WEIJIANDING2646 instead; other nIdentified values leave
				// PropsZhuoyue as it was.
				if (goodsData.nIdentified == 0)
				{
					PropsZhuoyue.SetActive((!string.IsNullOrEmpty(txtZhuoyueValue.Text)));

					txtZhuoyueValue.text = TMLocalization.Get("STR_WEIJIANDING2646");
				}
				else if (goodsData.nIdentified == 1)
				{
					PropsZhuoyue.SetActive((!string.IsNullOrEmpty(txtZhuoyueValue.Text)));
				}

				if (string.Empty != txtZhuoyueValue.Text)
				{
					if (catgorty == 9 || catgorty == 10)
					{
						txtZhuoyueName.Text = TMLocalization.Get("STR_TIANFUSHUXING2645");
					}
					else
					{
						txtZhuoyueName.Text = TMLocalization.Get("STR_Tips_AttributeZhuoYue");
					}
				}
			}

			// 附加技能
			txtAddSkill.Text = GetAddSkillAttributeStr(goodsData);
			PropsAddSkill.SetActive((!string.IsNullOrEmpty(txtAddSkill.Text)));

			// 词缀属性
			PropsRongLian.SetActive(false);

			// 求幸运属性
			txtXingxunValue.Text = GetXingyunAttributeStr(goodsData);
			PropsXingxun.SetActive((!string.IsNullOrEmpty(txtXingxunValue.Text)));

			// 组合属性
			txtTaozhuangValue.Text = GetTaoZhuangPropsStr(goodsData);
			PropsTaozhuang.SetActive((!string.IsNullOrEmpty(txtTaozhuangValue.Text)));

			if (txtTaozhuangInfoValue != null)
			{
				txtTaozhuangInfoValue.text = GetTaoZhuangInfoProsStr(goodsData);
			}

			if (PropsTaozhuangInfo != null)
			{
				PropsTaozhuangInfo.SetActive(!string.IsNullOrEmpty(txtTaozhuangInfoValue.Text));
			}

			// Sections were just switched on and off, so the table is asked to lay out again.
			PropsList.repositionNow = true;
		}

		// 容量属性
		GetRongLiangAttributeDir(goodsData);
		Dictionary<int, double> attributeRongLiang = new Dictionary<int, double>();
		attributeRongLiang = rongLianDir;
		if (attributeRongLiang != null && attributeRongLiang.Count > 0)
		{
			// GetXMLData loads LevelUpXmlData; the indexer throws if goodsVO.SuitID has no entry.
			// totalLevel ends as the last key in the dictionary's enumeration order.
			GetXMLData();
			int totalLevel = 0;
			if (LevelUpXmlData != null)
			{
				Dictionary<int, float> dir = LevelUpXmlData[goodsVO.SuitID];
				var eMunerator = dir.GetEnumerator();
				while (eMunerator.MoveNext())
				{
					totalLevel = eMunerator.Current.Key;
				}
			}

			string rlStr = TMLocalization.Get("STR_DENGJI97") + goodsData.RongLianLevel + "/" + totalLevel + "\n";
			var enumerator = attributeRongLiang.GetEnumerator();
			while (enumerator.MoveNext())
			{
				int key = enumerator.Current.Key;
				int value = (int)enumerator.Current.Value;
				// Keys 7, 3, 5 and 9 write a label, the value and " - "; keys 4, 6, 8 and 10 write
				// the value and a newline. {7:100, 8:150} enumerated in that order gives the
				// STR_WULIGONGJI98 text, "100 - 150" and a newline. Other keys use
				// ExtPropIndexChineseNames.
				if (key == 3 || key == 5 || key == 7 || key == 8 || key == 9 || key == 10 || key == 4 || key == 6)
				{
					if (key == 7)
					{
						rlStr += TMLocalization.Get("STR_WULIGONGJI98") +  value + " - ";
					}
					else if (key == 3)
					{
						rlStr += TMLocalization.Get("STR_WULIFANGYU99") + value + " - ";
					}
					else if (key == 5)
					{
						rlStr += TMLocalization.Get("STR_MOFAFANGYU100") + value + " - ";
					}
					else if (key == 9)
					{
						rlStr += TMLocalization.Get("STR_MOFAGONGJI101") + value + " - ";
					}
					else
					{
						switch (key)
						{
							case 4:
							case 6:
							case 8:
							case 10:
								rlStr += value + "\n";
								break;
							default:
								break;
						}
					}
				}
				else
				{
					string st = ExtPropIndexes.ExtPropIndexChineseNames[key];
					rlStr += st + "：  " + value + "        ";
				}
			}
			txtRongLian.Text = rlStr;
		}

		this.FootIntroTxtNum.Text = string.Empty;

		// 部分物体不显示这个
		if (goodsVO.Categoriy != 720)
		{
			// Gem info is read from ShowData, not from goodsData.
			Dictionary<int, long> baoShiInfo = GoodsManager.GetBaoShiInfo(ShowData);

			// Slots are filled only for identified items outside category 9. All children are
			// hidden first, then each entry fills the child at the next index, so baoShiTable
			// needs at least as many children as entries.
			if (baoShiTable != null && ShowData.nIdentified == 1 && goodsVO.Categoriy != 9)
			{
				foreach (Transform c in baoShiTable.GetChildList())
				{
					c.gameObject.SetActive(false);
				}

				if (baoShiInfo != null && baoShiInfo.Count > 0)
				{
					var enumerator = baoShiInfo.GetEnumerator();
					int temp = 0;
					while (enumerator.MoveNext())
					{
						// Values below 10 are empty slots: 1 to 4 pick a slot sprite, any other
						// value leaves the sprite name empty; the text and texture are cleared.
						if (enumerator.Current.Value < 10)
						{
							string sprName = string.Empty;
							long value = enumerator.Current.Value;
							if (value >= 1 && value <= 4)
							{
								int index = (int)value - 1;
								switch (index)
								{
									case 0:
										sprName = "BaoShiCaoWei_Hong_Lv";
										break;
									case 1:
										sprName = "BaoShiCaoWei_Lv_Xiao";
										break;
									case 2:
										sprName = "BaoShiCaoWei_Lan_Xiao";
										break;
									case 3:
										sprName = "BaoShiCaoWei_Huang_Xiao";
										break;
								}
							}

							baoShiTable.transform.GetChild(temp).GetChild(0).GetComponent<UISprite>().spriteName = sprName;
							baoShiTable.transform.GetChild(temp).GetChild(0).GetComponent<UISprite>().MakePixelPerfect();

							baoShiTable.transform.GetChild(temp).GetChild(1).GetComponent<UILabel>().text = string.Empty;
							baoShiTable.transform.GetChild(temp).FindChild("BaoShiName").GetComponent<UILabel>().text = TMLocalization.Get("STR_WEIXIANGQIAN2654");
							baoShiTable.transform.GetChild(temp).GetChild(2).GetComponent<UITexture>().mainTexture = null;
						}
						else
						{
							// Values of 10 and above are looked up with isSelfData,
							// JewellistGoodsId and the slot index; a null result leaves the
							// description and name empty but still shows the slot.
							var one = GoodsManager.GetBaoShiDataByID(enumerator.Current.Value, isSelfData, ShowData.JewellistGoodsId, temp);

							string description = string.Empty;
							string name = string.Empty;
							string fontColor = string.Empty;
							string levelText = string.Empty;
							if (one != null)
							{
								GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(one.GoodsID);
								baoShiTable.transform.GetChild(temp).GetChild(2).GetComponent<ShowNetImage>().URL = string.Format("NetImages/GameRes/MU2Images/Goods/{0}.png", goodVO.IconCode);
								baoShiTable.transform.GetChild(temp).GetChild(0).GetComponent<UISprite>().spriteName = "we";
								BaoShiEquipUILogic.GetOneAttribVal(one.GoodsID, out description, out name, out fontColor, out levelText, "[7AE47AFF]", "：", false);
								baoShiTable.transform.GetChild(temp).FindChild("BaoShiName").GetComponent<UILabel>().text = goodVO.Title;
							}
							baoShiTable.transform.GetChild(temp).GetChild(2).GetComponent<ShowNetImage>().Width = 77;
							baoShiTable.transform.GetChild(temp).GetChild(2).GetComponent<ShowNetImage>().Height = 77;
							baoShiTable.transform.GetChild(temp).GetChild(1).GetComponent<UILabel>().text = description + " [7AE47AFF]" + name + "[-]";
						}
						baoShiTable.transform.GetChild(temp).GetChild(1).localPosition = new Vector3(182f, 6, 0);
						baoShiTable.transform.GetChild(temp).gameObject.SetActive(true);
						temp++;
					}
					baoShiTable.Reposition();
				}
			}

			if (PropsBaoShi != null)
			{
				// Unidentified items show the gem section when gems exist outside category 9, with
				// STR_WEIJIANDING2646 in txtBaoShiValue; identified items use the same rule and
				// hide txtBaoShiValue.
				if(goodsData.nIdentified == 0)
                {
					PropsBaoShi.SetActive(baoShiInfo != null && baoShiInfo.Count > 0 && goodsVO.Categoriy != 9);

					txtBaoShiValue.gameObject.SetActive(true);

					txtBaoShiValue.Text = TMLocalization.Get("STR_WEIJIANDING2646");
				}
				else if(goodsData.nIdentified == 1)
                {
					if (baoShiInfo != null && baoShiInfo.Count > 0 && goodsVO.Categoriy != 9)
					{
						PropsBaoShi.SetActive(true);
					}
					else
					{
						PropsBaoShi.SetActive(false);
					}
					txtBaoShiValue.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			PropsBaoShi.SetActive(false);
		}
		if (goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.mallSale
			|| goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.NPCSale
			|| goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.OtherOnSale
			|| goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.JiaoYiShuo
			|| goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.SelfPet
			|| (goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.packBag)
			|| goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.ChatGoods
			|| goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.OtherRole
			|| goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.SysGifts
			|| goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.Lianlu
			|| goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.AllOthersOnSale
			|| goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.FallGoods)
		{
			int price1 = 0;
			bool jifenOrJinbi = false;
			if (priceInfo != null)
			{
				// priceInfo like "2,500" sets PriceTypeIndex 2 and BuyOnePrice 500, then MaxBuyNum
				// and a BuyNum of 1 before RefreshPrice. Any other part count is ignored;
				// non-numeric parts make Convert.ToInt32 throw.
				string[] price_spl = priceInfo.Split(',');
				if (price_spl.Length == 2)
				{
					PriceTypeIndex = Convert.ToInt32(price_spl[0]);

					BuyOnePrice = Convert.ToInt32(price_spl[1]);

					MaxBuyNum = GetMaxBuyNum(PriceTypeIndex, BuyOnePrice);

					BuyNum = 1;
					if(goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.JiaoYiShuo)
                    {
                        this.FootBuyTxtNum.text = "1";
                    }
                    else
                    {
                        this.FootBuyTxtNum.text = BuyNum.ToString();
                    }
						
					RefreshPrice();
				}
			}
			if (goodsData != null)
			{
				// A JiFen sale price takes priority; only when it is zero or less is the NPC price
				// read, and that case hides the label and icon below.
				price1 = EquipManager.GetGoodsSaleToNpJiFen(goodsData);
				if (price1 > 0)
				{
					jifenOrJinbi = true;
				}
				else
				{
					price1 = EquipManager.GetGoodsSaleToNpcPrice(goodsData);
				}
				
			}
			
			if (price1 > 0)
			{
				if (jifenOrJinbi)
				{
					txtSalePrice.gameObject.SetActive(true);
					this.IconSprite.gameObject.SetActive(true);
					txtSalePrice.Text = Global.GetColorStringForNGUIText("C39550", string.Empty, "ffffff", price1);
					// The icon sits 10 units to the right of the label's rendered width, at y -8.
					this.IconSprite.transform.localPosition = new Vector3(txtSalePrice.transform.localPosition.x + txtSalePrice.Label.width + 10, -8, 0);
				}
				else
				{
					txtSalePrice.gameObject.SetActive(false);
					this.IconSprite.gameObject.SetActive(false);
				}
			}
			else
			{
				txtSalePrice.gameObject.SetActive(false);
				this.IconSprite.spriteName = "none";
			}
		}
		else if (goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.SysGifts
			|| goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.SelfStall
			|| goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.None)
		{
			txtSalePrice.Text = string.Empty;
			this.IconSprite.spriteName = "none";
		}
        else if (goodsOwner == AldaRix.GameFramework.Logic.GoodsOwnerTypes.ZhanMengZhiHuan)
        {
			txtSalePrice.gameObject.SetActive(true);
			this.IconSprite.gameObject.SetActive(true);
			// GIcon.Tag selects between the exchange and needed-contribution captions; both show
			// ZhanGongDuiHuan.
			if (GIcon.Tag.ToString() == "sell")
			{
				txtSalePriceName.text = TMLocalization.Get("STR_DUIHUANZHANMENGGONGXIAN2655");
				txtSalePrice.text = goodsVO.ZhanGongDuiHuan + "";
			}
			else
			{
                txtSalePriceName.text = TMLocalization.Get("STR_SUOXUZHANMENGGONGXIAN2656");
                txtSalePrice.text = goodsVO.ZhanGongDuiHuan + "";
			}
		}

		// Whichever owner branch ran above, the sale label's visibility and text are set here from
		// PriceTwo, with the STR_SHOUJIA1296 caption.
		txtSalePrice.gameObject.SetActive(goodsVO.PriceTwo > 0);
		txtSalePrice.text = goodsVO.PriceTwo + "";

		txtSalePriceName.text = TMLocalization.Get("STR_SHOUJIA1296");
		if (TMLocalization.CurLanguage == "ru")
		{
			// Russian text moves the sibling "Sprite" of the price label to a fixed spot.
			txtSalePrice.transform.parent.Find("Sprite").localPosition = new Vector3(-52, -10, 0);
		}

		// 部分物体不显示这个
		if (goodsVO.Categoriy == 720)
		{
			m_JianDingObj.SetActive(false);
		}
		else if (ShowData.nIdentified == 0)
		{
			m_JianDingObj.SetActive(true);
			if (goodsVO != null)
			{
				m_JianDingObj.transform.GetChild(1).GetComponent<UILabel>().text = goodsVO.LieShaPrice + "";
			}
		}
		else if (ShowData.nIdentified == 1)
		{
			m_JianDingObj.SetActive(false);
		}

		// Runs last so the scroll is reset after every section has its final content and
		// visibility.
		ResetTipsScroll();
	}

}
