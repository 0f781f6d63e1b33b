/*
 * Protobuf state of one ornament hole, with a CopyFrom that uses reflection to overwrite every
 * public field from another instance.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class Ornament_HoleMiniInfo
    {
        [ProtoMember(1)]
        public int nOpenState;

        [ProtoMember(2)]
        public int nHoleIndex;

        [ProtoMember(3)]
        public int nGoodsID;

        [ProtoMember(4)]
        public long nGoodsDBID;

        public void CopyFrom(Ornament_HoleMiniInfo other)
        {
            if (null == other)
            {
                return;
            }

            // GetFields() returns every public field, so a field added later is copied without any
            // change to this loop.
            foreach (System.Reflection.FieldInfo fi in typeof(Ornament_HoleMiniInfo).GetFields())
            {
                fi.SetValue(this, fi.GetValue(other));
            }
        }
    }
}
