/*
 * Drives a pet model's Animator between an idle pose and one-off states played by name; the idle
 * pose is held by the "Stand" bool parameter. InitController must run first so Anim is resolved,
 * and PlayStand and PlayAction do nothing while no Animator was found.
 */
using UnityEngine;

/// <summary>
/// 宠物(守护宠)模型的动作控制：待机，可播放一次某个动作后回到待机
/// </summary>
public class PetAnimController : MonoBehaviour
{
    public GameObject Model;

    public Animator Anim;

    public const string StandParam = "Stand";

    /// <summary>
    /// 接管 model 的动作；animator 为空时取 model 上的
    /// </summary>
    public void InitController(GameObject model, Animator animator)
    {
        Model = model;
        Anim = animator;
        // The search runs only when no Animator was passed in, and it checks the model itself
        // before its children.
        if (Anim == null && model != null)
        {
            Anim = model.GetComponent<Animator>();
            if (Anim == null)
            {
                Anim = model.GetComponentInChildren<Animator>();
            }
        }
        PlayStand();
    }

    /// <summary>
    /// 待机
    /// </summary>
    public void PlayStand()
    {
        if (Anim != null)
        {
            Anim.SetBool(StandParam, true);
        }
    }

    /// <summary>
    /// 播放一个动作(动画状态名)
    /// </summary>
    public void PlayAction(string stateName)
    {
        if (Anim != null && !string.IsNullOrEmpty(stateName))
        {
            // Stand is cleared before the named state plays and stays false until PlayStand runs
            // again.
            Anim.SetBool(StandParam, false);
            Anim.Play(stateName);
        }
    }
}
