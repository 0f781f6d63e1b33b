/*
 * Returns an error code, the hole states as SOrnamentSys_HoleInfo entries and an nHoleIndex value.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SOrnamentSys_GradeUpUp_Ret
    {
        [ProtoMember(1)]
        public int nErrCode;

        [ProtoMember(2)]
        public List<SOrnamentSys_HoleInfo> listHoleInfo;

        [ProtoMember(3)]
        public int nHoleIndex;
    }
}
