/*
 * Holds the version, encoding and standalone text of an XML declaration. XmlDocument turns it into
 * an XDeclaration when it saves.
 */
namespace Mellalia.Xml
{
    /// <summary>
    /// XML 文件头 &lt;?xml version encoding standalone?&gt;
    /// </summary>
    public class XmlDeclaration
    {
        public string Version;
        public string Encoding;
        public string Standalone;

        public XmlDeclaration(string version, string encoding, string standalone)
        {
            Version = version;
            Encoding = encoding;
            Standalone = standalone;
        }
    }
}
