// Stand-in for the UniWebView add-on: an in-game web view. It keeps its URL and settings, loads the
// page over HTTP through the engine (WWW) and raises OnLoadComplete; nothing is shown.
using System.Collections;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate UniWebViewEdgeInsets InsetsForScreenOrientationDelegate(UniWebView webView, UniWebViewOrientation orientation);

    public event LoadCompleteDelegate OnLoadComplete;
    public event InsetsForScreenOrientationDelegate InsetsForScreenOreitation;

    public string url;
    public bool zoomEnable;
    public bool backButtonEnable = true;

    private string m_SpinnerText;
    private bool m_Visible;
    private UniWebViewEdgeInsets m_Insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

    public void SetSpinnerLabelText(string text)
    {
        m_SpinnerText = text;
    }

    public void Load()
    {
        StartCoroutine(LoadRoutine(url));
    }

    private IEnumerator LoadRoutine(string target)
    {
        if (string.IsNullOrEmpty(target))
        {
            RaiseLoadComplete(false, "empty url");
            yield break;
        }
        WWW www = new WWW(target);
        yield return www;
        string error = www.error;
        www.Dispose();
        RaiseLoadComplete(string.IsNullOrEmpty(error), error);
    }

    private void RaiseLoadComplete(bool success, string error)
    {
        if (OnLoadComplete != null)
        {
            OnLoadComplete(this, success, error);
        }
    }

    /// <summary>
    /// Shows the view, with the margins the game gives for the screen's orientation.
    /// </summary>
    public void Show()
    {
        m_Visible = true;
        if (InsetsForScreenOreitation != null)
        {
            UniWebViewOrientation orientation = Screen.width >= Screen.height ? UniWebViewOrientation.LandScape : UniWebViewOrientation.Portrait;
            UniWebViewEdgeInsets insets = InsetsForScreenOreitation(this, orientation);
            if (insets != null)
            {
                m_Insets = insets;
            }
        }
    }

    public void Hide()
    {
        m_Visible = false;
    }

    /// <summary>
    /// The stand-in keeps no page cache or cookies, so there is nothing to clear.
    /// </summary>
    public void CleanCache()
    {
    }

    public void CleanCookie()
    {
    }
}
