using System;
using System.Collections;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;
using Object = UnityEngine.Object;

namespace AldaRix.UIEngine
{
    /// <summary>
    /// 界面基类. A window is a plain object registered in GameUIFrameLogic; its layout is the
    /// prefab that LoadUIByPath instantiates under the UI root. The prefab's root carries a
    /// TMUIModulePanel (aTmUIPanel) that lists its controls; the Get* look-ups find a control by
    /// name there, or else by name in the loaded hierarchy.
    /// 打开顺序: Open -> LoadUIByPath (InitializeComponent, InitializeComponent_Local,
    /// OnUILoadFinish) -> OpenForm (depth, stack). Close destroys the loaded layout, and the frame puts a new
    /// logic in the place of a window that is not resident (GameUIFrameLogic.DestroyUIInstance).
    /// </summary>
    public class TMUIBase : TMLogicBase
    {
        /// <summary>
        /// 深度步长: a window opens this far above the top depth of its level.
        /// </summary>
        public const int WINDOW_DEPTH_STEP = 10;

        private static GameObject s_UIRootObject = null;

        /// <summary>
        /// 新场景显示: raised (with true) by SetNewStageShow when a new scene is shown, so views
        /// drawn over the scene (web pages) can hide.
        /// </summary>
        public static event Action<bool> onNewSatge;

        public static void SetNewStageShow()
        {
            if (onNewSatge != null)
            {
                onNewSatge(true);
            }
        }

        protected TMUIModulePanel m_aTMPanel = null;
        protected bool m_bIsOpen = false;
        protected bool m_bIsFullScreenUI = false;
        protected bool m_nWindowAllColse = false;
        protected int m_nWindowDepth = 0;
        protected bool m_bIsNeedRunStar = false;

        /// <summary>
        /// 玩家主动关闭: set by a screen before it closes on the player's request; cleared on
        /// open.
        /// </summary>
        public bool IsOnClose = false;

        public bool IsShowStartTween = true;

        /// <summary>
        /// 关闭回调: called once when the window closes (SetCloseHandle).
        /// </summary>
        public Action OnClose = null;

        /// <summary>
        /// 点击关闭按钮的回调, for screens that run the close handle only from their close button.
        /// </summary>
        public Action OnClickClose = null;

        /// <summary>
        /// 界面管理的物品图标: icons taken through GetGoodsIcon go back to the pool on close.
        /// </summary>
        public bool ManagerGoodsIcon = true;
        public List<GoodsIcon> ManagerIcons = new List<GoodsIcon>();

        private string m_strPrefabPath = string.Empty;
        private object m_Param = null;
        private bool m_bInitLocalFinish = false;
        private Action m_OnInitLocalFinish = null;

        public TMUIBase()
        {
        }

        #region 窗口类型
        public virtual E_UIWindows_Type UIWinowsType()
        {
            return E_UIWindows_Type.NONE;
        }

        public virtual E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
        }

        public int GetUIWindowType()
        {
            return (int)UIWinowsType();
        }

        public virtual string GetPrefabPath()
        {
            return m_strPrefabPath;
        }

        public bool IsFullscreenUI()
        {
            return m_bIsFullScreenUI;
        }
        #endregion

        #region 状态
        public bool isOpen()
        {
            return m_bIsOpen;
        }

        public bool bIsOpen
        {
            get { return m_bIsOpen; }
        }

        /// <summary>
        /// 需要启动: OpenUI starts such a window through OnStart instead of Open.
        /// </summary>
        public bool bIsNeedStart
        {
            get { return m_bIsNeedRunStar; }
        }

        public TMUIModulePanel aTmUIPanel
        {
            get { return m_aTMPanel; }
        }

        public UIPanel aUIPanel
        {
            get { return m_aTMPanel != null ? m_aTMPanel.GetComponent<UIPanel>() : null; }
        }

        public bool bSetVisible
        {
            get { return m_aTMPanel != null && m_aTMPanel.gameObject.activeSelf; }
            set { SetVisible(value); }
        }

        protected virtual void SetVisible(bool bVisible)
        {
            if (m_aTMPanel != null)
            {
                m_aTMPanel.gameObject.SetActive(bVisible);
            }
        }

        /// <summary>
        /// 窗口深度: the depth of the window's panel; its child panels keep their relative depth.
        /// </summary>
        public int WindowDepth
        {
            get { return m_nWindowDepth; }
            set
            {
                m_nWindowDepth = value;
                ApplyWindowDepth();
                if (m_bIsOpen && m_aTMPanel != null)
                {
                    GameUIFrameLogic.OnWindowDepthChanged(UIWindowLevel(), m_nWindowDepth);
                    GameUIFrameLogic.GetInstance().SortStackOpenUI();
                }
            }
        }

        private void ApplyWindowDepth()
        {
            if (m_aTMPanel == null)
            {
                return;
            }
            UIPanel panel = m_aTMPanel.GetComponent<UIPanel>();
            if (panel != null)
            {
                panel.depth = m_nWindowDepth;
            }
            TMUIModulePanel.UIPanelaItem[] childs = m_aTMPanel.m_allChildUIPanel;
            if (childs != null)
            {
                for (int i = 0; i < childs.Length; i++)
                {
                    if (childs[i] != null && childs[i].m_aUIPanel != null)
                    {
                        childs[i].m_aUIPanel.depth = m_nWindowDepth + childs[i].RelativeDepth;
                    }
                }
            }
        }

        public virtual void SetParam(object param)
        {
            m_Param = param;
        }

        public virtual void SetCloseHandle(Action closeAct)
        {
            OnClose = closeAct;
        }

        /// <summary>
        /// 本地化初始化完成后执行: runs once InitializeComponent_Local has run for the loaded
        /// layout (at once when it already has).
        /// </summary>
        protected Action OnInitLocalFinish
        {
            get { return m_OnInitLocalFinish; }
            set
            {
                m_OnInitLocalFinish = value;
                if (m_bInitLocalFinish && m_OnInitLocalFinish != null)
                {
                    Action act = m_OnInitLocalFinish;
                    m_OnInitLocalFinish = null;
                    act();
                }
            }
        }
        #endregion

        #region 打开关闭
        public virtual void Open()
        {
            _Open();
        }

        protected void _Open()
        {
            m_bIsOpen = true;
            IsOnClose = false;
            m_nWindowAllColse = false;
            AddListenerToGameEventComMangerPtr();
            TMUIBaseManager.GetInstance().AddUI(this);
        }

        public virtual void OnStart()
        {
            m_bIsNeedRunStar = false;
            Open();
        }

        public virtual void Close()
        {
            bool wasShown = m_aTMPanel != null;
            if (!m_bIsOpen && !wasShown)
            {
                return;
            }
            m_bIsOpen = false;

            RemoveListenerGameEventToComMangerPtr();
            TMUIBaseManager.GetInstance().RemoveUI(this);
            ReleaseGoodIcons();

            E_UIWindows_Type type = UIWinowsType();
            GameUIFrameLogic frame = GameUIFrameLogic.GetInstance();
            frame.RemoveUI(type);
            frame.OnUIClose(UIWindowLevel(), type);

            if (m_aTMPanel != null)
            {
                GameObject go = m_aTMPanel.gameObject;
                m_aTMPanel = null;
                Object.Destroy(go);
            }
            if (wasShown && (m_bIsFullScreenUI || m_nWindowAllColse) && !frame.GetIsFullScreenUIOpen())
            {
                frame.ShowAllMainCloseUI();
            }

            m_nWindowDepth = 0;
            m_bInitLocalFinish = false;
            m_OnInitLocalFinish = null;
            // 普通界面关闭即释放: the frame puts a new instance in its place, so the next opening starts
            // from a fresh logic (a resident window keeps its own)
            if (!frame.GetUIIsResident(type))
            {
                frame.DestroyUIInstance(this);
            }

            if (OnClose != null)
            {
                Action act = OnClose;
                OnClose = null;
                act();
            }
        }

        /// <summary>
        /// 通过公共界面关闭: closes the window through DalbeNo, which also closes the shared
        /// title bars it opened, then runs the callback and opens the next window if one is
        /// given.
        /// </summary>
        public virtual void CloseByPublicUI(Action onClosed = null, bool isUseTween = false, E_UIWindows_Type nextWindow = E_UIWindows_Type.NONE)
        {
            // a tab's window (GameUIFrameLogic.AddAs) closes as the tab, whose title bar and tabs it opened
            PublicTopUILogic top = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
            bool byTab = top != null && top.isOpen() && GameUIFrameLogic.GetInstance().GetUIInstanceByType(top.curWinType) == this;
            DalbeNo.UI(byTab ? top.curWinType : UIWinowsType(), false, false, isUseTween, isUseTween, null);
            if (m_bIsOpen)
            {
                Close();
            }
            if (onClosed != null)
            {
                onClosed();
            }
            if (nextWindow != E_UIWindows_Type.NONE)
            {
                DalbeNo.UI(nextWindow, true, true);
            }
        }

        /// <summary>
        /// 显示界面: puts the loaded layout on top of its level and on the frame's stack.
        /// </summary>
        protected void OpenForm()
        {
            if (m_aTMPanel == null || !m_bIsOpen)
            {
                return;
            }

            int topDepth = GameUIFrameLogic.GetTopDepthByWindowLevel(UIWindowLevel());
            if (m_nWindowDepth <= topDepth)
            {
                m_nWindowDepth = topDepth + WINDOW_DEPTH_STEP;
            }
            ApplyWindowDepth();
            m_aTMPanel.gameObject.SetActive(true);

            GameUIFrameLogic frame = GameUIFrameLogic.GetInstance();
            E_UIWindows_Type type = UIWinowsType();
            if (type != E_UIWindows_Type.NONE && !frame.m_StackOpenedUI.Contains((int)type))
            {
                frame.PushUI(this);
            }
            else
            {
                GameUIFrameLogic.OnWindowDepthChanged(UIWindowLevel(), m_nWindowDepth);
            }
            frame.SortStackOpenUI();

            if (m_bIsFullScreenUI || m_nWindowAllColse)
            {
                frame.HideAllMainCloseUI();
            }
        }

        protected void CloseForm()
        {
            Close();
        }

        public virtual void OnLogOuts()
        {
        }

        /// <summary>
        /// 每帧更新 while the window is open (TMUIBaseManager).
        /// </summary>
        public virtual void Update(float deltaTime)
        {
        }
        #endregion

        #region 加载
        /// <summary>
        /// UI根节点: the NGUI root all windows are parented under.
        /// </summary>
        public static GameObject UIRootObject
        {
            get
            {
                if (s_UIRootObject == null)
                {
                    // the first live root (a destroyed one may still stand in the list)
                    for (int i = 0; UIRoot.list != null && i < UIRoot.list.Count && s_UIRootObject == null; i++)
                    {
                        if (UIRoot.list[i] != null)
                        {
                            s_UIRootObject = UIRoot.list[i].gameObject;
                        }
                    }
                    if (s_UIRootObject == null)
                    {
                        s_UIRootObject = new GameObject("UI Root");
                        s_UIRootObject.AddComponent<UIRoot>();
                    }
                }
                return s_UIRootObject;
            }
        }

        /// <summary>
        /// 加载界面: instantiates the prefab at path under the UI root, then initialises the
        /// window from it.
        /// </summary>
        protected void LoadUIByPath(string path)
        {
            m_strPrefabPath = path;
            m_bInitLocalFinish = false;
            if (m_aTMPanel != null)
            {
                Object.Destroy(m_aTMPanel.gameObject);
                m_aTMPanel = null;
            }

            bool bSuccess = false;
            GameObject prefab = string.IsNullOrEmpty(path) ? null : Resources.Load(path) as GameObject;
            if (prefab != null)
            {
                GameObject go = Object.Instantiate(prefab);
                if (go != null)
                {
                    go.name = prefab.name;
                    Transform t = go.transform;
                    t.parent = UIRootObject.transform;
                    t.localPosition = Vector3.zero;
                    t.localRotation = Quaternion.identity;
                    t.localScale = Vector3.one;
                    m_aTMPanel = go.GetComponent<TMUIModulePanel>();
                    if (m_aTMPanel == null)
                    {
                        m_aTMPanel = go.AddComponent<TMUIModulePanel>();
                    }
                    bSuccess = true;
                }
            }
            if (!bSuccess)
            {
                MUDebug.LogError("界面加载失败: " + path);
            }

            InitializeComponent(bSuccess);
            OnUILoadFinish(bSuccess);
            if (bSuccess && m_aTMPanel != null)
            {
                InitializeComponent_Local();
                m_bInitLocalFinish = true;
                if (m_OnInitLocalFinish != null)
                {
                    Action act = m_OnInitLocalFinish;
                    m_OnInitLocalFinish = null;
                    act();
                }
            }
        }

        /// <summary>
        /// 初始化控件: called after the layout loaded (bSuccess false when it could not).
        /// </summary>
        protected virtual void InitializeComponent(bool bSuccess)
        {
        }

        /// <summary>
        /// 本地化调整: layout adjustments made after InitializeComponent and OnUILoadFinish (some
        /// windows look up their controls in OnUILoadFinish).
        /// </summary>
        protected virtual void InitializeComponent_Local()
        {
        }

        protected virtual void OnUILoadFinish(bool bSuccess)
        {
        }
        #endregion

        #region 控件查找
        private Transform FindControl(string name, GameObject parent)
        {
            GameObject root = parent;
            if (root == null && m_aTMPanel != null)
            {
                root = m_aTMPanel.gameObject;
            }
            if (root == null || string.IsNullOrEmpty(name))
            {
                return null;
            }

            TMUIModulePanel panel = root.GetComponent<TMUIModulePanel>();
            if (panel != null && panel.m_allGameObject != null)
            {
                for (int i = 0; i < panel.m_allGameObject.Length; i++)
                {
                    if (panel.m_allGameObject[i] != null && panel.m_allGameObject[i].name == name)
                    {
                        return panel.m_allGameObject[i].transform;
                    }
                }
            }

            // 按名字在层级中查找 (breadth first, inactive children too)
            Transform rootTrans = root.transform;
            List<Transform> queue = new List<Transform>();
            queue.Add(rootTrans);
            for (int q = 0; q < queue.Count; q++)
            {
                Transform cur = queue[q];
                for (int i = 0; i < cur.childCount; i++)
                {
                    Transform child = cur.GetChild(i);
                    if (child.name == name)
                    {
                        return child;
                    }
                    queue.Add(child);
                }
            }
            return rootTrans.Find(name);
        }

        private T GetControl<T>(string name, GameObject parent) where T : Component
        {
            Transform t = FindControl(name, parent);
            if (t == null)
            {
                return null;
            }
            return t.GetComponent<T>();
        }

        public GameObject GetGameObject(string name, GameObject parent = null)
        {
            Transform t = FindControl(name, parent);
            return t != null ? t.gameObject : null;
        }

        public UILabel GetLabel(string name, GameObject parent = null)
        {
            return GetControl<UILabel>(name, parent);
        }

        public TMButton GetTMButton(string name, GameObject parent = null)
        {
            return GetControl<TMButton>(name, parent);
        }

        public UIButton GetButton(string name, GameObject parent = null)
        {
            return GetControl<UIButton>(name, parent);
        }

        public UISprite GetSprite(string name, GameObject parent = null)
        {
            return GetControl<UISprite>(name, parent);
        }

        public UIToggle GetToggle(string name, GameObject parent = null)
        {
            return GetControl<UIToggle>(name, parent);
        }

        public UIGrid GetGrid(string name, GameObject parent = null)
        {
            return GetControl<UIGrid>(name, parent);
        }

        public UITable GetTable(string name, GameObject parent = null)
        {
            return GetControl<UITable>(name, parent);
        }

        public UITexture GetUITexture(string name, GameObject parent = null)
        {
            return GetControl<UITexture>(name, parent);
        }

        public UIScrollView GetUIScrollView(string name, GameObject parent = null)
        {
            return GetControl<UIScrollView>(name, parent);
        }

        public UIScrollBar GetScrollBar(string name, GameObject parent = null)
        {
            return GetControl<UIScrollBar>(name, parent);
        }

        public UIProgressBar GetUIProgressBar(string name, GameObject parent = null)
        {
            return GetControl<UIProgressBar>(name, parent);
        }

        public UISlider GetSlider(string name, GameObject parent = null)
        {
            return GetControl<UISlider>(name, parent);
        }

        public TMSlider GetTMSlider(string name, GameObject parent = null)
        {
            return GetControl<TMSlider>(name, parent);
        }

        public UIInput GetUIInput(string name, GameObject parent = null)
        {
            return GetControl<UIInput>(name, parent);
        }

        public UITweener GetUITweener(string name, GameObject parent = null)
        {
            return GetControl<UITweener>(name, parent);
        }

        public ShowNetImage GetNetImage(string name, GameObject parent = null)
        {
            return GetControl<ShowNetImage>(name, parent);
        }
        #endregion

        #region 物品图标
        /// <summary>
        /// 取一个物品图标 from the shared pool; it goes back on ReleaseGoodIcons or close.
        /// </summary>
        public GoodsIcon GetGoodsIcon(GoodsData data = null)
        {
            GoodsIcon icon = GoodIconManager.GetGoodsIcon();
            if (icon == null)
            {
                return null;
            }
            icon.SetGoodsIcon(data);
            if (ManagerGoodsIcon)
            {
                ManagerIcons.Add(icon);
            }
            return icon;
        }

        protected virtual void ReleaseGoodIcons()
        {
            for (int i = 0; i < ManagerIcons.Count; i++)
            {
                if (ManagerIcons[i] != null)
                {
                    GoodIconManager.ReleaseGoodsIcon(ManagerIcons[i]);
                }
            }
            ManagerIcons.Clear();
        }

        protected void ReleaseGoodIcons(GoodsIcon icon)
        {
            if (icon == null)
            {
                return;
            }
            ManagerIcons.Remove(icon);
            GoodIconManager.ReleaseGoodsIcon(icon);
        }

        /// <summary>
        /// 去掉列表里生成的项: 还回各项的物品图标, 销毁各项
        /// </summary>
        protected void ClearGoodsItems(List<GameObject> items)
        {
            for (int i = 0; i < items.Count; i++)
            {
                ReleaseGoodIcons(items[i].GetComponentInChildren<GoodsIcon>());
                Object.Destroy(items[i]);
            }
            items.Clear();
        }
        #endregion

        #region 工具
        /// <summary>
        /// 启动协程: on the window's panel (stopped when it closes) or, with bindToUI false or no
        /// panel, on the UI manager so it outlives the window.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine, string name = null, bool bindToUI = true)
        {
            if (routine == null)
            {
                return null;
            }
            if (bindToUI && m_aTMPanel != null && m_aTMPanel.gameObject.activeInHierarchy)
            {
                return m_aTMPanel.StartCoroutine(routine);
            }
            return TMUIBaseManager.GetInstance().Runner.StartCoroutine(routine);
        }

        protected static void Destroy(Object obj)
        {
            Object.Destroy(obj);
        }

        protected static void DestroyImmediate(Object obj)
        {
            Object.DestroyImmediate(obj);
        }

        /// <summary>
        /// 设置头像: the player's platform head picture when it has one, else the head icon of
        /// the occupation.
        /// </summary>
        public static void SetHeadIconTex(GameObject go, Occupation occupation, string openid, string headIconURL, int width = 80, int height = 80, int border = 5, bool useNetHead = true, bool showFrame = false, bool grayWhenNone = false)
        {
            if (go == null)
            {
                return;
            }
            ShowNetImage image = go.GetComponent<ShowNetImage>();
            if (image == null)
            {
                image = go.AddComponent<ShowNetImage>();
            }
            UIWidget widget = go.GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.width = width - border * 2 > 0 ? width - border * 2 : width;
                widget.height = height - border * 2 > 0 ? height - border * 2 : height;
            }
            if (useNetHead && !string.IsNullOrEmpty(headIconURL))
            {
                image.URL = headIconURL;
            }
            else
            {
                image.ShowImage(PathUtils.GetOccupationHeadIcon((int)occupation));
            }
        }
        #endregion
    }
}
