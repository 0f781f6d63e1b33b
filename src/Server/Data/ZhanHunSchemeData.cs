/*
 * Protobuf message keeping a scheme's skill IDs in one flat array, split into groups of
 * SkillNumPerGroup. GetSkillNum counts the filled slots, and GetSkillIDs copies out one group as a
 * new array.
 */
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

        public const int SkillNumPerGroup = 4;

        public int GetSkillNum()
        {
            // 方案里已放上的技能数
            int num = 0;
            if (null != SkillIDs)
            {
                for (int i = 0; i < SkillIDs.Length; i++)
                {
                    // Only positive IDs count, so a value of 0 or below marks an empty slot; a
                    // null array gives 0.
                    if (SkillIDs[i] > 0)
                    {
                        num++;
                    }
                }
            }

            return num;
        }

        public int[] GetSkillIDs(int group)
        {
            // 每组（技能栏的一页）4 个技能，第 group 组是 SkillIDs 中第 group * 4 起的 4 个
            int[] ids = new int[SkillNumPerGroup];
            for (int i = 0; i < SkillNumPerGroup; i++)
            {
                int index = group * SkillNumPerGroup + i;
                // A slot past the array end, a null array or a negative group yields 0. For
                // example, with 6 IDs, group 1 reads indices 4 and 5 and pads the last two slots
                // with 0.
                ids[i] = (null != SkillIDs && index >= 0 && index < SkillIDs.Length) ? SkillIDs[index] : 0;
            }

            return ids;
        }
    }
}
