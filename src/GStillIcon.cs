using AldaRix.GameEngine;
using UnityEngine;

/// <summary>
/// 静态图标: a picture (BodyURL) on a background, with an optional text and cooldown mask; a
/// click raises MouseLeftButtonUp. A buff or goods icon also carries what its tip shows.
/// </summary>
public class GStillIcon : MonoBehaviour
{
    public enum GSillIconType
    {
        None = 0,
        Goods,
        Skill,
        Buff,
    }

    public GSillIconType IconType = GSillIconType.None;
    public object Tag;
    public int type = 0;
    public int GoodsID = -1;
    public int TipType = 0;
    public string ShowTipPre = string.Empty;
    /// <summary>
    /// 文字 shown with the icon (a buff's time left)
    /// </summary>
    public Component _SkillText;
    public UIWidget BgTxt;
    public UISprite CDMask;

    public MouseLeftButtonUpEventHandler MouseLeftButtonUp;

    private string m_BodyURL = string.Empty;
    private bool m_bShowText = false;
    private bool m_bShowCDMask = true;

    void Awake()
    {
        if (BgTxt == null)
        {
            BgTxt = GetComponent<UIWidget>();
        }
    }

    public string BodyURL
    {
        get { return m_BodyURL; }
        set
        {
            m_BodyURL = value;
            ShowNetImage image = GetComponentInChildren<ShowNetImage>();
            if (image == null)
            {
                image = gameObject.AddComponent<ShowNetImage>();
            }
            image.URL = value;
        }
    }

    public bool ShowText
    {
        get { return m_bShowText; }
        set
        {
            m_bShowText = value;
            if (_SkillText != null)
            {
                _SkillText.gameObject.SetActive(value);
            }
        }
    }

    public bool ShowCDMask
    {
        get { return m_bShowCDMask; }
        set
        {
            m_bShowCDMask = value;
            if (CDMask != null && !value)
            {
                CDMask.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 冷却进度 (1 full, 0 done), shown on the mask when it is on.
    /// </summary>
    public void SetCoolDown(float percent)
    {
        if (CDMask == null)
        {
            return;
        }
        CDMask.gameObject.SetActive(m_bShowCDMask && percent > 0f);
        CDMask.fillAmount = percent;
    }

    public int Width
    {
        get { return BgTxt != null ? BgTxt.width : 0; }
        set
        {
            UITexture tex = GetComponentInChildren<UITexture>();
            if (tex != null)
            {
                tex.width = value;
            }
        }
    }

    public int Height
    {
        get { return BgTxt != null ? BgTxt.height : 0; }
        set
        {
            UITexture tex = GetComponentInChildren<UITexture>();
            if (tex != null)
            {
                tex.height = value;
            }
        }
    }

    void OnClick()
    {
        if (MouseLeftButtonUp != null)
        {
            MouseLeftButtonUp(this, new MouseEvent("mouseUp", this));
        }
    }
}
