/*
 * Drives the KuaFuMain full-screen window. It shows five swipeable picture pages in two image
 * sets, Normal and Special, plus three condition markers with a detail popup, an open-time label,
 * a server list and an enter button. Open loads the layout and config and sends a condition
 * request; InitializeComponent binds widgets and handlers through GetComponent, and OnUILoadFinish
 * builds page positions in RefreshStaticUI. Condition data arrives through HandleKuaFuCondition,
 * which fills condition, serverList, the time window and the three isComplete flags, then repaints
 * markers, labels and the selected page. curSelectIndex indexes pictureVecs, which RefreshStaticUI
 * must create before any RefreshTipShow or arrow click uses it.
 */
using System;
using System.Collections.Generic;
using Server.Data;
using Server.Tools;
using AldaRix.Drawing;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using UnityEngine;

public class KuaFuMainUILogic : TMUIBase
{
    #region ngui控件名字

    private const string KuaFuZhanTipsBtnEnter = "KuaFuZhanTipsBtnEnter";
    private const string KuaFuZhanTipsBtnLookUp = "KuaFuZhanTipsBtnLookUp";
    private const string KuaFuZhanTipsServerPanel = "KuaFuZhanTipsServerPanel";
    private const string KuaFuZhanTipsServerCancel = "KuaFuZhanTipsServerCancel";
    private const string serverGrid = "serverGrid";
    private const string KuaFuZhanTipsContextLabel = "KuaFuZhanTipsContextLabel";
    private const string KuaFuZhanTipsSelfLeft = "KuaFuZhanTipsSelfLeft";
    private const string KuaFuZhanTipsSelfRight = "KuaFuZhanTipsSelfRight";
    private const string KuaFuZhanTipsClose = "KuaFuZhanTipsClose";
    private const string KuaFuZhanTipsSelfAimPanel = "KuaFuZhanTipsSelfAimPanel";
    private const string KuaFuZhanTipsSelfToggle1 = "KuaFuZhanTipsSelfToggle1";
    private const string KuaFuZhanTipsSelfToggle2 = "KuaFuZhanTipsSelfToggle2";
    private const string KuaFuZhanTipsSelfToggle3 = "KuaFuZhanTipsSelfToggle3";
    private const string imgGrid = "imgGrid";
    private const string Toggle = "Toggle";
    private const string Toggle1 = "Toggle1";
    private const string Toggle2 = "Toggle2";
    private const string Toggle3 = "Toggle3";
    private const string Toggle4 = "Toggle4";
    private const string BlackBack = "BlackBack";
    private const string KuaFuZhanTipsServerItem = "KuaFuZhanTipsServerItem";
    private const string KuaFuZhanTipsTitle = "KuaFuZhanTipsTitle";
    private const string KuaFuZhanTipsSelfAim = "KuaFuZhanTipsSelfAim";
    private const string KuaFuZhanSwitchBtn = "KuaFuZhanSwitchBtn";
    private const string Texture1 = "Texture1";
    private const string Texture2 = "Texture2";
    private const string Texture3 = "Texture3";
    private const string Texture4 = "Texture4";
    private const string Texture5 = "Texture5";
    private const string Container = "Container";
    private const string pointPanel = "pointPanel";

    private const string PanelImg = "PanelImg";
    #endregion

    private const string NORMALSPRITE = "KuaFu_WeiWanCheng";
    private const string COMPLETESPRITE = "KuaFu_WanCheng";

    // KuaFuZhanSwitchBtn  上  正常情况下的图集
    private const string SWITCH_NORMAL = "ShenYuanFanHui";
    // KuaFuZhanSwitchBtn  上  特殊情况下的图集
    private const string SWITCH_SPECIAL = "ShenYuanJieShao";

    /// <summary>
    /// Selects which image set and controls RefreshTipShow shows: Normal uses normalImages with the
    /// arrow buttons and pointPanel, Special uses specialImages with Container.
    /// </summary>
    private enum KuaFuTipType
    {
        Normal = 0,
        Special = 1,
    }

    /// <summary>
    /// Static condition read by IsKuaFuOver and IsKuaFuOpen; nothing in this class assigns it, and
    /// while it is null those methods send a fresh condition request on every call.
    /// </summary>
    public static KuaFuCondition kuaFuCondition = null;
    /// <summary>
    /// Starts as Special, so SetCurShowTips is not skipped at first; the switch button flips it and
    /// the three marker buttons force it back to Special.
    /// </summary>
    private KuaFuTipType kuaType = KuaFuTipType.Special;//当前类型  

    #region ngui变量

    private GameObject m_PanelImg;
    private GameObject m_pointPanel;
    private GameObject m_Container;
    private TMButton m_KuaFuZhanSwitchBtn;
    private GameObject m_KuaFuZhanTipsSelfAim;
    private UILabel m_KuaFuZhanTipsTitle;
    private GameObject m_BlackBack;
    private UIToggle m_Toggle;
    private UIToggle m_Toggle1;
    private UIToggle m_Toggle2;
    private UIToggle m_Toggle3;
    private UIToggle m_Toggle4;
    private TMButton m_KuaFuZhanTipsSelfToggle3;
    private TMButton m_KuaFuZhanTipsSelfToggle2;
    private TMButton m_KuaFuZhanTipsSelfToggle1;
    private TMButton m_KuaFuZhanTipsClose;
    private UILabel m_KuaFuZhanTipsContextLabel;
    private TMButton m_KuaFuZhanTipsBtnEnter;
    private TMButton m_KuaFuZhanTipsBtnLookUp;
    private TMButton m_KuaFuZhanTipsServerCancel;
    private GameObject m_KuaFuZhanTipsServerPanel;
    private UILabel m_KuaFuZhanTipsServerItem;
    private TMButton m_KuaFuZhanTipsSelfRight;
    private UIGrid m_serverGrid;
    private TMButton m_KuaFuZhanTipsSelfLeft;
    private GameObject m_KuaFuZhanTipsSelfAimPanel;
    /// <summary>
    /// Bound to Texture1..Texture5 in GetComponent; RefreshTipShow reads names[i] with the same
    /// index, so both image-name arrays must keep at least five entries.
    /// </summary>
    private ShowNetImage[] images = new ShowNetImage[5];
    HorizontalDragPanel dragPanel;
    private GameObject m_imgGrid;
    #endregion

    #region 预加载图片

    /// <summary>
    /// Prefix joined with an entry of normalImages or specialImages to form each ShowNetImage URL.
    /// </summary>
    private string imagePrePath = "NetImages/GameRes/MU2ImagesNew/bigTexutre/";

    private string[] normalImages = new string[] { "KuaFuPic_5.png", "KuaFuPic_1.png", "KuaFuPic_2.png", "KuaFuPic_3.png", "KuaFuPic_4.png" };
    private string[] specialImages = new string[] { "ShenYuanPic_1.png", "ShenYuanPic_2.png", "ShenYuanPic_3.png", "ShenYuanPic_4.png", "ShenYuanPic_5.png" };
    #endregion


    /// <summary>
    /// Number of children under imgGrid, counted in RefreshStaticUI; it bounds the right arrow and
    /// sets the length of pictureVecs.
    /// </summary>
    private int totalPictureCount;//对于图片资源的Grid
    /// <summary>
    /// Index of the visible picture page, kept in step with dragPanel by the arrows, the drag-end
    /// callback and RefreshTipShow.
    /// </summary>
    private int curSelectIndex;

    /// <summary>
    /// Horizontal step in pixels between pages: page i sits at x = -676 * i, and the drag-end
    /// callback divides by the same value to recover the index.
    /// </summary>
    int width = 676;
    /// <summary>
    /// Drag target for each page, created in RefreshStaticUI and null until then.
    /// </summary>
    private Vector3[] pictureVecs;

    /// <summary>
    /// Server IDs from the last condition, replaced by condition.OriginalServerID in
    /// HandleKuaFuCondition.
    /// </summary>
    private List<int> serverList = new List<int>();

    /// <summary>
    /// Built from condition ticks; both stay at tick 0 until a condition arrives, which DisableTime
    /// treats as no window.
    /// </summary>
    DateTime startTime;
    DateTime endTime;

    /// <summary>
    /// Marker states: 1 is the role-count condition, 2 the ZhiXian task, 3 OperationsKuaFuIsOpen;
    /// they drive sprites, popup texts and the enter-button checks.
    /// </summary>
    bool isComplete1 = false;
    bool isComplete2 = false;
    bool isComplete3 = false;

    /// <summary>
    /// Set only inside the enter-button handler, from the current time and the startTime/endTime
    /// window.
    /// </summary>
    bool timeIsOpen = false;
    private int zoneId = -1;
    /// <summary>
    /// ZhiXian task ID taken from the second field of the KuaFuEnterLevel param; stays -1 when that
    /// param is missing or does not have two fields.
    /// </summary>
    private int taskId = -1;
    /// <summary>
    /// Two values parsed from the KuaFuOpen param; openParams[1] is the role-count threshold used
    /// in HandleKuaFuCondition, and both appear in the first marker's popup text.
    /// </summary>
    private int[] openParams = new int[2];
    public override AldaRix.UIEngine.E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_KuaFuMain;
    }

    public override AldaRix.UIEngine.E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalFullScreen;
    }

    /// <summary>
    /// Last non-null condition passed to HandleKuaFuCondition; SetCurShowTips and RefreshKuaFuData
    /// do nothing while it is null.
    /// </summary>
    private KuaFuCondition condition;

    /// <summary>
    /// Selected marker (0 to 2) whose popup is open, or -1 when the popup is hidden.
    /// </summary>
    private int curIndex = -1;

    /// <summary>
    /// An already open instance is closed first; then the layout loads, LoadStaticInfo parses
    /// openParams and taskId and sends the condition request, and OpenForm shows the window.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }
        m_bIsFullScreenUI = false;
        base.Open();

        LoadUIByPath(UIConst.UI_KUAFUMAINUI_PATH);

        LoadStaticInfo();

        OpenForm();

        TMAudio.TMAudioManager.Instance.PlaySound("INTERFACE_Window_OpenTreasure", 1, 0, false);
    }

    /// <summary>
    /// Binds widgets and handlers through GetComponent after the base setup; GetComponent ends with
    /// SetCurShowTips(2), which returns at once while condition is null.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);

        GetComponent();
    }

    protected override void InitializeComponent_Local()
    {
        // Widens the KuaFuZhanTipsSelfAimBg sprite under the popup to 625; if that child is
        // renamed, Find returns null and this line throws.
        m_KuaFuZhanTipsSelfAim.transform.Find("KuaFuZhanTipsSelfAimBg").GetComponent<UISprite>().width = 625;
    }

    /// <summary>
    /// Builds page positions and marker states once the layout has loaded.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshStaticUI();
    }


    public override void Close()
    {
        Reset();
        base.Close();
    }

    /// <summary>
    /// Picks which Special page to show for a marker index, and is skipped in Normal mode or before
    /// a condition arrives. Indexes 0 and 1 map straight to pages 0 and 1, and index 2 chooses
    /// among pages 2, 3 and 4 by state. Any other index, such as -1, changes nothing.
    /// </summary>
    private void SetCurShowTips(int curSelectIndex = 2)
    {
        if(kuaType == KuaFuTipType.Normal)
        {
            return;
        }

        if (condition == null)
        {
            return;
        }

        switch (curSelectIndex)
        {
            case 0:


                RefreshTipShow(KuaFuTipType.Special, 0);

                break;
            case 1:

                RefreshTipShow(KuaFuTipType.Special, 1);

                break;
            case 2:
                // Page 4 when role count and task are met but operations are not open, or when
                // IsKuaFuOver is true; IsKuaFuOver returns true whenever the static kuaFuCondition
                // is null, so this page is chosen in that case.
                if ((condition.ConditionRoleCountEnough
                    && condition.MyZhiXianTaskFinish == 1
                    && !condition.OperationsKuaFuIsOpen)
                    || IsKuaFuOver())
                {
                    RefreshTipShow(KuaFuTipType.Special, 4);

                }
                else if (condition.ConditionRoleCountEnough
                    && condition.OperationsKuaFuIsOpen
                    && condition.MyZhiXianTaskFinish == 1
                    && IsKuaFuOpen())
                {
                    RefreshTipShow(KuaFuTipType.Special, 3);
                }
                else
                {
                    RefreshTipShow(KuaFuTipType.Special, 2);
                }

                break;
        }

    }

    /// <summary>
    /// Switches image set and page. It shows Container or pointPanel and the arrows by type and
    /// relabels the switch button. Each ShowNetImage has its old image released before it is
    /// pointed at the set's file, then dragPanel jumps to pictureVecs[tag] through SetTarget rather
    /// than the timed MoveToTarget used by the arrows. tag must be below pictureVecs.Length; a
    /// Normal call from the switch button passes the default 0.
    /// </summary>
    private void RefreshTipShow(KuaFuTipType tipType, int tag = 0)
    {
        m_Container.SetActive(tipType == KuaFuTipType.Special);
        m_pointPanel.SetActive(tipType == KuaFuTipType.Normal);
        m_KuaFuZhanTipsSelfLeft.gameObject.SetActive(tipType == KuaFuTipType.Normal);
        m_KuaFuZhanTipsSelfRight.gameObject.SetActive(tipType == KuaFuTipType.Normal);

        m_KuaFuZhanSwitchBtn.Label.text = tipType != KuaFuTipType.Special ? TMLocalization.Get("STR_FANHUISHANGJI681") : TMLocalization.Get("STR_SHENYUANJIESHAO6272");
        m_KuaFuZhanSwitchBtn.target.spriteName = tipType != KuaFuTipType.Special ? SWITCH_NORMAL : SWITCH_SPECIAL;

        string[] names = tipType != KuaFuTipType.Special ? normalImages : specialImages;
        for (int i = 0; i < images.Length; i++)
        {
            images[i].ReleaseImage(false);
            images[i].URL = imagePrePath + names[i];
        }

        curSelectIndex = tag;
        dragPanel.SetTarget(pictureVecs[tag]);
        RefreshPicture();
    }

    /// <summary>
    /// Sends the condition request, then reads two config params. KuaFuOpen must be exactly two
    /// comma-separated integers, e.g. "30,50" gives openParams {30, 50}. Any other field count
    /// leaves openParams unchanged, and a non-integer field makes int.Parse throw.
    /// </summary>
    private void LoadStaticInfo()
    {
        GameInstance.Game.SendRequestKuaFuCondition();


        string str = ConfigSystemParam.GetSystemParamByName("KuaFuOpen", true);
        if (!string.IsNullOrEmpty(str))
        {
            string[] strs = str.Split(new char[] { ',' });
            if (strs != null && strs.Length == 2)
            {
                if (strs != null && strs.Length == 2)
                {
                    if (openParams == null)
                    {
                        openParams = new int[2];
                    }

                    openParams[0] = int.Parse(strs[0]);
                    openParams[1] = int.Parse(strs[1]);
                }
            }
        }

        // Only the second field of KuaFuEnterLevel is used, as taskId; the first is ignored.
        str = ConfigSystemParam.GetSystemParamByName("KuaFuEnterLevel", true);
        if (!string.IsNullOrEmpty(str))
        {
            string[] strs = str.Split(new char[] { ',' });
            if (strs != null && strs.Length == 2)
            {
                taskId = int.Parse(strs[1]);
            }
        }
    }

    /// <summary>
    /// Resolves every widget by name, wires all click and drag handlers, and finally asks
    /// SetCurShowTips for the default page. m_KuaFuZhanTipsServerItem is the template label cloned
    /// for each server row in RefreshServerList.
    /// </summary>
    private void GetComponent()
    {
        m_PanelImg = GetGameObject(PanelImg);
        m_pointPanel = GetGameObject(pointPanel);
        m_Container = GetGameObject(Container);
        m_KuaFuZhanSwitchBtn = GetTMButton(KuaFuZhanSwitchBtn);
        m_KuaFuZhanTipsSelfAim = GetGameObject(KuaFuZhanTipsSelfAim);
        m_KuaFuZhanTipsTitle = GetLabel(KuaFuZhanTipsTitle);
        m_KuaFuZhanTipsServerItem = GetLabel(KuaFuZhanTipsServerItem);
        m_BlackBack = GetGameObject(BlackBack);
        m_Toggle = GetToggle(Toggle);
        m_Toggle1 = GetToggle(Toggle1);
        m_Toggle2 = GetToggle(Toggle2);
        m_Toggle3 = GetToggle(Toggle3);
        m_Toggle4 = GetToggle(Toggle4);
        m_imgGrid = GetGameObject(imgGrid);
        m_KuaFuZhanTipsSelfToggle3 = GetTMButton(KuaFuZhanTipsSelfToggle3);
        m_KuaFuZhanTipsSelfToggle2 = GetTMButton(KuaFuZhanTipsSelfToggle2);
        m_KuaFuZhanTipsSelfToggle1 = GetTMButton(KuaFuZhanTipsSelfToggle1);
        m_KuaFuZhanTipsSelfAimPanel = GetGameObject(KuaFuZhanTipsSelfAimPanel);
        m_KuaFuZhanTipsClose = GetTMButton(KuaFuZhanTipsClose);
        m_KuaFuZhanTipsSelfRight = GetTMButton(KuaFuZhanTipsSelfRight);
        m_KuaFuZhanTipsSelfLeft = GetTMButton(KuaFuZhanTipsSelfLeft);
        m_KuaFuZhanTipsContextLabel = GetLabel(KuaFuZhanTipsContextLabel);
        m_serverGrid = GetGrid(serverGrid);
        m_KuaFuZhanTipsServerItem = GetLabel(KuaFuZhanTipsServerItem);
        m_KuaFuZhanTipsServerCancel = GetTMButton(KuaFuZhanTipsServerCancel);
        m_KuaFuZhanTipsServerPanel = GetGameObject(KuaFuZhanTipsServerPanel);
        m_KuaFuZhanTipsBtnLookUp = GetTMButton(KuaFuZhanTipsBtnLookUp);
        m_KuaFuZhanTipsBtnEnter = GetTMButton(KuaFuZhanTipsBtnEnter);

        dragPanel = m_imgGrid.GetComponent<HorizontalDragPanel>();
        // Texture1..Texture5 fill images[0..4], matching the five entries of each image-name
        // array.
        for (int i = 1; i <= images.Length; i++)
        {
            images[i - 1] = GetNetImage("Texture" + i);
        }

        //车轮返回时通过调用此方法改变值后过界面更新中心位置 
        dragPanel.dragEndBack = s =>
        {
            // The page index is recovered from the panel offset: x = -1352 gives (int)-1352 / 676
            // = -2, so page 2; integer division truncates, so x = -1000 gives page 1.
            curSelectIndex = Mathf.Abs((int)s.x / width);
            RefreshPicture();
        };

        //跳转到第一张玩法图
        m_KuaFuZhanTipsSelfToggle1.MouseLeftButtonUp = (s) =>
        {
            // Each marker button forces Special mode and calls RefreshTips with its index;
            // pressing the already selected marker again closes the popup.
            kuaType = KuaFuTipType.Special;
            RefreshTips(0);
        };
        //跳转到第二张玩法图
        m_KuaFuZhanTipsSelfToggle2.MouseLeftButtonUp = (s) =>
        {
            kuaType = KuaFuTipType.Special;
            RefreshTips(1);
        };
        //跳转到第三张玩法图
        m_KuaFuZhanTipsSelfToggle3.MouseLeftButtonUp = (s) =>
        {
            kuaType = KuaFuTipType.Special;
            RefreshTips(2);
        };
        //关闭
        m_KuaFuZhanTipsClose.MouseLeftButtonUp = (s) =>
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_KuaFuMain, false, false, true, true);//关闭自己
        };
        //点击空白处关闭具体列表
        UIEventListener.Get(m_BlackBack).onClick = (s) =>
        {
            // Clears the marker selection and hides the popup, like pressing the selected marker
            // again, but without refreshing the popup text.
            curIndex = -1;
            RefreshJinDuToggle();
            m_KuaFuZhanTipsSelfAimPanel.SetActive(false);
        };

        //左边箭头按钮
        m_KuaFuZhanTipsSelfLeft.MouseLeftButtonUp = (s) =>
        {
            // Each arrow steps one page within 0..totalPictureCount-1 and moves the panel with a
            // 0.15 duration argument. Arrows and toggles are repainted only in the callback, after
            // the move finishes.
            if (curSelectIndex <= 0)
            {
                return;
            }

            curSelectIndex--;

            dragPanel.MoveToTarget(pictureVecs[curSelectIndex], 0.15f, () =>
            {
                RefreshPicture();
            });
        };
        //右边箭头按钮
        m_KuaFuZhanTipsSelfRight.MouseLeftButtonUp = (s) =>
        {
            if (curSelectIndex >= totalPictureCount - 1)
            {
                return;
            }

            curSelectIndex++;

            dragPanel.MoveToTarget(pictureVecs[curSelectIndex], 0.15f, () =>
            {
                RefreshPicture();
            });
        };
        //服务器列表取消
        m_KuaFuZhanTipsServerCancel.MouseLeftButtonUp = (s) =>
        {
            m_KuaFuZhanTipsServerPanel.SetActive(false);
        };
        //进入按钮
        m_KuaFuZhanTipsBtnEnter.MouseLeftButtonUp = (s) =>
        {
            // Checks run in a fixed order and stop at the first failure: the OperationsKuaFuIsOpen
            // flag, then the role-count flag, then whether the corrected current time lies inside
            // startTime..endTime, both ends inclusive. Only when all pass is the DeepMineMap
            // window opened.
            if (!isComplete3)
            {
                Super.HintMainText(TMLocalization.Get("STR_WEIMIANPENGZHUANGTIAOJIAN2015"));
                return;
            }

            if (!isComplete1)
            {
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANFUWUQISHEN6273"));
                return;
            }

            if (DateTime.Compare(Global.GetCorrectDateTime(), startTime) >= 0 && DateTime.Compare(Global.GetCorrectDateTime(), endTime) <= 0)
            {
                timeIsOpen = true;
            }
            else
            {
                timeIsOpen = false;
            }

            if (!timeIsOpen)
            {
                Super.HintMainText(TMLocalization.Get("STR_SHENYUANWEIMIANWEIKAI2018"));
                return;
            }

            DalbeNo.UI(E_UIWindows_Type.E_UIWindow_DeepMineMap, true, true, true, true);
        };
        //查看服务器列表
        m_KuaFuZhanTipsBtnLookUp.MouseLeftButtonUp = (s) =>
        {
            // The server list panel opens from LookUp and closes from Cancel or from a click on
            // the panel itself.
            m_KuaFuZhanTipsServerPanel.SetActive(true);
        };
        //点击服务器列表面板关闭
        UIEventListener.Get(m_KuaFuZhanTipsServerPanel).onClick = (s) =>
        {
            m_KuaFuZhanTipsServerPanel.SetActive(false);
        };

        //切换玩法介绍
        m_KuaFuZhanSwitchBtn.MouseLeftButtonUp = (s) =>
        {
            // Flips the mode. Special asks SetCurShowTips for the state-based page, and Normal
            // shows the normal set at page 0. The closing RefreshTips(curIndex) always passes the
            // current index, so it takes the same-index branch, which hides the popup and resets
            // curIndex to -1.
            kuaType = kuaType == KuaFuTipType.Normal ? KuaFuTipType.Special : KuaFuTipType.Normal;
            if (kuaType == KuaFuTipType.Special)
            {


                SetCurShowTips(2);
            }
            else
            {
                RefreshTipShow(kuaType);
            }

            RefreshTips(curIndex);
        };

        SetCurShowTips(2);
    }

    /// <summary>
    /// Toggles the popup for a marker. The same index closes it and refreshes texts. A new index
    /// opens it at that marker's x position, updates highlights and texts, then shows that marker's
    /// Special page. Example: with curIndex 1, RefreshTips(1) closes the popup; a following
    /// RefreshTips(2) opens it at x -206.
    /// </summary>
    private void RefreshTips(int index)
    {
        if (curIndex == index)
        {
            curIndex = -1;
            RefreshJinDuToggle();
            m_KuaFuZhanTipsSelfAimPanel.SetActive(false);
            RefreshTipsBtn();
            return;
        }
        curIndex = index;
        m_KuaFuZhanTipsSelfAimPanel.SetActive(true);

        // Indexes outside 0 to 2 leave the popup at the local origin.
        Vector3 localPos = Vector3.zero;
        if (curIndex == 0)
        {
            localPos = new Vector3(-342, -226, 0f);
        }
        else if (curIndex == 1)
        {
            localPos = new Vector3(-271f, -226f, 0f);
        }
        else if (curIndex == 2)
        {
            localPos = new Vector3(-206f, -226f, 0f);
        }

        m_KuaFuZhanTipsSelfAimPanel.transform.localPosition = localPos;

        RefreshJinDuToggle();
        RefreshTipsBtn();
        SetCurShowTips(index);
    }

    /// <summary>
    /// Fills the popup for curIndex from its children by position: child 0 must hold the UILabel
    /// and child 2 the TMButton, so reordering them under KuaFuZhanTipsSelfAim breaks this. With
    /// curIndex -1 the text is left as it was and the button is hidden.
    /// </summary>
    private void RefreshTipsBtn()
    {
        UILabel contentLabel = m_KuaFuZhanTipsSelfAim.transform.GetChild(0).GetComponent<UILabel>();
        TMButton btn = m_KuaFuZhanTipsSelfAim.transform.GetChild(2).GetComponent<TMButton>();
        if (contentLabel != null)
        {
            if (curIndex == 0)
            {
                if (condition != null && condition.ConditionRoleCountEnough)
                {
                    contentLabel.text = TMLocalization.Get("STR_TIAOJIANYIDACHENG6274");
                }
                else
                {
                    // Format arguments: current role count (0 with no condition), then
                    // openParams[1], then openParams[0].
                    contentLabel.text = string.Format(TMLocalization.Get("STR_TIAOJIANBENFUWUQI6275"),
                        condition != null ? condition.ConditionRoleCount : 0, openParams[1], openParams[0]);
                }
            }
            else if (curIndex == 1)
            {
                // The task name is quoted, and stays empty when taskId is unset or has no config
                // entry; the last argument is 1 or 0 for completion.
                string taskName = string.Empty;
                if (taskId > 0)
                {
                    ZhiXianVO zvo = ConfigVO<ZhiXianVO>.Instance.GetData(taskId);
                    if (zvo != null)
                    {
                        taskName = "\"" + zvo.TaskName + "\"";
                    }
                }
                contentLabel.text = string.Format(TMLocalization.Get("STR_TIAOJIANWANCHENGSHENYUAN6276"), taskName, isComplete2 ? 1 : 0);
            }
            else if (curIndex == 2)
            {
                if (!isComplete3)
                {
                    // isComplete3 is always false in this branch, so the argument is always 0.
                    contentLabel.text = string.Format(TMLocalization.Get("STR_TIAOJIANSHENYUANWEIMIAN6277"), isComplete3 ? 1 : 0);
                }
                else
                {
                    contentLabel.text = TMLocalization.Get("STR_TIAOJIANSHENYUANWEIMIAN6278");
                }

            }
        }

        if (btn != null)
        {
            // The task button shows only for the task marker while the task is unfinished; its
            // handler is assigned again on every refresh.
            btn.gameObject.SetActive(curIndex == 1 && isComplete2 == false);
            btn.MouseLeftButtonUp = s =>
            {
                OnClickTaskHandler();
            };
        }
    }

    /// <summary>
    /// Acts on the configured ZhiXian task and does nothing but hint while the leader is in the
    /// ChuanGong state. If the task is active and its progress reaches NeedValue, the award is
    /// claimed; otherwise the task is followed. Type 1 tasks go through OnClickChildTask and fall
    /// back to opening the TaskLink window; type 0 tasks path to the first ID in SelfTarget on
    /// MapCode1.
    /// </summary>
    private void OnClickTaskHandler()
    {
        if (PlayZone.GetInstance().scene != null && PlayZone.GetInstance().scene.Leader != null && PlayZone.GetInstance().scene.Leader.RoleAction != null && PlayZone.GetInstance().scene.Leader.RoleAction.GetCurrentState() == ActionState.ChuanGong)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANZHENGZAICHUANDAO2254"));
            return;
        }

        int id = taskId;
        ZhiXianVO zVO = ZhiXianVO.GetData(id);
        if (zVO == null)
        {
            Super.HintMainText(TMLocalization.Get("STR_BUCUNZAIGAIRENWU6279"));
            return;
        }

        // The task must appear in ZhiXianTaskDataList; a null list and a missing entry give the
        // same hint.
        if (TaskManager.ZhiXianTaskDataList != null)
        {
            bool flag = false;
            for (int i = 0; i < TaskManager.ZhiXianTaskDataList.Count; i++)
            {
                if (zVO.ID == TaskManager.ZhiXianTaskDataList[i].TaskId)
                {
                    flag = true;
                    // Progress comes from GetTaskOverValue for the task's ChengJiuType; when it is
                    // at least NeedValue, the award request is sent instead of navigating.
                    if (zVO.NeedValue <= TaskManager.GetTaskOverValue(zVO.ChengJiuType))
                    {
                        GameInstance.Game.GetZhiXianTaskAward(zVO.ID);
                        TMAudio.TMAudioManager.Instance.PlaySound("0HUD_Game_QuestComplete", 1, 0, false);
                    }
                    else
                    {
                        TaskManager.CurrDoTask = TaskClasses.ZhiXian;
                        var selectSuc = UserHelpManager.Instance.OnClickChildTask(zVO.ID);
                        if (zVO.ZhiXianType == 1)
                        {
                            // Inside ZhanMengLingDi, task 4100 only sends the leave request, even
                            // when OnClickChildTask succeeded.
                            if (Global.GetMapSceneUIClass() == SceneUIClasses.ZhanMengLingDi && zVO.ID == 4100)
                            {
                                SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_LEAVEHOME, Global.Data.roleData.RoleID.ToString());
                                return;
                            }
                            else if (!selectSuc)
                            {
                                // When OnClickChildTask did not handle it, task types 70, 150 and
                                // 151 open FightTeamCreate for a role with Faction <= 0 and the
                                // TaskLink window otherwise; all other types open the TaskLink
                                // window.
                                if (zVO.TaskType == 70 || zVO.TaskType == 150 || zVO.TaskType == 151)
                                {
                                    if (Global.Data.roleData.Faction <= 0)
                                    {
                                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FightTeamCreate, true, true, true, true);
                                    }
                                    else
                                    {
                                        DalbeNo.UI((E_UIWindows_Type)zVO.TaskLink, true, true, true, true);
                                    }
                                }
                                else
                                {
                                    DalbeNo.UI((E_UIWindows_Type)zVO.TaskLink, true, true, true, true);
                                }
                            }
                        }
                        else if (zVO.ZhiXianType == 0)
                        {
                            // Type 0 records the task ID globally. Inside ZhanMengLingDi it sends
                            // the leave request and, when the LoadingMapUI instance exists, defers
                            // pathing to that UI's finish callback, which looks the task up again
                            // by id. Without that instance, pathing runs right away below.
                            Global.TmpZhiXianTaskId = id;
                            if (Global.GetMapSceneUIClass() == SceneUIClasses.ZhanMengLingDi)
                            {
                                SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_LEAVEHOME, Global.Data.roleData.RoleID.ToString());
                                TMUIBase ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_LoadingMapUI);
                                LoadingMapUILogic loadingMapUI = ui as LoadingMapUILogic;
                                if (loadingMapUI != null)
                                {
                                    loadingMapUI.SetFinishCallBack(() =>
                                    {
                                        ZhiXianVO zVO1 = ZhiXianVO.GetData(id);
                                        Point targetPoint = ConfigMap.GetMonsterPointByID(zVO1.MapCode1, int.Parse(zVO1.SelfTarget.Split(new[] { ',' })[0]));
                                        int targetMapCode = 0;
                                        targetMapCode = zVO1.MapCode1;
                                        Global.Data.TargetNpcID = int.Parse(zVO1.SelfTarget.Split(new[] { ',' })[0]);
                                        if (targetPoint.X == -1 || targetPoint.Y == -1)
                                        {
                                            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_LUJINGXINXIGESHI2884")));
                                        }

                                        else if (Global.GetMapSceneUIClass() == SceneUIClasses.MapScene)
                                        {
                                            Global.Data.GameScene.AutoFindRoad(targetMapCode, targetPoint, 0, ExtActionTypes.EXTACTION_KILLMONSTER, -1);
                                        }
                                        else
                                        {
                                            Super.HintMainText(TMLocalization.Get("STR_DANGQIANDITUBUNENG6280"));
                                        }
                                    });
                                    return;
                                }
                            }

                            int mapCode = 0;
                            // The target ID is the first comma field of SelfTarget; a point with X
                            // or Y at -1 is reported as an error, and auto-pathing runs only in a
                            // MapScene.
                            Point point = ConfigMap.GetMonsterPointByID(zVO.MapCode1, int.Parse(zVO.SelfTarget.Split(new[] { ',' })[0]));
                            mapCode = zVO.MapCode1;
                            Global.Data.TargetNpcID = int.Parse(zVO.SelfTarget.Split(new[] { ',' })[0]);
                            if (point.X == -1 || point.Y == -1)
                            {
                                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_LUJINGXINXIGESHI2884")));
                            }

                            else if (Global.GetMapSceneUIClass() == SceneUIClasses.MapScene)
                            {
                                Global.Data.GameScene.AutoFindRoad(mapCode, point, 0, ExtActionTypes.EXTACTION_KILLMONSTER, -1);
                            }
                            else
                            {
                                Super.HintMainText(TMLocalization.Get("STR_DANGQIANDITUBUNENG6280"));
                            }

                        }

                    }
                }
            }
            if (!flag)
            {
                Super.HintMainText(TMLocalization.Get("STR_GAIRENWUWEIKAIQI6281"));
            }
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_GAIRENWUWEIKAIQI6281"));
        }
    }

    /// <summary>
    /// Shows child 0 of the marker button matching curIndex and hides the others; -1 hides all
    /// three.
    /// </summary>
    private void RefreshJinDuToggle()
    {
        m_KuaFuZhanTipsSelfToggle1.transform.GetChild(0).gameObject.SetActive(curIndex == 0);
        m_KuaFuZhanTipsSelfToggle2.transform.GetChild(0).gameObject.SetActive(curIndex == 1);
        m_KuaFuZhanTipsSelfToggle3.transform.GetChild(0).gameObject.SetActive(curIndex == 2);
    }

    private void Reset()
    {

    }

    /// <summary>
    /// Hides PanelImg until a condition arrives, and sizes pictureVecs to the imgGrid child count
    /// with page i at x = -676 * i, e.g. three children give 0, -676, -1352. It then resets to page
    /// 0, closes the popup, paints markers and data, and picks the default page. imgGrid needs at
    /// least one child, since pictureVecs[0] is read.
    /// </summary>
    private void RefreshStaticUI()
    {
        m_PanelImg.SetActive(false);
        totalPictureCount = m_imgGrid.transform.childCount;
        curSelectIndex = 0;


        pictureVecs = new Vector3[totalPictureCount];

        for (int i = 0; i < pictureVecs.Length; i++)
        {
            pictureVecs[i] = new Vector3(-width * i, 0, 0);
        }
        m_KuaFuZhanTipsSelfAimPanel.SetActive(false);
        RefreshJinDuToggle();
        dragPanel.SetTarget(pictureVecs[curSelectIndex]);
        RefreshPicture();

        RefreshKuaFuCondition();

        //检测打开什么条件提示界面 
        SetCurShowTips();
    }

    /// <summary>
    /// Writes the time label and server list, and does nothing before a condition. When DisableTime
    /// reports no window or a window already past, the label shows the closed text. Otherwise it
    /// shows start-end, with a line break instead of the dash when the language is not zh and
    /// Context.IsDNY is set.
    /// </summary>
    private void RefreshKuaFuData()
    {
        if(condition == null)
        {
            return;
        }

        if (DisableTime())
        {
            m_KuaFuZhanTipsContextLabel.text = TMLocalization.Get("STR_DANGQIANBUZAIKAIQI6282");
        }
        else
        {
            m_KuaFuZhanTipsContextLabel.text = startTime.ToString(TMLocalization.Get("STR_NIANYUERIDIANFEN6283")) + "-"
                                               + endTime.ToString(TMLocalization.Get("STR_NIANYUERIDIANFEN6283"));

            if (TMLocalization.CurLanguage != "zh" && Context.IsDNY)
            {
                m_KuaFuZhanTipsContextLabel.text = startTime.ToString(TMLocalization.Get("STR_NIANYUERIDIANFEN6283")) + "\n"
                                                   + endTime.ToString(TMLocalization.Get("STR_NIANYUERIDIANFEN6283"));
            }
        }
        m_KuaFuZhanTipsTitle.text = string.Empty;
        RefreshServerList();
    }

    /// <summary>
    /// Both ticks at 0 mean no condition has set the window; otherwise it defers to IsKuaFuOver,
    /// which reads the static kuaFuCondition rather than startTime and endTime.
    /// </summary>
    private bool DisableTime()
    {
        if (startTime.Ticks == 0 && endTime.Ticks == 0)
        {
            return true;
        }

        return IsKuaFuOver();
    }

    /// <summary>
    /// Sets the target sprite and every button-state sprite of each marker to COMPLETESPRITE or
    /// NORMALSPRITE from its isComplete flag, then refreshes the time label and server list.
    /// </summary>
    private void RefreshKuaFuCondition()
    {
        m_KuaFuZhanTipsSelfToggle1.target.spriteName = isComplete1 ? COMPLETESPRITE : NORMALSPRITE;
        m_KuaFuZhanTipsSelfToggle1.normalSprite = isComplete1 ? COMPLETESPRITE : NORMALSPRITE;
        m_KuaFuZhanTipsSelfToggle1.pressedSprite = isComplete1 ? COMPLETESPRITE : NORMALSPRITE;
        m_KuaFuZhanTipsSelfToggle1.hoverSprite = isComplete1 ? COMPLETESPRITE : NORMALSPRITE;
        m_KuaFuZhanTipsSelfToggle1.disabledSprite = isComplete1 ? COMPLETESPRITE : NORMALSPRITE;
        m_KuaFuZhanTipsSelfToggle2.normalSprite = isComplete2 ? COMPLETESPRITE : NORMALSPRITE;
        m_KuaFuZhanTipsSelfToggle2.pressedSprite = isComplete2 ? COMPLETESPRITE : NORMALSPRITE;
        m_KuaFuZhanTipsSelfToggle2.hoverSprite = isComplete2 ? COMPLETESPRITE : NORMALSPRITE;
        m_KuaFuZhanTipsSelfToggle2.disabledSprite = isComplete2 ? COMPLETESPRITE : NORMALSPRITE;
        m_KuaFuZhanTipsSelfToggle2.target.spriteName = isComplete2 ? COMPLETESPRITE : NORMALSPRITE;
        m_KuaFuZhanTipsSelfToggle3.normalSprite = isComplete3 ? COMPLETESPRITE : NORMALSPRITE;
        m_KuaFuZhanTipsSelfToggle3.pressedSprite = isComplete3 ? COMPLETESPRITE : NORMALSPRITE;
        m_KuaFuZhanTipsSelfToggle3.hoverSprite = isComplete3 ? COMPLETESPRITE : NORMALSPRITE;
        m_KuaFuZhanTipsSelfToggle3.disabledSprite = isComplete3 ? COMPLETESPRITE : NORMALSPRITE;
        m_KuaFuZhanTipsSelfToggle3.target.spriteName = isComplete3 ? COMPLETESPRITE : NORMALSPRITE;
        RefreshKuaFuData();
    }

    /// <summary>
    /// Rebuilds the server grid: it clears it, then clones the template label once per ID. Each row
    /// reads S + ID + separator + name, e.g. ID 12 becomes "S12." plus the name in zh and "S12 "
    /// plus the name otherwise; an ID with no server info gets no name.
    /// </summary>
    private void RefreshServerList()
    {
        m_serverGrid.Clear();
        if (serverList != null && serverList.Count > 0)
        {
            for (int i = 0; i < serverList.Count; i++)
            {

                GameObject item = UnityEngine.Object.Instantiate(m_KuaFuZhanTipsServerItem.gameObject, Vector3.zero, Quaternion.identity);
                if (item != null)
                {
                    UILabel serverItemLabel = item.GetComponent<UILabel>();
                    string serverName = "S" + serverList[i].ToString() + (TMLocalization.CurLanguage == "zh" ? "." : " ");
                    if (Global.Data != null && Global.Data.ServerData != null)
                    {
                        BuffServerInfo serverInfo = Global.Data.ServerData.GetServerInfo(serverList[i]);
                        if (serverInfo != null)
                        {
                            serverName += serverInfo.strServerName;
                        }
                    }
                    if (serverItemLabel != null)
                    {
                        serverItemLabel.text = serverName;
                    }
                    U3DUtils.AddChild(m_serverGrid.gameObject, item, false, false);
                }

            }
        }
    }

    /// <summary>
    /// Shows the left arrow only off the first page and the right arrow only off the last, and both
    /// only in Normal mode; the five toggles mark pages 0 to 4, so any higher index clears them
    /// all.
    /// </summary>
    private void RefreshPicture()
    {
        m_KuaFuZhanTipsSelfLeft.gameObject.SetActive(curSelectIndex > 0 && kuaType == KuaFuTipType.Normal);
        m_KuaFuZhanTipsSelfRight.gameObject.SetActive(curSelectIndex < totalPictureCount - 1 && kuaType == KuaFuTipType.Normal);

        m_Toggle.value = curSelectIndex == 0;
        m_Toggle1.value = curSelectIndex == 1;
        m_Toggle2.value = curSelectIndex == 2;
        m_Toggle3.value = curSelectIndex == 3;
        m_Toggle4.value = curSelectIndex == 4;
    }

    /// <summary>
    /// Public entry for condition data. PanelImg is shown even when the argument is null, and then
    /// nothing else changes. isComplete1 is true if the server flag is set or the role count
    /// reaches openParams[1]: count 60 with openParams[1] at 50 gives true even with the flag
    /// false. The trailing RefreshTips(curIndex) takes the same-index branch and hides the popup,
    /// then SetCurShowTips picks the default page.
    /// </summary>
    public void HandleKuaFuCondition(KuaFuCondition condtion)
    {
        m_PanelImg.SetActive(true);
        if (condtion == null)
        {
            return;
        }

        condition = condtion;
        serverList = condition.OriginalServerID;
        // Open and close times arrive as tick counts for the DateTime constructor.
        startTime = new DateTime(condition.KuaFuOpenTime);
        endTime = new DateTime(condition.KuaFuCloseTime);
        isComplete1 = condtion.ConditionRoleCountEnough;
        if (condtion.ConditionRoleCount >= openParams[1])
        {
            isComplete1 = true;
        }
        isComplete2 = condtion.MyZhiXianTaskFinish == 1;
        isComplete3 = condition.OperationsKuaFuIsOpen;
        RefreshKuaFuCondition();
        RefreshTips(curIndex);
        SetCurShowTips();
    }

    /// <summary>
    /// True when the corrected current time is strictly after KuaFuCloseTime, so at exactly the
    /// close time it is still false. With no static condition, it requests one and returns true.
    /// </summary>
    public static bool IsKuaFuOver()
    {
        if (kuaFuCondition == null)
        {
            GameInstance.Game.SendRequestKuaFuCondition();
            return true;
        }

        DateTime dtClose = new DateTime();
        bool isOver = false;
        dtClose = new DateTime(kuaFuCondition.KuaFuCloseTime);
        isOver = false;
        if (DateTime.Compare(Global.GetCorrectDateTime(), dtClose) > 0)
        {
            isOver = true;
        }
        else
        {
            isOver = false;
        }
        return isOver;
    }

    /// <summary>
    /// True when the corrected current time is within KuaFuOpenTime..KuaFuCloseTime, both ends
    /// inclusive, so at the exact close time this is true while IsKuaFuOver is false. With no
    /// static condition, it requests one and returns false.
    /// </summary>
    public static bool IsKuaFuOpen()
    {
        if (kuaFuCondition == null)
        {
            GameInstance.Game.SendRequestKuaFuCondition();
            return false;
        }

        DateTime dtOpen = new DateTime();
        DateTime dtClose = new DateTime();
        bool isOpen = false;
        dtOpen = new DateTime(kuaFuCondition.KuaFuOpenTime);
        dtClose = new DateTime(kuaFuCondition.KuaFuCloseTime);
        isOpen = false;
        if (DateTime.Compare(Global.GetCorrectDateTime(), dtOpen) >= 0 && DateTime.Compare(Global.GetCorrectDateTime(), dtClose) <= 0)
        {
            isOpen = true;
        }
        else
        {
            isOpen = false;
        }
        return isOpen;
    }
}
