using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Mellalia.Contract
{
    [ProtoContract]
    public class OutFitTypeEnum
    {
    }
}
