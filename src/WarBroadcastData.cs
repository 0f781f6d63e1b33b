/*
 * Protobuf message for one war broadcast: a type, a kill count, and for each of two roles a name,
 * sex, occupation, openid and head icon URL, with the 1 and 2 suffixes marking the two roles.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class WarBroadcastData
{
    /// <summary>
    /// The ProtoMember numbers identify the fields on the wire, so changing any of them breaks
    /// decoding by the other side.
    /// </summary>
    [ProtoMember(1)]
    public int type;

    [ProtoMember(2)]
    public int killNum;

    [ProtoMember(3)]
    public string RoleName1;

    [ProtoMember(4)]
    public string RoleName2;

    [ProtoMember(5)]
    public int sex1;

    [ProtoMember(6)]
    public int sex2;

    [ProtoMember(7)]
    public int occ1;

    [ProtoMember(8)]
    public int occ2;

    [ProtoMember(9)]
    public string openid1;

    [ProtoMember(10)]
    public string openid2;

    [ProtoMember(11)]
    public string headIconURL1;

    [ProtoMember(12)]
    public string headIconURL2;
}
