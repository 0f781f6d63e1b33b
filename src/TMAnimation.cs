using AldaRix.GameEngine.GameCore;
using UnityEngine;

/// <summary>
/// 角色动作播放: plays an action on a role's animator, the upper body on the base layer and
/// the lower body on the second layer when the animator has one.
/// </summary>
public class TMAnimation
{
    private OtherRoleSprite m_Sprite;

    public TMAnimation(OtherRoleSprite sprite)
    {
        m_Sprite = sprite;
    }

    private Animator CurAnimator
    {
        get { return m_Sprite != null ? m_Sprite.animator : null; }
    }

    public void PlayAnimation(string upperAnimName, string lowerAnimName)
    {
        Animator animator = CurAnimator;
        if (animator == null)
        {
            return;
        }
        if (!string.IsNullOrEmpty(upperAnimName))
        {
            animator.Play(upperAnimName, 0, 0f);
        }
        if (!string.IsNullOrEmpty(lowerAnimName) && animator.layerCount > 1)
        {
            animator.Play(lowerAnimName, 1, 0f);
        }
    }

    /// <summary>
    /// 取动作片段 by name, null when the animator has none of that name.
    /// </summary>
    public AnimationClip GetClip(string animName)
    {
        Animator animator = CurAnimator;
        if (animator == null || animator.runtimeAnimatorController == null || string.IsNullOrEmpty(animName))
        {
            return null;
        }
        AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;
        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i] != null && clips[i].name == animName)
            {
                return clips[i];
            }
        }
        return null;
    }
}
