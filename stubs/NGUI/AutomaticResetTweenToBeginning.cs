// Stand-in for the UI kit's AutomaticResetTweenToBeginning: a window helper that restarts the tweens
// under it from their beginning each time the window is shown, and plays its closing fades on request.
using UnityEngine;

public class AutomaticResetTweenToBeginning : MonoBehaviour
{
    /// <summary>
    /// Fades played when the window closes; when none are set up, a fade-out of the window itself.
    /// </summary>
    public TweenAlpha[] closeTweenAlpha = new TweenAlpha[0];

    void Awake()
    {
        if (closeTweenAlpha.Length > 0)
        {
            return;
        }
        TweenAlpha fade = gameObject.AddComponent<TweenAlpha>();
        fade.from = 1f;
        fade.to = 0f;
        fade.enabled = false;
        closeTweenAlpha = new TweenAlpha[] { fade };
    }

    void OnEnable()
    {
        UITweener[] tweens = GetComponentsInChildren<UITweener>(true);
        for (int i = 0; i < tweens.Length; i++)
        {
            if (System.Array.IndexOf(closeTweenAlpha, tweens[i]) >= 0)
            {
                continue;
            }
            tweens[i].ResetToBeginning();
            tweens[i].PlayForward();
        }
    }

    public void PlayCloseTween()
    {
        for (int i = 0; i < closeTweenAlpha.Length; i++)
        {
            if (closeTweenAlpha[i] != null)
            {
                closeTweenAlpha[i].ResetToBeginning();
                closeTweenAlpha[i].PlayForward();
            }
        }
    }
}
