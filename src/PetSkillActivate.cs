/*
 * Holds one skill ID together with the star level that activates it, as built by
 * PetStarVO.GetSkillIdByIdAndTag.
 */
using System;
using System.Collections.Generic;

public class PetSkillActivate
{
    public int skillId;

    public int star;
}
