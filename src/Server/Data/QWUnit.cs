/*
 * Protobuf friend unit that also round-trips through one XML element: ToString writes seven
 * attributes and Parse reads the same seven back. QWType and IosAndroid do not appear in that
 * element, so only protobuf carries them.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class QWUnit
    {
        [ProtoMember(1)]
        public string uid;

        [ProtoMember(2)]
        public string QWType;

        [ProtoMember(3)]
        public int combatForce;

        [ProtoMember(4)]
        public int rid;

        [ProtoMember(5)]
        public string roleName;

        [ProtoMember(6)]
        public int level;

        [ProtoMember(7)]
        public int zoneID;

        [ProtoMember(8)]
        public long lastSendTime;

        [ProtoMember(9)]
        public string IosAndroid;

        public void Parse(Mellalia.Xml.XElement xml)
        {
            if (null == xml)
            {
                return;
            }

            // Fields are overwritten in place, so parsing into a reused unit leaves its QWType and
            // IosAndroid unchanged.
            uid = xml.GetAttributeStr("uid");
            rid = xml.GetAttributeInt("rid");
            roleName = xml.GetAttributeStr("roleName");
            level = xml.GetAttributeInt("level");
            zoneID = xml.GetAttributeInt("zoneID");
            combatForce = xml.GetAttributeInt("combatForce");
            lastSendTime = xml.GetAttributeLong("lastSendTime");
        }

        /// <summary>
        /// SecurityElement.Escape turns quotes, ampersands and angle brackets in uid and roleName
        /// into entities, so the attribute stays well formed; a null value becomes an empty
        /// attribute, and the numeric fields need no escaping.
        /// </summary>
        public override string ToString()
        {
            // 写进本地好友文件的一行，Parse 读回
            return string.Format("<Friend uid=\"{0}\" rid=\"{1}\" roleName=\"{2}\" level=\"{3}\" zoneID=\"{4}\" combatForce=\"{5}\" lastSendTime=\"{6}\" />",
                System.Security.SecurityElement.Escape(uid ?? ""), rid, System.Security.SecurityElement.Escape(roleName ?? ""), level, zoneID, combatForce, lastSendTime);
        }
    }
}
