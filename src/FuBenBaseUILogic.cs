/*
 * Drives a full-screen window that lays fuben entries from FuBenVO config around a rotating
 * circle, opens a detail panel for the one clicked, and handles entry, team entry, auto-match and
 * sweep requests for it. Open loads the prefab. InitializeComponent and OnUILoadFinish bind
 * widgets, read sweep settings and wire buttons. OnInitLocalFinish then builds the circle through
 * InitFuBenList and rotates it to a chosen entry. A click runs ProcessClickItem, which sets
 * baseFuBenID, checks the tier locks in InitFubenState and fills the labels through InitFubenInfo,
 * which moves curFuBenID to baseFuBenID plus a tier index. The enter and sweep handlers later read
 * curFuBenID, and the static UpdateFubenTimes reaches the window through Instance only while it is
 * loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Server.Data;
using System;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using AldaRix.Common;

public class FuBenBaseUILogic : TMUIBase
{
    #region 定义
    /// <summary>
    /// Names of child objects in the prefab, looked up by GetTMButton, GetLabel, GetGameObject and
    /// similar calls in InitializeComponent. n_ActiveBtn holds the same text as Sprite, so
    /// m_ActiveBtn (through GetTMButton) and m_Sprite (through GetGameObject) are both found by
    /// that name.
    /// </summary>
    protected const string Lock = "Lock";
    protected const string Head = "Head";
    protected const string LevelName = "LevelName";
    protected const string CloseBtn = "CloseBtn";
    protected const string TeamEnter = "TeamEnter";
    protected const string AutoSelect = "AutoSelect";
    protected const string SingleEnter = "SingleEnter";
    protected const string SingleBtn = "SingleBtn";
    protected const string TeamBtn = "TeamBtn";
    protected const string levelValue = "levelValue";
    protected const string fightValue = "fightValue";
    protected const string conditionValue = "conditionValue";
    protected const string RotateList = "RotateList";
    protected const string Circle = "Circle";
    protected const string FubenItem = "FubenItem";
    protected const string DragBackGround = "DragBackGround";
    protected const string Level1 = "Level1";
    protected const string Level2 = "Level2";
    protected const string Level3 = "Level3";
    protected const string FubenItemInfo = "FubenItemInfo";
    protected const string TitlePanel = "TitlePanel";
    protected const string Sprite = "Sprite";
    protected const string BtnPanel = "BtnPanel";
    protected const string FuBenJieMianXuanWo_effect = "FuBenJieMianXuanWo_effect";
    protected const string AwardList = "AwardList";
    protected const string AwardScrowView = "AwardScrowView";
    protected const string n_SingleEnterGroup = "SingleEnterGroup";
    protected const string n_TeamEnterGroup = "TeamEnterGroup";
    protected const string n_SweepOnceBtn = "SweepOnceBtn";
    protected const string n_SweepAllBtn = "SweepAllBtn";
    protected const string n_joinValue = "joinValue";
    protected const string n_costValue = "costValue";
    protected const string n_FuBenEnetr = "FubenEnter";
    protected const string n_ActiveBtn = "Sprite";
    protected const string n_SweepFuben = "SweepEnter";


    /// <summary>
    /// Set in OnUILoadFinish and cleared in Close, so static code such as UpdateFubenTimes sees
    /// null whenever no loaded window exists.
    /// </summary>
    public static FuBenBaseUILogic _Instance;
	public static FuBenBaseUILogic Instance
	{
		get
		{
			return FuBenBaseUILogic._Instance;
		}
		set
		{
			FuBenBaseUILogic._Instance = value;
		}
	}
    protected TMButton m_CloseBtn;
    protected TMButton m_TeamEnter;
    protected TMButton m_AutoSelect;
    protected TMButton m_SingleEnter;
    protected UISprite m_SingleBtn;
    protected UISprite m_TeamBtn;

    protected UILabel m_levelValue;
    protected UILabel m_fightValue;
    protected UILabel m_conditionValue;
    protected UILabel m_joinValue;
    protected UILabel m_costValue;

    protected GameObject m_RotateList;
    public RotateList RotateListInstance;
    protected GameObject m_Circle;
    protected GameObject m_FubenItem;
    protected GameObject m_DragBackGround;
    protected GameObject m_Level1;
    protected GameObject m_Level2;
    protected GameObject m_Level3;
    protected GameObject m_FubenItemInfo;
    protected GameObject m_TitlePanel;
    protected GameObject m_Sprite;
    protected GameObject m_BtnPanel;
    protected GameObject m_FuBenJieMianXuanWo_effect;
    protected UITable m_AwardList;
    protected UIScrollView m_AwardScrowView;
    protected GameObject m_SingleEnterGroup;
    protected GameObject m_TeamEnterGroup;
    protected TMButton m_SweepOnceBtn;
    protected TMButton m_SweepAllBtn;
    protected GameObject m_FuBenEnetr;
    protected TMButton m_ActiveBtn;
    protected TMButton m_SweepFuben;
    public delegate void OnUpdateFuBenInfo();
    /// <summary>
    /// Close sets this back to null.
    /// </summary>
    public OnUpdateFuBenInfo onUpdateFuBenInfo;


    /// <summary>
    /// Goods ID of the sweep item, parsed from the "FubenSweppGoods" system parameter in InitInfo;
    /// it stays -1 when that parameter has no usable first entry, and RefreshFubenInfo skips the
    /// cost text while it is negative.
    /// </summary>
    private int saoDangId = -1;
    /// <summary>
    /// Sweep items needed for one run; keeps 1 unless InitInfo parses a second field.
    /// </summary>
    private int saoDangPerCount = 1;
    /// <summary>
    /// Created once by InitFubenInfo and reused afterwards; only its goodsData and NeedGoodsCount
    /// change on later calls.
    /// </summary>
    private GoodsIcon saoDangIcon;
    //扫荡方式
    public enum SweepType
    {
        Once,           //1次
        All,            //全部
    }

    /// <summary>
    /// Read from the "FubenSwepp" parameter split on commas; SweepHandler reads only element 0, as
    /// the price of each missing sweep item.
    /// </summary>
    private int[] zuanshiNumber;


    #endregion

    /// <summary>
    /// Built once on first read of FuBenList; the shown code never sets it back to null, so the
    /// list is not rebuilt while the program runs.
    /// </summary>
    static ListView<FuBenVO> _FuBenList = null;

    #region 关数
    /// <summary>
    /// 关数
    /// </summary>
    public static ListView<FuBenVO> FuBenList
    {
        // Keeps only configs with normal difficulty and FuBenUse equal to 1, then sorts them by
        // TabID ascending.
        get
        {
            if (_FuBenList == null)
            {
                _FuBenList = new ListView<FuBenVO>();
                DictionaryView<int, FuBenVO>.Enumerator enumerator = ConfigVO<FuBenVO>.Instance.GetData().GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current.Value.DifficultyType == (int)EDifficultyType.EDIFFICULTY_NORMAL && enumerator.Current.Value.FuBenUse == 1)
                    {
                        _FuBenList.Add(enumerator.Current.Value);
                    }
                }

                // Subtraction gives a negative result when a.TabID is smaller, so a goes first;
                // TabIDs 3, 1, 2 end up as 1, 2, 3.
                _FuBenList.Sort((FuBenVO a, FuBenVO b) =>
                {
                    return a.TabID - b.TabID;
                });
            }
            return _FuBenList;
        }
    }
    #endregion

    /// <summary>
    /// One holder GameObject per listed entry, in list order, parented to m_Circle; child 0 of each
    /// holder carries its FuBenItem. Stays null until InitFuBenList runs.
    /// </summary>
    public ListView<GameObject> itemList;

    /// <summary>
    /// 检查个人挑战副本是否开启
    /// </summary>
    public static bool CheckGeRenBossOpen(FuBenVO fubenVo)
    {
        // A value of -1 in MinLevel or TaskID means that requirement is not checked. The level
        // test runs first and returns early: with MinLevel 30 and role level 25 the result is
        // false whatever TaskID says.
        bool isOpen = true;
        if (fubenVo.MinLevel != -1)
        {
            isOpen = fubenVo.MinLevel <= Global.Data.roleData.Level;
        }
        if (!isOpen)
        {
            return false;
        }

        if (fubenVo.TaskID != -1)
        {
            isOpen = fubenVo.TaskID <= Global.Data.roleData.CompletedMainTaskID;
        }
        return isOpen;
    }

    /// <summary>
    /// 主界面个人挑战副本提示
    /// </summary>
    public static bool CheckMainUIFuBenTiShi()
    {
        // Returns true at the first entry that is unlocked by CheckGeRenBossOpen yet has no
        // FuBenData record from Global.GetFuBenData; it returns false when every unlocked entry
        // has a record or the list is empty.
        for (int i = 0; i < FuBenList.Count; i++)
        {

            if (CheckGeRenBossOpen(FuBenList[i]))
            {
                FuBenVO curFubenVO = FuBenList[i];
                FuBenData fuBenData = Global.GetFuBenData(curFubenVO.ID);
                if (fuBenData == null)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Circle rotation on z mapped into -180..180 and rounded; written by UpdateItemListAngle.
    /// </summary>
    public int LastAngle = 0;
    /// <summary>
    /// One lock flag per tier slot, filled by InitFubenState; its length of 3 sets how many tiers
    /// that method checks.
    /// </summary>
    private bool[] closeArr = new bool[3];

    public override void Open()
    {
        m_bIsFullScreenUI = true;
        // A second Open on an open window closes it first, so the prefab load and the init
        // callbacks run again from the start.
        if (this.isOpen())
        {
            this.Close();
        }
        base.Open();
        // GetPrefabPath is virtual, so a subclass can load another prefab through this same flow.
        LoadUIByPath(GetPrefabPath());
        OpenForm();
    }

    protected virtual string GetPrefabPath()
    {
        return UIConst.UI_NEW_FUBEN_BASE_PATH;
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BaseFuBenUIlogic;
    }

    public bool IsOpenDlg = false;

    #region UI初始化

    /// <summary>
    /// Resolves every named child into its field and wires three handlers: the close button closes
    /// this window and the public left panel when that panel is open and has a close delegate; a
    /// click on the drag background closes any open item and re-enables dragging; the active button
    /// shows a hint and stops when FuLiTabVO 415 has Switch at or below 0 or the feature is
    /// forbidden, and otherwise opens another window. Renderers under m_Sprite are set to draw
    /// behind its widget, the effect's renderer in front.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);

        m_CloseBtn = GetTMButton(CloseBtn);
        m_TeamEnter = GetTMButton(TeamEnter);
        m_AutoSelect = GetTMButton(AutoSelect);
        m_SingleEnter = GetTMButton(SingleEnter);
        m_SingleBtn = GetSprite(SingleBtn);
        m_TeamBtn = GetSprite(TeamBtn);

        m_levelValue = GetLabel(levelValue);
        m_fightValue = GetLabel(fightValue);

        m_costValue = GetLabel(n_costValue);
        m_joinValue = GetLabel(n_joinValue);
        m_conditionValue = GetLabel(conditionValue);

        m_RotateList = GetGameObject(RotateList);
        m_Circle = GetGameObject(Circle);
        m_FubenItem = GetGameObject(FubenItem);
        m_DragBackGround = GetGameObject(DragBackGround);
        m_Level1 = GetGameObject(Level1);
        m_Level2 = GetGameObject(Level2);
        m_Level3 = GetGameObject(Level3);
        m_FubenItemInfo = GetGameObject(FubenItemInfo);
        m_TitlePanel = GetGameObject(TitlePanel);
        m_Sprite = GetGameObject(Sprite);
        m_BtnPanel = GetGameObject(BtnPanel);
        m_FuBenJieMianXuanWo_effect = GetGameObject(FuBenJieMianXuanWo_effect);
        m_AwardList = GetTable(AwardList);
        m_AwardScrowView = GetUIScrollView(AwardScrowView);
        m_SingleEnterGroup = GetGameObject(n_SingleEnterGroup);
        m_TeamEnterGroup = GetGameObject(n_TeamEnterGroup);
        m_SweepOnceBtn = GetTMButton(n_SweepOnceBtn);
        m_SweepAllBtn = GetTMButton(n_SweepAllBtn);
        m_FuBenEnetr = GetGameObject(n_FuBenEnetr);
        m_ActiveBtn = GetTMButton(n_ActiveBtn);
        m_SweepFuben = GetTMButton(n_SweepFuben);
        m_CloseBtn.AudioName = UIAudioName.CloseWin;
        m_CloseBtn.MouseLeftButtonUp = (e) =>
        {
            IsOnClose = true;
            this.CloseByPublicUI(null, false, E_UIWindows_Type.NONE);
            if (GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic != null &&
                GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.bIsOpen &&
                GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.CloseByPublicUIDelegate != null)
            {
                GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.ResetDelay();
                GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.CloseByPublicUIDelegate(E_UIWindows_Type.E_UIWindows_PublicUI);
            }
            Close();

            DalbeNo.UI(UIWinowsType(), false);
        };

        UIEventListener.Get(m_DragBackGround).onClick = (GameObject obj) =>
        {
            if (null != curItem)
            {
                CloseFuBenItem();
            }
            m_DragBackGround.GetComponent<DragComponent>().enabled = true;
        };

        if (m_ActiveBtn != null)
        {
            m_ActiveBtn.MouseLeftButtonUp = (e) =>
            {
                FuLiTabVO yueKa = ConfigVO<FuLiTabVO>.Instance.GetData(415);
                if (yueKa != null && yueKa.Switch <= 0)
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                if (Global.IsForbidFun(E_UIWindows_Type.E_UIWindow_FuLiPartAllInOne, false))
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FuLiPartYueKa, true, true);
            };
        }

        Renderer[] rendererList = m_Sprite.GetComponentsInChildren<Renderer>();

        UIWidget backWidget = m_Sprite.GetComponent<UIWidget>();

        for (int i = 0; i < rendererList.Length; i++)
        {
            TMUIRendererWidget uiRendererWidget = rendererList[i].transform.gameObject.AddComponent<TMUIRendererWidget>();
            uiRendererWidget.queue = TMUIRendererQueue.BehindWidget;
            uiRendererWidget.backWidget = backWidget;
        }

        TMUIRendererWidget uiRendererWidget2 = m_FuBenJieMianXuanWo_effect.GetComponentInChildren<TMUIRendererWidget>();
        if (null != uiRendererWidget2)
        {
            uiRendererWidget2.queue = TMUIRendererQueue.InFrontOfWidget;
        }

        RotateListInstance = m_RotateList.GetComponent<RotateList>();
    }

    /// <summary>
    /// Edits the template m_FubenItem rather than its copies; NGUITools.AddChild in InitFuBenList
    /// clones that template, so the title sprite and button changes carry into every copy made from
    /// it afterwards.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        if (null == this.m_FubenItem)
        {
            return;
        }
        FuBenItem fuBenItem = this.m_FubenItem.GetComponent<FuBenItem>();
        UISprite m_ItemTitlepic = fuBenItem.m_ItemTitlepic.GetComponent<UISprite>();

        if (null != m_ItemTitlepic)
        {
            // A sliced sprite keeps its border regions unstretched, so only the middle stretches
            // when the height becomes 160.
            m_ItemTitlepic.type = UIBasicSprite.Type.Sliced;

            m_ItemTitlepic.border = new Vector4(0, 110, 20, 0);
            m_ItemTitlepic.height = 160;
        }

        if (m_ActiveBtn != null)
        {
            // Places the active button at x 460 with width 90 in its parent's local space.
            m_ActiveBtn.transform.localPosition = new Vector3(460, 0, 0);
            m_ActiveBtn.GetComponent<UISprite>().width = 90;
        }

    }
    /// <summary>
    /// Runs once the prefab has loaded; it registers Instance, reads sweep settings and wires
    /// buttons, while the circle itself is built later in OnInitLocalFinish.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {

        Instance = this;

        #region 副本初始化
        InitInfo();
        #endregion
        // Both sweep handlers read curFuBenID when clicked, so they act on whichever tier
        // InitFubenInfo selected last, not on the one shown when the handler was set.
        m_SweepOnceBtn.MouseLeftButtonUp = (s) =>
        {
            SweepHandler(curFuBenID, SweepType.Once);
        };
        m_SweepAllBtn.MouseLeftButtonUp = (s) =>
        {
            SweepHandler(curFuBenID, SweepType.All);
        };

        //进入副本
        m_SingleEnter.MouseLeftButtonUp = (s) =>
        {
            TMUIBase t = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiPartYueKa);
            if (null != t && !t.isOpen())
            {
                t.Close();
            }

            EnterGame();
        };

        m_TeamEnter.MouseLeftButtonUp = (s) =>
        {
            TeamEnterGame();
        };

        m_AutoSelect.MouseLeftButtonUp = (s) =>
        {
            AutoSelectEnter();
        };

        // Both tab buttons start hidden, and CloseFuBenItem hides them again. The team tab swaps
        // the two sprite names and switches the panel to the team view.
        m_TeamBtn.gameObject.SetActive(false);
        UIEventListener.Get(m_TeamBtn.gameObject).onClick = (GameObject obj) =>
        {
            TMTools.PlaySoundAudio(42);
            m_TeamBtn.spriteName = "2JiYeQian_01";
            m_SingleBtn.spriteName = "2JiYeQian_02";
            ProcessTeamState();
        };
        m_SingleBtn.gameObject.SetActive(false);

        // The single tab restores the sprite pair used by ProcessClickItem and goes back to tier
        // 0.
        UIEventListener.Get(m_SingleBtn.gameObject).onClick = (GameObject obj) =>
        {
            TMTools.PlaySoundAudio(42);
            m_TeamBtn.spriteName = "2JiYeQian_02";
            m_SingleBtn.spriteName = "2JiYeQian_01";
            ProcessSingleState();
        };
        // Deferred until local init is done, so the template changes from
        // InitializeComponent_Local are in place before InitFuBenList clones it; also plays the
        // title animation and sound and sets the left panel's WindowDepth to 5000 when that panel
        // is open.
        OnInitLocalFinish = () =>
        {
            InitFuBenList();
            m_TitlePanel.GetComponent<Animation>().Play("FuBenJiaZai");
            TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Window_OpenInstance", 1f, 0f, false);
            if (GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic != null &&
                GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.isOpen())
            {
                GameUIFrameLogic.GetInstance().m_iPublicNewLeftUILogic.WindowDepth = 5000;
            }
        };

    }
    void InitInfo()
    {
        // Splits on ',' into integers; only index 0 is used, by SweepHandler.
        zuanshiNumber = ConfigSystemParam.GetSystemParamIntArrayByName("FubenSwepp", ',');
        // Only the first '|' group counts, and it must be exactly "id,count": "50001,2|50002,1"
        // gives saoDangId 50001 and saoDangPerCount 2, while any other shape leaves -1 and 1 in
        // place.
        string info = ConfigSystemParam.GetSystemParamByName("FubenSweppGoods", true);
        if (!string.IsNullOrEmpty(info))
        {
            string[] arrayOne = info.Split('|');
            if (arrayOne != null && arrayOne.Length > 0)
            {
                string item = arrayOne[0];
                if (!string.IsNullOrEmpty(item))
                {
                    string[] arrayTwo = item.Split(',');
                    if (arrayTwo != null && arrayTwo.Length == 2)
                    {
                        saoDangId = int.Parse(arrayTwo[0]);
                        saoDangPerCount = int.Parse(arrayTwo[1]);
                    }
                }
            }
        }
    }

    public override void Close()
    {
        // Cleared before base.Close so UpdateFubenTimes stops touching this window's items.
        Instance = null;
        onUpdateFuBenInfo = null;
        base.Close();
    }

    #endregion

    /// <summary>
    /// 获取副本列表
    /// </summary>
    /// <returns></returns>
    protected virtual ListView<FuBenVO> GetFubenList()
    {
        // Virtual so a subclass can feed InitFuBenList another list; the base uses the cached
        // static FuBenList.
        return FuBenList;
    }

    /// <summary>
    /// 初始化副本的圆形列表
    /// </summary>
    protected virtual void InitFuBenList()
    {
        // Adds one holder per normal-difficulty entry and picks the index the circle turns to.
        // Trace: entries A, B, C where A and B have FuBenData records gives index 1 and B's ID; if
        // B's record Level is 3 or more and C is open per IsFubenOpen, the index moves on to 2.
        ListView<FuBenVO> fubenList = GetFubenList();
        ListView<FuBenVO>.Enumerator enumerator2 = fubenList.GetEnumerator();
        itemList = new ListView<GameObject>();
        // Empty object that AddChild copies as each holder.
        GameObject templet = new GameObject();
        int i = 0;
        int completedTaskIndex = 0;
        int firstFubenIndex = 0;
        while (enumerator2.MoveNext())
        {
            // Filters again because a subclass list from GetFubenList may contain other
            // difficulties.
            if (enumerator2.Current.DifficultyType == (int)EDifficultyType.EDIFFICULTY_NORMAL)
            {
                // With no records at all, focus stays on the first normal entry.
                if (i == 0)
                {
                    //默认显示第一个
                    firstFubenIndex = enumerator2.Current.ID;
                }

                //要选中完成的关卡    
                FuBenData fubenData = Global.GetFuBenData(enumerator2.Current.ID);
                // Later entries overwrite earlier ones, so this ends on the last entry in list
                // order that has a record.
                if (null != fubenData)
                {
                    completedTaskIndex = i;
                    firstFubenIndex = enumerator2.Current.ID;
                }
                // Incremented before the drag widget is named, so names start at "1_DragWidget".
                i++;

                // The holder is named by fuben ID; UpdateItemListAngle counter-rotates it, and its
                // first child is the FuBenItem copy.
                GameObject itemPanel = NGUITools.AddChild(m_Circle, templet);
                itemPanel.name = enumerator2.Current.ID.ToString();
                itemList.Add(itemPanel);

                GameObject itemVo = NGUITools.AddChild(itemPanel, m_FubenItem);
                FuBenItem fubenItem = itemVo.GetComponent<FuBenItem>();
                if (fubenItem != null)
                {
                    //FubenItem Drag Panel Name
                    fubenItem.m_DragWidget.name = i + "_DragWidget";
                    // Takes the template's panel depth so every copy draws at the same depth.
                    fubenItem.depth = m_FubenItem.GetComponent<UIPanel>().depth;
                }
                itemVo.SetActive(true);

                itemVo.GetComponent<FuBenItem>().UpdateFubenInfo();
            }
        }
        FuBenVO fuben = ConfigVO<FuBenVO>.Instance.GetData(firstFubenIndex);
        FuBenData fubenData2 = Global.GetFuBenData(fuben.ID);

        if (fubenData2 != null)
        {
            // Moves on only when the focused entry's record Level is 3 or more and a next entry
            // exists; the index itself advances only when IsFubenOpen passes for that next entry.
            if (fubenData2.Level >= 3 && ((completedTaskIndex + 1) < fubenList.Count))
            {
                fuben = fubenList[completedTaskIndex + 1];
                if (fuben != null)
                {
                    firstFubenIndex = fuben.ID;
                    if (IsFubenOpen(firstFubenIndex))
                    {
                        completedTaskIndex++;
                    }
                }
            }
        }

        RotateList rotateItem = m_RotateList.GetComponent<RotateList>();
        // completedTaskIndex is a position in fubenList and in itemList, which match one to one
        // because both come from the same filtered loop.
        rotateItem.SetItemPosition(itemList, completedTaskIndex);

    }

    /// <summary>
    /// 设置圆盘的位置
    /// </summary>
    /// <param name="fubenID"></param>
    public void SetItemPosition(int fubenID)
    {
        // Linear search of the static FuBenList; an unknown ID leaves the circle where it is.
        bool bFound = false;
        int focusIndex = 0;
        for (focusIndex = 0; focusIndex < FuBenList.Count; focusIndex++)
        {
            if (FuBenList[focusIndex].ID == fubenID)
            {
                bFound = true;
                break;
            }
        }
        // The index found in FuBenList is applied to itemList, and they line up when itemList was
        // built from FuBenList by the base GetFubenList.
        if (bFound)
        {
            RotateList rotateItem = m_RotateList.GetComponent<RotateList>();
            rotateItem.SetItemPosition(itemList, focusIndex);
        }
    }

    /// <summary>
    /// Needs InitFuBenList to have run first, since itemList is null until then.
    /// </summary>
    public void SetItemListVisible()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].SetActive(true);
        }
    }

    /// <summary>
    /// 更新副本物品列表的旋转角度
    /// </summary>
    public void UpdateItemListAngle()
    {
        Vector3 curAngle = m_Circle.transform.localEulerAngles;
        // localEulerAngles gives 0..360, so values above 180 are shifted down: 270 becomes -90,
        // and LastAngle then holds -90.
        if (curAngle.z > 180)
        {
            curAngle.z = curAngle.z - 360;
        }
        LastAngle = Mathf.RoundToInt(curAngle.z);

        if (null != itemList)
        {
            ListView<GameObject>.Enumerator enumerator = itemList.GetEnumerator();
            // Negating the circle's angle and giving it to each holder cancels the rotation:
            // circle at 30 degrees, holder at -30, item upright.
            curAngle = Vector3.zero - curAngle;
            while (enumerator.MoveNext())
            {
                enumerator.Current.transform.localEulerAngles = curAngle;
                // HandleItemState runs on child 0 of each holder after its angle changes.
                enumerator.Current.transform.GetChild(0).GetComponent<FuBenItem>().HandleItemState();
            }
        }
    }

    public void SweepHandler(int fubenID, SweepType type)
    {
        // Checks run in order and stop at the first failure: forbidden feature, KuaFu map, missing
        // config, locked entry, no runs left.
        if (Global.IsForbidFun(E_UIWindows_Type.E_UIWindow_InstanceModuAll, true))
        {
            return;
        }

        if (Global.isKuaFuMap(-1))
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        FuBenVO fubenVO = FuBenVO.GetFuBenVOById(fubenID);
        if (fubenVO == null)
        {
            MUDebug.LogError("找不到的fuben id=" + fubenID);
            return;
        }

        // A missing FuBenData record means no access; a locked entry is blocked unless its TabID
        // is 100 or 101, which skip this gate.
        bool bHadAccess = true;
        FuBenData fubenData = Global.GetFuBenData(fubenID);
        if (fubenData == null)
        {
            bHadAccess = false;
        }
        if (!bHadAccess || !IsFubenOpen(fubenVO.ID) || !IsGeRenBossFubenOpen(fubenID))
        {
            if (fubenVO.TabID != 100 && fubenVO.TabID != 101)
            {
                Super.HintMainText(TMLocalization.Get("STR_WEITONGGUANGAIFUBEN4090"), 0, MainHintLogic.HintIconType.Goods);
                return;
            }
        }

        // Runs left today: EnterNumber 5 with 3 used leaves 2; zero or fewer stops here.
        int enterTime = fubenVO.EnterNumber - GetEnterTime(fubenVO.ID);
        if (enterTime <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_JINRICISHUYIYONG5443"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        // Once uses 1 run; All uses every remaining run, 2 in the trace above.
        int sweepTimes = 0;
        switch (type)
        {
            case SweepType.Once:
                sweepTimes = 1;
                break;
            case SweepType.All:
                sweepTimes = enterTime;
                break;
            default:
                break;
        }       
        // When slot 28 of RoleCommonUseIntPamams is positive, the request goes out without
        // checking or confirming items; the same flag picks the cost text in RefreshFubenInfo and
        // InitFubenInfo.
        if (Global.Data.roleData.RoleCommonUseIntPamams[28] > 0)
        {
            GameInstance.Game.SpriteSaoDangFuBen(fubenVO.MapCode, fubenID, 0, sweepTimes);
        }
        else
        {
            //检查道具是否足够
            GoodVO goodVo = ConfigVO<GoodVO>.Instance.GetData(saoDangId);
            if (goodVo == null)
            {
                MUDebug.LogError("goods.xml中不存在的物品ID=" + saoDangId);
                return;
            }
            int curGoodsCount = GoodsManager.GetTotalGoodsCountByID(saoDangId);
            // Items left after this sweep: holding 3, with 2 runs at 2 each, gives 3 - 4 = -1,
            // which takes the shortfall branch.
            int result = curGoodsCount - sweepTimes * saoDangPerCount;
            if (result >= 0)
            {
                // With enough items the request is sent only from the confirm callback, after the
                // player accepts.
                string mes = string.Format(TMLocalization.Get("STR_SHIFOUXIAOHAO5444"), goodVo.Title, sweepTimes * saoDangPerCount);
                DalbeNo.MessageBox(mes, new UIEventListener.VoidDelegate((GameObject s) =>
                {
                    GameInstance.Game.SpriteSaoDangFuBen(fubenVO.MapCode, fubenID, 0, sweepTimes);
                }), null, string.Empty, string.Empty, true);
            }
            else
            {
                // Each missing item is priced at zuanshiNumber[0]; a result of -1 at 20 each gives
                // cost 20. zuanshiNumber must have at least one element here.
                int cost = (Mathf.Abs(result)) * zuanshiNumber[0];
                string content = Global.GetLang(string.Format(TMLocalization.Get("STR_NINDANGQIANBUZUSHI5445"), goodVo.Title, UIHelper.getBindYuanBaoName()));
                DalbeNo.MessageBoxCanSelect(content, new UIEventListener.VoidDelegate((GameObject g) =>
                {
                    // needMoney is the part Gold can't cover: cost 20 with Gold 15 gives 5. At
                    // zero or below the request goes out straight after the first confirm.
                    int needMoney = cost - Global.Data.roleData.Gold;
                    if (needMoney > 0)
                    {
                        string diamondContent = Global.GetLang(string.Format(TMLocalization.Get("STR_NINDANGQIANBUZUSHI5446"), UIHelper.getBindYuanBaoName()));
                        DalbeNo.MessageBoxCanSelect(diamondContent, new UIEventListener.VoidDelegate((GameObject a) =>
                        {
                            // A second confirm charges needMoney against UserMoney; when that is
                            // short, the guide window's handler closes this window instead of
                            // sending.
                            if (Global.Data.roleData.UserMoney < needMoney)
                            {
                                Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao, new DPSelectedItemEventHandler((System.Object s, DPSelectedItemEventArgs e) =>
                                {
                                    this.Close();
                                    this.CloseByPublicUI(null, false, E_UIWindows_Type.NONE);
                                }));
                            }
                            else
                            {
                                GameInstance.Game.SpriteSaoDangFuBen(fubenVO.MapCode, fubenID, 0, sweepTimes);
                            }
                        }), null, MsgBoxUILogic.MsgBoxBtnType.IsSweep, 40, needMoney);
                    }
                    else
                    {
                        GameInstance.Game.SpriteSaoDangFuBen(fubenVO.MapCode, fubenID, 0, sweepTimes);
                    }
                }), null, MsgBoxUILogic.MsgBoxBtnType.IsSweep, 50, cost);
            }
        }
    }

    /// <summary>
    /// Works on curFuBenID; checks the forbidden flag, KuaFu map, level, runs left and then
    /// IsGeRenBossFubenOpen, stopping at the first that fails.
    /// </summary>
    public void EnterGame()
    {
        if (Global.IsForbidFun(E_UIWindows_Type.E_UIWindow_InstanceModuAll, true))
        {
            return;
        }
        if (Global.isKuaFuMap(-1))
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        FuBenVO fuben = ConfigVO<FuBenVO>.Instance.GetData(curFuBenID);
        if (fuben.MinLevel > Global.Data.roleData.Level)
        {
            Super.HintMainText(TMLocalization.Get("STR_NINDEDENGJIBUZU5447"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        if (fuben.EnterNumber <= GetEnterTime(fuben.ID))
        {
            Super.HintMainText(TMLocalization.Get("STR_JINRICISHUYIYONG5448"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        if (!IsGeRenBossFubenOpen(curFuBenID))
        {
            // The hint puts the config's Describe text before the localized suffix.
            Super.HintMainText(fuben.Describe + TMLocalization.Get("STR_HOUKAIQI5449"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        GameInstance.Game.SpriteEnterFuBen(fuben.ID, true);
    }

    private bool CheckIsInOtherTeam()
    {
        if (Global.Data.CurrentCopyTeamData == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs the same map, runs-left and level checks as EnterGame, then requires a Normal scene
    /// unless "normalmapteamlimit" equals 1, and hands the ID to TeamUIManager.
    /// </summary>
    void TeamEnterGame()
    {
        if (Global.isKuaFuMap(-1))
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        FuBenVO fuben = ConfigVO<FuBenVO>.Instance.GetData(curFuBenID);
        if (fuben.EnterNumber <= GetEnterTime(fuben.ID))
        {
            Super.HintMainText(TMLocalization.Get("STR_JINRICISHUYIYONG5448"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        if (fuben.MinLevel > Global.Data.roleData.Level)
        {
            Super.HintMainText(TMLocalization.Get("STR_DENGJIBUZUWUFA5450"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        if (Global.GetMapSceneUIClass(-1) != SceneUIClasses.Normal && ConfigSystemParam.GetSystemParamIntByName("normalmapteamlimit") != 1)
        {
            Super.HintMainText(TMLocalization.Get("STR_FEIYEWAIDITUBU280"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        TeamUIManager.TeamEnterHandlerByFubenID(fuben.ID);
    }

    /// <summary>
    /// Same map, runs-left and level checks as TeamEnterGame but without the scene check;
    /// RefreshMatchState shows the button text for the match state that TeamUIManager keeps.
    /// </summary>
    private void AutoSelectEnter()
    {
        if (Global.isKuaFuMap(-1))
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        FuBenVO fuben = ConfigVO<FuBenVO>.Instance.GetData(curFuBenID);
        if (fuben.EnterNumber <= GetEnterTime(fuben.ID))
        {
            Super.HintMainText(TMLocalization.Get("STR_JINRICISHUYIYONG5448"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        if (fuben.MinLevel > Global.Data.roleData.Level)
        {
            Super.HintMainText(TMLocalization.Get("STR_DENGJIBUZUWUFA5450"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        TeamUIManager.AutoMatchHandlerByFuBenID(fuben.ID);
    }

    #region 副本设置

    /// <summary>
    /// Item whose panel is open; CloseFuBenItem and ProcessClickItem close it.
    /// </summary>
    public FuBenItem curItem;
    /// <summary>
    /// ID of tier 0 for the chosen item; tiers 1 and 2 are read as the next two IDs, so tier
    /// configs must use consecutive IDs.
    /// </summary>
    int baseFuBenID = 0;
    /// <summary>
    /// baseFuBenID plus the tier index from InitFubenInfo: 0 to 2 for single tiers, 3 in the team
    /// view.
    /// </summary>
    protected int curFuBenID = 0;

    /// <summary>
    /// Dragging is turned off so the circle stays still while the panel is open. curFuBenID must
    /// equal baseFuBenID before InitFubenState, which reads it as tier 0.
    /// </summary>
    public virtual void ProcessClickItem(FuBenItem go)
    {
        m_DragBackGround.GetComponent<DragComponent>().enabled = false;
        if (curItem != null && curItem.OpenItem)
        {
            curItem.CloseItem();
        }
        curItem = go;
        baseFuBenID = curItem.FuBenID;
        curFuBenID = baseFuBenID;
        m_FubenItemInfo.gameObject.SetActive(true);
        m_TeamBtn.spriteName = "2JiYeQian_02";
        m_SingleBtn.spriteName = "2JiYeQian_01";
        InitFubenState();
        // The toggle is set in a coroutine one frame later.
        StartCoroutine(SetToggleState(), "FuBenBaseUILogic.SetToggleState", false);

        InitFubenInfo(0);
        SetLevelState(true);
        m_TeamEnterGroup.SetActive(false);
        m_SingleEnterGroup.SetActive(true);
    }

    IEnumerator SetToggleState()
    {
        // Yielding a plain value in a Unity coroutine waits one frame before the rest runs.
        yield return 1;
        GameObject level1 = GetGameObject(string.Format("Level{0}", 1), this.aTmUIPanel.gameObject);
        if (null == level1)
        {
            yield break;
        }
        UISprite itemSprite = GetSprite(Head + 1, level1);
        UIToggle toggle = itemSprite.GetComponent<UIToggle>();
        // Clears the whole toggle group first so only tier 0's head stays selected.
        UIToggle.ClearAllState(toggle.group);
        toggle.value = true;
    }

    /// <summary>
    /// Reverses ProcessClickItem: hides the panel, closes the item, re-enables dragging and hides
    /// both tabs.
    /// </summary>
    public void CloseFuBenItem()
    {
        m_FubenItemInfo.gameObject.SetActive(false);
        if (curItem != null)
        {
            curItem.CloseItem();
        }
        m_DragBackGround.GetComponent<DragComponent>().enabled = true;
        m_SingleBtn.gameObject.SetActive(false);
        m_TeamBtn.gameObject.SetActive(false);
    }
    #endregion

    #region 副本信息设置
    //团队副本
    public void ProcessTeamState()
    {
        // Index 3 puts curFuBenID at baseFuBenID + 3, the team config, then hides the tier heads
        // and shows the team buttons.
        InitFubenInfo(3);
        m_SingleEnterGroup.SetActive(false);
        m_TeamEnterGroup.SetActive(true);
        SetLevelState(false);
        RefreshMatchState();
    }
    //单人副本
    public void ProcessSingleState()
    {

        SetLevelState(true);
        GameObject level1 = GetGameObject(string.Format("Level{0}", 1), this.aTmUIPanel.gameObject);
        UISprite itemSprite = GetSprite(Head + 1, level1);
        UIToggle toggle = itemSprite.GetComponent<UIToggle>();
        // Sets tier 0's toggle directly, without the group clear that SetToggleState does.
        toggle.value = true;

        InitFubenInfo(0);
        m_SingleEnterGroup.SetActive(true);
        m_TeamEnterGroup.SetActive(false);
    }

    /// <summary>
    /// Tier 0 locks when its task or level requirement is unmet. Tiers 1 and 2 use ID baseFuBenID +
    /// i and lock when that tier has no record, when record Level + 1 is below its DifficultyType,
    /// or when its task is unmet; DifficultyType 2 therefore needs record Level 1 or more. A tier
    /// with no config is skipped, leaving its Lock sprite and closeArr slot unchanged.
    /// </summary>
    private void InitFubenState()
    {
        for (int i = 0; i < closeArr.Length; i++)
        {
            GameObject level = GetGameObject(string.Format("Level{0}", i + 1), this.aTmUIPanel.gameObject);
            bool isClose = false;
            if (i == 0)
            {
                FuBenVO fuben = ConfigVO<FuBenVO>.Instance.GetData(curFuBenID);
                isClose = fuben.TaskID > Global.Data.roleData.CompletedMainTaskID || Global.Data.roleData.Level < fuben.MinLevel;
                UISprite item = GetSprite(Head + 1, level);
                if (item != null)
                {
                    TMButton tmItem = item.GetComponent<TMButton>();
                    if (tmItem != null)
                    {
                        tmItem.isEnabled = !isClose;
                        tmItem.MouseLeftButtonUp = (GameObject obj) =>
                        {
                            TMTools.PlaySoundAudio(42);
                            InitFubenInfo(0);
                        };
                    }
                }
            }
            else
            {
                FuBenVO fuben = ConfigVO<FuBenVO>.Instance.GetData(curFuBenID + i);
                if (fuben == null)
                {
                    continue;
                }
                FuBenData fubenData = Global.GetFuBenData(fuben.ID);
                isClose = (fubenData == null) || (fubenData.Level + 1 < fuben.DifficultyType) || fuben.TaskID > Global.Data.roleData.CompletedMainTaskID;
                if (i == 1)
                {
                    UISprite item = GetSprite(Head + 2, level);
                    if (item != null)
                    {
                        TMButton tmItem = item.GetComponent<TMButton>();
                        if (tmItem != null)
                        {
                            tmItem.isEnabled = !isClose;
                            tmItem.MouseLeftButtonUp = (GameObject obj) =>
                            {
                                TMTools.PlaySoundAudio(42);
                                InitFubenInfo(1);
                            };
                        }
                    }
                }
                else
                {
                    UISprite item = GetSprite(Head + 3, level);
                    if (item != null)
                    {
                        TMButton tmItem = item.GetComponent<TMButton>();
                        if (tmItem != null)
                        {
                            tmItem.isEnabled = !isClose;
                            tmItem.MouseLeftButtonUp = (GameObject obj) =>
                            {
                                TMTools.PlaySoundAudio(42);
                                InitFubenInfo(2);
                            };
                        }
                    }
                }
            }
            // The Lock sprite mirrors the flag, and the button above was disabled by the same
            // value.
            GetSprite(Lock, level).gameObject.SetActive(isClose);
            closeArr[i] = isClose;
        }
    }

    /// <summary>
    /// Refreshes only the runs and cost labels for curFuBenID, and does nothing when its config is
    /// missing.
    /// </summary>
    public void RefreshFubenInfo()
    {
        FuBenVO fuben = ConfigVO<FuBenVO>.Instance.GetData(curFuBenID);

        if (null == fuben)
        {
            return;
        }
        // Shown as used/limit, white while runs remain and red once used reaches EnterNumber: 2/3
        // is white, 3/3 red.
        m_joinValue.text = string.Format("{0}{1}/{2}[-]", GetEnterTime(fuben.ID) < fuben.EnterNumber ? UIConst.NewUI_Str_White : UIConst.NewUI_Str_Red,
                GetEnterTime(fuben.ID), fuben.EnterNumber);

        if (saoDangId >= 0)
        {
            int curGoodsCount = GoodsManager.GetTotalGoodsCountByID(saoDangId);
            if (Global.Data.roleData.RoleCommonUseIntPamams[28] <= 0)
            {
                // Holding fewer than saoDangPerCount items picks the 5452 text and closes its
                // color tag with "[-]".
                m_costValue.text = curGoodsCount < saoDangPerCount ? TMLocalization.Get("STR_SAODANGQUAN5452") + saoDangPerCount + "[-]" : TMLocalization.Get("STR_SAODANGQUAN5451") + saoDangPerCount;
                m_costValue.text += "[cea76b](" + TMLocalization.Get("STR_SHIYONGZUNGUIFULI324") + ")[-]";
                m_ActiveBtn.gameObject.SetActive(true);
            }
            else
            {
                m_ActiveBtn.gameObject.SetActive(false);
                m_costValue.text = "[cea76b]" + TMLocalization.Get("STR_ZUNGUIFULITEQUAN325") + "[-]";
            }
        }
    }
    /// <summary>
    /// Changes curFuBenID to baseFuBenID + idx and fills every detail label for it. Team buttons
    /// are enabled only for a team-difficulty config that IsTeamOpen allows. Every value is colored
    /// white when the role meets it and red otherwise.
    /// </summary>
    protected virtual void InitFubenInfo(int idx)
    {
        curFuBenID = baseFuBenID + idx;
        FuBenVO fuben = ConfigVO<FuBenVO>.Instance.GetData(curFuBenID);
        if (fuben.DifficultyType == (int)EDifficultyType.EDIFFICULTY_TEAM && IsTeamOpen(curFuBenID))
        {
            m_TeamEnter.isEnabled = true;
            m_AutoSelect.isEnabled = true;

        }
        else
        {
            m_TeamEnter.isEnabled = false;
            m_AutoSelect.isEnabled = false;
        }
        m_conditionValue.text = fuben.Describe;
        m_conditionValue.color = IsGeRenBossFubenOpen(curFuBenID) ? DalbeNo.HexToColorEx(UIConst.NewUI_UInt_White) : DalbeNo.HexToColorEx(UIConst.NewUI_UInt_Red);
        // White when the config's ZhanLi is at or below the role's CombatForce.
        m_fightValue.text = string.Format("{0}{1}[-]", fuben.ZhanLi <= Global.Data.CurrentPropData.CombatForce ? UIConst.NewUI_Str_White : UIConst.NewUI_Str_Red, fuben.ZhanLi);
        m_joinValue.text = string.Format("{0}{1}/{2}[-]", GetEnterTime(fuben.ID) < fuben.EnterNumber ? UIConst.NewUI_Str_White : UIConst.NewUI_Str_Red,
               GetEnterTime(fuben.ID), fuben.EnterNumber);
        int curGoodsCount = GoodsManager.GetTotalGoodsCountByID(saoDangId);
        m_costValue.transform.localPosition = new Vector3(74, 0, 0);
        Server.Data.GoodsData item = new Server.Data.GoodsData();
        item.GoodsID = saoDangId;
        item.GCount = saoDangPerCount;
        // The icon is made once and parented beside the cost label; later calls only swap its
        // goods data.
        if (saoDangIcon == null)
        {
            saoDangIcon = GetGoodsIcon(item);
            saoDangIcon.SetPartent(m_costValue.transform.parent);
            saoDangIcon.NeedGoodsCount = item.GCount;
            saoDangIcon.transform.localPosition = new Vector3(57, 0, 0);
            saoDangIcon.transform.localScale = new Vector3(0.3f, 0.3f, 0f);
            saoDangIcon.BackgroundSprite.gameObject.SetActive(true);
            saoDangIcon.GoodsNum.gameObject.SetActive(false);

            saoDangIcon.OnMouseButtonUp = (GameObject s) =>
            {
                TMTools.ShowTip(saoDangIcon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, saoDangIcon.goodsData);
            };
        }
        else
        {
            saoDangIcon.goodsData = item;
            saoDangIcon.NeedGoodsCount = item.GCount;
        }
        // Same flag as in SweepHandler: when it is positive the item icon and active button are
        // hidden and a fixed text is shown.
        if (Global.Data.roleData.RoleCommonUseIntPamams[28] <= 0)
        {
            m_costValue.text = curGoodsCount < saoDangPerCount ? TMLocalization.Get("STR_SAODANGQUAN5452") + saoDangPerCount + "[-]" : TMLocalization.Get("STR_SAODANGQUAN5451") + saoDangPerCount;
            m_costValue.text += "[cea76b](" + TMLocalization.Get("STR_SHIYONGZUNGUIFULI324") + ")[-]";
            m_ActiveBtn.gameObject.SetActive(true);
            saoDangIcon.gameObject.SetActive(true);
        }
        else
        {
            m_costValue.text = "[cea76b]" + TMLocalization.Get("STR_ZUNGUIFULITEQUAN325") + "[-]";
            m_ActiveBtn.gameObject.SetActive(false);
            saoDangIcon.gameObject.SetActive(false);
        }
        FuBenVO fubenVo = fuben;
        if (null != fubenVo)
        {
            m_levelValue.text = string.Format("{0}{1}[-]", fubenVo.MinLevel <= Global.Data.roleData.Level ? UIConst.NewUI_Str_White : UIConst.NewUI_Str_Red, fubenVo.MinLevel);
        }
        // RewardGoods is a '|' list of goods IDs, one icon each; the table is cleared first so
        // tier switches don't stack icons.
        string[] goodsArr = fuben.RewardGoods.Split('|');
        m_AwardList.Clear();
        for (int i = 0; i < goodsArr.Length; i++)
        {
            Server.Data.GoodsData temp = new Server.Data.GoodsData();
            GoodsIcon icon = GetGoodsIcon(null);
            temp.GoodsID = int.Parse(goodsArr[i]);
            icon.goodsData = temp;
            icon.SetIconParent(m_AwardList.transform);
            icon.TipType = 1;
            icon.OnMouseButtonUp = (GameObject s) =>
            {
                TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData);
            };
        }
        // Reposition lays out the new icons, then the scroll view resets to its start.
        m_AwardList.Reposition();
        m_AwardScrowView.ResetPosition();
    }

    private void SetLevelState(bool flag)
    {
        m_Level1.SetActive(flag);
        m_Level2.SetActive(flag);
        m_Level3.SetActive(flag);
    }
    #endregion

    #region 副本数据
    /// <summary>
    /// 进入副本次数
    /// </summary>
    /// <param name="fubenID"></param>
    /// <returns></returns>
    public static int GetEnterTime(int fubenID)
    {
        FuBenData fuben = Global.GetFuBenData(fubenID);
        if (null == fuben)
        {
            return 0;
        }
        return fuben.EnterNum;
    }
    #endregion
    #region 副本检查

    /// <summary>
    /// 检查fuben是否可以开启
    /// </summary>
    public static bool IsGeRenBossFubenOpen(int fubenID)
    {
        bool isOpen = false;
        FuBenVO fubenVO = ConfigVO<FuBenVO>.Instance.GetData(fubenID);

        if (fubenVO.DifficultyType == (int)EDifficultyType.EDIFFICULTY_NORMAL)
        {
            return Global.Data.roleData.CompletedMainTaskID >= fubenVO.TaskID;
        }

        if (fubenVO.MinLevel > Global.Data.roleData.Level || fubenVO.TaskID > Global.Data.roleData.CompletedMainTaskID)
        {
            return false;
        }
        FuBenData fuben = Global.GetFuBenData(fubenVO.ID);

        isOpen = (fuben != null) && (fuben.Level + 1 >= fubenVO.DifficultyType) && !(fubenVO.TaskID > Global.Data.roleData.CompletedMainTaskID);
        return isOpen;
    }

    /// <summary>
    /// 检查副本是否开启
    /// </summary>
    /// <param name="fubenId"></param>
    /// <returns></returns>
    public static bool IsFubenOpen(int fubenId)
    {
        FuBenVO fubenVO = ConfigVO<FuBenVO>.Instance.GetData(fubenId);
        if (fubenVO == null)
        {
            return false;
        }
        if (fubenVO.MinLevel > Global.Data.roleData.Level || Global.Data.roleData.Level > fubenVO.MaxLevel)
        {
            return false;
        }

        if (fubenVO.UpCopyID > 0)
        {
            FuBenVO fubenVO1 = ConfigVO<FuBenVO>.Instance.GetData(fubenVO.UpCopyID);

            if (fubenVO1 == null)
            {
                return false;
            }
            FuBenData fubenData = Global.GetFuBenData(fubenVO1.ID);
            if (fubenData == null)
            {
                return false;
            }

            if (fubenData.Level < fubenVO1.FuBenLevel)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// On top of IsGeRenBossFubenOpen, the entry's own record must reach Level 3.
    /// </summary>
    public static bool IsTeamOpen(int fuBenID)
    {
        if (!IsGeRenBossFubenOpen(fuBenID))
        {
            return false;
        }

        FuBenVO fuben = ConfigVO<FuBenVO>.Instance.GetData(fuBenID);
        FuBenData fubenData = Global.GetFuBenData(fuben.ID);
        if (fubenData != null && fubenData.Level >= 3)
        {
            return true;
        }
        return false;
    }
    #endregion
    /// <summary>
    /// Shows the cancel text only while TeamUIManager is matching for this entry's target type;
    /// other targets show the start text, and other states leave it as it is.
    /// </summary>
    public void RefreshMatchState()
    {
        int curFubenTargetType = TeamUIManager.GetTargetTypeByFuBenID(curFuBenID);
        if (curFubenTargetType == TeamUIManager.CurTeamTarget)
        {
            switch (TeamUIManager.MatchState)
            {
                case TeamUIManager.NewTeamAutoMatchState.NotMatch:
                    m_AutoSelect.Text = TMLocalization.Get("STR_ZIDONGPIPEI34");
                    break;
                case TeamUIManager.NewTeamAutoMatchState.Matching:
                    m_AutoSelect.Text = TMLocalization.Get("STR_QUXIAOPIPEI1006");
                    break;
                default:
                    break;
            }
        }
        else
        {
            m_AutoSelect.Text = TMLocalization.Get("STR_ZIDONGPIPEI34");
        }
    }

    /// <summary>
    /// Called with changed FuBenData; for the three listed use types it refreshes the first item
    /// whose config TimesID matches, and does nothing while no window is loaded or before itemList
    /// exists.
    /// </summary>
    public static void UpdateFubenTimes(FuBenData fubenData)
    {
        if (null == fubenData)
        {
            return;
        }
        FuBenVO fubenVo = FuBenVO.GetFubenVOByTimeID(fubenData.TimesID);
        if (null == fubenVo)
        {
            return;
        }
        switch ((FuBenUseTypes)fubenVo.FuBenUse)
        {
            case FuBenUseTypes.JuQingFuBen:
            case FuBenUseTypes.JingYanFuBen:
            case FuBenUseTypes.JinBiFuBen:
                if (Instance != null)
                {
                    if (Instance.itemList != null)
                    {
                        for (int i = 0; i < Instance.itemList.Count; i++)
                        {
                            FuBenItem item = Instance.itemList[i].transform.GetChild(0).GetComponent<FuBenItem>();
                            if (null != item)
                            {
                                FuBenVO fuben = ConfigVO<FuBenVO>.Instance.GetData(item.FuBenID);
                                if (null != fuben && fuben.TimesID == fubenData.TimesID)
                                {
                                    item.UpdateFubenInfo();
                                    break;
                                }
                            }
                        }
                    }
                }

                break;
            default:
                break;
        }
    }

}
