/*
 * Protobuf record naming a holder by BangHuiID and BangHuiName, with ServerID and RoleName;
 * KFLDMapSimpleData embeds it as KingInfo.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class KFLDKingInfo
    {
        [ProtoMember(1)]
        public int BangHuiID;

        [ProtoMember(2)]
        public int ServerID;

        [ProtoMember(3)]
        public string RoleName;

        [ProtoMember(4)]
        public string BangHuiName;
    }
}
