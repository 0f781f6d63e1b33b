/*
 * A lazily created holder, kept across scene loads, of the objects used to show 3D models behind
 * the UI: a model root, a UI scene camera, a skill camera and a shadow object. All of them are
 * created inactive under one GameObject. ShowUIScene switches the root and camera together, while
 * HideUIScene also destroys the current role model. UIModelShow and ShowDragonUIScene load prefabs
 * from Resources and place them under the root. The dragon scene is created once and reused until
 * DestroyDragonUIScene.
 */
using UnityEngine;

/// <summary>
/// 界面用的 3D 场景：界面里展示模型(角色、坐骑、龙…)的根节点和相机，技能界面的角色相机，
/// 以及宝藏(龙)界面的龙场景。第一次用到时创建，切场景也保留。
/// </summary>
public class UISceneManager : MonoBehaviour
{
    private static UISceneManager m_Instance;

    public static UISceneManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject go = new GameObject("UISceneManager");
                // Keeps the manager and all its children alive across scene loads.
                Object.DontDestroyOnLoad(go);
                m_Instance = go.AddComponent<UISceneManager>();
                // Init runs right after AddComponent, so the children exist before Instance
                // returns.
                m_Instance.Init();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// 界面场景里放模型的根
    /// </summary>
    public GameObject SceneRoot;

    /// <summary>
    /// 界面场景的相机
    /// </summary>
    public Camera UISceneCamera;

    /// <summary>
    /// 技能界面看角色放技能的相机
    /// </summary>
    public Camera RoleSkillCamera;

    /// <summary>
    /// 界面场景里的投影
    /// </summary>
    public GameObject UIShadowCaster;

    /// <summary>
    /// 当前放在场景里展示的角色模型
    /// </summary>
    public GameObject RoleModel;

    /// <summary>
    /// 龙场景(宝藏界面)
    /// </summary>
    public GameObject DragonScene;

    /// <summary>
    /// 龙攻击动画的时长(秒)
    /// </summary>
    public float dragonAttackAnim = 2.5f;

    /// <summary>
    /// 龙场景的资源
    /// </summary>
    public const string DragonScenePath = "UIScene/DragonScene";

    /// <summary>
    /// 龙攻击的动画状态名
    /// </summary>
    public const string DragonAttackState = "attack";

    private void Init()
    {
        SceneRoot = new GameObject("SceneRoot");
        SceneRoot.transform.parent = transform;
        // Everything starts inactive, and nothing renders until ShowUIScene(true).
        SceneRoot.SetActive(false);

        GameObject camGo = new GameObject("UISceneCamera");
        camGo.transform.parent = transform;
        UISceneCamera = camGo.AddComponent<Camera>();
        camGo.SetActive(false);

        GameObject skillCamGo = new GameObject("RoleSkillCamera");
        skillCamGo.transform.parent = transform;
        RoleSkillCamera = skillCamGo.AddComponent<Camera>();
        // ShowUIScene never switches this camera.
        skillCamGo.SetActive(false);

        UIShadowCaster = new GameObject("UIShadowCaster");
        UIShadowCaster.transform.parent = transform;
        UIShadowCaster.SetActive(false);
    }

    private void OnDestroy()
    {
        if (m_Instance == this)
        {
            m_Instance = null;
        }
    }

    /// <summary>
    /// 显示或隐藏界面场景(根和相机)
    /// </summary>
    public void ShowUIScene(bool show)
    {
        if (SceneRoot != null)
        {
            SceneRoot.SetActive(show);
        }
        if (UISceneCamera != null)
        {
            UISceneCamera.gameObject.SetActive(show);
        }
        // The shadow object is only ever switched off here, never on.
        if (!show && UIShadowCaster != null)
        {
            UIShadowCaster.SetActive(false);
        }
    }

    /// <summary>
    /// 隐藏界面场景并去掉展示的角色模型
    /// </summary>
    public void HideUIScene()
    {
        if (RoleModel != null)
        {
            // Destroy takes effect later in the frame, but the reference is cleared at once so
            // later calls see no model.
            Object.Destroy(RoleModel);
            RoleModel = null;
        }
        ShowUIScene(false);
    }

    /// <summary>
    /// 在 parent 下放一个模型(资源 resPath)，位置 pos、缩放 scale；加载失败时为 null
    /// </summary>
    public GameObject UIModelShow(string resPath, GameObject parent, Vector3 pos, Vector3 scale)
    {
        Object prefab = Resources.Load(resPath);
        if (prefab == null)
        {
            return null;
        }
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go == null)
        {
            return null;
        }
        // With no parent, the model goes under SceneRoot, which stays hidden until the UI scene is
        // shown.
        Transform p = parent != null ? parent.transform : SceneRoot.transform;
        go.transform.parent = p;
        go.transform.localPosition = pos;
        go.transform.localScale = scale;
        // Rotation is reset, so the model faces the same way as its parent.
        go.transform.localRotation = Quaternion.identity;
        if (parent != null)
        {
            // Only the root object takes the parent's layer; its children keep the layers they
            // have in the prefab.
            go.layer = parent.layer;
        }
        return go;
    }

    /// <summary>
    /// 显示龙场景(第一次时加载)
    /// </summary>
    public void ShowDragonUIScene()
    {
        ShowUIScene(true);
        // The prefab loads only once, and later calls just reactivate the existing instance. A
        // failed load leaves DragonScene null, so the next call tries again.
        if (DragonScene == null)
        {
            Object prefab = Resources.Load(DragonScenePath);
            if (prefab != null)
            {
                DragonScene = Object.Instantiate(prefab) as GameObject;
                if (DragonScene != null)
                {
                    DragonScene.transform.parent = SceneRoot.transform;
                    DragonScene.transform.localPosition = Vector3.zero;
                }
            }
        }
        if (DragonScene != null)
        {
            DragonScene.SetActive(true);
        }
    }

    /// <summary>
    /// 去掉龙场景
    /// </summary>
    public void DestroyDragonUIScene()
    {
        if (DragonScene != null)
        {
            Object.Destroy(DragonScene);
            DragonScene = null;
        }
    }

    /// <summary>
    /// 龙播放一次攻击(时长 dragonAttackAnim)
    /// </summary>
    public void PlayDragonAttackAnim()
    {
        if (DragonScene == null)
        {
            return;
        }
        // Only the first Animator found under the dragon scene plays; dragonAttackAnim is not used
        // here.
        Animator anim = DragonScene.GetComponentInChildren<Animator>();
        if (anim != null)
        {
            anim.Play(DragonAttackState);
        }
    }
}
