using Mellalia.Xml;
/// <summary>
/// NPC配置表
/// </summary>
public class QizhiCfgInfo : TableVO
{
    /// <summary>
    /// 使用权
    /// </summary>
    public string UseAuthority;
    /// <summary>
    /// NPC X坐标
    /// </summary>
    public int PosX;
    /// <summary>
    /// NPC Y坐标
    /// </summary>
    public int PosY;
    /// <summary>
    /// BUFF ID
    /// </summary>
    public int BufferID;
    /// <summary>
    /// 地图ID
    /// </summary>
    public int MapCode;
    /// <summary>
    /// 特效
    /// </summary>
    public string TeXiao;
    /// <summary>
    /// 旗帜上镶嵌的怪物
    /// </summary>
    public string Monsters;
    /// <summary>
    /// 旗帜上镶嵌战盟图标
    /// </summary>
    public string ZhanMengIcon;

    /// <summary>
    /// Unset integer attributes default to -1 and ID comes from the NPCID attribute.
    /// </summary>
    public QizhiCfgInfo()
    {
        
    }
    public override void CopyFrom(XElement xml)
    {
        // A missing NPCID gives ID -1.
        ID = xml.GetAttributeInt("NPCID", -1);
        UseAuthority = xml.GetAttributeStr("UseAuthority");
        PosX = xml.GetAttributeInt("PosX", -1);
        PosY = xml.GetAttributeInt("PosY", -1);
        BufferID = xml.GetAttributeInt("BufferID", -1);
        MapCode = xml.GetAttributeInt("MapCode", -1);
        TeXiao = xml.GetAttributeStr("TeXiao");
        Monsters = xml.GetAttributeStr("Monsters");
        ZhanMengIcon = xml.GetAttributeStr("ZhanMengIcon");
    }
}
