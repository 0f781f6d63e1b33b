// Stand-in for the NGUI UIAtlas: a material and the named rectangles (sprites) cut out of its texture.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial;

    internal List<UISpriteData> spriteList = new List<UISpriteData>();

    internal UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        for (int i = 0; i < spriteList.Count; i++)
        {
            if (spriteList[i].name == name)
            {
                return spriteList[i];
            }
        }
        return null;
    }
}

/// <summary>
/// One sprite of an atlas: its rectangle in the texture and the transparent padding trimmed off.
/// </summary>
internal class UISpriteData
{
    public string name;
    public int x;
    public int y;
    public int width;
    public int height;
    public int paddingLeft;
    public int paddingRight;
    public int paddingTop;
    public int paddingBottom;
}
