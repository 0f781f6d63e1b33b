/*
 * Protobuf message for one total-count item: tag 1 is the config ID and tag 2 the state.
 * GetStaticData looks up the matching FuLiMeiRiTotalVO row by ID.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract]
public class FuLiPartEveryDayTotalItemData
{
    [ProtoMember(1)]
    public int ID;

    [ProtoMember(2)]
    public int mState;

    public FuLiMeiRiTotalVO GetStaticData()
    {
        return ConfigVO<FuLiMeiRiTotalVO>.Instance.GetData(ID);
    }
}
