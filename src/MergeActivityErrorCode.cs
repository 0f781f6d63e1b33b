using System;
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class MergeActivityErrorCode
{
}
