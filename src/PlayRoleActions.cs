using UnityEngine;

/// <summary>
/// 界面角色的待机动作: a role model shown in a window stands idle; a window that plays its own
/// actions on the model turns this off or removes it.
/// </summary>
public class PlayRoleActions : MonoBehaviour
{
    public string idleAction = "Stand";

    void OnEnable()
    {
        PlayIdle();
    }

    public void PlayIdle()
    {
        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.speed = 1f;
            animator.SetBool(idleAction, true);
        }
    }
}
