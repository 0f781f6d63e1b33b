/*
 * Holds one row of the goods table, filled from an XML element by CopyFrom. CopyFrom runs the base
 * TableVO parse first, then reads each column into the field of the same name. It then derives
 * ToOccupation from the raw occupation column. Finally it replaces the description, suit name,
 * suit story and title with their localized text. GoodVOLogic and GoodsManager look rows up by
 * goods ID through ConfigVO<GoodVO> and read GridNum, Categoriy, GoodsColor, Title and TitleZh
 * from them.
 */
using Mellalia.Xml;

/// <summary>
/// 物品表（Config/Good.xml）的一行
/// </summary>
public class GoodVO : TableVO
{
    public int ActionType;
    public int BaoguoID;
    public int BeiBaoType;
    public int CDTime;
    public int Categoriy;
    public int Constitution;
    public string Description;
    public int Dexterity;
    /// <summary>
    /// Parsed with ParseDoubleArray. GoodVOLogic hands out this same array instance.
    /// </summary>
    public double[] EquipProps;
    public string ExecMagic;
    public string FallGoodsColor;
    public int GlUI;

    /// <summary>
    /// 叠加上限（一格能放几个）
    /// </summary>
    public int GridNum;
    public string GoodsColor;
    public int GoodsQuality;
    public int HandType;
    public string IconCode;
    public int Intelligence;
    public int JinJie;
    public int JingLianID;
    public int LieShaPrice;
    public int NeedTimeToUse;
    public int NewJinJie;
    public int PriceTwo;
    public int PubCDTime;
    public int QualityID;
    public string ResName;
    public int SaleStatus;
    public int ShareGroupID;
    public string Sound;
    public int Strength;
    public int SuitGroup;
    public int SuitID;
    public string SuitName;
    public string SuitStory;
    public int Time;
    public string Title;

    /// <summary>
    /// 表里的原名（未翻译的中文名）
    /// </summary>
    public string TitleZh;
    public int ToLevel;
    /// <summary>
    /// Cast straight from _ToOccupation, so a number with no named Occupation member is still
    /// stored as is.
    /// </summary>
    public AldaRix.GameEngine.Logic.Occupation ToOccupation;
    public int ToSex;
    public string ToType;
    public string ToTypeProperty;
    public int ToZhuanSheng;
    public int UsingMode;
    public int UsingNum;
    public int XiLian;
    public string XieXiaSound;
    public int ZhanGongDuiHuan;
    public int ZuanShiPrice;
    public int _ToOccupation;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        // Each Parse call reads the column named like its field. Fields not listed here, such as
        // TitleZh and ToOccupation, are never read by name from the XML.
        xml.ParseInt("ActionType", ref ActionType);
        xml.ParseInt("BaoguoID", ref BaoguoID);
        xml.ParseInt("BeiBaoType", ref BeiBaoType);
        xml.ParseInt("CDTime", ref CDTime);
        xml.ParseInt("Categoriy", ref Categoriy);
        xml.ParseInt("Constitution", ref Constitution);
        xml.ParseStr("Description", ref Description);
        xml.ParseInt("Dexterity", ref Dexterity);
        xml.ParseDoubleArray("EquipProps", ref EquipProps);
        xml.ParseStr("ExecMagic", ref ExecMagic);
        xml.ParseStr("FallGoodsColor", ref FallGoodsColor);
        xml.ParseInt("GlUI", ref GlUI);
        xml.ParseInt("GridNum", ref GridNum);
        xml.ParseStr("GoodsColor", ref GoodsColor);
        xml.ParseInt("GoodsQuality", ref GoodsQuality);
        xml.ParseInt("HandType", ref HandType);
        xml.ParseStr("IconCode", ref IconCode);
        xml.ParseInt("Intelligence", ref Intelligence);
        xml.ParseInt("JinJie", ref JinJie);
        xml.ParseInt("JingLianID", ref JingLianID);
        xml.ParseInt("LieShaPrice", ref LieShaPrice);
        xml.ParseInt("NeedTimeToUse", ref NeedTimeToUse);
        xml.ParseInt("NewJinJie", ref NewJinJie);
        xml.ParseInt("PriceTwo", ref PriceTwo);
        xml.ParseInt("PubCDTime", ref PubCDTime);
        xml.ParseInt("QualityID", ref QualityID);
        xml.ParseStr("ResName", ref ResName);
        xml.ParseInt("SaleStatus", ref SaleStatus);
        xml.ParseInt("ShareGroupID", ref ShareGroupID);
        xml.ParseStr("Sound", ref Sound);
        xml.ParseInt("Strength", ref Strength);
        xml.ParseInt("SuitGroup", ref SuitGroup);
        xml.ParseInt("SuitID", ref SuitID);
        xml.ParseStr("SuitName", ref SuitName);
        xml.ParseStr("SuitStory", ref SuitStory);
        xml.ParseInt("Time", ref Time);
        xml.ParseStr("Title", ref Title);
        xml.ParseInt("ToLevel", ref ToLevel);
        xml.ParseInt("ToSex", ref ToSex);
        xml.ParseStr("ToType", ref ToType);
        xml.ParseStr("ToTypeProperty", ref ToTypeProperty);
        xml.ParseInt("ToZhuanSheng", ref ToZhuanSheng);
        xml.ParseInt("UsingMode", ref UsingMode);
        xml.ParseInt("UsingNum", ref UsingNum);
        xml.ParseInt("XiLian", ref XiLian);
        xml.ParseStr("XieXiaSound", ref XieXiaSound);
        xml.ParseInt("ZhanGongDuiHuan", ref ZhanGongDuiHuan);
        xml.ParseInt("ZuanShiPrice", ref ZuanShiPrice);
        // 原始列值（-1 为不限职业）；ToOccupation 为它对应的职业
        _ToOccupation = xml.GetAttributeInt("ToOccupation", -1);
        ToOccupation = (AldaRix.GameEngine.Logic.Occupation)_ToOccupation;

        // Localization runs after every column is read. From here on these fields hold display
        // text, and only the title keeps its raw value, in TitleZh.
        Description = TMLocalization.Get(Description);
        SuitName = TMLocalization.Get(SuitName);
        SuitStory = TMLocalization.Get(SuitStory);
        // Must stay before the Title line below: it copies the raw title before Title is replaced
        // by its localized text. GetGoodsNameZhByID returns this copy.
        TitleZh = Title;
        Title = TMLocalization.Get(Title);
    }
}
