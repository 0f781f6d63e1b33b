using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Mellalia.Contract.Data
{
    [ProtoContract]
    public class BabelTowerRankItemData
    {
    }
}
