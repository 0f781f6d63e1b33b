// Stand-in for the NGUI UITexture: a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    private Texture m_Texture;

    public Texture mainTexture
    {
        get { return m_Texture; }
        set { m_Texture = value; }
    }

    /// <summary>
    /// Takes the size of the texture.
    /// </summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (m_Type == Type.Tiled || m_Texture == null)
        {
            return;
        }
        int w = m_Texture.width;
        int h = m_Texture.height;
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
