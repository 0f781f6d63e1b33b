using UnityEngine;

/// <summary>
/// 技能图标: a skill's picture (StillIcon) with its cooldown: MyStart runs the cooldown for the
/// given ticks (100 ns), StopCoolDown ends it.
/// </summary>
public class GSkillIcon : MonoBehaviour
{
    public GStillIcon StillIcon;
    public int TagCode = -1;
    /// <summary>
    /// 技能槽的数据 (state, first skill of the combo), set by the main window per slot.
    /// </summary>
    public SkillIconData Data;
    public bool IsCooldown = false;

    private float m_fCoolDownTotal = 0f;
    private float m_fCoolDownLeft = 0f;

    void Awake()
    {
        if (StillIcon == null)
        {
            StillIcon = GetComponentInChildren<GStillIcon>();
        }
    }

    public string BodyURL
    {
        get { return StillIcon != null ? StillIcon.BodyURL : string.Empty; }
        set
        {
            if (StillIcon != null)
            {
                StillIcon.BodyURL = value;
            }
        }
    }

    /// <summary>
    /// 开始冷却: ticks left (TimeSpan ticks); isPublic marks the shared cooldown of all skills.
    /// </summary>
    public void MyStart(long ticks, bool isPublic)
    {
        m_fCoolDownTotal = ticks / 10000000f;
        m_fCoolDownLeft = m_fCoolDownTotal;
        IsCooldown = m_fCoolDownLeft > 0f;
        if (StillIcon != null)
        {
            StillIcon.SetCoolDown(IsCooldown ? 1f : 0f);
        }
    }

    public void StopCoolDown()
    {
        IsCooldown = false;
        m_fCoolDownLeft = 0f;
        if (StillIcon != null)
        {
            StillIcon.SetCoolDown(0f);
        }
    }

    void Update()
    {
        if (!IsCooldown)
        {
            return;
        }
        m_fCoolDownLeft -= Time.deltaTime;
        if (m_fCoolDownLeft <= 0f)
        {
            StopCoolDown();
            return;
        }
        if (StillIcon != null && m_fCoolDownTotal > 0f)
        {
            StillIcon.SetCoolDown(m_fCoolDownLeft / m_fCoolDownTotal);
        }
    }
}
