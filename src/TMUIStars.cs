using UnityEngine;

/// <summary>
/// 星级显示: the first count stars are lit. A star is a sprite (the children's sprites when
/// none are set); with both sprite names set a star switches sprite, otherwise an unlit star
/// is hidden.
/// </summary>
public class TMUIStars : MonoBehaviour
{
    public UISprite[] stars;
    public string lightSprite = string.Empty;
    public string darkSprite = string.Empty;

    private int m_nCount = 0;

    public int Count
    {
        get { return m_nCount; }
    }

    public void Set(int count)
    {
        m_nCount = count;
        if (stars == null || stars.Length == 0)
        {
            stars = new UISprite[transform.childCount];
            for (int i = 0; i < transform.childCount; i++)
            {
                stars[i] = transform.GetChild(i).GetComponent<UISprite>();
            }
        }
        bool useSprite = !string.IsNullOrEmpty(lightSprite) && !string.IsNullOrEmpty(darkSprite);
        for (int i = 0; i < stars.Length; i++)
        {
            if (stars[i] == null)
            {
                continue;
            }
            if (useSprite)
            {
                stars[i].gameObject.SetActive(true);
                stars[i].spriteName = i < count ? lightSprite : darkSprite;
            }
            else
            {
                stars[i].gameObject.SetActive(i < count);
            }
        }
    }
}
