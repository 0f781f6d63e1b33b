using UnityEngine;

/// <summary>
/// 文本框: a text shown on the scene UI (PlayZone keeps the attack target's info in one).
/// </summary>
public class HSTextField : TextBlock
{
}
