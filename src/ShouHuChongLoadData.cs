using Server.Data;
using UnityEngine;

/// <summary>
/// 守护宠(精灵)模型加载数据: the pet's goods, its display scale, whether game effects are hidden,
/// and where it goes.
/// </summary>
public class ShouHuChongLoadData
{
    public GoodsData data;
    public bool HideGameEffect;
    public GameObject parent;
    public float petScale = 1f;
}
