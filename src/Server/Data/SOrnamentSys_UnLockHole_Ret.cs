/*
 * Returns an error code with the list of SOrnamentSys_HoleInfo entries after the request.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SOrnamentSys_UnLockHole_Ret
    {
        [ProtoMember(1)]
        public int nErrCode;

        [ProtoMember(2)]
        public List<SOrnamentSys_HoleInfo> listHoleInfo;
    }
}
