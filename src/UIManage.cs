using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面背景管理: the blurred copies of the screen that windows put behind them, and the scene
/// cameras that stop rendering while a window covers the whole screen.
/// </summary>
public class UIManage
{
    private static UIManage m_Instance = null;

    private RenderTexture m_BlurUIBackground = null;
    private List<RenderTexture> m_SceneBackgrounds = new List<RenderTexture>();
    private List<Camera> m_HiddenCameras = new List<Camera>();

    public static UIManage GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new UIManage();
        }
        return m_Instance;
    }

    /// <summary>
    /// 场景主相机
    /// </summary>
    public Camera MainCamera
    {
        get { return Camera.main; }
    }

    /// <summary>
    /// 界面相机: the camera under the UI root, made when the root has none.
    /// </summary>
    public Camera UICamera
    {
        get
        {
            GameObject root = AldaRix.UIEngine.TMUIBase.UIRootObject;
            Camera cam = root.GetComponentInChildren<Camera>();
            if (cam == null)
            {
                GameObject go = new GameObject("Camera");
                go.transform.parent = root.transform;
                cam = go.AddComponent<Camera>();
                go.AddComponent<global::UICamera>();
            }
            return cam;
        }
    }

    /// <summary>
    /// 界面模糊背景, shared by the windows that show it.
    /// </summary>
    public Texture GetBlurUIBackground()
    {
        if (m_BlurUIBackground == null)
        {
            m_BlurUIBackground = new RenderTexture(Mathf.Max(1, Screen.width / 4), Mathf.Max(1, Screen.height / 4), 0);
            m_BlurUIBackground.name = "BlurUIBackground";
        }
        return m_BlurUIBackground;
    }

    /// <summary>
    /// 场景模糊背景: a new one for each window; give it back with ReleaseBlurSceneBackground.
    /// </summary>
    public RenderTexture GetBlurSceneBackground()
    {
        RenderTexture rt = new RenderTexture(Mathf.Max(1, Screen.width / 4), Mathf.Max(1, Screen.height / 4), 0);
        rt.name = "BlurSceneBackground";
        m_SceneBackgrounds.Add(rt);
        return rt;
    }

    public void ReleaseBlurSceneBackground(RenderTexture rt, bool refreshCameras = true)
    {
        if (rt != null && m_SceneBackgrounds.Remove(rt))
        {
            rt.Release();
        }
        if (refreshCameras)
        {
            RefreshCameras(true);
        }
    }

    /// <summary>
    /// 刷新场景相机: false stops the scene cameras while a window covers the screen, true
    /// turns back on those it stopped.
    /// </summary>
    public void RefreshCameras(bool show)
    {
        if (show)
        {
            for (int i = 0; i < m_HiddenCameras.Count; i++)
            {
                if (m_HiddenCameras[i] != null)
                {
                    m_HiddenCameras[i].enabled = true;
                }
            }
            m_HiddenCameras.Clear();
            return;
        }
        Camera main = Camera.main;
        if (main != null && main.enabled)
        {
            main.enabled = false;
            m_HiddenCameras.Add(main);
        }
    }

    public static void AddBlurBak(UITexture bak)
    {
        if (bak != null && bak.mainTexture == null)
        {
            bak.mainTexture = GetInstance().GetBlurSceneBackground();
        }
    }

    public static void CloseBlurBak(UITexture bak)
    {
        if (bak == null)
        {
            return;
        }
        GetInstance().ReleaseBlurSceneBackground(bak.mainTexture as RenderTexture);
        bak.mainTexture = null;
    }
}
