/*
 * Adjusts and drives parts of the main in-game HUD. At setup it resizes and repositions the
 * auto-attack mode rows. It toggles red dots and feature buttons from system parameters, role data
 * and feature-open checks, and handles clicks that open windows or use items. It also runs a
 * loudspeaker chat banner fed from the chat manager's queue, a two-page skill wheel whose pages
 * sit at rotation angle 0 and ±180 and snap after a drag, a map-line picker built from line data
 * using pooled list items, and a kill counter that hides itself after three seconds. These share
 * fields such as the page number and angles, the current line and cached line data, and the kill
 * timer, so the order of drag, snap and refresh calls decides what is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Server.Data;
using AldaRix.Common;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;

public partial class MainUILogic : TMUIBase
{
    /// <summary>
    /// Applies fixed layout values at setup. Each of the six attack-mode rows gets a 350-wide
    /// background and a matching collider, plus a 120-wide icon at x = -170. The rows stack at y =
    /// 0, -46, -92, -138, -184 and -230, a step of 46 per row. Children are found by name, so
    /// renaming "Bak", "Sprite" or "Sprite (1)" in the prefab makes Find return null and the
    /// GetComponent call on it throw.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        // 左侧自动战斗相关修改【自动进攻】
        (m_LeftGongjiModelPart.transform.Find("Bak").GetComponent<UISprite>()).width = 370;       // bak背景条大小
        m_LeftGongjiModelPart.transform.Find("Bak").localPosition = new Vector3(40, -27, 0);

        (m_LeftAttackModelHePing.transform.Find("Sprite").GetComponent<UISprite>()).width = 120;                    // 原icon大小
        m_LeftAttackModelHePing.transform.Find("Sprite").localPosition = new Vector3(-170, 0f, 0);                  // 原icon大小
        // The collider is sized to the same 350 width as the background so the whole widened row
        // takes clicks, not just the old icon area.
        m_LeftAttackModelHePing.GetComponent<BoxCollider>().size = new Vector3(350f, 42f, 1f);
        (m_LeftAttackModelHePing.transform.GetComponent<UISprite>()).width = 350;                                   // 背景大小
        m_LeftAttackModelHePing.transform.localPosition = new Vector3(40,0, 0);                                    // 整体位置

        (m_LeftAttackModelZuDui.transform.Find("Sprite").GetComponent<UISprite>()).width = 120;                    // 原icon大小
        m_LeftAttackModelZuDui.transform.Find("Sprite").localPosition = new Vector3(-170, 0f, 0);                  // 原icon大小
        m_LeftAttackModelZuDui.GetComponent<BoxCollider>().size = new Vector3(350f, 42f, 1f);
        (m_LeftAttackModelZuDui.transform.GetComponent<UISprite>()).width = 350;                                   // 背景大小
        m_LeftAttackModelZuDui.transform.localPosition = new Vector3(40, -46, 0);                                  // 整体位置

        (m_LeftAttackModelZhanMeng.transform.Find("Sprite (1)").GetComponent<UISprite>()).width = 120;             // 原icon大小
        m_LeftAttackModelZhanMeng.transform.Find("Sprite (1)").localPosition = new Vector3(-170, 0f, 0);           // 原icon大小
        m_LeftAttackModelZhanMeng.GetComponent<BoxCollider>().size = new Vector3(350f, 42f, 1f);
        (m_LeftAttackModelZhanMeng.transform.GetComponent<UISprite>()).width = 350;                                // 背景大小
        m_LeftAttackModelZhanMeng.transform.localPosition = new Vector3(40, -92, 0);                               // 整体位置

        (m_LeftAttackModelQuanTi.transform.Find("Sprite (1)").GetComponent<UISprite>()).width = 120;             // 原icon大小
        m_LeftAttackModelQuanTi.transform.Find("Sprite (1)").localPosition = new Vector3(-170, 0f, 0);           // 原icon大小
        m_LeftAttackModelQuanTi.GetComponent<BoxCollider>().size = new Vector3(350f, 42f, 1f);
        (m_LeftAttackModelQuanTi.transform.GetComponent<UISprite>()).width = 350;                                // 背景大小
        m_LeftAttackModelQuanTi.transform.localPosition = new Vector3(40, -138, 0);                              // 整体位置

        (m_LeftAttackModelShanE.transform.Find("Sprite (1)").GetComponent<UISprite>()).width = 120;             // 原icon大小
        m_LeftAttackModelShanE.transform.Find("Sprite (1)").localPosition = new Vector3(-170, 0f, 0);           // 原icon大小
        m_LeftAttackModelShanE.GetComponent<BoxCollider>().size = new Vector3(350f, 42f, 1f);
        (m_LeftAttackModelShanE.transform.GetComponent<UISprite>()).width = 350;                                // 背景大小
        m_LeftAttackModelShanE.transform.localPosition = new Vector3(40, -184, 0);                               // 整体位置

        (m_LeftAttackModelChouRen.transform.Find("Sprite (1)").GetComponent<UISprite>()).width = 120;             // 原icon大小
        m_LeftAttackModelChouRen.transform.Find("Sprite (1)").localPosition = new Vector3(-170, 0f, 0);           // 原icon大小
        m_LeftAttackModelChouRen.GetComponent<BoxCollider>().size = new Vector3(350f, 42f, 1f);
        (m_LeftAttackModelChouRen.transform.GetComponent<UISprite>()).width = 350;                                // 背景大小
        m_LeftAttackModelChouRen.transform.localPosition = new Vector3(40, -230, 0);                              // 整体位置


        // Only the icon's position is moved; the size of the bottom-right button around it is left
        // as the prefab sets it.
        m_TightBotBtnGuajiIcon.transform.localPosition = new Vector3(-250, -12, 0);


        // 排行按钮
        m_RankingBtn.transform.Find("bg").GetComponent<UISprite>().width = CONTINUETIME;
        m_RankingBtn.transform.Find("Sprite").localPosition = new Vector3(128, 28f, 0);
        m_RankingBtn.GetComponent<BoxCollider>().size = new Vector3(300f, 72f, 0);

        // Only for English are the two glow sprites under the kill counter hidden; other languages
        // keep the prefab's state.
        if(TMLocalization.CurLanguage == "en")
        {
            m_KillCountObj.transform.Find("KillSp_DiGuang").gameObject.SetActive(false);
            m_KillCountObj.transform.Find("KillSp_BaiGuang").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Applies the flag as given, with no feature or data checks.
    /// </summary>
    public void SetHongDianTakePhoto(bool _HongDian)
    {
        m_HongDianTakePhoto.SetActive(_HongDian);
    }

    #region 机型适配
    public void IsShipeiIphoneX(){
    }
    #endregion

    #region 新春Tab
    /// <summary>
    /// Collects the activity id of every tab in group 2 into newYearTabList, skipping null entries.
    /// Ids already in the list are not added again, so repeated calls do not create duplicates.
    /// When the tab table is null, only the button refresh at the end runs.
    /// </summary>
    public void RefreshNewYear()
    {
        List<int> tempNewTabList = new List<int>();
        DictionaryView<int, MActivityTabItem> tempActivityTab = ActivityTabData.m_ActivityTab;
        if (tempActivityTab != null)
        {
            DictionaryView<int, MActivityTabItem>.Enumerator enumerator = tempActivityTab.GetEnumerator();
            while (enumerator.MoveNext())
            {
                KeyValuePair<int, MActivityTabItem> kvp = enumerator.Current;
                int key = kvp.Key;
                MActivityTabItem value = enumerator.Current.Value;
                if (value != null)
                {
                    if (value.Group == 2)
                    {
                        if (!newYearTabList.Contains(value.ActID))
                            newYearTabList.Add(value.ActID);
                    }
                }
            }
            // Disposed by hand because the enumerator is walked with MoveNext rather than foreach.
            enumerator.Dispose();
        }

        RefreshXinChunBtn();
    }
    #endregion


    #region CalcSheQuBgSize
    /// <summary>
    /// Sizes the community popup background to fit its visible buttons, and does so only while
    /// sharing is open. When sharing is closed, nothing is sized and no click handler is bound.
    /// </summary>
    void CalcSheQuBgSize()
    {
        if (ShareManager.ShareOpen)
        {
            var grid = m_BtnGroupSheQu.GetComponentInChildren<UIGrid>();
            var trans = grid.transform;
            int nChildCount = 0;
            //计算子物体数量
            for (int i = 0, imax = trans.childCount; i < imax; ++i)
            {
                // Only active children count, so hidden buttons take no space in the background.
                if (trans.GetChild(i).gameObject.activeSelf)
                {
                    ++nChildCount;
                }
            }
            // The width covers at most one full row. For example, with a cell width of 100,
            // maxPerLine 4 and 6 active children, it is min(600 + 30, 400 + 30) = 430.
            m_GroupSheQuBG.width = Math.Min(Mathf.CeilToInt(grid.cellWidth * nChildCount) + 30, Mathf.CeilToInt(grid.cellWidth * grid.maxPerLine) + 30);
            // The row count is rounded up: 6 / 4 = 1 with remainder 2, so 2 rows, giving a height
            // of 2 × cellHeight + 25.
            var line = nChildCount / grid.maxPerLine;
            if (nChildCount % grid.maxPerLine != 0)
            {
                ++line;
            }
            m_GroupSheQuBG.height = Mathf.CeilToInt(grid.cellHeight * line) + 25;
            
            // Asks the grid to lay its children out again so the buttons line up with the new
            // background size.
            grid.repositionNow = true;
            // Clicking the background closes the whole popup. Assigning onClick replaces any
            // earlier handler, so repeated calls do not stack handlers.
            UIEventListener.Get(m_GroupSheQuBG.gameObject).onClick = (GameObject goTmp) =>
            {
                m_BtnGroupSheQu.SetActive(false);
            };
        }
    }
    #endregion

    #region 神格觉醒系统

    /// <summary>
    /// Creates the awakening sub-panel and binds it to its prefab object. The three public methods
    /// below call into this instance, so this must run before any of them.
    /// </summary>
    private void InitRShenGeJueXingpart()
    {
        m_shenGeJueXingMainUIPart = new ShenGeJueXingMainUIPart();
        m_shenGeJueXingMainUIPart.Init(m_RShenGeJueXingpart);
    }

    /// <summary>
    /// 刷新神格觉醒灵力消耗显示
    /// </summary>
    public void UpdateShenGeJueXingLingLiState()
    {
        m_shenGeJueXingMainUIPart.UpdateShenGeJueXingLingLiCostDisplay();
    }

    /// <summary>
    /// 播放神格觉醒特效
    /// </summary>
    public void PlayShenGeJueXingEffect()
    {
        m_shenGeJueXingMainUIPart.PlayShenGeJueXingEffect();
    }

    public void RefreshShenGeJueXingBtnState()
    {
        m_shenGeJueXingMainUIPart.RefreshShenGeJueXingBtnState();
        // The button is refreshed first, then the manager recomputes the red point, so both
        // reflect the same state.
        ShenGeJueXingManager.RefreshShenGeJueXingRedPoint();
    }
    #endregion 神格觉醒系统


    public void RefreshXinChunRedPoint()
    {
        // The Unity null check returns early if the red dot was never assigned or has been
        // destroyed.
        if (!m_XinChunHongDian)
            return;
        // A globally closed top menu always hides the dot, whatever the activity state is.
        if (Global.CloseTopMenu)
        {
            m_XinChunHongDian.SetActive(false);
            return;
        }
        bool isActive = ActivityTipManager.IsActive(ActivityTipTypes.NewYear);
        m_XinChunHongDian.SetActive(isActive);
    }

    public void SetShowDoubleState()
    {
        // Each double-time switch counts only together with its own feature. A switch set to 1 for
        // a feature that is not yet open does not count, and any one valid pair is enough for
        // showDouble = 1.
        if (((ConfigSystemParam.GetSystemParamIntNumByName("JuLongDoubleTimeSwitch") == 1) && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.Dragon))
            || ((ConfigSystemParam.GetSystemParamIntNumByName("JingLingDoubleTimeSwitch") == 1) && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.XunBao)
            || ((ConfigSystemParam.GetSystemParamIntNumByName("ShiPinDoubleTimeSwitch") == 1) && GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.TreasureTroveOfOrnament))))
        {
            showDouble = 1;
        }
        else
        {
            showDouble = -1;
        }
    }

    void OnUIShowChange(bool show)
    {
        if (show)
        {
            // showNormal is set and the cameras refreshed only when a main camera exists; hiding
            // clears showNormal unconditionally.
            if (Global.MainCamera != null)
            {
                showNormal = true;
                UIManage.GetInstance().RefreshCameras(true);
            }
        }
        else
        {
            showNormal = false;
        }
    }

    void BotBtnXinChun_Click(GameObject obj)
    {
        // The window opens only when feature 10069 is not forbidden; the true argument is passed
        // along to the check.
        if (Global.IsForbidFun(10069, true))
        {
            return;
        }
        DalbeNo.UI(E_UIWindows_Type.E_UIWindow_XinChunMainUI, true, true, true, true);
    }

    /// <summary>
    /// Shows the quick-potion button only when its feature is open, and clears the grey overlay
    /// when the role holds goods id 1015. It then binds a fresh click handler, replacing any
    /// earlier one. When the feature is closed, the button is hidden and no handler is set.
    /// </summary>
    public void SetShunHuiYaoPing()
    {
        if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.ShunHuiYaoJi))
        {
            m_BtnShunHuoYaoJi.gameObject.SetActive(true);
            if (Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.GoodsDataList != null)
            {
                for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
                {
                    if (Global.Data.roleData.GoodsDataList[i].GoodsID == 1015)
                    {
                        SetShunHuiYaoPingIcon(true);
                    }
                }    
            }
            
            // The handler reads role data at click time rather than reusing the scan above, so it
            // sees the current bag and life values.
            m_BtnShunHuoYaoJi.MouseLeftButtonUp = delegate(GameObject s)
            {
                // In the arena scene class the item cannot be used; a hint is shown and nothing
                // else runs.
                if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.JingJiChang)
                {
                    Super.HintMainText(TMLocalization.Get("STR_GAICHANGJINGBUKESHI449"), 0, MainHintLogic.HintIconType.Goods);
                    return;
                }
                bool hasItem = false;
                if (Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.GoodsDataList != null)
                {
                    for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
                    {
                        if (Global.Data.roleData.GoodsDataList[i].GoodsID == 1015)
                        {
                            hasItem = true;
                            // The item is used only while life is below its maximum. At full life
                            // a hint is shown, the item is kept, and the guide below is not
                            // opened.
                            if (Global.Data.roleData.MaxLifeV > Global.Data.roleData.LifeV)
                            {
                                GameInstance.Game.SpriteUseGoods(Global.Data.roleData.GoodsDataList[i].Id, Global.Data.roleData.GoodsDataList[i].GoodsID, 1);
                            }
                            else
                            {
                                Super.HintMainText(TMLocalization.Get("STR_NINDANGQIANXUELIANGYI2216"), 0, MainHintLogic.HintIconType.Goods);
                            }
                            // Stops at the first stack with id 1015, so one item is used per
                            // click.
                            break;
                        }
                    }
                }
                
                if (!hasItem)
                {
                    // Reached only when no stack of 1015 is held. The goods id is cast to a guide
                    // type, so the guide opened is the one numbered 1015.
                    Super.ShowGuideWindow((BaodianUILogic.GuideType)1015);
                }
            };
        }
        else
        {
            m_BtnShunHuoYaoJi.gameObject.SetActive(false);
        }
    }

    public void SetShunHuiYaoPingIcon(bool isActive)
    {
        // The ZheZhao overlay is shown exactly when the icon is inactive.
        m_BtnShunHuoYaoJi.gameObject.transform.FindChild("ZheZhao").gameObject.SetActive(!isActive);
        int num = 0;
        if (isActive)
            num = GoodsManager.GetTotalGoodsCountByID(1015);
        // When inactive, or when the counted total is zero or less, the label is emptied instead
        // of showing 0.
        if (num <= 0)
            m_ShunHuiYaoJiCountLb.text =  string.Empty;
        else
            m_ShunHuiYaoJiCountLb.text = num.ToString();
    }

    /// <summary>
    /// Closes the community popup, reads the community URL from system parameters and opens it with
    /// the server id, role id and platform number appended as query values. An empty parameter
    /// shows a hint and opens nothing.
    /// </summary>
    public void OnClickWXMiniWeb(GameObject obj)
    {
        m_BtnGroupSheQu.SetActive(false);
        string weiSheQuURL = ConfigSystemParam.GetSystemParamByName("WeiSheQuURL");
        if (string.IsNullOrEmpty(weiSheQuURL))
        {
            Super.HintMainText(TMLocalization.Get("STR_ZIDUANWEISHEQUNPEI6460"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        // One specific configured value is swapped for a fixed address before the query values are
        // appended.
        if (weiSheQuURL == "http://www.baidu.com")
        {
            weiSheQuURL = "https://pvp.qq.com/ingame/all/index.shtml";
        }
        // string.Concat turns the numbers into text, for example the base plus
        // "?partition=12&roleid=345&area=2".
        string url = string.Concat(weiSheQuURL, "?partition=", Global.Data.GameServerID, "&roleid=", Global.Data.RoleID, "&area=", (int)PlatSDKMgr.MsdkPlatform);
        Msdk.WGPlatform.Instance.WGOpenUrl(url);
    }

    #region 主界面喇叭播放功能
    public void ShowLabaTalk()
    {
        // While the banner is visible and fewer than ShowTime seconds have passed since startTime,
        // the current message stays and nothing is taken from the queue.
        if (m_LaBaTalk.activeSelf && (Time.time - laBaPanelControl.startTime < LaBaPanelControl.ShowTime))
        {
            return;
        }
        ChatMsg trueChatObj = ChatManager.GetInstance().LaBaQueue.Dequeue();
        // Divided by 1000 so it can be compared with each message's sTime and with ShowTime in the
        // loop below.
        long startHour = Global.GetCorrectLocalTime() / 1000;
        // Messages older than ShowTime seconds are dropped, and the next one in the queue is shown
        // instead. If every queued message is stale, nothing is shown.
        while (trueChatObj != null && startHour - trueChatObj.sTime > LaBaPanelControl.ShowTime)
        {
            if (ChatManager.GetInstance().LaBaQueue.Count == 0)
            {
                return;
            }
            trueChatObj = ChatManager.GetInstance().LaBaQueue.Dequeue();
        }
        // Only in multi-language mode are names and contents treated as possible localization
        // keys; otherwise the text is shown as received.
        if (Context.IsMultiLanguage)
        {
            if (trueChatObj.sSpeakerName != null)
            {
                // A speaker name holding "Str" or "STR" is taken as a key and replaced by its
                // localized text.
                if (trueChatObj.sSpeakerName.Contains("Str") || trueChatObj.sSpeakerName.Contains("STR"))
                {
                    trueChatObj.sSpeakerName = TMLocalization.Get(trueChatObj.sSpeakerName);
                }
            }
            if (trueChatObj.Content != null)
            {
                // Content without tildes is localized as a whole key when it holds "Str" or "STR";
                // content with tildes has each key between a pair of tildes replaced instead.
                if (!trueChatObj.Content.Contains("~"))
                {
                    if ((trueChatObj.Content.Contains("Str") || trueChatObj.Content.Contains("STR")))
                    {
                        trueChatObj.Content = TMLocalization.Get(trueChatObj.Content);
                    }
                }
                else
                {
                    if (trueChatObj.Content.Contains("~"))
                    {
                        // Splitting "a~K1~b~K2~c" gives a, K1, b, K2, c. The loop replaces "~K1~"
                        // and "~K2~" with their texts, while "~b~" and "~c~" do not occur whole in
                        // the content, so those steps change nothing.
                        string[] strs = trueChatObj.Content.Split('~');
                        for (int i = 1; i < strs.Length; i++)
                        {
                            trueChatObj.Content = trueChatObj.Content.Replace("~" + strs[i] + "~", TMLocalization.Get(strs[i]));
                        }
                    }
                }
            }
        }
       
        if (trueChatObj == null)
        {
            return;
        }
        m_LaBaTalk.SetActive(true);
        laBaPanelControl.msg = trueChatObj;
        // startTime marks when this message began showing; the early return at the top uses it to
        // hold the banner for ShowTime seconds.
        laBaPanelControl.startTime = Time.time;
        string sChannel = ChatManager.GetInstance().GetHtmlCorlorStrByChatChannel(ENUM_ChatChannel.World);
        NGUIHTML labaNguiHtml = m_LabaTalkContent.GetComponent<NGUIHTML>();
        // Builds the banner as HTML: the speaker name in brackets in a fixed colour, followed by
        // the formatted content in white, aligned left and to the bottom.
        labaNguiHtml.html = TMTools.GetString("<p align=", "left", " valign=bottom >",
          "<font color=#ffc259>[", trueChatObj.sSpeakerName, "] </font>",
          "<font color=#ffffff>", ChatUILogic.GetFormatedTextContentEx(trueChatObj.Content, true), "</font>", "</p>");
        // Layout is refreshed first so that LineCount reflects the new text before the background
        // height is set from it.
        labaNguiHtml.RefreshImmediately();
        laBaPanelControl.ResizeBGHeight(labaNguiHtml.LineCount, labaNguiHtml);
        // When the chat window is open, it is handed the same control, so it shows the same
        // message.
        if (ChatUILogic.Instance != null && ChatUILogic.Instance.isOpen())
        {
            ChatUILogic.Instance.ShowLaBaTalkMsg(laBaPanelControl);
        }
    }

    public LaBaPanelControl MainLaBaControl
    {
        // Exposes the banner control, which holds the current message and its start time.
        get { return laBaPanelControl; }
    }
    #endregion

    //技能页
    #region 技能页切换
    public void ShowSkillPage(int page)
    {
        // Page 1 sits at angle 0 and page 2 at ±180. The sign of the current target picks between
        // the two equal angles: a target of 30 goes to 180 and -30 goes to -180. Asking for the
        // page already shown changes nothing.
        if (page != inPageNum)
        {
            inPageNum = page;

            if (inPageNum == 1)
            {
                targetAngleZ = 0;
                m_SkillIndex.spriteName = "jineng1";
            }
            else
            {
                targetAngleZ = (targetAngleZ > 0) ? 180 : -180;
                m_SkillIndex.spriteName = "jineng2";
            }
        }
    }

    //技能按钮拖动
    void OnDragSkill(Vector2 delta)
    {
        // When the skill manager reports the area cannot be dragged, the angle and drag flag are
        // left untouched.
        bool canDrag = SkillManager.CanDragSkillArea();
        if (!canDrag)
            return;

        // Dragging turns the wheel by 0.8 degrees per unit of vertical movement, and dragging up
        // lowers the angle. For example, delta.y = 50 moves the target by -40.
        targetAngleZ -= delta.y * 0.8f;

        // Keeps the target within -180..180 by wrapping, so 190 becomes -170. currAngleZ is moved
        // along with it to one degree below the wrapped target.
        if (targetAngleZ >= 180f)
        {
            targetAngleZ = -180f + (targetAngleZ - 180f);
            currAngleZ  = targetAngleZ - 1;
        }
        else if (targetAngleZ <= -180f)
        {
            targetAngleZ = 180f + (targetAngleZ + 180f);
            currAngleZ = targetAngleZ - 1;
        }

        // Marks that a drag is under way; nothing in this method clears the flag.
        m_isInDragging = true;
    }

    //校准技能页角度
    private void RepositionSkillButtonContainer()
    {
        // Snaps the wheel after a drag. A turn of more than 15 degrees from lastAngleZ flips to
        // the other page; a smaller turn springs back to the current page's angle. lastAngleZ is
        // then set to the snapped angle and becomes the reference for the next drag.
        bool needChangePage = false;

        // If both angles are on the same side of zero, the drag distance is their plain
        // difference. If the drag crosses the ±180 seam, 360 is added or removed before comparing.
        if (lastAngleZ <= 0 && targetAngleZ < 0 || lastAngleZ >= 0 && targetAngleZ >= 0)
        {
            needChangePage = Mathf.Abs(targetAngleZ - lastAngleZ) > 15;
        }
        else if (lastAngleZ >= 0 && targetAngleZ < 0)
        {
            // The drag crossed the ±180 seam downward. For example, lastAngleZ 170 and target -175
            // gives -175 + 360 - 170 = 15, which is not above 15, so the page stays.
            needChangePage = Mathf.Abs(targetAngleZ + 360f - lastAngleZ) > 15;
        }
        else if (lastAngleZ <= 0 && targetAngleZ > 0)
        {
            needChangePage = Mathf.Abs(targetAngleZ - 360f - lastAngleZ) > 15;
        }

        if (needChangePage)
        {
            if (inPageNum == 1)
            {
                inPageNum = 2;
                m_SkillIndex.spriteName = "jineng2";
                // The sign of the target again picks +180 or -180 so the wheel settles on the near
                // side.
                targetAngleZ = (targetAngleZ > 0) ? 180 : -180;
            }
            else
            {
                inPageNum = 1;
                m_SkillIndex.spriteName = "jineng1";
                targetAngleZ = 0;
            }
        }
        else
        {
            if (inPageNum == 1)
                targetAngleZ = 0;
            else
                targetAngleZ = (targetAngleZ > 0) ? 180 : -180;
        }

        lastAngleZ = targetAngleZ;
    }
    #endregion
    //技能页

    #region 秘武商店UI

    public void UpdateSecretStore()
    {
        // Reads two limits from a comma-separated parameter and multiplies both by 60; for
        // example, "5,30" gives 300 and 1800. A piece that fails to parse leaves its field at 0,
        // because TryParse writes 0 on failure.
        string NdStr = ConfigSystemParam.GetSystemParamByName("SecretStoreHint");
        string MessStr = ConfigSystemParam.GetSystemParamByName("SecretStoreMess");

        string[] hintParts = NdStr.Split(',');
        int.TryParse(hintParts[0], out secretStoreShowLimit);
        int.TryParse(hintParts[1], out secretStoreHideLimit);

        secretStoreShowLimit *= 60;
        secretStoreHideLimit *= 60;
        if (IsShowSecretStore())
        {
            m_RTopBtnSecretStore.gameObject.SetActive(true);
            m_RTopBtnSecretStore.gameObject.GetComponent<UITweener>().PlayForward();  // 主按钮动画
            m_RTopBtnSecretStoreIcon.URL = "NetImages/GameRes/MU2Images/SecretStoreUI/ShenMiShop_icon.png";      // 中间图标
            m_RTopBtnSecretStoreBg.URL = "NetImages/GameRes/MU2Images/SecretStoreUI/ShenMiShop_iconbg.png";      // 中间图标背景
            m_RTopBtnSecretStoreLabelContext.text = MessStr;                                                // 气泡文字

            m_RTopBtnSecretStoreLabelContext.GetComponent<UITweener>().PlayForward();                     // label动画

            // The handler looks up the current stage at click time. Type 0 opens the SecretStore
            // window, types 3 and 4 open NewSecretStore, and any other type or a missing entry
            // does nothing.
            m_RTopBtnSecretStore.MouseLeftButtonUp = delegate(GameObject e)
            {
                ZhiGouItemVO zhigouVO = ZhiGouVO.GetZhiGouItemVOByID(GetSecretStoreInfo().currStage);
                if (zhigouVO != null)
                {
                    if (zhigouVO.type == 0)
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_SecretStore, true, false, true, true);
                    }
                    else if (zhigouVO.type == 3 || zhigouVO.type == 4)
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_NewSecretStore, true, false, true, true);
                    }
                }
            };

            // The tip icon is touched only when the state is positive, and then shows only for
            // state 1. A state of 0 or less leaves the icon as it was.
            if (Global.Data != null && GetSecretStoreInfo() != null && GetSecretStoreInfo().state > 0)
            {
                m_RTopBtnSecretStoreTiShi.gameObject.SetActive(GetSecretStoreInfo().state == 1);
            }
        }
        else
        {
            m_RTopBtnSecretStore.gameObject.SetActive(false);
        }
    }
    #endregion 秘武商店UI

    #region 分线切换
    public void ClickChangeLine(GameObject obj)
    {
        m_RTopChangeLine.SetActive(true);
        // Depth 5000 puts the picker panel above other panels before the list is rebuilt from the
        // cached line data.
        m_RTopChangeLine.GetComponent<UIPanel>().depth = 5000;
        ShowMapLineInfo(_lineData);
    }

    void ClickCloseChooseMapLine(GameObject obj)
    {
        m_RTopChangeLine.SetActive(false);
    }

    public void InitChangeMapBtn(int line = 0)
    {
        UILabel topMapLineLabel = m_RTopChangeLineBtn.transform.FindChild("RTopChangeLineBtnLabel").GetComponent<UILabel>();
        if (line == 0)
        {
            if (Global.Data != null && Global.Data.roleData != null)
            {
                currMapLine = Global.Data.roleData.MapInstID;
            }
        }
        else
        {
            currMapLine = line;
        }
        if (topMapLineLabel != null)
        {
            topMapLineLabel.text = TMLocalization.Get("STR_XIANLU6461") + currMapLine.ToString();
        }
        _lineData = null;
        ShowMapLineInfo(null);
    }

    /// <summary>
    /// Rebuilds the line picker from line data and caches it for clicks. A map with one line or
    /// none hides the button and picker, and null data hides them too. Each line's item is named
    /// after its MapInstID so the click handler can parse it back, and the current line's item
    /// shows its selection sprite.
    /// </summary>
    public void ShowMapLineInfo(ParallelInfo lineData)
    {
        if (lineData != null)
        {
            _lineData = lineData;
            // Every pooled item is deactivated first so CreateMapLineItem hands them out again in
            // order and no lines from earlier data stay visible.
            for (int k = 0; k < _mapLineObjList.Count; k++)
            {
                _mapLineObjList[k].SetActive(false);
            }
            if (lineData.ParallelDatas.Count <= 1)
            {
                if (m_RTopChangeLineBtn.activeSelf)
                {
                    m_RTopChangeLineBtn.SetActive(false);
                }
                if (m_RTopChangeLine.activeSelf)
                {
                    m_RTopChangeLine.SetActive(false);
                }
            }
            else
            {
                m_RTopChangeLineBtn.gameObject.SetActive(true);
                for (int i = 0; i < lineData.ParallelDatas.Count; i++)
                {
                    // Only the current line's row updates the top button's label colour and status
                    // sprite.
                    if (lineData.ParallelDatas[i].MapInstID == currMapLine)
                    {
                        UILabel topMapLineLabel = m_RTopChangeLineBtn.transform.FindChild("RTopChangeLineBtnLabel").GetComponent<UILabel>();
                        UISprite topMapLineSpriteLabel = m_RTopChangeLineBtn.transform.FindChild("RTopChangeLineBtnState").GetComponent<UISprite>();
                        if (topMapLineLabel != null && topMapLineSpriteLabel != null)
                        {
                            // Saturation sets the state: 90 or more is full, from 50 up to 90 is
                            // busy, and below 50 is normal. For example, 60 shows the busy colour
                            // and sprite.
                            if (lineData.ParallelDatas[i].Saturation >= 90)
                            {
                                topMapLineLabel.color = DalbeNo.HexToColorEx(0xf94f4fU);
                                topMapLineSpriteLabel.spriteName = "TiShiDeng_BaoMan";
                            }
                            else if (lineData.ParallelDatas[i].Saturation >= 50)
                            {
                                topMapLineLabel.color = DalbeNo.HexToColorEx(0xe3a64eU);
                                topMapLineSpriteLabel.spriteName = "TiShiDeng_YongJi";
                            }
                            else
                            {
                                topMapLineLabel.color = DalbeNo.HexToColorEx(0xa7f485U);
                                topMapLineSpriteLabel.spriteName = "TiShiDeng_TongChang";
                            }
                        }
                    }
                    GameObject tempLineObj = CreateMapLineItem();
                    tempLineObj.name = lineData.ParallelDatas[i].MapInstID.ToString();
                    // Assigning onClick on a reused item replaces its old handler, so reuse does
                    // not stack clicks.
                    UIEventListener.Get(tempLineObj).onClick = ClickMapLineItem;
                    UILabel lineLabel = tempLineObj.transform.FindChild("LineName").GetComponent<UILabel>();
                    UILabel lineStateLabel = tempLineObj.transform.FindChild("LineStateLabel").GetComponent<UILabel>();
                    UISprite lineStateSprite = tempLineObj.transform.FindChild("LineStateSpr").GetComponent<UISprite>();
                    if (lineLabel != null && lineStateLabel != null)
                    {
                        lineLabel.text = TMLocalization.Get("STR_XIANLU6461") + lineData.ParallelDatas[i].MapInstID;
                        if (lineData.ParallelDatas[i].Saturation >= 90)
                        {
                            lineLabel.color = DalbeNo.HexToColorEx(0xf94f4fU);
                            lineStateLabel.color = DalbeNo.HexToColorEx(0xf94f4fU);
                            lineStateSprite.spriteName = "TiShiDeng_BaoMan";
                            lineStateLabel.text = TMLocalization.Get("STR_BAOMAN6462");
                        }
                        else if (lineData.ParallelDatas[i].Saturation >= 50)
                        {
                            lineLabel.color = DalbeNo.HexToColorEx(0xe3a64eU);
                            lineStateLabel.color = DalbeNo.HexToColorEx(0xe3a64eU);
                            lineStateSprite.spriteName = "TiShiDeng_YongJi";
                            lineStateLabel.text = TMLocalization.Get("STR_YONGJI6463");
                        }
                        else
                        {
                            lineLabel.color = DalbeNo.HexToColorEx(0xa7f485U);
                            lineStateLabel.color = DalbeNo.HexToColorEx(0xa7f485U);
                            lineStateSprite.spriteName = "TiShiDeng_TongChang";
                            lineStateLabel.text = TMLocalization.Get("STR_CHANGTONG6464");
                        }
                    }
                    UISprite tempSpr = tempLineObj.transform.FindChild("LineChooseSprite").GetComponent<UISprite>();
                    if (tempSpr != null)
                    {
                        if (lineData.ParallelDatas[i].MapInstID == currMapLine)
                        {
                            tempSpr.gameObject.SetActive(true);
                        }
                        else
                        {
                            tempSpr.gameObject.SetActive(false);
                        }
                    }
                }
                // The grid is repositioned after all items are set so that only active items are
                // laid out in order.
                m_ChangeLineGrid.Reposition();
            }
        }
        else
        {
            m_RTopChangeLineBtn.gameObject.SetActive(false);
            m_RTopChangeLine.SetActive(false);
        }
    }

    /// <summary>
    /// The item name holds the line id. Picking the line already in use just closes the picker.
    /// Otherwise a switch is requested only inside a safe region and only to a line below 90
    /// saturation; in every case the picker closes at the end.
    /// </summary>
    public void ClickMapLineItem(GameObject obj)
    {
        if (Global.Data != null && Global.Data.roleData != null)
        {
            if (int.Parse(obj.name) == Global.Data.roleData.MapInstID)
            {
                m_RTopChangeLine.SetActive(false);
                return;
            }
        }
        if (Global.IsInSafeRegion)
        {
            if (_lineData != null)
            {
                for (int i = 0; i < _lineData.ParallelDatas.Count; i++)
                {
                    if (int.Parse(obj.name) == _lineData.ParallelDatas[i].MapInstID)
                    {
                        if (_lineData.ParallelDatas[i].Saturation >= 90)
                        {
                            Super.HintMainText(TMLocalization.Get("STR_NINDANGQIANXUANZEDE6465"), 0, MainHintLogic.HintIconType.Goods);
                        }
                        else
                        {
                            if (Global.Data != null && Global.Data.roleData != null)
                            {
                                GameInstance.Game.ChangeMapLine(Global.Data.roleData.MapCode, int.Parse(obj.name));
                            }
                        }
                        break;
                    }
                }
            }
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_FEIANQUANQUBUYUN6466"), 0, MainHintLogic.HintIconType.Goods);
        }
        m_RTopChangeLine.SetActive(false);
    }

    /// <summary>
    /// Pools list items by returning the first inactive one after activating it, or else creating
    /// one from the template under the grid and adding it to the pool. Items are not destroyed
    /// here, so the pool grows to the largest line count seen.
    /// </summary>
    GameObject CreateMapLineItem()
    {
        GameObject tempObj = null;
        for (int i = 0; i < _mapLineObjList.Count; i++)
        {
            if (!_mapLineObjList[i].activeSelf)
            {
                _mapLineObjList[i].SetActive(true);
                return _mapLineObjList[i];
            }
        }
        tempObj = NGUITools.AddChild(m_ChangeLineGrid.gameObject, m_ChangeLineItem);
        tempObj.SetActive(true);
        _mapLineObjList.Add(tempObj);
        return tempObj;
    }
    #endregion 分线切换
    
    #region 持续杀敌
    /// <summary>
    /// Shows or hides the kill counter and resets its label to "0" when restoreDefault is true.
    /// Showing it restarts the idle timer at 0, so calling it again with active true opens a new
    /// three-second window.
    /// </summary>
    public void SetContinueKillCountActive(bool active, bool restoreDefault = true)
    {
        if (m_KillCountObj.activeSelf != active)
        {
            m_KillCountObj.SetActive(active);
        }
        // The label is looked up once on first use and kept for later calls.
        if (!m_KillCountLb)
        {
            m_KillCountLb = m_KillCountObj.GetComponentInChildren<UILabel>();
        }
        if (restoreDefault)
        {
            m_KillCountLb.text = "0";
        }
        if (active)
        {
            m_continueKillDetla = 0.0f;
        }

    }
    /// <summary>
    /// Adds each frame's time while the counter is shown. After 3 seconds in total, it hides the
    /// counter with restoreDefault false, so the last count stays in the label; with 0.5-second
    /// steps it hides on the sixth call.
    /// </summary>
    private void ContinueKillTime(float deltaTime)
    {
        if (m_KillCountObj != null && !m_KillCountObj.activeSelf)
        {
            return;
        }
        m_continueKillDetla += deltaTime;
        if (m_continueKillDetla >= 3.0f)
        {
            m_continueKillDetla = 0.0f;
            SetContinueKillCountActive(false, false);
        }
    }

    #endregion

}
