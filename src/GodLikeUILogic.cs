/*
 * Shows battlefield broadcast banners one after another from the public dataQueue. TweenFinish
 * takes the next GodLikeData and passes it to Show. Show fills in the names, head icons, kill-type
 * text, label gradients and at most one of four effect objects. While m_IsStartTiming is set,
 * Update adds up frame time; after three seconds it plays the ShowUI TweenAlpha, whose finish
 * callback is TweenFinish again. The cycle repeats until the queue is empty, and then the window
 * closes. The kill-count text helpers also write the shared labelTopColor and labelBottomColor
 * fields, which Show reads straight after each call; streak thresholds come from a comma-separated
 * system parameter picked by scene class when the components are bound.
 */
using AldaRix.GameFramework;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Msdk;

/// <summary>
/// 战场广播界面Logic
/// </summary>
public class GodLikeUILogic : TMUIBase
{
    #region GuangBo组件string名称
    /// <summary>
    /// Names handed to GetLabel, GetSprite, GetGameObject, GetTable and GetNetImage when the
    /// components are bound, so renaming an object in the loaded UI means changing the matching
    /// string here.
    /// </summary>
    private const string n_KillTypeLab1 = "KillTypeLab1";
    private const string n_KillTypeLab2 = "KillTypeLab2";
    private const string n_bg = "bg";
    private const string n_PlayerNameLb1 = "PlayerNameLb1";
    private const string n_PlayerNameLb2 = "PlayerNameLb2";
    private const string n_HeadObj2 = "HeadObj2";
    private const string n_Table = "Table";
    private const string n_HeadIcon1 = "HeadIcon1";
    private const string n_HeadIcon2 = "HeadIcon2";
    private const string n_ShowUI = "ShowUI";
    private const string n_ZhanChangGuangBo_green_effect = "ZhanChangGuangBo_green_effect";
    private const string n_ZhanChangGuangBo_purple_effect = "ZhanChangGuangBo_purple_effect";
    private const string n_ZhanChangGuangBo_gold_effect = "ZhanChangGuangBo_gold_effect";
    private const string n_ZhanChangGuangBo_blue_effect = "ZhanChangGuangBo_blue_effect";
    #endregion

    #region GuangBo组件
    /// <summary>
    /// These are bound in InitializeComponent after a successful load and stay null before then;
    /// Show and the text helpers write to them for every banner.
    /// </summary>
    UILabel m_KillTypeLab1;
    UILabel m_KillTypeLab2;
    UISprite m_bg;
    UILabel m_PlayerNameLb1;
    UILabel m_PlayerNameLb2;
    GameObject m_HeadObj2;
    UITable m_Table;
    ShowNetImage m_HeadIcon1;
    ShowNetImage m_HeadIcon2;
    GameObject m_ShowUI;
    /// <summary>
    /// Show turns all four off at the start of each banner, and then a helper or a Show case turns
    /// at most one back on.
    /// </summary>
    GameObject m_ZhanChangGuangBo_green_effect;
    GameObject m_ZhanChangGuangBo_purple_effect;
    GameObject m_ZhanChangGuangBo_gold_effect;
    GameObject m_ZhanChangGuangBo_blue_effect;
    #endregion

    /// <summary>
    /// Holds one int per comma-separated entry of LianShaGuangBo, or of HYSYLianShaGuangBo in the
    /// HuanYingSiYuan scene class. A non-numeric entry makes int.Parse throw during component
    /// setup. Index i maps to tier i + 1 in GetTextBuyKillNum.
    /// </summary>
    int[] _lianShaKillNum;
    /// <summary>
    /// Seconds added up by Update since the current banner started; it is reset to 0 when a banner
    /// is shown, when loading finishes and in Close.
    /// </summary>
    float m_TimeDetla;
    /// <summary>
    /// True while a banner is on screen and counting toward its fade; TweenFinish returns early
    /// while it is set, so a call during that time does not replace the banner.
    /// </summary>
    bool m_IsStartTiming;
    /// <summary>
    /// Set when the first fade starts; from then on TweenFinish also sets the ShowUI widget alpha
    /// back to 1 before showing the next banner.
    /// </summary>
    bool m_IsShowing;
    /// <summary>
    /// Shared scratch colors set by the last text helper or Show case, so they must be read
    /// straight after the call that set them.
    /// </summary>
    uint labelTopColor = 0;
    uint labelBottomColor = 0;

    /// <summary>
    /// Pending banners, shown in first-in first-out order; Close empties it, so reopening starts
    /// with no backlog.
    /// </summary>
    public Queue<GodLikeData> dataQueue = new Queue<GodLikeData>();

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_GodLike;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
    }

    #region Open&Close Method
    public override void Open()
    {
        // Reopening a window that is already open first runs Close, which drops queued banners and
        // stops the timer, and only then loads the UI again.
        if (isOpen())
        {
            Close();
        }
        base.Open();

        LoadUIByPath(UIConst.UI_GodLike_Path);

        OpenForm();
    }

    /// <summary>
    /// TweenFinish also calls this when the queue runs dry, so timing state and the queue are reset
    /// here before the base close.
    /// </summary>
    public override void Close()
    {
        m_IsStartTiming = false;
        m_TimeDetla = 0f;
        
        if(dataQueue != null)
            dataQueue.Clear();

        base.Close();
    }
    #endregion

    /// <summary>
    /// 给组件赋值和显示，这里方法必须被重载，必须给组件赋值
    /// </summary>
    /// <param name="bSuccess"></param>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }

        m_KillTypeLab1 = GetLabel(n_KillTypeLab1);
        m_KillTypeLab2 = GetLabel(n_KillTypeLab2);
        m_bg = GetSprite(n_bg);
        m_PlayerNameLb1 = GetLabel(n_PlayerNameLb1);
        m_PlayerNameLb2 = GetLabel(n_PlayerNameLb2);
        m_HeadObj2 = GetGameObject(n_HeadObj2);
        m_Table = GetTable(n_Table); 
        m_HeadIcon1 = GetNetImage(n_HeadIcon1);
        m_HeadIcon2 = GetNetImage(n_HeadIcon2);
        m_ShowUI = GetGameObject(n_ShowUI);
        m_ZhanChangGuangBo_green_effect = GetGameObject(n_ZhanChangGuangBo_green_effect);
        m_ZhanChangGuangBo_purple_effect = GetGameObject(n_ZhanChangGuangBo_purple_effect);
        m_ZhanChangGuangBo_gold_effect = GetGameObject(n_ZhanChangGuangBo_gold_effect); 
        m_ZhanChangGuangBo_blue_effect = GetGameObject(n_ZhanChangGuangBo_blue_effect);

        //是幻影寺苑 则读取幻影寺苑的数值
        string guangbo = string.Empty;
        AldaRix.GameFramework.Logic.SceneUIClasses sceneClass = Global.GetMapSceneUIClass(-1);

        if (sceneClass == AldaRix.GameFramework.Logic.SceneUIClasses.HuanYingSiYuan)
        {
            guangbo = ConfigSystemParam.GetSystemParamByName("HYSYLianShaGuangBo", true);
        }
        else
        {
            guangbo = ConfigSystemParam.GetSystemParamByName("LianShaGuangBo", true);
        }

        string[] shuzu = guangbo.Split(',');

        _lianShaKillNum = new int[shuzu.Length];
        for (int i = 0; i < shuzu.Length; i++)
        {
            _lianShaKillNum[i] = int.Parse(shuzu[i]);
        }
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // Clears any time left over from before loading finished.
        m_TimeDetla = 0f;
    }

    public override void Update(float deltaTime)
    {
        if (m_IsStartTiming)
        {
            m_TimeDetla += deltaTime;

            // Example: at 60 frames per second deltaTime is about 0.0167, so this first passes
            // around the 180th frame after the banner started.
            if (m_TimeDetla >= 3f)
            {
                m_IsShowing = true;
                // Stopping the timer here makes this block run once per banner; setting
                // m_IsShowing switches TweenFinish to the branch that restores alpha.
                m_IsStartTiming = false;

                TweenAlpha alpha = m_ShowUI.GetComponent<TweenAlpha>();
                // The true argument adds TweenFinish as a one-shot delegate, so each fade calls it
                // once and the next fade adds it again.
                EventDelegate.Add(alpha.onFinished, new EventDelegate.Callback(TweenFinish), true);
                alpha.enabled = true;
                alpha.PlayForward();
            }
        }
    }

    /// <summary>
    /// Called when a fade ends, and public, so it can also start the cycle. It does nothing while a
    /// banner is still counting; otherwise it shows the next queued item or closes the window.
    /// Trace with [A, B] queued and nothing shown yet: A is shown without touching alpha. Three
    /// seconds later the fade ends and the callback shows B with alpha set back to 1. After B
    /// fades, the queue is empty and Close runs.
    /// </summary>
    public void TweenFinish()
    {
        if (m_IsStartTiming)
            return;

        if (dataQueue.Count > 0)
        {
            if (m_IsShowing)
            {
                if (!m_IsStartTiming)
                {
                    GodLikeData data = dataQueue.Dequeue();
                    Show(data);
                    // This makes the banner visible again after the previous fade; the branch
                    // below skips it because no fade has run yet.
                    m_ShowUI.GetComponent<UIWidget>().alpha = 1.0f;

                    m_IsStartTiming = true;
                    m_TimeDetla = 0f;
                }
            }
            else
            {
                GodLikeData data = dataQueue.Dequeue();
                Show(data);

                // Starting the timer hands control to Update, which starts the fade after three
                // seconds.
                m_IsStartTiming = true;
                m_TimeDetla = 0f;
            }
        }
        else
        {
            // An empty queue after a fade ends the broadcast, and Close also resets the timer.
            Close();
        }
    }

    /// <summary>
    /// GetTextBuyKillNum
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public string GetTextBuyKillNum(int num)
    {
        // Scans _lianShaKillNum from the last threshold down, stops at the first one num reaches
        // and uses tier = index + 1. Tiers 1 to 4 select the green, blue, purple and gold effects;
        // any other tier, including 0, uses the same text, colors and effect as tier 4. Example
        // with thresholds 3,5,8,10: num 6 stops at index 1 (value 5), giving tier 2 (blue); num 12
        // gives tier 4; num 2 reaches none and gives tier 0. Apart from the returned text, it
        // writes labelTopColor and labelBottomColor and turns one effect on, and Show relies on
        // both.
        string killString = string.Empty;
        int statisticsIndex = 0;
        for (int i = _lianShaKillNum.Length - 1; i >= 0; i--)
        {
            if (num >= _lianShaKillNum[i])
            {
                // Because the scan runs from the top, it keeps the highest index whose threshold
                // num reaches.
                statisticsIndex = i + 1;
                break;
            }
        }

        switch (statisticsIndex)
        {
            case 1:
                {
                    killString = TMLocalization.Get("STR_ZHANLUTOUJIAO6082");

                    labelTopColor = 12909195;
                    labelBottomColor = 4903229;
                    m_ZhanChangGuangBo_green_effect.SetActive(true);
                }
                break;
            case 2:
                {
                    killString = TMLocalization.Get("STR_JIEJINZHENSHEN6083");

                    labelTopColor = 9625846;
                    labelBottomColor = 4175615;
                    m_ZhanChangGuangBo_blue_effect.SetActive(true);

                }
                break;
            case 3:
                {
                    killString = TMLocalization.Get("STR_WEIMENGWUPI396");

                    labelTopColor = 16766965;
                    labelBottomColor = 12944638;
                    m_ZhanChangGuangBo_purple_effect.SetActive(true);
                }
                break;
            case 4:
                {
                    killString = TMLocalization.Get("STR_CHAOYUEZHENSHEN6085");
                    
                    labelTopColor = 16775104;
                    labelBottomColor = 16765232;
                    m_ZhanChangGuangBo_gold_effect.SetActive(true);
                }
                break;
            // This branch covers tier 0 (below every threshold) and any tier above 4 when the
            // parameter lists more than four values.
            default:
                {
                    killString = TMLocalization.Get("STR_CHAOYUEZHENSHEN6085");

                    labelTopColor = 16775104;
                    labelBottomColor = 16765232;
                    m_ZhanChangGuangBo_gold_effect.SetActive(true);
                }
                break;
        }

        return killString;
    }

    /// <summary>
    /// 战队竞技场
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public string GetFightTeamArenaTextBuyKillNum(int num)
    {
        // Looks up arena win streaks by exact match: only 3, 6 and 9 produce text. Every other
        // count returns an empty string but still sets the default color pair and turns on the
        // gold effect, so the banner shows a blank kill label. Example: 4 and 12 both land in the
        // default branch.
        string killString = string.Empty;
        switch (num)
        {
            //每胜3场
            case 3:
                {
                    killString = TMLocalization.Get("STR_SHIBUKEDANG6086");

                    labelTopColor = 12909195;
                    labelBottomColor = 4903229;
                    m_ZhanChangGuangBo_green_effect.SetActive(true);
                }
                break;
            //每胜6场
            case 6:
                {
                    killString = TMLocalization.Get("STR_YIJINGCHENGBASHACHANG6087");

                    labelTopColor = 9625846;
                    labelBottomColor = 4175615;
                    m_ZhanChangGuangBo_blue_effect.SetActive(true);
                }
                break;
            //每胜9场
            case 9:
                {
                    killString = TMLocalization.Get("STR_YIJINGJIEJINCHAOSHEN6088");

                    labelTopColor = 16766965;
                    labelBottomColor = 12944638;
                    m_ZhanChangGuangBo_gold_effect.SetActive(true);
                }
                break;
            default:
                {
                    killString = string.Empty;

                    labelTopColor = 16775104;
                    labelBottomColor = 16765232;
                    m_ZhanChangGuangBo_gold_effect.SetActive(true);
                }
                break;
        }

        return killString;
    }

    /// <summary>
    /// 战队PK
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public string GetFightTeamPKTextBuyKillNum(int num)
    {
        // Looks up team PK streaks by exact match: 5 and 10 give green, 15 and 20 blue, and 25
        // purple. In the default branch, any count above 30 gets the gold text and effect; other
        // counts, including 30 itself and values such as 12, return an empty string with the
        // default colors and the gold effect. Example: 35 passes num > 30 and gets
        // STR_YIJINGJIEJINCHAOSHEN6088, while 30 fails it and gets empty text.
        string killString = string.Empty;

        switch (num)
        {
            //每胜5场
            case 5:
                {
                    killString = TMLocalization.Get("STR_ZHENGZAIZHANLUTOUJIAO397");

                    labelTopColor = 12909195;
                    labelBottomColor = 4903229;
                    m_ZhanChangGuangBo_green_effect.SetActive(true);
                }
                break;
            //每胜10场
            case 10:
                {
                    killString = TMLocalization.Get("STR_YIJINGBAOZOU6090");

                    labelTopColor = 12909195;
                    labelBottomColor = 4903229;
                    m_ZhanChangGuangBo_green_effect.SetActive(true);

                }
                break;

            //每胜15场
            case 15:
                {
                    killString = TMLocalization.Get("STR_YIJINGWURENNENGDI6091");

                    labelTopColor = 9625846;
                    labelBottomColor = 4175615;
                    m_ZhanChangGuangBo_blue_effect.SetActive(true);

                }
                break;

            //每胜20场
            case 20:
                {
                    killString = TMLocalization.Get("STR_YIZHUZAILIAOZHANCHANG6092");

                    labelTopColor = 9625846;
                    labelBottomColor = 4175615;
                    m_ZhanChangGuangBo_blue_effect.SetActive(true);
                }
                break;

            //每胜25场
            case 25:
                {
                    killString = TMLocalization.Get("STR_YIJIEJINSHENLIAO6093");

                    labelTopColor = 16766965;
                    labelBottomColor = 12944638;
                    m_ZhanChangGuangBo_purple_effect.SetActive(true);
                }
                break;
            default:
                {
                    if(num > 30)
                    {
                        killString = TMLocalization.Get("STR_YIJINGJIEJINCHAOSHEN6088");

                        labelTopColor = 16766965;
                        labelBottomColor = 12944638;
                        m_ZhanChangGuangBo_gold_effect.SetActive(true);
                    }
                    else
                    {
                        killString = string.Empty;

                        labelTopColor = 16775104;
                        labelBottomColor = 16765232;
                        m_ZhanChangGuangBo_gold_effect.SetActive(true);
                    }                   
                }
                break;
        }

        return killString;
    }


    /// <summary>
    /// Show
    /// </summary>
    /// <param name="_data"></param>
    public void Show(GodLikeData _data)
    {
        // Fills one banner. Player 1's name and head icon are always set; each broadcast type then
        // sets the kill text, gradients and second-player parts. The text helpers set the color
        // fields as a side effect, so every case that uses one assigns the label text before
        // reading labelTopColor and labelBottomColor.
        m_PlayerNameLb1.text = _data.RoleName1;

        SetHeadIconTex(m_HeadIcon1.gameObject, Global.CalcOriginalOccupationID(_data.occ1), _data.openid1, _data.headIconURL1, 37, 37, 2, true, true, true);

        // All effects are switched off first, so the effect left from the previous banner does not
        // stay on beside the one chosen below.
        m_ZhanChangGuangBo_green_effect.SetActive(false);
        m_ZhanChangGuangBo_blue_effect.SetActive(false);
        m_ZhanChangGuangBo_purple_effect.SetActive(false);
        m_ZhanChangGuangBo_gold_effect.SetActive(false);

        switch (_data.type)
        {
            case Battle_BroadCast_Type.Type_ContinueKill:
                {
                    // The helper call must come before the gradient lines, because it chooses the
                    // colors they read.
                    m_KillTypeLab1.text = GetTextBuyKillNum(_data.killNum);
                    m_KillTypeLab1.gradientTop = DalbeNo.HexToColorEx(labelTopColor);
                    m_KillTypeLab1.gradientBottom = DalbeNo.HexToColorEx(labelBottomColor);

                    // HeadObj2 is hidden here so a second head from an earlier banner does not
                    // stay shown.
                    m_KillTypeLab2.gameObject.SetActive(false);
                    m_PlayerNameLb2.text = string.Empty;

                    m_HeadObj2.SetActive(false);
                }
                break;
            //终结连杀
            case Battle_BroadCast_Type.Type_EndTargetContinueKill:
                {
                    // The label gets the fixed STR_ZHONGJIELIAO6094 text and KillTypeLab2 the
                    // streak text for killNum. Both labels share the colors GetTextBuyKillNum just
                    // set, and the second player's name and head icon are filled in.
                    m_HeadObj2.SetActive(true);
                    m_KillTypeLab1.text = TMLocalization.Get("STR_ZHONGJIELIAO6094");
                    m_KillTypeLab2.gameObject.SetActive(true);
                    m_KillTypeLab2.text = GetTextBuyKillNum(_data.killNum);

                    m_KillTypeLab1.gradientTop = DalbeNo.HexToColorEx(labelTopColor);
                    m_KillTypeLab1.gradientBottom = DalbeNo.HexToColorEx(labelBottomColor);
                    m_KillTypeLab2.gradientTop = DalbeNo.HexToColorEx(labelTopColor);
                    m_KillTypeLab2.gradientBottom = DalbeNo.HexToColorEx(labelBottomColor);

                    m_PlayerNameLb2.text = _data.RoleName2;
                    SetHeadIconTex(m_HeadIcon2.gameObject, Global.CalcOriginalOccupationID(_data.occ2), _data.openid2, _data.headIconURL2, 37, 37, 2, true, true, true);
                }
                break;
            //被巨型要塞炮台击败的玩家
            case Battle_BroadCast_Type.Type_BossBeHert:
                {
                    // This case and the next two use fixed text and set the colors directly rather
                    // than through a helper; each hides KillTypeLab2 and clears the second name.
                    m_KillTypeLab2.gameObject.SetActive(false);
                    m_KillTypeLab1.text = TMLocalization.Get("STR_JIBAI398");
                    m_PlayerNameLb2.text = string.Empty;

                    labelTopColor = 16766965;
                    labelBottomColor = 12944638;
                    m_ZhanChangGuangBo_purple_effect.SetActive(true);

                    m_KillTypeLab1.gradientTop = DalbeNo.HexToColorEx(labelTopColor);
                    m_KillTypeLab1.gradientBottom = DalbeNo.HexToColorEx(labelBottomColor);
                }
                break;
            //击破城门
            case Battle_BroadCast_Type.Type_GuangMu:
                {
                    m_KillTypeLab2.gameObject.SetActive(false);
                    m_KillTypeLab1.text = TMLocalization.Get("STR_JIPOCHENGMEN6096");
                    m_PlayerNameLb2.text = string.Empty;

                    labelTopColor = 16766965;
                    labelBottomColor = 12944638;
                    m_ZhanChangGuangBo_purple_effect.SetActive(true);

                    m_KillTypeLab1.gradientTop = DalbeNo.HexToColorEx(labelTopColor);
                    m_KillTypeLab1.gradientBottom = DalbeNo.HexToColorEx(labelBottomColor);
                }
                break;
            //击杀了野外BOSS
            case Battle_BroadCast_Type.Type_ZLMonster:
                {
                    m_KillTypeLab2.gameObject.SetActive(false);
                    m_KillTypeLab1.text = TMLocalization.Get("STR_JIBAI398");
                    m_PlayerNameLb2.text = string.Empty;

                    labelTopColor = 9625846;
                    labelBottomColor = 4175615;
                    m_ZhanChangGuangBo_blue_effect.SetActive(true);

                    m_KillTypeLab1.gradientTop = DalbeNo.HexToColorEx(labelTopColor);
                    m_KillTypeLab1.gradientBottom = DalbeNo.HexToColorEx(labelBottomColor);
                }
                break;
            //第一滴血
            case Battle_BroadCast_Type.Type_FirstKill:
                {
                    m_KillTypeLab1.text = TMLocalization.Get("STR_DIYIDIXUE6097");
                    m_PlayerNameLb2.text = string.Empty;

                    labelTopColor = 16766965;
                    labelBottomColor = 12944638;
                    m_ZhanChangGuangBo_purple_effect.SetActive(true);

                    m_KillTypeLab1.gradientTop = DalbeNo.HexToColorEx(labelTopColor);
                    m_KillTypeLab1.gradientBottom = DalbeNo.HexToColorEx(labelBottomColor);
                }
                break;
            //战队竞技场 击杀对方
            case Battle_BroadCast_Type.Type_FightTeamArenaKillOther:
                {
                    // No helper runs in the arena kill cases, so the colors are set before they
                    // are read. KillTypeLab2 is shown with empty text for KillOther and with
                    // STR_JIBAILIAO399 for KillThis.
                    labelTopColor = 9625846;
                    labelBottomColor = 4175615;

                    m_HeadObj2.SetActive(true);
                    m_KillTypeLab1.text = TMLocalization.Get("STR_JIDAOLIAO6098");
                    m_KillTypeLab1.gradientTop = DalbeNo.HexToColorEx(labelTopColor);
                    m_KillTypeLab1.gradientBottom = DalbeNo.HexToColorEx(labelBottomColor);
                    m_KillTypeLab2.gameObject.SetActive(true);
                    m_KillTypeLab2.text = string.Empty;
                    m_KillTypeLab2.gradientTop = DalbeNo.HexToColorEx(labelTopColor);
                    m_KillTypeLab2.gradientBottom = DalbeNo.HexToColorEx(labelBottomColor);
                    m_PlayerNameLb2.text = _data.RoleName2;
                    SetHeadIconTex(m_HeadIcon2.gameObject, Global.CalcOriginalOccupationID(_data.occ2), _data.openid2, _data.headIconURL2, 37, 37, 2, true, true, true);

                    m_ZhanChangGuangBo_green_effect.SetActive(true);
                }
                break;
            //战队竞技场 被对方击杀
            case Battle_BroadCast_Type.Type_FightTeamArenaKillThis:
                {
                    labelTopColor = 9625846;
                    labelBottomColor = 4175615;

                    m_HeadObj2.SetActive(true);
                    m_KillTypeLab1.text = TMLocalization.Get("STR_BEI6099");
                    m_KillTypeLab1.gradientTop = DalbeNo.HexToColorEx(labelTopColor);
                    m_KillTypeLab1.gradientBottom = DalbeNo.HexToColorEx(labelBottomColor);
                    m_KillTypeLab2.gameObject.SetActive(true);
                    m_KillTypeLab2.text = TMLocalization.Get("STR_JIBAILIAO399");
                    m_KillTypeLab2.gradientTop = DalbeNo.HexToColorEx(labelTopColor);
                    m_KillTypeLab2.gradientBottom = DalbeNo.HexToColorEx(labelBottomColor);
                    m_PlayerNameLb2.text = _data.RoleName2;
                    SetHeadIconTex(m_HeadIcon2.gameObject, Global.CalcOriginalOccupationID(_data.occ2), _data.openid2, _data.headIconURL2, 37, 37, 2, true, true, true);

                    m_ZhanChangGuangBo_green_effect.SetActive(true);
                }
                break;
            //战队竞技场 连胜
            case Battle_BroadCast_Type.Type_FightTeamArenaCotinueKill:
                {
                    // Counts other than 3, 6 and 9 leave this label empty; see
                    // GetFightTeamArenaTextBuyKillNum.
                    m_KillTypeLab1.text = GetFightTeamArenaTextBuyKillNum(_data.killNum);
                    m_KillTypeLab1.gradientTop = DalbeNo.HexToColorEx(labelTopColor);
                    m_KillTypeLab1.gradientBottom = DalbeNo.HexToColorEx(labelBottomColor);

                    m_KillTypeLab2.gameObject.SetActive(false);
                    m_PlayerNameLb2.text = string.Empty;

                    m_HeadObj2.SetActive(false);
                }
                break;
            //战队PK 连胜
            case Battle_BroadCast_Type.Type_FightTeamPKCotinueKill:
                {
                    m_KillTypeLab1.text = GetFightTeamPKTextBuyKillNum(_data.killNum);
                    m_KillTypeLab1.gradientTop = DalbeNo.HexToColorEx(labelTopColor);
                    m_KillTypeLab1.gradientBottom = DalbeNo.HexToColorEx(labelBottomColor);

                    m_KillTypeLab2.gameObject.SetActive(false);
                    m_PlayerNameLb2.text = string.Empty;

                    m_HeadObj2.SetActive(false);
                }
                break;
            //战队PK 终结连胜
            case Battle_BroadCast_Type.Type_FightTeamPKEndCotinueKill:
                {
                    // Uses the same two-head layout as the arena kill cases, with fixed texts on
                    // both labels.
                    labelTopColor = 9625846;
                    labelBottomColor = 4175615;

                    m_HeadObj2.SetActive(true);
                    m_KillTypeLab1.text = TMLocalization.Get("STR_ZHONGJIELIAO6094");
                    m_KillTypeLab1.gradientTop = DalbeNo.HexToColorEx(labelTopColor);
                    m_KillTypeLab1.gradientBottom = DalbeNo.HexToColorEx(labelBottomColor);
                    m_KillTypeLab2.gameObject.SetActive(true);
                    m_KillTypeLab2.text = TMLocalization.Get("STR_DELIANSHA6101");

                    m_KillTypeLab2.gradientTop = DalbeNo.HexToColorEx(labelTopColor);
                    m_KillTypeLab2.gradientBottom = DalbeNo.HexToColorEx(labelBottomColor);

                    m_PlayerNameLb2.text = _data.RoleName2;
                    SetHeadIconTex(m_HeadIcon2.gameObject, Global.CalcOriginalOccupationID(_data.occ2), _data.openid2, _data.headIconURL2, 37, 37, 2, true, true, true);

                    m_ZhanChangGuangBo_green_effect.SetActive(true);
                }
                break;
            // For None, only player 1's name and icon change, and every effect stays off.
            case Battle_BroadCast_Type.None:
                {

                }
                break;
        }

        //克里对table进行位置重排
        m_Table.Reposition();
    }

}


#region 数据
/// <summary>
/// Data for one queued banner. Names, occupations, openids and icon URLs come in pairs: the 1
/// fields are always shown, and the 2 fields only by types that show a second head. Show does not
/// read sex1 or sex2.
/// </summary>
public class GodLikeData
{
    public Battle_BroadCast_Type type = Battle_BroadCast_Type.None;
    public string RoleName1 = string.Empty;
    public string RoleName2 = string.Empty;
    public int sex1 = -1;
    public int sex2 = -1;
    public int occ1 = -1;
    public int occ2 = -1;
    public string openid1;
    public string openid2;
    public string headIconURL1;
    public string headIconURL2;
    public int killNum;

    public GodLikeData()
    {

    }

    public void Copy(WarBroadcastData data)
    {
        // A value with no matching Battle_BroadCast_Type member still casts, and Show's switch
        // then matches no case, leaving only player 1's name and icon set.
        type = (Battle_BroadCast_Type)data.type;
        RoleName1 = data.RoleName1;
        RoleName2 = data.RoleName2;
        sex1 = data.sex1;
        sex2 = data.sex2;
        occ1 = data.occ1;
        occ2 = data.occ2;
        openid1 = data.openid1;
        openid2 = data.openid2;
        headIconURL1 = data.headIconURL1;
        headIconURL2 = data.headIconURL2;
        killNum = data.killNum;
    }
}
#endregion
