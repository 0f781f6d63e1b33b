using UnityEngine;

/// <summary>
/// 图片控件基类: a picture shown through the UITexture on the same object.
/// </summary>
public class ImageAS3 : MonoBehaviour
{
    public FilterMode filter = FilterMode.Bilinear;
    public TextureWrapMode wrapMode = TextureWrapMode.Clamp;

    private UITexture m_Texture = null;

    protected virtual void Awake()
    {
        m_Texture = GetComponent<UITexture>();
    }

    /// <summary>
    /// 显示用的贴图控件, added when the object has none.
    /// </summary>
    public UITexture Texture
    {
        get
        {
            if (m_Texture == null)
            {
                m_Texture = GetComponent<UITexture>();
                if (m_Texture == null)
                {
                    m_Texture = gameObject.AddComponent<UITexture>();
                }
            }
            return m_Texture;
        }
    }
}
