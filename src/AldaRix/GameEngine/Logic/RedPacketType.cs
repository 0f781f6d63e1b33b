/*
 * Red packet scopes: person, world and faction, numbered from 0 upward.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum RedPacketType
    {
        RP_Person,
        RP_World,
        RP_Faction
    }
}
