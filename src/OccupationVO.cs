/*
 * Holds one row per occupation: base fields, then NormSkills, then walk and run speeds stored in
 * MemSafeDouble wrappers, with -1 as the fallback passed to GetAttributeDouble.
 */
using Mellalia.Xml;

public class OccupationVO : TableVO
{
    // 默认技能
    public int NormSkills;
    // 走动速度
    public MemSafeDouble WalkSpeed = new MemSafeDouble(0);
    // 奔跑速度
    public MemSafeDouble RunSpeed = new MemSafeDouble(0);


    public override void CopyFrom(XElement xml)
    {
       
        base.CopyFrom(xml);
        xml.ParseInt("NormSkills", ref NormSkills);
        WalkSpeed.Value = xml.GetAttributeDouble("WalkSpeed", -1);
        RunSpeed.Value = xml.GetAttributeDouble("RunSpeed", -1);
    }
}
