/*
 * Wraps a list of BangHuiEnemyData entries; the list is null on receipt when it is empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class BangHuiEnemyListData
    {
        [ProtoMember(1)]
        public List<BangHuiEnemyData> listBangHuiEnemyData;
    }
}
