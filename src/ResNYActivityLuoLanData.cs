/*
 * Protobuf message with a result code and two integer fields, numbered one to three.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class ResNYActivityLuoLanData
{
    [ProtoMember(1)]
    public int resCode;

    [ProtoMember(2)]
    public int nIdentityFlags;

    [ProtoMember(3)]
    public int nAwardTakeFlags;
}
