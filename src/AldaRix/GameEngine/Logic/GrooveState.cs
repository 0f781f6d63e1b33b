using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum GrooveState
    {
        // 装备 Jewellist 里开孔的最大类型，更大的值是镶嵌宝石的 ID (GoodsManager.FashionAndGems: ID大于10 是有镶嵌宝石的)
        clickable = 10
    }
}
