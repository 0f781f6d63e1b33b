/*
 * Table row for one map's settings, filled from an XML element. It holds ints such as AutoBlood,
 * MapType, RealiveType and UiType, and strings for the name, resources, picture and music.
 */
using Mellalia.Xml;

public class SettingMapVO : TableVO
{
    public int AutoBlood;
    public int AutoMagic;
    public int FenBao;
    public int Level;
    public int MapType;
    public string Name;
    public int RealiveType;
    public string ResName;
    public int ShiJieChuanSong;
    public int UiType;
    public string PicCode;
    public string Music;
    public string EnvironmentMusic;
    public string NameZh;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        // NameZh reads the Name attribute before localization, so it keeps the untranslated table
        // text.
        NameZh = xml.GetAttributeStr("Name");
        xml.ParseStr("EnvironmentMusic", ref EnvironmentMusic);
        xml.ParseStr("Music", ref Music);
        xml.ParseStr("PicCode", ref PicCode);
        xml.ParseInt("AutoBlood", ref AutoBlood);
        xml.ParseInt("AutoMagic", ref AutoMagic);
        xml.ParseInt("FenBao", ref FenBao);
        xml.ParseInt("Level", ref Level);
        xml.ParseInt("MapType", ref MapType);
        xml.ParseStr("Name", ref Name);
        xml.ParseInt("RealiveType", ref RealiveType);
        xml.ParseStr("ResName", ref ResName);
        xml.ParseInt("ShiJieChuanSong", ref ShiJieChuanSong);
        xml.ParseInt("UiType", ref UiType);

        // Must run after ParseStr has filled Name; Name is then replaced with TMLocalization's
        // result for that text.
        Name = TMLocalization.Get(Name);
    }
}
