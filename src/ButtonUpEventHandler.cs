using UnityEngine;

/// <summary>
/// 按钮抬起(点击)事件: the object clicked.
/// </summary>
public delegate void ButtonUpEventHandler(GameObject sender);
