using UnityEngine;

/// <summary>
/// 输入框: the text typed in the UIInput of its object.
/// </summary>
public class TextBox : MonoBehaviour
{
    public string Text
    {
        get
        {
            UIInput input = GetComponent<UIInput>();
            return input != null ? input.value : string.Empty;
        }
        set
        {
            UIInput input = GetComponent<UIInput>();
            if (input != null)
            {
                input.value = value;
            }
        }
    }
}
