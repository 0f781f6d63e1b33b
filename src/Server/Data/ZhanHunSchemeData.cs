using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class ZhanHunSchemeData
    {
        [ProtoMember(1)]
        public int[] SkillIDs;

        public int GetSkillNum()
        {
            return SkillNumPerGroup;
        }

        public int[] GetSkillIDs(int group)
        {
            int num = GetSkillNum();
            int[] ids = new int[num];
            for (int i = 0; i < num; i++)
            {
                int index = group * num + i;
                ids[i] = (null != SkillIDs && index < SkillIDs.Length) ? SkillIDs[index] : 0;
            }
            
            return ids;
        }

        [ProtoMember(2)]
        public int SkillNumPerGroup = 4;
    }
}
