/*
 * Plain message data: three int fields, zero until they are set.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public class MsgBagGoodsDestoryRsp
    {
        public int m_type;

        public int m_goodsDbId;

        public int m_reason;
    }
}
