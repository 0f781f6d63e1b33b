/*
 * Explicit target-kind codes; only 2 and 3 are defined, so any other value cast to this type is
 * not a named member.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum ActionTargetType
    {
        // TaskBoxMiniUILogic.BodyClick: 目标类型 2 找怪(杀怪), 3 找NPC(对话)
        Monster = 2,
        Npc = 3
    }
}
