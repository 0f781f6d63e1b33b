/*
 * A Unity component for the coin or experience tip. Init must run before the tip is used: it
 * activates the object, picks the icon and resets the count to zero. m_Num and the label text are
 * kept in step only through SetNum.
 */
using UnityEngine;

/// <summary>
/// 副本里获得的金币或经验的提示: Init 选显示经验(isExp)还是金币并显示出来, SetNum 设数量.
/// 数量在子对象 NumLabel 上, 图标为子对象 ExpIcon / CoinIcon.
/// </summary>
public class CoinExpTip : MonoBehaviour
{
    /// <summary>
    /// The tip counts as experience until Init says otherwise.
    /// </summary>
    private bool m_IsExp = true;
    private long m_Num;

    public bool IsExp
    {
        get { return m_IsExp; }
    }

    public long Num
    {
        get { return m_Num; }
    }

    public void Init(bool isExp)
    {
        m_IsExp = isExp;
        gameObject.SetActive(true);
        SetChildActive("ExpIcon", isExp);
        SetChildActive("CoinIcon", !isExp);
        SetNum(0);
    }

    public void SetNum(long num)
    {
        m_Num = num;
        // NumLabel is looked up on every call. If it is missing, only the stored number changes.
        Transform child = transform.Find("NumLabel");
        UILabel label = null != child ? child.GetComponent<UILabel>() : null;
        if (null != label)
        {
            label.text = num.ToString();
        }
    }

    private void SetChildActive(string childName, bool active)
    {
        Transform child = transform.Find(childName);
        if (null != child)
        {
            child.gameObject.SetActive(active);
        }
    }
}
