/*
 * Holds one resource-recovery row built from a server ResourceGetInfo: its type as ID, its name,
 * the remaining count, the gold and diamond costs, and the reward list for the chosen currency.
 */
using System;
using System.Collections.Generic;
using Server.Data;

public class FuLiPartZiYuanItemData
{
    public long needCountGold;

    public int needCountDiamond;

    public int leftCount;

    public List<string> res;

    public int ID;

    public string resName;

    public string GetResName()
    {
        return resName;
    }

    public void InitData(ResourceGetInfo info, int resType)
    {
        // resType: 0 金币找回，其余为钻石找回
        if (null == info)
        {
            // A null info leaves all fields as they were.
            return;
        }

        ID = info.type;
        resName = info.resName;
        leftCount = info.leftCount;
        needCountGold = info.needJinBi;
        needCountDiamond = info.needZuanShi;
        res = resType == 0 ? info.awardJinBi : info.awardZuanShi;
        // After InitData with a non-null info, res is never null, so it can be iterated directly.
        if (null == res)
        {
            res = new List<string>();
        }
    }
}
