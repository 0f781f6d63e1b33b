// Stand-in for the NGUI UISprite: a widget showing a named sprite of an atlas.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    private UIAtlas m_Atlas;
    private string m_SpriteName;

    public UIAtlas atlas
    {
        get { return m_Atlas; }
        set { m_Atlas = value; }
    }

    public string spriteName
    {
        get { return m_SpriteName; }
        set { m_SpriteName = value; }
    }

    /// <summary>
    /// Takes the size of the sprite in the atlas (with its trimmed padding), when the atlas has it.
    /// </summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (m_Type == Type.Tiled || m_Atlas == null)
        {
            return;
        }
        UISpriteData sp = m_Atlas.GetSprite(m_SpriteName);
        if (sp == null)
        {
            return;
        }
        if (m_Type == Type.Simple || m_Type == Type.Filled || m_Type == Type.Advanced || m_Border == Vector4.zero)
        {
            int w = sp.width + sp.paddingLeft + sp.paddingRight;
            int h = sp.height + sp.paddingTop + sp.paddingBottom;
            // Odd sizes keep the pixels on whole positions.
            if ((w & 1) == 1)
            {
                w++;
            }
            if ((h & 1) == 1)
            {
                h++;
            }
            SetDimensions(w, h);
        }
    }
}
