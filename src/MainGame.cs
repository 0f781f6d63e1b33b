/*
 * Hosts the game's root MonoBehaviour. Awake creates the persistent UI root, the three stages and
 * the main camera, and publishes them through Global. Start fills in Global.Data and
 * GameInstance.Game only if nothing set them earlier, then opens the update UI. Each frame runs
 * work queued from other threads, then the dispatcher timers. The thread hand-off uses two static
 * lists: producers append to s_Actions under its lock, and RunQueuedActions moves each batch into
 * s_RunningActions so the actions run without the lock held. It also caches shaders and loads the
 * shared asset bundles as coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using UnityEngine;

/// <summary>
/// 客户端状态
/// </summary>
public enum ClientState
{
    BeforeLogin = 0,
    AfterLogin = 1,
    SelectRole = 2,
    InGame = 3,
}

/// <summary>
/// 游戏主对象: 舞台, 主摄像机, 协程的宿主, 以及把其他线程的处理交给主线程(每帧执行队列)
/// </summary>
public class MainGame : TTMonoBehaviour
{
    public static MainGame _current = null;

    /// <summary>
    /// 云游戏更新模式
    /// </summary>
    public static bool IsGloudUpdate = false;

    /// <summary>
    /// 是否允许资源更新
    /// </summary>
    public static bool IsUpdateEnabled = true;

    /// <summary>
    /// 主界面副系统(页签)已初始化: 每个进程只初始化一次
    /// </summary>
    private static bool s_UIDicInited = false;

    /// <summary>
    /// Filled from any thread under lock(s_Actions); only RunQueuedActions empties it.
    /// </summary>
    private static List<Action> s_Actions = new List<Action>();
    /// <summary>
    /// Used only inside RunQueuedActions on the main thread, so it is not locked.
    /// </summary>
    private static List<Action> s_RunningActions = new List<Action>();

    public ClientState m_clintState = ClientState.BeforeLogin;

    /// <summary>
    /// 场景舞台(3D场景之上的界面)
    /// </summary>
    public StageSL Stage = null;

    /// <summary>
    /// 界面舞台
    /// </summary>
    public StageSL NewStage = null;

    /// <summary>
    /// 特殊界面舞台(提示等)
    /// </summary>
    public StageSL SpecialStage = null;

    public Camera MainCamera = null;

    private Dictionary<string, Shader> m_Shaders = new Dictionary<string, Shader>();

    /// <summary>
    /// 下一帧在主线程执行(可在任何线程调用)
    /// </summary>
    public static void QueueOnMainThread(Action action)
    {
        if (null == action)
        {
            return;
        }
        lock (s_Actions)
        {
            s_Actions.Add(action);
        }
    }

    /// <summary>
    /// 执行排队的处理, 每帧调用一次
    /// </summary>
    public static void RunQueuedActions()
    {
        lock (s_Actions)
        {
            // The batch is moved out and cleared under the lock, which keeps the lock short. An
            // action that queues another action lands in s_Actions and runs next frame, not in
            // this loop.
            s_RunningActions.AddRange(s_Actions);
            s_Actions.Clear();
        }
        for (int i = 0; i < s_RunningActions.Count; i++)
        {
            try
            {
                // Each action has its own try, so one throwing action is logged and the rest of
                // the batch still runs.
                s_RunningActions[i]();
            }
            catch (Exception ex)
            {
                MUDebug.LogException(ex);
            }
        }
        s_RunningActions.Clear();
    }

    /// <summary>
    /// Runs before Start, so the stages, the cameras and the Global references exist before Start
    /// initializes the UI frame.
    /// </summary>
    void Awake()
    {
        _current = this;
        GameAppRoot.m_MainGame = this;
        // 主对象和界面根节点在切换场景(登录场景等)时保留
        DontDestroyOnLoad(gameObject);
        // The UI root is a separate top-level object, not a child of this one, so it needs its own
        // DontDestroyOnLoad.
        GameObject uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<UIRoot>();
        DontDestroyOnLoad(uiRoot);
        // 界面相机: UI根节点下的相机
        Global.UICamera = UIManage.GetInstance().UICamera;

        Stage = CreateStage("Stage");
        NewStage = CreateStage("NewStage");
        SpecialStage = CreateStage("SpecialStage");
        // Other code reaches the scene stage and the UI stage through Global rather than through
        // this object.
        Global.MainStage = Stage;
        Global.GlobalMainWindow = NewStage;

        GameObject cameraObj = new GameObject("MainCamera");
        // Parented under this object, so the camera is kept across scene loads together with it.
        cameraObj.transform.parent = transform;
        MainCamera = cameraObj.AddComponent<Camera>();
        Global.MainCamera = MainCamera;
    }

    private StageSL CreateStage(string name)
    {
        GameObject go = new GameObject(name);
        // Each stage is a child of this object and is kept across scene loads the same way.
        go.transform.parent = transform;
        return go.AddComponent<StageSL>();
    }

    void Start()
    {
        // An existing Global.Data or game connection is kept as it is.
        if (null == Global.Data)
        {
            Global.Data = new GData();
        }
        if (null == GameInstance.Game)
        {
            GameInstance.Game = new TCPGame();
        }
        // Debug logging turns on only when the debug parameter is exactly "1"; a missing parameter
        // counts as "0".
        MUDebug.IsOpenDebug = Global.GetXapParamByName("debug", "0") == "1";
        if (!s_UIDicInited)
        {
            s_UIDicInited = true;
            DalbeNo.InitUIDic();
        }

        GameUIFrameLogic.GetInstance().Init();
        // Relies on Init above: the update UI is taken from the frame logic after Init has run.
        GameUIFrameLogic.GetInstance().m_iUpdateUILogic.Open();
    }

    void Update()
    {
        // Queued actions run before timers in every frame.
        RunQueuedActions();
        DispatcherTimerDriver.ExecuteTimers();
    }

    /// <summary>
    /// 查找Shader, 找到的放入缓存
    /// </summary>
    public Shader FindShader(string name)
    {
        Shader shader = null;
        // A cached entry that compares equal to null is looked up again. A failed Shader.Find is
        // not cached, so the next call tries again.
        if (!m_Shaders.TryGetValue(name, out shader) || null == shader)
        {
            shader = Shader.Find(name);
            if (null != shader)
            {
                m_Shaders[name] = shader;
            }
        }
        return shader;
    }

    /// <summary>
    /// 加载共享资源包(界面)
    /// </summary>
    public IEnumerator LoadShareBundle()
    {
        yield return LoadBundle("ShareRes");
    }

    /// <summary>
    /// 加载共享特效资源包
    /// </summary>
    public IEnumerator LoadEffectShareBundle()
    {
        yield return LoadBundle("ShareEffectRes");
    }

    private IEnumerator LoadBundle(string name)
    {
        WWW www = new WWW(PathUtils.WebPath(name + ".unity3d"));
        // Yielding the WWW waits until the download has finished or failed.
        yield return www;
        // A failed download only logs a warning and the caller's coroutine goes on, so code after
        // LoadShareBundle cannot assume that the bundle was added.
        if (!string.IsNullOrEmpty(www.error))
        {
            MUDebug.LogWarning("MainGame.LoadBundle " + name + ": " + www.error);
        }
        else if (null != www.assetBundle)
        {
            AssetBundleManager.AddAssetBundle(name, www.assetBundle);
        }
    }

    /// <summary>
    /// 屏幕方向变化
    /// </summary>
    public static void OnScreenOrientationChange(ScreenOrientation orientation)
    {
        MUDebug.Log("MainGame.OnScreenOrientationChange " + orientation);
    }

    /// <summary>
    /// 重新连接后关掉挂机圣殿界面, 再打开时重新向服务器取数据
    /// </summary>
    public void ReSetShengdianLogic()
    {
        TMUIBase ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_GuaJiShengDian);
        if (null != ui && ui.isOpen())
        {
            ui.Close();
        }
    }
}
