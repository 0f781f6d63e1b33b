/*
 * Describes an applying role and its target BH (ToBHId, ToBHName), with level, combat, VIP and
 * profile strings; it is also nested as BangHuiTanHeData.RequestRole.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiApplyerData
    {
        [ProtoMember(1)]
        public int RoleId;

        [ProtoMember(2)]
        public string Rolename;

        [ProtoMember(3)]
        public int Occupation;

        [ProtoMember(4)]
        public int Level;

        [ProtoMember(5)]
        public int ChangeLifeCount;

        [ProtoMember(6)]
        public int ToBHId;

        [ProtoMember(7)]
        public string ToBHName;

        [ProtoMember(8)]
        public int Combat;

        [ProtoMember(9)]
        public int Sex;

        [ProtoMember(10)]
        public int VipLv;

        /// <summary>
        /// A false IsOnline equals the default and is not written, so a reader cannot tell it apart
        /// from an absent field.
        /// </summary>
        [ProtoMember(11)]
        public bool IsOnline;

        [ProtoMember(12)]
        public int ZhuanZhiLv;

        [ProtoMember(13)]
        public string openid;

        [ProtoMember(14)]
        public string headIconURL;
    }
}
