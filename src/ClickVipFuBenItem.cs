using UnityEngine;

/// <summary>
/// VIP副本条目点击的回调
/// </summary>
public delegate void ClickVipFuBenItem(VIPFuBenItemLogic item);
