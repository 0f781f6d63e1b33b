/*
 * Protobuf message with IsUse and ID, plus Copy, which overwrites this object's public fields with
 * another instance's values.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class TitleData
    {
        [ProtoMember(1)]
        public int IsUse;

        [ProtoMember(2)]
        public int ID;

        public void Copy(TitleData other)
        {
            if (null == other)
            {
                return;
            }

            // GetFields() returns every public field of TitleData by reflection, so any public
            // field declared on the class is copied without editing Copy; a null other leaves this
            // object unchanged.
            foreach (System.Reflection.FieldInfo fi in typeof(TitleData).GetFields())
            {
                fi.SetValue(this, fi.GetValue(other));
            }
        }
    }
}
