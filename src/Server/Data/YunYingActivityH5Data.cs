/*
 * Protobuf message holding a list of ActivityH5Data entries. Its helpers map an activity ID to a
 * position in that list and then to the entry's URL.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class YunYingActivityH5Data
    {
        [ProtoMember(1)]
        public List<ActivityH5Data> listActivityH5Data;

        public string GetUrlByID(long id)
        {
            int index = GetActivityIndexByID(id);
            // An ID that is not in the list maps to index 0, so it gets the first entry's URL; an
            // empty list gives string.Empty.
            if (index < 0 || index >= listActivityH5Data.Count)
            {
                return string.Empty;
            }

            return listActivityH5Data[index].URL;
        }

        public int GetActivityIndexByID(long id)
        {
            // 找不到时选第一个
            if (null != listActivityH5Data)
            {
                for (int i = 0; i < listActivityH5Data.Count; i++)
                {
                    if (null != listActivityH5Data[i] && listActivityH5Data[i].ID == id)
                    {
                        return i;
                    }
                }
            }

            // A miss and a match on the first entry both return 0; null entries are skipped during
            // the scan.
            return 0;
        }
    }
}
