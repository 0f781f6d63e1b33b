/*
 * A result code together with the affected item; the layout matches BangHuiPaiMaiBuyRes tag for
 * tag.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiPaiMaiBiddingRes
    {
        [ProtoMember(1)]
        public int Ret;

        [ProtoMember(2)]
        public BangHuiPaiMaiItemUIInfo ItemInfo;
    }
}
