/*
 * Reads per-map settings through XmlManager.GetGameMapSettingsXml, the single file lookup that
 * every other method here goes through. Map type, entry limits and the safe zone come from
 * attributes on the root of MapConfig.xml. NPC and monster positions come from the child row whose
 * Code attribute matches the requested ID. Each method substitutes a fixed default when the file,
 * the row or the attribute is absent.
 */
using AldaRix.Drawing;
using AldaRix.GameEngine.Logic;
using Mellalia.Xml;

/// <summary>
/// 各地图自己的配置（资源目录 MapSettings/地图编号/ 下）：
/// MapConfig.xml 的根元素带 MapType、MinLevel、MinZhuanSheng (和安全区 SafeX、SafeY、SafeGrids)；npcs.xml、Monsters.xml 里 NPC、怪物的 Code、X、Y。
/// 找不到的坐标为 (-1, -1)。
/// </summary>
public static class ConfigMap
{
    public static XElement GetGameMapSettingsXml(int mapCode, string fileName)
    {
        return XmlManager.GetGameMapSettingsXml(mapCode, fileName);
    }

    /// <summary>
    /// 地图类型，没有配置时为普通地图
    /// </summary>
    public static MapTypes GetMapType(int mapCode)
    {
        XElement xml = GetGameMapSettingsXml(mapCode, "MapConfig.xml");
        if (xml == null)
        {
            return MapTypes.Normal;
        }

        // A missing MapType attribute in an existing file also yields Normal; the enum cast does
        // not check its value, so a number with no matching MapTypes member is returned as that
        // number.
        return (MapTypes)xml.GetAttributeInt("MapType", (int)MapTypes.Normal);
    }

    /// <summary>
    /// 进入地图要求的等级与转生次数，没有配置时都为 0
    /// </summary>
    public static void GetMapMinLevelAndZhuanSheng(int mapCode, out int minLevel, out int minZhuanSheng)
    {
        // Both outputs are assigned before the lookup, so callers get 0 and 0 whenever
        // MapConfig.xml is absent.
        minLevel = 0;
        minZhuanSheng = 0;
        XElement xml = GetGameMapSettingsXml(mapCode, "MapConfig.xml");
        if (xml != null)
        {
            minLevel = xml.GetAttributeInt("MinLevel", 0);
            minZhuanSheng = xml.GetAttributeInt("MinZhuanSheng", 0);
        }
    }

    /// <summary>
    /// 地图的安全区: MapConfig.xml 的 SafeX、SafeY (中心的厘米坐标) 和 SafeGrids (从中心向外的格数); 没有配置时格数为 0
    /// </summary>
    public static Point GetSafeRegion(int mapCode, out int gridNum)
    {
        gridNum = 0;
        XElement xml = GetGameMapSettingsXml(mapCode, "MapConfig.xml");
        if (xml == null)
        {
            // A missing file gives (-1, -1) with gridNum 0, while a file without SafeX and SafeY
            // gives (0, 0) with whatever SafeGrids holds, so (-1, -1) marks only the missing-file
            // case.
            return new Point(-1, -1);
        }
        gridNum = xml.GetAttributeInt("SafeGrids", 0);
        return new Point(xml.GetAttributeInt("SafeX", 0), xml.GetAttributeInt("SafeY", 0));
    }

    /// <summary>
    /// 地图上 NPC 的坐标
    /// </summary>
    public static Point GetNPCPointByID(int mapCode, int npcID)
    {
        // The row is the NPC element whose Code attribute equals npcID as text; GetPoint turns a
        // missing row into (-1, -1).
        XElement npc = XmlManager.GetXElement(GetGameMapSettingsXml(mapCode, "npcs.xml"), "NPC", "Code", npcID.ToString());
        return GetPoint(npc);
    }

    /// <summary>
    /// 怪物的刷新点；普通的 Monsters.xml 里没有时再找分包地图的 fenbao.xml
    /// </summary>
    public static Point GetMonsterPointByID(int mapCode, int monsterID)
    {
        XElement monster = XmlManager.GetXElement(GetGameMapSettingsXml(mapCode, "Monsters.xml"), "Monster", "Code", monsterID.ToString());
        if (monster == null)
        {
            // fenbao.xml is read only when Monsters.xml has no matching row, so an ID listed in
            // both files resolves to the Monsters.xml position.
            monster = XmlManager.GetXElement(GetGameMapSettingsXml(mapCode, "fenbao.xml"), "Monster", "Code", monsterID.ToString());
        }

        return GetPoint(monster);
    }

    /// <summary>
    /// 只在 Monsters.xml 里找怪物的刷新点
    /// </summary>
    public static Point GetTargetOnlyMonsterPointByID(int mapCode, int monsterID)
    {
        // Never falls back to fenbao.xml, so a monster listed only there gives (-1, -1).
        XElement monster = XmlManager.GetXElement(GetGameMapSettingsXml(mapCode, "Monsters.xml"), "Monster", "Code", monsterID.ToString());
        return GetPoint(monster);
    }

    private static Point GetPoint(XElement xml)
    {
        if (xml == null)
        {
            return new Point(-1, -1);
        }

        // Each coordinate defaults to -1 on its own, so a row with X = 30 and no Y attribute
        // yields (30, -1).
        return new Point(xml.GetAttributeInt("X", -1), xml.GetAttributeInt("Y", -1));
    }
}
