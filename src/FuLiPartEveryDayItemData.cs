/*
 * Protobuf message for one daily item: tag 1 is the config ID and tag 2 the state. GetStaticData
 * looks up the matching FuLiMeiRiVO row by that ID.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class FuLiPartEveryDayItemData
{
    [ProtoMember(1)]
    public int ID;

    [ProtoMember(2)]
    public int MyState;

    public FuLiMeiRiVO GetStaticData()
    {
        return ConfigVO<FuLiMeiRiVO>.Instance.GetData(ID);
    }
}
