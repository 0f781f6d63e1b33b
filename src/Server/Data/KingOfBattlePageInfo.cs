/*
 * Protobuf page state for a KingOfBattle view: states and overTime, the sign-up and finish flags,
 * the other team's name, level and win streak, this team's streak, Result, and ThisPlayerJiFen and
 * ThisPlayerRand.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KingOfBattlePageInfo
    {
        [ProtoMember(1)]
        public int states;

        [ProtoMember(2)]
        public int overTime;

        /// <summary>
        /// Bool flags default to false, so an unset flag reads as not signed up or not finished.
        /// </summary>
        [ProtoMember(3)]
        public bool FightTeamIsSignUp;

        [ProtoMember(4)]
        public bool isFinish;

        [ProtoMember(5)]
        public string OtherTeamName;

        [ProtoMember(6)]
        public int Result;

        [ProtoMember(7)]
        public int OtherTeamLevel;

        [ProtoMember(8)]
        public int OtherTeamContinuWinSize;

        [ProtoMember(9)]
        public int TeamContinuWinSize;

        [ProtoMember(10)]
        public int ThisPlayerJiFen;

        [ProtoMember(11)]
        public int ThisPlayerRand;
    }
}
