using UnityEngine;

/// <summary>
/// 雷达图标: a function icon whose decoration (a hint mark) is chosen by HintDecoType; 0 shows
/// none.
/// </summary>
public class GIcon : MonoBehaviour
{
    public UISprite HintDeco;

    private int m_nHintDecoType = 0;

    public int HintDecoType
    {
        get { return m_nHintDecoType; }
        set
        {
            m_nHintDecoType = value;
            if (HintDeco != null)
            {
                HintDeco.gameObject.SetActive(value > 0);
            }
        }
    }
}
