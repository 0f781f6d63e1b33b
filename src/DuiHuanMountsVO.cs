/*
 * Holds one row of the mount exchange table, read from XML, and looks up a mount's row, returning
 * it only when it is at the level asked for.
 */
using Mellalia.Xml;

public class DuiHuanMountsVO : TableVO
{
    public string Name;
    public string OnHorseIdleUnder;
    public string OnHorseIdleUper;
    public string ProPerty;
    public int Level;
    public int IsSkin;

    public override void CopyFrom(XElement xml)
    {
        base.CopyFrom(xml);
        xml.ParseInt("IsSkin", ref IsSkin);
        // Level falls back to 1 when the attribute is absent.
        Level = xml.GetAttributeInt("Level", 1);
        xml.ParseStr("OnHorseIdleUper", ref OnHorseIdleUper);
        xml.ParseStr("OnHorseIdleUnder", ref OnHorseIdleUnder);
        xml.ParseStr("Name", ref Name);
        xml.ParseStr("ProPerty", ref ProPerty);

        // Name holds the localized text from here on, not the key read from XML.
        Name = TMLocalization.Get(Name);
    }

    /// <summary>
    /// 坐骑 mountID 在等级 level 的一行，没有时为 null
    /// </summary>
    public static DuiHuanMountsVO GetData(int mountID, int level)
    {
        // The lookup is by ID alone, so each mount ID has one row; if that row's Level differs,
        // the result is null. For example, a row with Level 1 asked for at level 2 gives null.
        DuiHuanMountsVO vo = ConfigVO<DuiHuanMountsVO>.Instance.GetData(mountID);
        return vo != null && vo.Level == level ? vo : null;
    }

    /// <summary>
    /// 是坐骑皮肤（IsSkin 列为 1），不是坐骑本身
    /// </summary>
    public bool IsMountSkin()
    {
        return IsSkin == 1;
    }
}
