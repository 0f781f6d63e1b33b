/*
 * Builds the rich-text strings for the equipment tooltip's attribute sections: append, rebirth,
 * enchant, excellence, luck and suit. It also computes how many units the player can afford and
 * redraws the sale price. Most builders read a GoodsData plus config tables and concatenate NGUI
 * colour-tagged lines joined by "\n", then pass the result through ProcessStr to drop one trailing
 * newline. The suit builder also rewrites the title, number and append-level labels as a side
 * effect. IsSelfData decides whether lookups use the local player's equipment or the viewed
 * player's data (m_RoleDataEquipDta or the other-player worn list).
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using Server.Data;
using Server.Tools;
using AldaRix.Common;

public partial class GEquipTips : MonoBehaviour
{
    /// <summary>
    /// 获得追加属性
    /// </summary>
    /// <returns></returns>
    private string GetZhuijiaAttributeStr(GoodsData gd, double[] equipFields_1)
    {
        string result = string.Empty;
        string praname = string.Empty;
        int index = 0;
        // Own items use the equip record looked up for this item; when viewing someone else, the
        // cached other-player record is used, or an empty record so later reads never hit null.
        RoleEquipData redata =  UIGlobal.GetRoleEquipDataByEquipType(gd, -1,-1,-1);
        if(!IsSelfData)
        {
            if(m_RoleDataEquipDta!=null)
            {
                redata = m_RoleDataEquipDta;
            }
            else
            {
                redata = new RoleEquipData();
            }
        }
        if (redata == null)
            return ProcessStr(result);
        int maxlv = EquipManager.GetMaxZhuijiaLevelByGoodsData(gd);
        int zjlevel = Math.Min(redata.byZhuling_lv, maxlv);

        int equipaddproCount = 0;
        // Scans extended property slots 4 through 13, skipping 5, 7 and 9.
        index = 4;
        for (; index <= 13; index++)
        {
            if (index == 9 || index == 5 || index == 7)
                continue;
            praname = Global.GetLang(ExtPropIndexes.ExtPropIndexChineseNames[index]);
            double lvVale = 0;
            int showValue = (int)Math.Floor(lvVale);

            // Positive entries are laid out two per row: every even-numbered entry is preceded by
            // padding and followed by a newline. For example, entries 1 and 2 share the first row
            // and entry 3 starts the second.
            if (showValue > 0)
            {
                equipaddproCount++;
                if (equipaddproCount % 2 == 0)
                {
                    result += "        ";
                }
                result += string.Format("{0}： +[fff1d4]{1}[-]", praname, showValue);
                if (equipaddproCount % 2 == 0)
                {
                    result += "\n";
                }
            }
        }
        return ProcessStr(result);
    }


    /// <summary>
    /// 接近追求情况下 转生属性转换
    /// </summary>
    /// <returns></returns>
    private string GetZhuanshengAttributeStr(GoodsData gd, double[] equipFields_1)
    {
        string result = string.Empty;
        string praname = string.Empty;
        int index = 0;

        // Returns before ProcessStr and before touching txtZhuanshengNum, so the rebirth label
        // keeps its previous text for items without a rebirth level.
        if (gd.ChangeLifeLevForEquip <= 0)
            return result;

        //转生属性转换1次
        txtZhuanshengNum.Text = string.Format(TMLocalization.Get("STR_ZHUANSHENGSHUXINGZHUAN2660"), gd.ChangeLifeLevForEquip);

        double addrate = EquipManager.GetZhuoYueAddAttackRates(gd);
        double addradefenserate = EquipManager.GetZhuoYueAddDefenseRates(gd);

        // Visits slots 4, 6, 8 and 10 only, so equipFields_1 must have at least 11 elements.
        index = 4;
        for (; index <= 10; index += 2)
        {
            praname = Global.GetLang(ExtPropIndexes.ExtPropIndexChineseNames[index]);
            double zhuanshengvalue =  equipFields_1[index];
            double lvVale = EquipManager.GetEquipZhuanshengAddBaseValue(gd, index);

            // Slots 4 and 6 are boosted by the defense rate and slots 8 and 10 by the attack rate.
            // The bonus is truncated to int before it is added.
            if (index == 4 || index == 6)
            {
                zhuanshengvalue += (int)(addradefenserate * zhuanshengvalue);
            }
            else if (index == 8 || index == 10)
            {
                zhuanshengvalue += (int)(addrate * zhuanshengvalue);
            }

            // Worked example: a base of 100 with an attack rate of 0.25 becomes 125; with lvVale
            // 1.5 that is 187.5, floored to 187. A line is emitted only when the result is at
            // least 1.
            int showValue = (int)Math.Floor(zhuanshengvalue * lvVale);
            if (showValue > 0)
            {
                result += string.Format("{0}： +{1}", praname, showValue);
                result += "\n";
            }
        }
        return ProcessStr(result);
    }


    /// <summary>
    /// 获取技能属性
    /// </summary>
    /// <returns></returns>
    private string GetAddSkillAttributeStr(GoodsData gd)
    {
        string result = string.Empty;

        // Property enchants return the formatted prop text only when the enchant goods config
        // exists. Skill enchants return the skill description. Any other type, or a missing
        // config, yields an empty string. This result is not passed through ProcessStr.
        if (gd.FuMoType == (int)FuMoTypeEnum.PROP)
        {
            GoodVO quipvo = ConfigVO<GoodVO>.Instance.GetData()[gd.FuMoGoodsID];
            result = GoodsManager.GetFuMoZhuoYuePropStr(gd.FuMoTypeID, gd.FuMoTypeValue);
            if (quipvo != null)
            {
                return result;
            }
        }
        else if (gd.FuMoType == (int)FuMoTypeEnum.SKILL)
        {
            var vo = ConfigVO<MagicInfoVO>.Instance.GetData(gd.FuMoTypeID);
            if (vo != null)
            {
                return vo.Description;
            }
        }
       
        return string.Empty;
    }

    private string GetZhuoyueAttributeStr(GoodsData gd)
    {
        string result = string.Empty;
        string quipnameo = string.Empty;
        GoodVO quipvo = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);
        
        // With no excellence data, only category 9 goods whose Id is 0 or less get a placeholder
        // text; everything else returns empty.
        if (gd.ExcellenceDic == null)
        {
            if(quipvo!=null&& quipvo.Categoriy==9&&gd.Id<=0)
            {
                result = TMLocalization.Get("STR_TIANFUSHUXINGHUIGEN2661");
            }
            return result;
        }
        // Copies the dictionary into a list so entries can be ordered by the ID decoded from each
        // store key, giving a stable display order.
        List<KeyValuePair<long, double>> excellenceList = new List<KeyValuePair<long, double>>(gd.ExcellenceDic);
        excellenceList.Sort((s1, s2) =>
        {
            int pos1 = GoodsManager.GetIDByStoreKey(s1.Key);
            int pos2 = GoodsManager.GetIDByStoreKey(s2.Key);

            return pos1.CompareTo(pos2);
        });
    
        var itor =  excellenceList.GetEnumerator();
        while (itor.MoveNext())
        {
            var kvp = itor.Current;
            double planter = 0;
            // Category 9 goods treat the raw key as a RoleTipVO id and use the pet formatter.
            // Other goods pass the decoded ID and the excellent-prop key to the regular formatter.
            if (quipvo != null && quipvo.Categoriy == 9)
            {
                RoleTipVO rtvo = ConfigVO<RoleTipVO>.Instance.GetData((int)kvp.Key);
                if (rtvo != null)
                {
                     quipnameo = GoodsManager.GetPetZhuoyuePropStrWithColor(rtvo.ID,
                        kvp.Value + planter, gd.Jewellist);
                }
            }
            else
            {
                quipnameo = GoodsManager.GetZhuoyuePropStrWithColor(GoodsManager.GetIDByStoreKey(kvp.Key),
               kvp.Value + planter, GoodsManager.GetExcellentPropKey(kvp.Key));
            }
     
           
            if (!string.IsNullOrEmpty(quipnameo))
            {
                result += quipnameo;
                result += "\n";
            }
        }
     
        return ProcessStr(result);
    }

    /// <summary>
    /// 装备幸运属性
    /// </summary>
    /// <param name="gd"></param>
    /// <returns></returns>
    private string GetXingyunAttributeStr(GoodsData gd)
    {
        string result = string.Empty;
        if (gd.Lucky <= 0)
            return result;

        string paramValue = ConfigSystemParam.GetSystemParamByName("EquipLucky",true);

        if (string.IsNullOrEmpty(paramValue))
            return result;

        // The EquipLucky parameter must split into exactly three comma-separated fields. The first
        // is a RoleTipVO id and the second the bonus value; int.Parse and float.Parse throw on
        // malformed text.
        string[] proVaules = paramValue.Split(',');

        if (proVaules == null || proVaules.Length != 3)
            return result;

        RoleTipVO rvo = ConfigVO<RoleTipVO>.Instance.GetData(int.Parse(proVaules[0]));

        if (rvo == null)
            return result;

        string proName = rvo.Name;
        float proValue = float.Parse(proVaules[1]);
        // Numeric types show the value truncated to int. Other types are shown as a percentage,
        // for example 0.05 becomes 5%.
        if (rvo.Type == (int)RoleTipEnum.ROLETIP_VALUE_TYPE_NUM)
        {
            result += string.Format("[58AEFF]{0}  {1}[-]", proName, (int)proValue);
        }
        else
        {
            result += string.Format("[58AEFF]{0}  {1}%[-]", proName, proValue * 100);
        }
      
        result += "\n";

        return ProcessStr(result);
    }



    /// <summary>
    /// 获取套装介绍
    /// </summary>
    public string GetTaoZhuangInfoProsStr(GoodsData data)
    {
        string result = string.Empty;

        if (data == null)
        {
            return result;
        }

        GoodVO gvo = ConfigVO<GoodVO>.Instance.GetData(data.GoodsID);

        // A SuitGroup of -1 marks goods that belong to no suit, which yields an empty string.
        if (gvo == null|| gvo.SuitGroup == -1)
        {
            return result;
        }
        //套装名
        result = gvo.SuitStory;
        return result;
    }

  
    /// <summary>
    /// 获去套装属性字符串
    /// </summary>
    /// <returns></returns>
    public string GetTaoZhuangPropsStr(GoodsData goodsData)
    {
        string result = String.Empty;

        if (goodsData == null)
        {
            return result;
        }

        GoodVO gvo = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);

        if (gvo == null || gvo.SuitGroup == -1)
        {
            return result;
        }

        //套装组加成属性
        ListView<EquipSuitVO> suitList = EquipSuitVO.GetEquipSuitList(gvo.SuitGroup);

        //最后一个加成数，肯定最多
        if (suitList != null && suitList.Count > 0)
        {
            // The last tier's Count is taken as the full set size; the title caps the worn count
            // at this number.
            int maxIndex = suitList[suitList.Count - 1].Count;

            //获取身上穿的装备
            Dictionary<long, GoodsData> gdDict = null;
            // Chooses which worn set to count against: the local player's mount equipment, their
            // regular equipment, or the other player's worn items.
            if (IsSelfData)
            {
                if (EquipManager.IsMountEquip(goodsData))//如果是坐骑装备
                {
                    gdDict = GoodsManager.GetMountUsingGoodsDataList();
                }
                else
                {
                    gdDict = GoodsManager.GetUsingGoodsDataList();
                }
            }
            else
            {
                //他人数据
                gdDict = GoodsManager.GetOtherUsingGoodsDataList();
            }

            if (gdDict == null)
            {
                gdDict = new Dictionary<long, GoodsData>();
            }

            var itor = gdDict.GetEnumerator();

            int suitCount = 0;

            while (itor.MoveNext())
            {
                GoodVO cvo = ConfigVO<GoodVO>.Instance.GetData(itor.Current.Value.GoodsID);

                // Every worn item whose config shares this item's SuitGroup counts toward the set,
                // including the item itself when worn.
                if (gvo.SuitGroup == cvo.SuitGroup)
                {
                    suitCount++;
                }
            }
            //套装名
            txtTaoZhuangTitle.text = string.Format("[ " + suitList[0].Name+ TMLocalization.Get("STR_TAOZHUANG2662"), suitCount <= maxIndex ? suitCount : maxIndex, maxIndex);

            string col = string.Empty;
            // Quality picks the colour tag for the suit title. Qualities not listed leave col
            // empty, so the title is drawn uncoloured.
            switch((GoodsQualityEnum)gvo.GoodsQuality)
            {
                case  GoodsQualityEnum.WHITE:
                    col = "[d2daf1]";
                    break;
                case GoodsQualityEnum.GREEN:
                    col = "[88f2a6]";
                    break;
                case GoodsQualityEnum.BLUE:
                    col = "[89c1f5]";
                    break;
                case GoodsQualityEnum.PURPLE:
                    col = "[c982f8]";
                    break;
                case GoodsQualityEnum.GOLD:
                    col = "[ffc259]";
                    break;
                case GoodsQualityEnum.ORANGE:
                    col = "[ff77ac]";
                    break;
            }
            // The item name and number already in txtTitle and txtNum move to the secondary labels
            // at y 337, so the suit name can take the main title line at y 359.
            string np = txtTitle.text;

            string type = string.Empty;
            if (suitList != null && suitList.Count > 0)
            {
                int suitnametype = suitList[0].SuitNameType;
                if (suitnametype >= 0)
                {
                    type += "(" + GetTaoZhuangZiDuan(suitnametype) + ")";
                }
            }
            if(string.IsNullOrEmpty(type))
                txtTitle.text = col + suitList[0].Name + gvo.SuitName + "[-]";
            else
                txtTitle.text = col + suitList[0].Name + gvo.SuitName + type + "[-]";
            txtTitle.transform.localPosition = new Vector3(-122.0f, 359f, 0f);
            txtTitle.FontSize = 19;

            txtTitle1.transform.localPosition = new Vector3(-122.0f, 337f, 0f);
            txtNum1.transform.localPosition = new Vector3(txtNum1.transform.localPosition.x, 337f, 0f);
            txtTitle1.FontSize = 22;
            txtTitle1.text = np;
            txtTitle.GetComponent<UILabel>().renderStyle = UILabel.RenderStyle.Normal;
            txtTitle1.GetComponent<UILabel>().renderStyle = UILabel.RenderStyle.Outline;
            string tex = txtNum.text;
            txtNum1.text = tex;
            txtNum.text = string.Empty;
            // The append level is likewise moved from txtZhuiJiaLv to txtZhuiJiaLv1 when that
            // label exists.
            if (goodsData.AppendPropLev > 0)
            {
                txtZhuiJiaLv.text = string.Empty;
                if (txtZhuiJiaLv1 != null)
                {
                    txtZhuiJiaLv1.transform.localPosition = new Vector3(txtZhuiJiaLv1.transform.localPosition.x, 337f, 0f);
                    txtZhuiJiaLv1.text = TMLocalization.Get("STR_ZHUI2644") +goodsData.AppendPropLev;
                }
                 
            }

            string propStr = string.Empty;
            // Each tier is formatted against the same worn count, so tiers already reached are
            // coloured differently from locked ones.
            for (int i = 0; i < suitList.Count; i++)
            {
                propStr += GetFormatPropsStr(suitList[i], suitCount);
            }

            result += propStr;
        }
        return ProcessStr(result);
    }

    private bool IsExistByGoodsID(Dictionary<long, GoodsData> dict, int goodsID, bool isALl, ref int allCount)
    {
        if (dict == null)
        {
            return false;
        }

        var itor = dict.GetEnumerator();

        while (itor.MoveNext())
        {
            GoodsData gd = itor.Current.Value;

            if (gd.GoodsID == goodsID)
            {
                // In single mode it returns on the first match. In count mode it adds every match
                // to allCount, which accumulates onto the caller's value. Count mode returns true
                // whenever allCount ends above zero, even if the incoming value alone made it
                // positive.
                if (!isALl)
                {
                    return true;
                }
                else
                {
                    allCount++;
                }
            }
        }

        if (allCount > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 格式化套装属性串
    /// </summary>
    /// <param name="vo"></param>
    /// <returns></returns>
    private string GetFormatPropsStr(EquipSuitVO vo, int suitCount)
    {
        string result = string.Empty;

        if (vo == null)
        {
            return result;
        }
        // Property holds entries separated by '|', each written as "field,value". When the field
        // resolves to a RoleTipVO, a value after the comma is required.
        string[] propsArr = vo.Property.Split('|');
        string color = string.Empty;
        string numcolor = string.Empty;
        if (propsArr != null)
        {
            for (int i = 0; i < propsArr.Length; i++)
            {
                string[] kv = propsArr[i].Split(',');
                if (kv != null)
                {
                    int voCount = vo.Count;
                    // Tiers whose Count exceeds the worn suitCount are drawn grey (8e8e8f);
                    // reached tiers are drawn gold (cea76b).
                    color = suitCount < voCount ? "8e8e8f" : "cea76b";
                    numcolor = suitCount < voCount ? "8e8e8f" : "cea76b";
                    // The tier header, built from the tier's piece count, is appended once per
                    // property entry, not once per tier.
                    result += Global.GetColorStringForNGUIText(color, Global.GetLang(string.Format(TMLocalization.Get("STR_JIAN103"), voCount)));
                    RoleTipVO rvo = RoleTipVO.GetVoByZiDuan(kv[0]);
                    if (rvo != null)
                    {
                        string value = kv[1].Trim();
                        // Type 0 values are ratios shown as percentages, for example "0.1" becomes
                        // "10%". Other types show the raw trimmed text.
                        if (rvo.Type == 0)
                        {
                            float cent = float.Parse(value);
                            value = (cent * 100) + "%";
                        }
                        result += Global.GetColorStringForNGUIText(color, string.Format("{0}:", rvo.Name), numcolor, value);
                        result += "\n";
                    }
                }
            }
        }        
        return result;
    }

    /// <summary>
    /// 获取最大出售的大小
    /// </summary>
    /// <param name="goodsPriceUnit"></param>
    /// <param name="price"></param>
    /// <returns></returns>
    private int GetMaxBuyNum(int goodsPriceUnit, int price)
    {
        long own = 0;

        // Maps the price unit to the player's balance in that currency. An unrecognised unit
        // leaves the balance at 0, so the result is 0.
        if (goodsPriceUnit == (int)GoodsPriceType.yinliang)
        {
            own = Global.Data.roleData.YinLiang;
        }
        else if (goodsPriceUnit == (int)GoodsPriceType.zijin)
        {
            own = Global.GetRoleOwnNumByMoneyType((int)MoneyTypes.TongQian);
        }
        else if (goodsPriceUnit == (int)GoodsPriceType.yuanbao)
        {
            own = Global.Data.roleData.UserMoney;
        }
        else if (goodsPriceUnit == (int)GoodsPriceType.jinbi)
        {
            own = Global.Data.roleData.Gold;
        }
        else if (goodsPriceUnit == (int)GoodsPriceType.tiaojiang)
        {
            own = Global.Data.roleData.Money1;
        }
        else if(goodsPriceUnit == (int)GoodsPriceType.furongjin)
        {
            own = Global.GetRoleCommonUseParamsValue(11);
        }
        else if (goodsPriceUnit == (int)GoodsPriceType.bangong)
        {
            own = Global.Data.roleData.BangGong;
        }
        else if (goodsPriceUnit == (int)GoodsPriceType.yaobi)
        {
            own = Global.GetRoleCommonUseParamsValue(0);
        }
        else if (goodsPriceUnit == (int)GoodsPriceType.huanyuanbi)
        {
            own = Global.GetRoleCommonUseParamsValue(18);
        }
		else if (goodsPriceUnit == (int)GoodsPriceType.zhanhun)
        {
            own = Global.Data.roleData.ZhanHunMoney;
        }
        else if (goodsPriceUnit == (int)GoodsPriceType.sprite)
        {
            own = Global.Data.roleData.SpriteMoney;
        }
        else if (goodsPriceUnit == (int)GoodsPriceType.brave)
        {
            own = Global.Data.roleData.BraveMoney;
        }
        else if (goodsPriceUnit == (int)GoodsPriceType.hunjing)
        {
            own = Global.Data.roleData.HunJingMoney;
        }
        else if (goodsPriceUnit == (int)GoodsPriceType.luck)
        {
            own = Global.Data.roleData.LuckMoney;
        }

        if (price <= 0)
            return 0;

        // Integer division floors the count, for example a balance of 1050 at price 100 gives 10.
        // A price of 0 or less returns 0 before dividing.
        return (int)(own / price);
    }

    /// <summary>
    /// 刷新出售的价格
    /// </summary>
	private void RefreshPrice()
	{
        // The total turns red (9e2d1e) when the requested quantity exceeds what the player can
        // afford.
        string numnoho= BuyNum > MaxBuyNum ? "9e2d1e" : "fff1d4";
        string richText = Global.GetColorStringForNGUIText("C39550", string.Empty, numnoho, BuyOnePrice * BuyNum);
		txtSalePrice.Text = richText;
		IconSprite.spriteName = GoodIconTip.PriceIconUnits[PriceTypeIndex];

        // The currency icon is placed 10 units past the right edge of the price label, so it
        // follows the text width.
        IconSprite.transform.localPosition = new Vector3(txtSalePrice.transform.localPosition.x + txtSalePrice.Label.width + 10f, -8f, 0f);
        // In Russian, the sibling "Sprite" under the price label's parent is moved to a fixed
        // position.
        if (TMLocalization.CurLanguage == "ru")
        {
            txtSalePrice.transform.parent.Find("Sprite").localPosition = new Vector3(-52f, -10f, 0f);
        }
	}

    private string ProcessStr(string str)
    {
        // Removes only one trailing newline, so "a\n\n" becomes "a\n". Empty input is returned
        // unchanged.
        if (str.Length > 0 && str.Substring(str.Length - 1) == "\n")
        {
            str = str.Substring(0, str.Length - 1);
        }
        return str;
    }

    /// <summary>
    /// 数字转换为中文
    /// </summary>
    /// <param name="num"></param>
    public static string GetChineseNum(int num)
    {
        string chinese = string.Empty;
        // ChineseNum is indexed by digit, with index 10 used as the tens marker. For 25: tenNum 2
        // gives ChineseNum[2] and ChineseNum[10], then ChineseNum[5] follows.
        int tenNum = num / 10;

        //首先解决十位的问题
        if (tenNum > 1)
        {
            chinese += string.Format("{0}{1}", ChineseNum[tenNum], ChineseNum[10]);
        }
        else if (tenNum == 1)
        {
            // A tens digit of exactly 1 emits only the tens marker, so 10 to 19 start with it
            // alone.
            chinese += string.Format("{0}", ChineseNum[10]);
        }

        //解决十位之后的个数问题
        int madd = num % 10;
        // A zero units digit adds nothing, so 20 ends after the tens marker and 0 returns an empty
        // string. Negative inputs give a non-positive remainder, so they add no units digit
        // either.
        if (madd > 0)
        {
            chinese += ChineseNum[madd];
        }

        return chinese;
    }


}
