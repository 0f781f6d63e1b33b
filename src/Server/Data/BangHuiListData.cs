/*
 * A list of BH rows plus the applied IDs. The first list defaults to empty, but AppliedBHList
 * arrives null when it is sent empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiListData
    {
        [ProtoMember(1)]
        public List<BangHuiItemData> BangHuiItemDataList = new List<BangHuiItemData>();

        [ProtoMember(2)]
        public List<int> AppliedBHList;
    }
}
