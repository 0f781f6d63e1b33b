using Server.Data;
using UnityEngine;

/// <summary>
/// 盾牌(圣徽)模型加载数据: the shield's level and star, and where it goes.
/// </summary>
public class ShieldLoaderData
{
    public int level;
    public int star;
    public GameObject parent;

    /// <summary>
    /// 模型资源 (Shield/Shield_等级)
    /// </summary>
    public string assetName = string.Empty;

    /// <summary>
    /// 从盾牌数据初始化: false (nothing to show) when the shield is not open or not equipped.
    /// </summary>
    public bool InitLoaderData(ShieldData shieldData)
    {
        if (shieldData == null || !shieldData.IsOpen || !shieldData.IsEquip)
        {
            return false;
        }
        level = shieldData.Level;
        star = shieldData.Star;
        assetName = "Shield/Shield_" + (level > 0 ? level : 1);
        return true;
    }
}
