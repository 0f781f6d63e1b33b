/*
 * Raises MouseLeftButtonUp on a click only while isEnabled is true and a handler is set.
 */
using AldaRix.GameEngine;
using UnityEngine;

/// <summary>
/// 按钮: raises MouseLeftButtonUp when clicked.
/// </summary>
public class GButton : MonoBehaviour
{
    public MouseLeftButtonUpEventHandler MouseLeftButtonUp;
    public bool isEnabled = true;

    void OnClick()
    {
        if (isEnabled && MouseLeftButtonUp != null)
        {
            MouseLeftButtonUp(this, new MouseEvent("mouseUp", this));
        }
    }
}
