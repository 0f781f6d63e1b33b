/*
 * Shows one pet-combination entry whose isActive flag, set by the caller, drives two child
 * objects: RefreshZhuZhanEffect first locates the effect and the mask under this transform if they
 * are not assigned, then shows the effect and hides the mask when active, and does the reverse
 * when not.
 */
using UnityEngine;

/// <summary>
/// 宠物组合列表的一项：一个组合(需要的宠物)，组合已激活时显示助战特效
/// </summary>
public class PetShowItem : MonoBehaviour
{
    /// <summary>
    /// 这一项的组合
    /// </summary>
    public PetGroupPropertyVO groupProperty;

    /// <summary>
    /// 组合需要的宠物都在助战
    /// </summary>
    public bool isActive;

    /// <summary>
    /// 激活特效
    /// </summary>
    public GameObject zhuZhanEffect;

    /// <summary>
    /// 未激活时盖在上面的灰色遮罩
    /// </summary>
    public GameObject inactiveMask;

    /// <summary>
    /// Only fills references that are still unassigned, so a reference already set in the inspector
    /// is kept; a missing child leaves the field null, and later refreshes skip that field.
    /// </summary>
    private void FindWidgets()
    {
        if (zhuZhanEffect == null)
        {
            Transform t = transform.Find("ZhuZhanEffect");
            if (t != null)
            {
                zhuZhanEffect = t.gameObject;
            }
        }
        if (inactiveMask == null)
        {
            Transform t = transform.Find("Mask");
            if (t != null)
            {
                inactiveMask = t.gameObject;
            }
        }
    }

    /// <summary>
    /// 按 isActive 显示或隐藏助战特效
    /// </summary>
    public void RefreshZhuZhanEffect()
    {
        FindWidgets();
        if (zhuZhanEffect != null)
        {
            zhuZhanEffect.SetActive(isActive);
        }
        if (inactiveMask != null)
        {
            inactiveMask.SetActive(!isActive);
        }
    }
}
