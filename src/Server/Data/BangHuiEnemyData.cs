/*
 * One relation entry: the other BH's ID, zone and name, plus a RelationShip value whose encoding
 * is set by the BangHuiRelationShip type.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using AldaRix.GameEngine.Logic;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiEnemyData
    {
        [ProtoMember(1)]
        public int nEnemyBHID;

        [ProtoMember(2)]
        public int nZoneID;

        [ProtoMember(3)]
        public AldaRix.GameEngine.Logic.BangHuiRelationShip RelationShip;

        [ProtoMember(4)]
        public string strBHName;
    }
}
