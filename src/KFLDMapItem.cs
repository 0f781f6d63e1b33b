using System;
using ProtoBuf;

/// <summary>
/// 跨服领地地图上一块领地的状态（KFLDMapSimpleData.MapItemInfos 的值）
/// </summary>
[ProtoContract]
public class KFLDMapItem
{
    [ProtoMember(1)]
    public int LingDiID;

    /// <summary>
    /// 占领这块领地的战盟ID，没有时为 0
    /// </summary>
    [ProtoMember(2)]
    public int WinBangHuiID;

    /// <summary>
    /// 领地状态（KFLDState 的值，1 为争夺中）
    /// </summary>
    [ProtoMember(3)]
    public int KFLDState;

    /// <summary>
    /// 占领战盟的名字和所在服务器
    /// </summary>
    [ProtoMember(4)]
    public string WinBangHuiName;

    [ProtoMember(5)]
    public int WinServerID;
}
