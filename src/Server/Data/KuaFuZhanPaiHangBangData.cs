/*
 * Non-protobuf holder of PlayDatas keyed by int; AllData starts as an empty dictionary, never
 * null.
 */
using System;
using System.Collections.Generic;

namespace Server.Data
{
    public class KuaFuZhanPaiHangBangData
    {
        public Dictionary<int, PlayDatas> AllData = new Dictionary<int, PlayDatas>();
    }
}
