/*
 * Holds one chat emoticon row and renders it as an img tag for rich-text chat.
 */
using Mellalia.Xml;

public class ChatBiaoQingVO : TableVO
{
    public string Name;

    public string IconQianZhui;

    public int ZhenLv;

    public float CountTime;

    public bool isAnimation;

    public float staytime = 0.5f;

    public override void CopyFrom(XElement xml)
    {
        this.ID = xml.GetAttributeInt("ID", -1);

        this.IconQianZhui = xml.GetAttributeStr("IconQianZhui");
        this.Name = xml.GetAttributeStr("Name");

        this.ZhenLv = xml.GetAttributeInt("ZhenLv", -1);

        this.CountTime = xml.GetAttributeFloat("CountTime", -1);

        // A missing attribute reads as -1, so only a positive value turns animation on.
        this.isAnimation = (xml.GetAttributeInt("isAnimation", -1) <= 0 ? 0 : 1) != 0;

        this.Name = TMLocalization.Get(this.Name);
    }

    public string GetHtmlStr()
    {
        string ret = string.Empty;

        if (this.isAnimation)
        {
            // Example: prefix "smile" with ZhenLv 8 gives <img src='smile' fps=8 id='anim'
            // staytime=0.5>. Staytime keeps its 0.5 default because CopyFrom never sets it.
            ret = string.Format("<img src='{0}' fps={1} id='anim' staytime={2}>", this.IconQianZhui, this.ZhenLv, this.staytime);
        }
        else
        {
            ret = string.Format("<img src='{0}'>", this.IconQianZhui);
        }

        return ret;
    }
}
