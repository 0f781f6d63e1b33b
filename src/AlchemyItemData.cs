/// <summary>
/// Holds the settings and usage counters for one entry. GetStaticVO looks up its static config by
/// ID, first replacing ID with any nonzero argument.
/// </summary>
public class AlchemyItemData
{
    public int ID;
    public int CostMoney;
    public int maxLianJinTime;
    public int TipId;
    public int mUsedTimes;//从礼包界面开启道具开炉界面时已花费的次数
    public int giftGoodsCount = -1;//礼包炼金专用即礼包内物品数量
    /// <summary>
    /// 是否到达开服时间两天后，检测为true 注意兑换礼包有使用
    /// </summary>
    public bool isTimeEnough = true;
    public bool isFree = true;

    public AlchemyVO GetStaticVO(int id = 0)
    {
        if (id != 0)
            ID = id;
        return ConfigVO<AlchemyVO>.Instance.GetData(ID);
    }
}
