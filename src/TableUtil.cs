using AldaRix.GameEngine.Logic;
using Mellalia.Xml;

/// <summary>
/// 从资源包读表：GameRes 包里的表在资源目录 Config/ 下，其他包在资源目录下同名的子目录里（包内名字为小写）
/// </summary>
public static class TableUtil
{
    /// <summary>
    /// 资源包 bundleName 里的表 fileName，没有时为 null
    /// </summary>
    public static XElement LoadXElementFromAssetBundle(string fileName, string bundleName)
    {
        string folder = bundleName == "GameRes" ? "Config" : bundleName;
        return XmlManager.GetGameResXml(folder + "/" + fileName);
    }
}
