using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class EquipZhuiJiaNextLvProps
    {
        /// <summary>
        /// 装备DbID
        /// </summary>
        [ProtoMember(1)]
        public long GoodsDbID;

        /// <summary>
        /// 下一级追加等级, 已满时为 0
        /// </summary>
        [ProtoMember(2)]
        public int NextLevel;

        /// <summary>
        /// 追加要的金币
        /// </summary>
        [ProtoMember(3)]
        public int NeedJinBi;

        /// <summary>
        /// 追加要的材料(锤子)和数量
        /// </summary>
        [ProtoMember(4)]
        public int NeedGoodsID;

        [ProtoMember(5)]
        public int NeedGoodsNum;
    }
}
