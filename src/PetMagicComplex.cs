/// <summary>
/// Pairs a pet skill activation with its magic info record.
/// </summary>
public class PetMagicComplex
{
    public PetSkillActivate skillActive;
    public MagicInfoVO magicInfo;
}
