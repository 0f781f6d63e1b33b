/*
 * Loads a tab's ID and its localized name from one XML row.
 */
using Mellalia.Xml;
using AldaRix.GameEngine.Logic;

internal class ChengJiuTabVO : TableVO
{
    public string Name;

    public override void CopyFrom(XElement xml)
    {
        xml.ParseInt("ID", ref this.ID);
        xml.ParseStr("Name", ref this.Name);
        this.Name = TMLocalization.Get(this.Name);
    }
}
