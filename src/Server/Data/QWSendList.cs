/*
 * Protobuf message naming one requesting role and user, with a list of QWUnit entries and several
 * string lists of open ids that mark membership, such as online or VIP. The helper methods answer
 * per-id questions over these fields. GetSendUnit scans SendUnits for a matching uid. Each Is...
 * method tests one list and treats a missing list as false, so callers never need their own null
 * checks.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class QWSendList
    {
        [ProtoMember(1)]
        public int nRequestRoleID;

        [ProtoMember(2)]
        public string nRequestUserID;

        [ProtoMember(3)]
        public List<QWUnit> SendUnits;

        [ProtoMember(4)]
        public List<string> OnlineList;

        [ProtoMember(5)]
        public List<string> LunchFromCenterList;

        [ProtoMember(6)]
        public List<string> VIPList;

        [ProtoMember(7)]
        public List<string> SuperVIPList;

        [ProtoMember(8)]
        public List<string> TencentVedioVIPList;

        public QWUnit GetSendUnit(string openId)
        {
            if (null != SendUnits)
            {
                // Linear scan that returns the first unit whose uid equals openId by ordinal
                // comparison and skips null entries; it returns null when nothing matches or
                // SendUnits is null.
                for (int i = 0; i < SendUnits.Count; i++)
                {
                    if (null != SendUnits[i] && SendUnits[i].uid == openId)
                    {
                        return SendUnits[i];
                    }
                }
            }

            return null;
        }

        public bool IsOnline(string openId)
        {
            // List<string>.Contains does a linear, case-sensitive match; a null list gives false
            // instead of throwing.
            return null != OnlineList && OnlineList.Contains(openId);
        }

        public bool IsLunchFromCenter(string openId)
        {
            return null != LunchFromCenterList && LunchFromCenterList.Contains(openId);
        }

        public bool IsSuperVIP(string openId)
        {
            return null != SuperVIPList && SuperVIPList.Contains(openId);
        }

        public bool IsVIP(string openId)
        {
            return null != VIPList && VIPList.Contains(openId);
        }

        public bool IsTencentVedioVIP(string openId)
        {
            return null != TencentVedioVIPList && TencentVedioVIPList.Contains(openId);
        }
    }
}
