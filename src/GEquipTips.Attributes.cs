/*
 * Fills in an equipment tooltip built with NGUI: the inscription item's properties and level, the
 * identification, excellence and gem-socket sections, the base-attribute text with its forge
 * bonuses, the forge-only bonus list, smelting attributes and the forge star bar.
 * GetBaseAttributeStr sets the star bar through setStarProgressBar, which draws the front and back
 * star rows with setStarColor and setStarBackColor. GetQiangHuaStr builds its text from the
 * dictionary GetQiangHuaProp returns. Several methods share instance state: baseDir,
 * myBaseAttribute, rongLianDir and LevelUpXmlData are replaced or cleared on each call, and
 * callers read them afterwards.
 */
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using Server;
using Server.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GEquipTips : MonoBehaviour
{
	/// <summary>
	/// 设置强化属性值
	/// </summary>
	public void SetElementProp(GoodsData goodsData)
	{
		// With no item data the method returns at once and leaves every label as it was.
		if(goodsData == null)
		{
			return;
		}
		
		// 属性
		GoodVO equipVO = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
		// An item with no GoodVO config entry updates nothing.
		if(equipVO == null)
		{
			return;
		}

		// 属性种类
		if (equipVO.Categoriy >= 350 && equipVO.Categoriy <= 369 && goodsData.Forge_level <= 0)
		{
			// Items in categories 350 to 369 with no forge level are raised to level 1. This
			// changes the caller's GoodsData itself. Example: category 355 at level 0 is looked up
			// and labelled as level 1.
			goodsData.Forge_level = 1;
		}
		
		// 铭文工坊转换
		ElementsHeartPropertyVO data = ElementsHeartPropertyVO.GetDataByID(goodsData.GoodsID, goodsData.Forge_level);
		// 铭文灵需不显示
		if (equipVO.Strength < 0 && equipVO.Dexterity < 0 && equipVO.Intelligence < 0 && equipVO.Constitution < 0)
		{
			// When all four requirement values are negative, the use-limit block is hidden and the
			// property list moves up into its space. The two-argument Vector3 constructor sets z
			// to 0.
			uselimit.SetActive(false);
			
			// 上移组件
			PropsList.transform.localPosition = new Vector3(PropsList.transform.localPosition.x, 262);
			
			// 属性列表开启
			UITable table = PropsList.GetComponent<UITable>();
			// The UITable component may be absent. keepWithinPanel is only set when it exists.
			if (table != null)
			{
				table.keepWithinPanel = true;
			}
		}
		
		// 铭文等级
		if (goodsData.Forge_level <= 0)
		{
			// A level of 0 or below clears the level label instead of showing "0".
			txtNum.text = string.Empty;
		}
		else
        {
			// The label is the number followed by a localized suffix. In multi-language mode it is
			// replaced with a localized format string that takes the level as {0}.
			txtNum.text = goodsData.Forge_level + TMLocalization.Get("STR_JI477");
            if(Context.IsMultiLanguage)
            {
                txtNum.text = string.Format( TMLocalization.Get("STR_JI1986"), goodsData.Forge_level);
            }
		}
		
		if (data != null)
        {
            // Both strings are compared with string.Empty. The list is built only when both are
            // non-empty, otherwise the base block is hidden.
            if (data.PropertyID != string.Empty && data.Property != string.Empty)
            {
                int totalcount = 0;
                // 属性列表
                string[] PropertyValue = data.PropertyID.Split('|');
                // The two pipe-separated lists are parallel, so entry i of the IDs pairs with
                // entry i of the values. Example: "5|9" and "10|20" give two lines, property 5 +10
                // and property 9 +20.
                string[] ShuXingsValue = data.Property.Split('|');
                string propValue = string.Empty;
                
                for (int i = 0; i < PropertyValue.Length; i++)
				{
                    // Each entry is "name|+value", each part wrapped in an NGUI color tag. The '|'
                    // separates name from value, the same separator GetBaseAttributeStr emits.
                    propValue += string.Format("{0}|{1}",
                        "[8DACC8]" + MingWenLogic.GetPropertyName(Convert.ToInt32(PropertyValue[i])) + "[-]",
                        "[ffffff]" + "+" + SetMingWenPropTxt(Convert.ToInt32(PropertyValue[i]), double.Parse(ShuXingsValue[i])));
                    
                    // totalcount always equals i, so a newline goes between entries but not after
                    // the last one. Three entries give two newlines.
                    if (totalcount < PropertyValue.Length - 1)
                    {
                        propValue += '\n';  
                    }
                    totalcount ++;
                }
                this.UpdateBaseicProperUI(txtBaseValue, propValue);
            }
            else
            {
                // Without property data the whole base-property block is hidden rather than left
                // empty.
                PropsBase.SetActive(false);
            }
            
            // 战力
            txtZhandouli.text = data.ZhanLi.ToString();
        }
    }

    /// <summary>
    /// Maps type 1, 2 or 3 to its localized string. Any other type gives an empty string.
    /// </summary>
    private String GetTaoZhuangZiDuan(int type)
    {
        if (type == 1)
            return TMLocalization.Get("STR_GONG2657");
        if (type == 2)
            return TMLocalization.Get("STR_XUE2658");
        if (type == 3)
            return TMLocalization.Get("STR_FANG2659");
        return string.Empty;
    }

    /// <summary>
    /// Rebuilds LevelUpXmlData from RongLianLevelupVO.dict. The outer key is the dict key, and the
    /// inner dictionary maps each item ID to its RongLian value as a float.
    /// </summary>
    private void GetXMLData()
    {
        // The field is replaced before the null check, so a missing source leaves it empty instead
        // of stale.
        LevelUpXmlData = new Dictionary<int, Dictionary<int, float>>();
        Dictionary<int, System.Collections.Generic.List<RongLianLevelupItemVO>> dic = RongLianLevelupVO.dict;


        if (dic == null)
            return;

        foreach (KeyValuePair<Int32, System.Collections.Generic.List<RongLianLevelupItemVO>> item in dic)
        {
            Dictionary<int, float> temDir = new Dictionary<int, float>();
            for (int i = 0; i < item.Value.Count; i++)
            {
                // IDs within one list must be unique, because Dictionary.Add throws on a duplicate
                // key.
                temDir.Add(item.Value[i].ID, (float)item.Value[i].RongLian);
            }
            LevelUpXmlData.Add(item.Key, temDir);
        }
    }

    /// <summary>
    /// Redraws the parts of the tooltip that depend on ShowData after an identification change, in
    /// this order: power, excellence text, wear button, identify object, gem sockets, layout, then
    /// the back layer.
    /// </summary>
    public void RefreshJianDingState()
    {
        if (ShowData == null)
            return;

        //战斗力
        txtZhandouli.text = (int)GoodsManager.GetEquipZhanLi(ShowData, this.IsSelfData) + string.Empty;

        //卓越属性
        txtZhuoyueValue.Text = this.GetZhuoyueAttributeStr(ShowData);
        GoodVO gd = ConfigVO<GoodVO>.Instance.GetData(ShowData.GoodsID);
        // The excellence title is set only when there is excellence text. Pets and mounts use a
        // different title key from other items.
        if (string.Empty != txtZhuoyueValue.Text)
        {
            if (gd.Categoriy == (int)ItemCategory.PET || gd.Categoriy == (int)ItemCategory.MOUNT)
            {
                txtZhuoyueName.Text = TMLocalization.Get("STR_TIANFUSHUXING2645");
            }
            else
            {
                txtZhuoyueName.Text = TMLocalization.Get("STR_Tips_AttributeZhuoYue");
            }
        }

        //宠物散件,坐骑不显示培戴  剑灵精华
        NGUITools.SetActive(BtnPeiDai.gameObject, (gd.Categoriy != (int)ItemCategory.PET && gd.Categoriy != (int)ItemCategory.MOUNT && ShowData.nIdentified == 1 && ((gd.ToOccupation != Occupation.None && (int)gd.ToOccupation == Global.Data.roleData.Occupation) || gd.ToOccupation == Occupation.None)));

        // Identified items (state 1) hide the identify object.
        if (ShowData.nIdentified == 1)
        {
            m_JianDingObj.SetActive(false);
        }

        // The Menus table is repositioned after button visibility changes so the remaining buttons
        // close up.
        UITable table = this.Menus.GetComponent<UITable>();
        if (table != null)
        {
            table.Reposition();
        }

        //处理未鉴定物品属性表现UI处理
        if (ShowData.nIdentified == 0)
        {
            // Unidentified items (state 0) always show the excellence section, with a localized
            // placeholder as its value.
            PropsZhuoyue.SetActive(true);
            txtZhuoyueValue.text = TMLocalization.Get("STR_WEIJIANDING2646");
        }
        else if (ShowData.nIdentified == 1)
        {
            // Identified items show the section only when excellence text exists. Any other state
            // leaves its visibility untouched.
            PropsZhuoyue.SetActive(string.IsNullOrEmpty(txtZhuoyueValue.Text) ? false : true);
        }
		
		// 宝石
		txtBaoShiValue.text = string.Empty;
		// Each value below 10 is read as a socket state (an empty but unlocked socket), and each
		// value of 10 or more as a gem ID passed to GetBaoShiDataByID.
		Dictionary<int, Int64> baoshiInfo = GoodsManager.GetBaoShiInfo(ShowData);
		if (this.baoShiTable != null)
		{
			// 重置状态
			foreach (Transform trans in this.baoShiTable.GetChildList())
			{
				// Every slot is hidden first, so slots from a previously shown item do not remain.
				// Only slots filled below are shown again.
				trans.gameObject.SetActive(false);
			}
            
			// Pets never show gems, but the reset above still runs, so all of their slots stay
			// hidden.
			if (baoshiInfo != null && baoshiInfo.Count > 0 && gd.Categoriy != (Int32)ItemCategory.PET)
            {
                var ele = baoshiInfo.GetEnumerator();
                // index counts filled slots. Slots are addressed by child position, so the table
                // needs at least as many children as there are shown entries.
                int index = 0;
                while (ele.MoveNext())
                {
                    // 宝石
                    if (ele.Current.Value < 10)
                    {
                        string spriteName = string.Empty;
                        // Each unlocked socket colour maps to its own sprite. Any other state
                        // below 10 leaves the sprite name empty.
                        switch(ele.Current.Value)
                        {
                            case (Int32)eMagicCellState.UnlockGreen:
                                spriteName = "BaoShiCaoWei_Lv_Xiao";
                                break;
                            case (Int32)eMagicCellState.UnlockBrown:
                                spriteName = "BaoShiCaoWei_Hong_Lv";
                                break;
                            case (Int32)eMagicCellState.UnlockSilvery:
                                spriteName = "BaoShiCaoWei_Lan_Xiao";
                                break;
                            case (Int32)eMagicCellState.UnlockGlod: 
                                spriteName = "BaoShiCaoWei_Huang_Xiao";
                                break;
                            default:
                                break;
                        }

                        // Each slot follows a fixed child layout: child 0 is the socket sprite,
                        // child 1 the attribute label, child 2 the network icon, plus a child
                        // named "BaoShiName".
                        this.baoShiTable.transform.GetChild(index).GetChild(0).GetComponent<UISprite>().spriteName = spriteName;
                        this.baoShiTable.transform.GetChild(index).GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
                        
                        // An empty socket has no attribute text, and its name label shows a
                        // localized placeholder.
                        this.baoShiTable.transform.GetChild(index).GetChild(1).GetComponent<UILabel>().text = string.Empty;
                        this.baoShiTable.transform.GetChild(index).FindChild("BaoShiName").GetComponent<UILabel>().text = TMLocalization.Get("STR_WEIXIANGQIAN2654"); 
                    }
                    else
                    {
                        GoodsData gd2 = GoodsManager.GetBaoShiDataByID(ele.Current.Value, IsSelfData);
                        if(gd2 == null)
                        {
                            // A gem whose data is missing is skipped without incrementing index or
                            // activating the slot. The next gem then reuses that same child.
                            continue;
                        }
                        GoodVO gd3 = ConfigVO<GoodVO>.Instance.GetData(gd2.GoodsID);

                        // The icon URL is built from the gem's IconCode, and the image is sized 77
                        // by 77.
                        string url = string.Format("NetImages/GameRes/MU2Images/Goods/{0}.png", gd3.IconCode);
                        this.baoShiTable.transform.GetChild(index).GetChild(2).GetComponent<ShowNetImage>().URL = url;
                        this.baoShiTable.transform.GetChild(index).GetChild(2).GetComponent<ShowNetImage>().Width = 77;
                        this.baoShiTable.transform.GetChild(index).GetChild(2).GetComponent<ShowNetImage>().Height = 77;

                        string proName = string.Empty; string proValue = string.Empty; string addName = string.Empty; string addValue = string.Empty;
                        BaoShiEquipUILogic.GetOneAttribVal(gd2.GoodsID, out proName, out proValue, out addName, out addValue);
                        // The label shows the attribute name, then its value inside a color tag.
                        this.baoShiTable.transform.GetChild(index).GetChild(1).GetComponent<UILabel>().text = (proName + " " + "[83f198]" + proValue + "[-]");
                        this.baoShiTable.transform.GetChild(index).FindChild("BaoShiName").GetComponent<UILabel>().text = gd3.Title;
                    }

                    // The attribute label is placed at (182, 6, 0) for both empty and filled
                    // sockets before the slot is shown.
                    this.baoShiTable.transform.GetChild(index).GetChild(1).localPosition = new Vector3(182, 6, 0);
                    this.baoShiTable.transform.GetChild(index).gameObject.SetActive(true);

                    index++;
                }

                // The table is repositioned after activation so that hidden slots leave no gaps.
                this.baoShiTable.Reposition();
            }

            // PropsList is repositioned whenever the gem table exists, including for pets.
            this.PropsList.Reposition();
        }
        // The grid holding the wear button is repositioned, since that button may have just been
        // shown or hidden.
        UIGrid parentTable = BtnPeiDai.transform.parent.gameObject.GetComponent<UIGrid>();
        if (parentTable != null)
        {
            parentTable.Reposition();
        }
		
        //关闭base层
        this.CloseBak();
        // The back layer is closed and then added again, in that order, at the end of every
        // refresh that passes the ShowData check.
        this.AddBak(true);
    }

    /// <summary>
    /// Clears the shared rongLianDir, then builds a map from RongLianVO ID to XiShu. The item's
    /// XiLian value is looked up in that map. When found, RongLianLevel times its coefficient is
    /// passed to GoodsManager. Example: level 5 with coefficient 0.2 gives 1.0.
    /// </summary>
    public Dictionary<Int32, Double> GetRongLiangAttributeDir(GoodsData gd)
    {
        if (rongLianDir != null)
        {
            rongLianDir.Clear();
        }

        double[] equipFields_1 = GoodVOLogic.GetGoodsEquipPropsDoubleList(gd.GoodsID);

        Dictionary<int, float> rongLianValue = new Dictionary<int, float>();
        ListView<RongLianVO> rongLianConfig = RongLianVO.GetAllData();
        // Without config, the method returns the just-cleared dictionary, or null if none existed.
        if (rongLianConfig == null)            
           return rongLianDir;
        
        for (int i = 0; i < rongLianConfig.Count; i++)
        {
            int key = rongLianConfig[i].ID;
            float value = rongLianConfig[i].XiShu;

            // Duplicate RongLianVO IDs would make Dictionary.Add throw.
            rongLianValue.Add(key, value);
        }
        var config = ConfigVO<GoodVO>.Instance.GetData();
        var xilian = config[gd.GoodsID].XiLian;
        if (rongLianValue != null && rongLianValue.Count > 0 && rongLianValue.ContainsKey(xilian))
        {
            float addrongLian = gd.RongLianLevel * rongLianValue[xilian];
            rongLianDir = GoodsManager.GetRongLianAttributeDir(gd, equipFields_1, addrongLian);
        }
        // If XiLian is not in the map, the returned dictionary is the cleared previous one, not a
        // new result.
        return rongLianDir;
    }

    private string GetBaseAttributeStr(GoodsData gd, double[] equipFields_1, int categoriy = -1, bool isShowQianghua = true)
    {
        // Set to true regardless of the argument, so the forge-bonus format is used whenever sta
        // is positive.
        isShowQianghua = true;

        if (baseDir != null)
        {
            baseDir.Clear();
        }

        // baseDir is replaced by a fresh dictionary on every call, so each index can be added once
        // without collision. Its keys are property indexes and its values the displayed base
        // integers, without forge bonuses.
        baseDir = new Dictionary<int, int>();
        string abc = string.Empty;
        string propname = string.Empty;
        int loop = 0;
        // The awakening rate multiplies every base value. Without item data it stays 1.
        double aptitude = 1;
        if (gd != null)
        {
            aptitude = EquipJueXingVO.GetRateByLevel(gd.EquipAwakeLevel);
        }
		
        // 宠物|坐骑灵石
        if (categoriy > 6 && categoriy <= 10)
        {
            //宠物与坐骑显示进级状态，不显示强化条
            QianghuaProgressBar.gameObject.SetActive(false);
            //宠物进度条值设定
            if (categoriy == (int)ItemCategory.PET && petSlider != null && gd != null)
            {
                // 1f forces floating-point division. Example: AppendPropLev 3 with MaxStarLevel 10
                // sets the slider to 0.3.
                petSlider.value = 1f * gd.AppendPropLev / PetStarVO.MaxStarLevel;
            }

        }
        else
        {
            // Categories other than 7 to 10 show the forge bar.
            QianghuaProgressBar.gameObject.SetActive(true);
        }

        if (gd == null)
        {
            // With no item data, the bar visibility above is still applied, but the text and
            // baseDir stay empty.
            return string.Empty;
        }
        GoodVO goodconfig = ConfigVO<GoodVO>.Instance.GetData(gd.GoodsID);


        // A forge level of 0 or more drives the bar. A negative level shows 0 stars, and only if
        // the bar is visible.
        if (gd != null && gd.Forge_level >= 0)
        {
            // 强化进度条
            setStarProgressBar(gd.Forge_level, GoodsManager.GetMaxQiangHuaLevel(goodconfig.GoodsQuality));
        }
        else if (QianghuaProgressBar.gameObject.activeSelf)
        {
            setStarProgressBar(0, GoodsManager.GetMaxQiangHuaLevel(goodconfig.GoodsQuality));
        }

        // myBaseAttribute is rebuilt alongside abc. It holds plain "name： value" lines, while abc
        // holds colour-tagged "name|value" lines.
        myBaseAttribute = string.Empty;//记录配戴属性  
        // gongfajia applies to pairs 7/8, 9/10 and 47/48 and to index 13. shuxingjia applies to
        // pairs 3/4 and 5/6.
        double gongfajia = EquipManager.GetZhuoYueAddAttackRates(gd);
        double shuxingjia = EquipManager.GetZhuoYueAddRates(gd);
        // loop takes the values 1, 3, 5, 7 and 9. Index 1 is a single percentage. Each other value
        // pairs loop with loop+1 as a minimum–maximum range shown under loop's name.
        for (loop = 1; loop <= 10; loop += 2)
        {            
            propname = Global.GetLang(ExtPropIndexes.ExtPropIndexChineseNames[loop]);
            if (loop == 1)
            {
                if (equipFields_1[(loop)] != 0)
                {
                    // The value is scaled to a percentage and truncated. Example: 0.15 with
                    // aptitude 1 shows 15%.
                    abc += string.Format("{0}|[ffffff]{1}%[-]", propname, (int)(equipFields_1[(loop)] * 100 * aptitude));
                    baseDir.Add(loop, (int)(equipFields_1[loop] * 100 * aptitude));
                    abc += "\n";
                    this.myBaseAttribute += string.Format("{0}： {1}%", propname, (int)(equipFields_1[(loop)] * 100 * aptitude));
                    this.myBaseAttribute += "\n";
                }
            }
            else
            {
                int i1 = loop;
                int i2 = loop + 1;

                // A pair is shown when either side is non-zero.
                if (equipFields_1[i1] != 0 || equipFields_1[i2] != 0)
                {
                    double _value = equipFields_1[i1] * aptitude;
                    double _value2 = equipFields_1[i2] * aptitude;

                    if (loop == 3 || loop == 5)
                    {
                        // The rate raises both ends proportionally. Example: 100 with a rate of
                        // 0.1 becomes 110.
                        _value += shuxingjia * _value;
                        _value2 += shuxingjia * _value2;
                    }
                    else if (loop == 7 || loop == 9)
                    {
                        _value += gongfajia * _value;
                        _value2 += gongfajia * _value2;

                    }

                    // 现在升级的时候不依赖强化属性加成,没提升一级增加3点属性
                    double sta = EquipManager.GetEquipForgeAddBaseValue(gd, i2, this.IsSelfData, null == m_RoleDataEquipDta ? 1000 : m_RoleDataEquipDta.byForge_lv);
                    // Bonus = value × sta + 3 per forge level. Example: 110 × 0.2 + 3 × 4 = 34,
                    // shown as "+34".
                    double Value = _value * sta + 3 * gd.Forge_level;
                    double Value2 = _value2 * sta + 3 * gd.Forge_level;

                    var vstr = string.Empty;
                    var vstr2 = string.Empty;

                    // A positive sta shows the base range followed by the bonus range in a second
                    // colour. Otherwise only the base range is shown. Either way baseDir and
                    // myBaseAttribute get the base values only.
                    if (sta > 0)
                    {
                        vstr = string.Format("{0}", (int)(Value));
                        vstr2 = string.Format("{0}", (int)(Value2));
                        baseDir.Add(i1, (int)(_value));
                        baseDir.Add(i2, (int)(_value2));
                        this.myBaseAttribute += string.Format("{0}： {1} - {2}", propname, (int)(_value), (int)(_value2));
                        if (isShowQianghua)
                        {
                            //强化属性显示
                            abc += string.Format("{0}|[ffffff]{1} ~ {3}[-][83f198](+{2} ~ {4})[-]", propname, (int)(_value), vstr, (int)(_value2), vstr2);
                        }
                        else
                        {
                            abc += string.Format("{0}|[ffffff]{1}~ {2}[-]", propname, (int)(_value), (int)(_value2));
                        }
                    }
                    else
                    {
                        abc += string.Format("{0}|[ffffff]{1} ~ {2}[-]", propname, (int)(_value), (int)(_value2));
                        this.myBaseAttribute += string.Format("{0}： {1} - {2}", propname, (int)(_value), (int)(_value2));
                        baseDir.Add(i1, (int)(_value));
                        baseDir.Add(i2, (int)(_value2));
                    }
                    abc += "\n";
                    this.myBaseAttribute += "\n";
                }
            }
        }
        // Pair 47/48 is handled apart from the main loops. gongfajia always applies to it, and its
        // bonus uses a different colour tag. The single-value loop below skips both indexes.
        if (equipFields_1[(47)] != 0 || equipFields_1[(48)] != 0)
        {
            loop = 47;
            propname = Global.GetLang(ExtPropIndexes.ExtPropIndexChineseNames[loop]);
            int i1 = loop;
            int i2 = loop + 1;

            if (equipFields_1[i1] != 0 || equipFields_1[i2] != 0)
            {
                double _value = equipFields_1[i1] * aptitude;
                double _value2 = equipFields_1[i2] * aptitude;
                _value += gongfajia * _value;
                _value2 += gongfajia * _value2;

                // 现在升级的时候不依赖强化属性加成,没提升一级增加3点属性
                double sta = EquipManager.GetEquipForgeAddBaseValue(gd, i2, this.IsSelfData, null == m_RoleDataEquipDta ? 1000 : m_RoleDataEquipDta.byForge_lv);
                double Value = _value * sta + 3 * gd.Forge_level;
                double Value2 = _value2 * sta + 3 * gd.Forge_level;

                var vstr = string.Empty;
                var vstr2 = string.Empty;

                if (sta > 0)
                {
                    vstr = string.Format("{0}", (int)(Value));
                    vstr2 = string.Format("{0}", (int)(Value2));



                    if (isShowQianghua)
                    {
                        abc += string.Format("{0}|[ffffff]{1} ~ {3}[-][cea76b](+{2}~{4})[-]",propname, ((int)(_value)), vstr, (int)(_value2), vstr2);
                    }
                    else
                    {
                       abc += string.Format("{0}|[ffffff]{1} ~ {2}[-]", propname, ((int)(_value)), ((int)(_value2)));
                    }


                    this.myBaseAttribute += string.Format("{0}： {1} - {2}", propname, ((int)(_value)), ((int)(_value2)));

                    // Unlike pairs 1 to 10, indexes 47 and 48 enter baseDir only when sta is
                    // positive.
                    baseDir.Add(i1, (int)(_value));
                    baseDir.Add(i2, (int)(_value2));


                }
                else
                {
                    abc += string.Format("{0}|[ffffff]{1} ~ {2}[-]", propname, ((int)(_value)), ((int)(_value2)));
                    this.myBaseAttribute += string.Format("{0}： {1} - {2}", propname, ((int)(_value)), ((int)(_value2)));
                }

                abc += "\n";
                this.myBaseAttribute += "\n";
            }
        }

        string Value3 = string.Empty;

        // Indexes 11 to 118 are single values. ExtPropIndexPercents chooses a percent (1) or flat
        // (0) display. Any other flag adds only a newline.
        for (loop = 11; loop < 119; loop++)
        {
            if (loop == 47 || loop == 48)
                continue;
            if (equipFields_1[loop] != 0)
            {
                propname = Global.GetLang(ExtPropIndexes.ExtPropIndexChineseNames[loop]);
                double _value = equipFields_1[loop] * aptitude;
                if (loop == 13)
                {
                    // Index 13 gets the gongfajia rate, like the attack pairs.
                    _value *= (1 + gongfajia);
                }
                double sta = EquipManager.GetEquipForgeAddBaseValue(gd, loop, this.IsSelfData, null == m_RoleDataEquipDta ? 1000 : m_RoleDataEquipDta.byForge_lv);

                if (ExtPropIndexes.ExtPropIndexPercents[loop] == 1)
                {
                    // Index 24 on category 8 shows no text and is left out of baseDir, but still
                    // adds a newline.
                    if ((loop == 24) && (categoriy == 8))
                    {
                        // 此属性不显示数值
                    }
                    else if (sta > 0)
                    {
                        // sta is truncated before scaling. Example: 0.5 shows "+0%", and 1.5 shows
                        // "+100%".
                        Value3 = (int)sta * 100 + "%";
                        abc += string.Format("{0}|[ffffff]{1}%[83f198](+{2})[-][-]",
                                             propname, (int)((_value) * 100), Value3);
                        myBaseAttribute += string.Format("{0}： {1}%", propname, (int)((_value) * 100));
                        baseDir.Add(loop, (int)((_value) * 100));
                    }
                    else
                    {
                        abc += string.Format("{0}：|[ffffff]{1}%[-]", propname, (int)((_value) * 100));
                        this.myBaseAttribute += string.Format("{0}： {1}%", propname, (int)((_value) * 100));
                        baseDir.Add(loop, (int)((_value) * 100));
                    }

                }
                else if (ExtPropIndexes.ExtPropIndexPercents[loop] == 0)
                {
                    if (sta > 0)
                    {
                        // 强化属性表现
                        if (loop == 13)
                        {
                            // Only index 13 adds 3 per forge level to its bonus. Example: 50 × 0.2
                            // + 3 × 3 = 19.
                            Value3 = (int)((_value) * sta + 3 * gd.Forge_level) + "";
                        }
                        else
                        {
                            Value3 = (int)((_value) * sta) + "";
                        }

                        abc += string.Format("{0}|[ffffff]{1}[83f198](+{2})[-][-]",
                            propname, (int)(_value), Value3);


                        myBaseAttribute += string.Format("{0}： {1}", propname, (int)(_value));
                        baseDir.Add(loop, (int)(_value));
                    }
                    else
                    {
                        abc += string.Format("{0}|[ffffff]{1}[-]", propname, (int)(_value));
                        this.myBaseAttribute += string.Format("{0}：{1}", propname, (int)(_value));
                        baseDir.Add(loop, (int)(_value));
                    }
                }
                abc += "\n";
                this.myBaseAttribute += "\n";
            }
        }

        return this.ProcessStr(abc);
    }

    //针对强化等级属性的加成值
    private Dictionary<Int32, Double> GetQiangHuaProp(GoodsData gd, double[] equipFields_1)
    {
        // Repeats the bonus arithmetic of GetBaseAttributeStr without the awakening rate. It
        // returns a map of index to bonus holding only positive bonuses. Pairs are keyed by both
        // indexes.
        Dictionary<Int32, Double> QiangHuaProp = new Dictionary<int, double>();

        double gongfajia = EquipManager.GetZhuoYueAddAttackRates(gd);
        double shuxingjia = EquipManager.GetZhuoYueAddRates(gd);
        for (int i = 1; i <= 10; i += 2)
        {
            int i1 = i;
            int i2 = i + 1;

            if (equipFields_1[i1] != 0 || equipFields_1[i2] != 0)
            {
                double _value = equipFields_1[i1];
                double _value2 = equipFields_1[i2];

                if (i == 3 || i == 5)
                {
                    _value += shuxingjia * _value;
                    _value2 += shuxingjia * _value2;
                }
                else if (i == 7 || i == 9)
                {
                    _value += gongfajia * _value;
                    _value2 += gongfajia * _value2;
                }

                // 现在升级的时候不依赖强化属性加成,没提升一级增加3点属性
                double sta = EquipManager.GetEquipForgeAddBaseValue(gd, i2, this.IsSelfData, null == m_RoleDataEquipDta ? 1000 : m_RoleDataEquipDta.byForge_lv);
                double Value = _value * sta + 3 * gd.Forge_level;
                double Value2 = _value2 * sta + 3 * gd.Forge_level;

                // Each end of a pair is stored only if its own bonus is positive, so a pair can
                // appear with just one key.
                if (Value > 0)
                {
                    QiangHuaProp.Add(i1, Value);
                }

                if (Value2 > 0)
                {
                    QiangHuaProp.Add(i2, Value2);
                }

            }
        }

        if (equipFields_1[(47)] != 0 || equipFields_1[(48)] != 0)
        {
            int i = 47;
            int i1 = i;
            int i2 = i + 1;

            if (equipFields_1[i1] != 0 || equipFields_1[i2] != 0)
            {
                double _value = equipFields_1[i1];
                double _value2 = equipFields_1[i2];
                _value += gongfajia * _value;
                _value2 += gongfajia * _value2;

                // 现在升级的时候不依赖强化属性加成,没提升一级增加3点属性
                double sta = EquipManager.GetEquipForgeAddBaseValue(gd, i2, this.IsSelfData, null == m_RoleDataEquipDta ? 1000 : m_RoleDataEquipDta.byForge_lv);
                double Value = _value * sta + 3 * gd.Forge_level;
                double Value2 = _value2 * sta + 3 * gd.Forge_level;
                if (Value > 0)
                {
                    QiangHuaProp.Add(i1, Value);
                }

                if (Value2 > 0)
                {
                    QiangHuaProp.Add(i2, Value2);
                }

            }
        }

        for (int i = 11; i < 119; i++)
        {
            if (i == 47 || i == 48)
                continue;
            if (equipFields_1[i] != 0)
            {
                double sta = EquipManager.GetEquipForgeAddBaseValue(gd, i, this.IsSelfData, null == m_RoleDataEquipDta ? 1000 : m_RoleDataEquipDta.byForge_lv);
                if (sta > 0)
                {
                    // Indexes 11 to 118 store sta itself, not value × sta. Example: a sta of 0.2
                    // is kept as 0.2.
                    QiangHuaProp.Add(i, sta);
                }
            }
        }
        return QiangHuaProp;
    }

    //获取强化等级增加属性
    private string GetQiangHuaStr(GoodsData gd, double[] equipFields_1)
    {
        // The text starts with a colour tag for the whole block. Each entry's value sits inside
        // its own [fff1d4]…[-] tag.
        string result = "[677880]";

        var dir = GetQiangHuaProp(gd, equipFields_1);
        // isContain makes sure each pair is printed once, whichever of its two keys is enumerated
        // first.
        List<Int32> isContain = new List<Int32>();//保证不重复
        if (dir != null && dir.Count > 0)
        {
            var ele = dir.GetEnumerator();
            while (ele.MoveNext())
            {
                string propname = Global.GetLang(ExtPropIndexes.ExtPropIndexChineseNames[ele.Current.Key]);
                // Values that truncate to 0 are skipped. Example: a stored 0.6 prints nothing.
                if (ele.Current.Value > 0 && ((int)ele.Current.Value > 0))
                {
                    // Keys 47 and 48 fall in this range, so they print one per line here instead
                    // of as a minimum–maximum pair.
                    if (ele.Current.Key >= 11 && ele.Current.Key < 119)
                    {
                        if (equipFields_1[ele.Current.Key] != 0)
                        {
                            // A percent value is truncated before scaling. Example: 1.7 prints as
                            // 100%.
                            if (ExtPropIndexes.ExtPropIndexPercents[ele.Current.Key] == 1)
                                result += string.Format("{0}： [fff1d4]{1}%[-]", propname, (int)ele.Current.Value * 100);
                            else result += string.Format("{0}： [fff1d4]{1}[-]", propname, (int)ele.Current.Value);
                        }
                        else result += string.Format("{0}： [fff1d4]{1}[-]", propname, (int)ele.Current.Value);
                        result += '\n';
                        continue;
                    }
                    int _value = 0;
                    int _value2 = 0;
                    if (!isContain.Contains(ele.Current.Key))
                    {
                        if (ele.Current.Key == 7 || ele.Current.Key == 8)
                        {
                            isContain.Add(7);
                            isContain.Add(8);
                            // Both keys of the pair are read, and the minimum and maximum are
                            // printed on one line under the lower index's name.
                            _value = (int)dir[7];
                            _value2 = (int)dir[8];
                            result += string.Format("{0}： [fff1d4]{1}-{2}[-]", ExtPropIndexes.ExtPropIndexChineseNames[7], _value, _value2);
                        }
                        else if (ele.Current.Key == 9 || ele.Current.Key == 10)
                        {
                            isContain.Add(9);
                            isContain.Add(10);
                            _value = (int)dir[9];
                            _value2 = (int)dir[10];
                            result += string.Format("{0}： [fff1d4]{1}-{2}[-]", ExtPropIndexes.ExtPropIndexChineseNames[9], _value, _value2);
                        }
                        else if (ele.Current.Key == 3 || ele.Current.Key == 4)
                        {
                            isContain.Add(3);
                            isContain.Add(4);
                            _value = (int)dir[3];
                            _value2 = (int)dir[4];
                            result += string.Format("{0}： [fff1d4]{1}-{2}[-]", ExtPropIndexes.ExtPropIndexChineseNames[3], _value, _value2);
                        }
                        else if (ele.Current.Key == 5 || ele.Current.Key == 6)
                        {
                            isContain.Add(5);
                            isContain.Add(6);
                            _value = (int)dir[5];
                            _value2 = (int)dir[6];
                            result += string.Format("{0}： [fff1d4]{1}-{2}[-]", ExtPropIndexes.ExtPropIndexChineseNames[5], _value, _value2);
                        }
                        else result += string.Format("{0}： [fff1d4]{1}[-]", propname, (int)ele.Current.Value);
                        result += '\n';
                    }
                }
            }
        }

        // Only the single trailing newline is removed.
        if (!string.IsNullOrEmpty(result) && result.LastIndexOf('\n') == result.Length - 1)
        {
            result = result.Substring(0, result.Length - 1);
        }


        return result;
    }



	/// <summary>
	/// 设置强化进度条
	/// </summary>
	private void setStarProgressBar(int level, int maxStars)
	{
        // Up to level 15, the first level front stars use the tier-0 sprite over maxStars plain
        // back stars. Above 15, ten back stars show a colour tier and the front stars count the
        // level within that tier. m_StarList and m_StarListBack need 15 entries each.
        if (level <= 15)
        {
            for (int i = level; i < 15; ++i)
            {
                m_StarList[i].enabled = false;
            }

            this.setStarColor(level, 0);
            this.setStarBackColor(maxStars, -1);
            
            // The bar is shifted only for maxStars 7, 13 or 15. Any other maximum keeps its
            // current position.
            if (maxStars == 7)
            {
				QianghuaProgressBar.transform.localPosition = new Vector3(-90, -14, 0);
			}
			else if(maxStars == 13)
			{
				QianghuaProgressBar.transform.localPosition = new Vector3(-167, -14, 0);
			}
			else if(maxStars == 15)
			{
				QianghuaProgressBar.transform.localPosition = new Vector3(-176, -14, 0);
			}
        }
        else
        {
			// Example: level 25 gives backType 1, fontType 2 and 5 front stars, so 5 blue stars
			// sit over 10 green ones. At level 20, level % 10 is 0, so no front stars show over
			// the green row.
			int backType = (level - 10) / 10;
			int fontType = (level - 1) / 10;
            
			setStarBackColor(10, backType); 

			int tempLevel = (level / 10) != 0 ? (level % 10) : 10; 
			setStarColor(tempLevel, fontType);
        }
    }

    /// <summary>
    /// 设置星星的颜色
    /// </summary>
    private void setStarColor(int level, int type)
    {
        string spriteName = string.Empty;

        // Types 0 and 1 use the same sprite. A type outside 0 to 4 leaves the sprite name empty.
        switch (type)
        {
            case 0:
                spriteName = "QiangHuaTuBiao2";
                break;
            case 1:
                spriteName = "QiangHuaTuBiao2";
                break;
            case 2:
                spriteName = "STAR_Blue";
                break;
            case 3:
                spriteName = "STAR_Purple";
                break;
            case 4:
                spriteName = "STAR_Orange";
                break;
        }
        
        // The first level stars are enabled and the rest disabled. A level above 15 enables all
        // 15.
        for (int i = 0; i < 15; ++i)
        {
            if (i < level)
            {
                m_StarList[i].enabled = true;
                this.m_StarList[i].spriteName = spriteName;
            }
            else
            {
                m_StarList[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// 设置星星的颜色
    /// </summary>
    private void setStarBackColor(int level, int type)
    {
        string spriteName = string.Empty;

        // -1 is the plain back used up to level 15. Types 0 to 4 are the colour tiers used above
        // it.
        switch (type)
        {
            case -1:
                spriteName = "QiangHuaTuBiao1";
                break;
            case 0:
                spriteName = "STAR_White";
                break;
            case 1:
                spriteName = "STAR_Green";
                break;
            case 2:
                spriteName = "STAR_Blue";
                break;
            case 3:
                spriteName = "STAR_Purple";
                break;
            case 4:
                spriteName = "STAR_Orange";
                break;
        }

        for (int i = 0; i < 15; ++i)
        {
            if (i < level)
            {
                m_StarListBack[i].enabled = true;
                m_StarListBack[i].spriteName = spriteName;
                // Only back stars are resized to their sprite's native size. Front stars keep
                // their current size.
                m_StarListBack[i].MakePixelPerfect();
            }
            else
            {
                m_StarListBack[i].enabled = false;
            }
        }
    }
}
