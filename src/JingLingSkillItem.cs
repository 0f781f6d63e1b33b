/*
 * Icon for one JingLing skill. RefreshImage hides the item when magicInfo is null; otherwise it
 * greys the sprite when isActivate is false and can replay a tween.
 */
using UnityEngine;

/// <summary>
/// 精灵技能图标: 技能 magicInfo, 未激活时灰显
/// </summary>
public class JingLingSkillItem : MonoBehaviour
{
    public UISprite iconSprite;

    public UILabel nameLabel;

    public bool isActivate;

    public MagicInfoVO magicInfo;

    /// <summary>
    /// 按技能和激活状态刷新图标; isJump 时播放跳动
    /// </summary>
    public void RefreshImage(bool isJump)
    {
        gameObject.SetActive(magicInfo != null);
        if (magicInfo == null)
        {
            return;
        }
        if (iconSprite == null)
        {
            // Falls back to the first child UISprite when none was assigned, and keeps it for
            // later calls.
            iconSprite = GetComponentInChildren<UISprite>();
        }
        if (iconSprite != null)
        {
            iconSprite.GrayScale = !isActivate;
        }
        if (isJump)
        {
            UITweener tween = GetComponent<UITweener>();
            if (tween != null)
            {
                // Resetting first makes the tween replay from its start even if it had already
                // finished.
                tween.ResetToBeginning();
                tween.PlayForward();
            }
        }
    }
}
