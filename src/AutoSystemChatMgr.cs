using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using Mellalia.Xml;

/// <summary>
/// 系统自动聊天 (tips shown while loading and by the chat's system channel): the texts of
/// Config/AutoSystemChat.xml, one Item each.
/// </summary>
public static class AutoSystemChatMgr
{
    private const string XML_PATH = "Config/AutoSystemChat.xml";

    /// <summary>
    /// 读取系统自动聊天 into Super.AutoSystemChatItemsArray
    /// </summary>
    public static void LoadAutoSystemChatItems()
    {
        List<string> items = new List<string>();
        XElement xml = XmlManager.GetGameResXml(XML_PATH);
        if (xml != null)
        {
            List<XElement> list = xml.Elements();
            for (int i = 0; i < list.Count; i++)
            {
                string text = list[i].GetAttributeStr("Text");
                if (!string.IsNullOrEmpty(text))
                {
                    items.Add(TMLocalization.Get(text));
                }
            }
        }
        Super.AutoSystemChatItemsArray = items.ToArray();
    }
}
