// Stand-in for the NGUI UIPlayAnimation: plays (or rewinds) a clip of an Animation on request.
using UnityEngine;

public class UIPlayAnimation : MonoBehaviour
{
    public Animation target;
    public string clipName;

    private bool m_Forward;
    private bool m_Played;

    public void Play(bool forward)
    {
        Play(forward, true);
    }

    /// <summary>
    /// Plays the clip forward or back; with onlyIfDifferent, not when it already went that way.
    /// </summary>
    public void Play(bool forward, bool onlyIfDifferent)
    {
        if (onlyIfDifferent && m_Played && m_Forward == forward)
        {
            return;
        }
        Animation anim = target != null ? target : GetComponentInChildren<Animation>();
        if (anim == null)
        {
            return;
        }
        m_Forward = forward;
        m_Played = true;
        string name = string.IsNullOrEmpty(clipName) ? (anim.clip != null ? anim.clip.name : null) : clipName;
        if (name == null)
        {
            anim.Play();
            return;
        }
        AnimationState state = anim[name];
        if (state != null)
        {
            state.speed = forward ? Mathf.Abs(state.speed) : -Mathf.Abs(state.speed);
            state.time = forward ? 0f : state.length;
        }
        anim.Play(name);
    }
}
