/*
 * Carries only a role id, under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class STTOO_GetInfo
    {
        [ProtoMember(1)]
        public int nRoleID;
    }
}
