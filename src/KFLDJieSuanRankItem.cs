/*
 * A protobuf message for one row of a settlement ranking. The ProtoMember numbers are the wire
 * tags, so moving fields around changes nothing, but renumbering them breaks decoding.
 */
using ProtoBuf;

/// <summary>
/// 跨服乱斗结算排行的一行 (KFLDJieSuanData.JieSuanRank)
/// </summary>
[ProtoContract]
public class KFLDJieSuanRankItem
{
    [ProtoMember(1)]
    public int Rank;

    [ProtoMember(2)]
    public string RoleName;

    [ProtoMember(3)]
    public string BHName;

    [ProtoMember(4)]
    public int KillNum;

    [ProtoMember(5)]
    public int KilledNum;

    [ProtoMember(6)]
    public int ServerID;

    [ProtoMember(7)]
    public int RoleID;
}
