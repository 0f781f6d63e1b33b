/*
 * Item UI entries plus fenHongMoney, with Index and IndexCount sent alongside; the list is null on
 * receipt when it is empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiPaiMaiAllItemInfo
    {
        [ProtoMember(1)]
        public List<BangHuiPaiMaiItemUIInfo> listItemUIInfo;

        [ProtoMember(2)]
        public int fenHongMoney;

        [ProtoMember(3)]
        public int Index;

        [ProtoMember(4)]
        public int IndexCount;
    }
}
