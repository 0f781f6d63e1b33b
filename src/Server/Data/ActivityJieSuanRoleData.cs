/*
 * One role's settlement row as a protobuf-net message, each field travelling under the tag in its
 * ProtoMember attribute.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ActivityJieSuanRoleData
    {
        [ProtoMember(1)]
        public int RoleID;

        [ProtoMember(2)]
        public int Rank;

        [ProtoMember(3)]
        public string RoleName;

        [ProtoMember(4)]
        public string BangHuiName;

        [ProtoMember(5)]
        public long IParam01;

        [ProtoMember(6)]
        public int IParam02;

        /// <summary>
        /// Tag order and name order differ here: DParam02 is tag 7 and DParam01 is tag 8, so match
        /// these by tag, not by name.
        /// </summary>
        [ProtoMember(7)]
        public double DParam02;

        [ProtoMember(8)]
        public double DParam01;
    }
}
