/*
 * Runs a timed quiz window for one team question. SetData loads the question through ZMQuestionVO,
 * rotates its options into the four toggle rows and restores a choice that the
 * FightTeamFireAndAnswer form is holding. Update calls UpdateUI every frame, and UpdateUI acts
 * once when the answer window, which closes TIME_TO_NEXTQUESTION seconds before EndTicks, changes
 * state. At the switch it locks the toggles, plays a correct or wrong effect, marks the results
 * and reports the outcome. Close passes a pending choice to the FightTeamFireAndAnswer form.
 * Static helpers map error codes to text and send join and answer requests.
 */
using System.Collections;
using System.Collections.Generic;
using Server.Data;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using System;

public class FightTeamAnswer : TMUIBase
{
    /// <summary>
    /// None is only the starting value, so the first UpdateUI call always counts as a change. ZuoDa
    /// holds while answer time remains and NextQuestion holds once it has run out.
    /// </summary>
    public enum AnswerState : int { None = 0, ZuoDa = 1, NextQuestion = 2 }

    protected const string n_resultState1 = "resultState1";

    protected const string n_resultState2 = "resultState2";

    protected const string n_resultState3 = "resultState3";

    protected const string n_resultState4 = "resultState4";

    protected const string n_contentLb = "contentLb";

    protected const string n_timeLb = "timeLb";

    protected const string n_titleLb = "titleLb";

    protected const string n_AnswerLb1 = "AnswerLb1";

    protected const string n_AnswerLb2 = "AnswerLb2";

    protected const string n_AnswerLb3 = "AnswerLb3";

    protected const string n_AnswerLb4 = "AnswerLb4";

    protected const string n_BtnClose = "BtnClose";

    protected const string n_AnswerToggle1 = "AnswerToggle1";

    protected const string n_AnswerToggle2 = "AnswerToggle2";

    protected const string n_AnswerToggle3 = "AnswerToggle3";

    protected const string n_AnswerToggle4 = "AnswerToggle4";

    protected const string n_ZhengQueEffect = "ZhengQueEffect";

    protected const string n_CuoWuEffect = "CuoWuEffect";

    protected UISprite m_resultState1;

    protected UISprite m_resultState2;

    protected UISprite m_resultState3;

    protected UISprite m_resultState4;

    protected UILabel m_contentLb;

    protected UILabel m_timeLb;

    protected UILabel m_titleLb;

    protected UILabel m_AnswerLb1;

    protected UILabel m_AnswerLb2;

    protected UILabel m_AnswerLb3;

    protected UILabel m_AnswerLb4;

    protected TMButton m_BtnClose;

    protected UIToggle m_AnswerToggle1;

    protected UIToggle m_AnswerToggle2;

    protected UIToggle m_AnswerToggle3;

    protected UIToggle m_AnswerToggle4;

    protected GameObject m_ZhengQueEffect;

    protected GameObject m_CuoWuEffect;

    /// <summary>
    /// These three lists are index-aligned: toggle i, label i and result sprite i belong to the
    /// same option row. OnUILoadFinish fills them in order 1 to 4.
    /// </summary>
    List<UIToggle> m_ToggleList = new List<UIToggle>();

    List<UILabel> m_AnswerLabelList = new List<UILabel>();

    List<UISprite> m_ResultList = new List<UISprite>();

    static readonly string YES_STATE_NAME = "ZhengQue";

    static readonly string NO_STATE_NAME = "CuoWu";

    BangHuiDaTiData m_data;

    ZMQuestionVO m_vo;

    /// <summary>
    /// Holds the full displayed text of the correct option, prefix included (for example "B." plus
    /// the answer). SetData sets it only when an option exactly equals vo.DaAn.
    /// </summary>
    string m_DaAnStr = string.Empty;

    Color NormalColor = Color.white;

    Color YesColor = Color.white;

    /// <summary>
    /// Compared against the freshly computed state in UpdateUI, so each transition's actions run
    /// once and not every frame.
    /// </summary>
    AnswerState m_CurState = AnswerState.None;

    /// <summary>
    /// Written by GetSelectVal with the index of the first checked toggle, and reset to -1 after
    /// the answer window closes.
    /// </summary>
    private int selectIndex = -1;

    /// <summary>
    /// Every prefix is two characters long, and GetCorrectIndex strips SelectionHeadStr[0].Length
    /// from every label on that basis. SetData indexes this array by option position, so a question
    /// can have at most four options.
    /// </summary>
    readonly string[] SelectionHeadStr = { "A.", "B.", "C.", "D." };

    /// <summary>
    /// Seconds taken off the server end time. The answer window closes this many seconds before
    /// EndTicks, and the countdown to the next question fills the rest.
    /// </summary>
    public static readonly int TIME_TO_NEXTQUESTION = 5;//客户端预留的每题停留时间

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_FightTeamAnswer;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// An already open window is closed first, so Close's hand-off logic runs before the window
    /// reloads.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
        {
            Close();
        }
        base.Open();
        LoadUIByPath(UIConst.UI_FightTeamAnswer_PATH);
        OpenForm();
        // NormalColor is assigned after OpenForm, so a SetData call made during loading colours
        // labels with the previous NormalColor value.
        NormalColor = DalbeNo.HexToColorEx(0x8DACC8u);
    }

    public override void Close()
    {
        if (aTmUIPanel != null)
        {
            // Stops any DelayDisActive coroutines running on the panel before the window goes
            // away.
            aTmUIPanel.StopAllCoroutines();
        }

        string selectStr = GetSelectVal();
        // EndTicks and the local time are in milliseconds. For example, 12,500 ms left gives 12 s
        // after the division, minus 5, so remainTime is 7.
        float remainTime = (m_data.EndTicks - Global.GetCorrectLocalTime()) / 1000 - TIME_TO_NEXTQUESTION;
        // A choice is handed off only when something is checked and answer time remains. Otherwise
        // the choice is dropped on close.
        if (!string.IsNullOrEmpty(selectStr) && remainTime > 0)
        {
            FightTeamFireAndAnswer fireAnswerForm = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FireAndAnswer) as FightTeamFireAndAnswer;
            if (fireAnswerForm != null && fireAnswerForm.isOpen())
            {
                // Records the selected label text, the correct option text and the question ID on
                // the other form. SetData later compares these to restore the toggle when this
                // window reopens on the same question.
                FightTeamFireAndAnswer.AnswerData data = new FightTeamFireAndAnswer.AnswerData();
                data.m_AnswerSelect = selectStr;
                if (m_vo != null)
                {
                    data.m_AnswerResult = m_DaAnStr; 
                }
                data.m_QuestionID = m_data.QuestionID;
                fireAnswerForm.AnswerResult = data;
                int rightIndex = GetCorrectIndex();
                // Passes the remaining seconds and the correct row index to the other form.
                fireAnswerForm.DelayToAnswer(remainTime, rightIndex);
            }
        }
        base.Close();
    }

    /// <summary>
    /// A failed component initialisation closes the window straight away.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (bSuccess == false)
        {
            Close();
            return;
        }
    }

    /// <summary>
    /// Rebuilds the layout in code: the answer toggles' parent grid stacks rows vertically 50 units
    /// apart, and the timer and two background sprites, found by child name, are moved and resized.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        this.m_AnswerToggle1.transform.parent.localPosition = new Vector3(-100f, -115f, 0);
        this.m_AnswerToggle1.transform.parent.GetComponent<UIGrid>().arrangement = UIGrid.Arrangement.Vertical;
        this.m_AnswerToggle1.transform.parent.GetComponent<UIGrid>().maxPerLine = 0;
        this.m_AnswerToggle1.transform.parent.GetComponent<UIGrid>().cellHeight = 50;
        this.m_AnswerToggle1.transform.parent.GetComponent<UIGrid>().enabled = true;

        this.m_timeLb.transform.parent.localPosition = new Vector3(-115f, -240f, 0);

        this.m_contentLb.transform.parent.Find("bg (3)").localPosition = new Vector3(0, -70f, 0);
        this.m_contentLb.transform.parent.Find("bg (3)").GetComponent<UISprite>().height = 450;

        this.m_contentLb.transform.parent.Find("bg (1)").localPosition = new Vector3(0, -80f, 0);
        this.m_contentLb.transform.parent.Find("bg (1)").GetComponent<UISprite>().height = 385;
    }

    /// <summary>
    /// Caches every widget by its node name, wires the close button and builds the row lists. The
    /// lists must be filled before SetData runs, because SetData indexes them.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        this.m_resultState1 = GetSprite(n_resultState1);

        this.m_resultState2 = GetSprite(n_resultState2);

        this.m_resultState3 = GetSprite(n_resultState3);

        this.m_resultState4 = GetSprite(n_resultState4);

        this.m_contentLb = GetLabel(n_contentLb);

        this.m_timeLb = GetLabel(n_timeLb);

        this.m_titleLb = GetLabel(n_titleLb);

        this.m_AnswerLb1 = GetLabel(n_AnswerLb1);

        this.m_AnswerLb2 = GetLabel(n_AnswerLb2);

        this.m_AnswerLb3 = GetLabel(n_AnswerLb3);

        this.m_AnswerLb4 = GetLabel(n_AnswerLb4);

        this.m_BtnClose = GetTMButton(n_BtnClose);

        this.m_AnswerToggle1 = GetToggle(n_AnswerToggle1);

        this.m_AnswerToggle2 = GetToggle(n_AnswerToggle2);

        this.m_AnswerToggle3 = GetToggle(n_AnswerToggle3);

        this.m_AnswerToggle4 = GetToggle(n_AnswerToggle4);

        this.m_ZhengQueEffect = GetGameObject(n_ZhengQueEffect);
        this.m_CuoWuEffect = GetGameObject(n_CuoWuEffect);
        this.m_BtnClose.MouseLeftButtonUp = e => 
        {
            Close();
        };

        m_ToggleList.Add(m_AnswerToggle1);
        m_ToggleList.Add(m_AnswerToggle2);
        m_ToggleList.Add(m_AnswerToggle3);
        m_ToggleList.Add(m_AnswerToggle4);

        m_AnswerLabelList.Add(m_AnswerLb1);
        m_AnswerLabelList.Add(m_AnswerLb2);
        m_AnswerLabelList.Add(m_AnswerLb3);
        m_AnswerLabelList.Add(m_AnswerLb4);

        m_ResultList.Add(m_resultState1);
        m_ResultList.Add(m_resultState2);
        m_ResultList.Add(m_resultState3);
        m_ResultList.Add(m_resultState4);
        // Falls back to the shared question data when nothing was supplied before loading
        // finished.
        if (m_data == null)
        {
            SetData(Global.Data.DaTiData);
        }

        // Assigns the main texture to the effect meshes found by these child-name matches.
        NetAtlasManagerEx.SetMeshTextureInChildren(m_ZhengQueEffect, "001", "_MainTex");
        NetAtlasManagerEx.SetMeshTextureInChildren(m_ZhengQueEffect, "Plane_", "_MainTex");
        NetAtlasManagerEx.SetMeshTextureInChildren(m_CuoWuEffect, "Plane_", "_MainTex");
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        //客户端答题时间显示
        if(m_data == null)
        {
            return;
        }
        // UpdateUI is called with its default of true, so answers are reported when the window
        // closes during a live frame.
        UpdateUI();
    }

    /// <summary>
    /// sendToServer is false only when called from SetData. A question loaded after its answer
    /// window has closed then shows its marks without sending an answer or playing an effect.
    /// </summary>
    void UpdateUI(bool sendToServer = true)
    {
        AnswerState state = AnswerState.None;
        if ((m_data.EndTicks - Global.GetCorrectLocalTime()) / 1000 - TIME_TO_NEXTQUESTION <= 0)
        {
            state = AnswerState.NextQuestion;
        }
        else
        {
            state = AnswerState.ZuoDa;
        }
        if (m_CurState != state)
        {
            m_CurState = state;
            if (m_CurState == AnswerState.NextQuestion)
            {
                // Locks the toggles before anything is scored, so the choice cannot change after
                // the cutoff.
                SetCanAnswer(false);
                string selval = string.Empty;
                if (m_vo != null)
                {
                    selval = m_vo.DaAn;
                }
                string select = GetSelectVal();
                if (sendToServer)
                {
                    // Correct only when the table answer is non-empty and the checked label
                    // matches m_DaAnStr exactly, prefix included.
                    bool isRight = !string.IsNullOrEmpty(selval) && string.Equals(m_DaAnStr, select);

                    int rightIndex = GetCorrectIndex();
                    // The effect plays only when something was chosen, but the request below is
                    // sent either way, so an unanswered question is still reported.
                    if (!string.IsNullOrEmpty(select))
                    {
                        //比较 答案和选项
                        if (isRight)
                        {
                            m_ZhengQueEffect.gameObject.SetActive(true);
                            // The coroutine runs on the panel so that Close can stop it, and it
                            // hides the effect after its first animation clip ends.
                            aTmUIPanel.StartCoroutine(DelayDisActive(m_ZhengQueEffect, m_ZhengQueEffect.GetComponentInChildren<Animator>()));
                        }
                        else
                        {
                            m_CuoWuEffect.gameObject.SetActive(true);
                            aTmUIPanel.StartCoroutine(DelayDisActive(m_CuoWuEffect, m_CuoWuEffect.GetComponentInChildren<Animator>()));
                        }
                    }
                    RequestAnswerDaTi(m_data.QuestionID, isRight ? 1 : 0, rightIndex);
                }
                selectIndex = -1;
                // Marks the correct row and a wrong checked row. The toggles still hold their
                // values here, because only selectIndex was reset.
                SetAnserResult(m_DaAnStr);
            }
            else if (m_CurState == AnswerState.ZuoDa)
            {
                SetCanAnswer(true);
            }
        }

        switch (m_CurState)
        {
            case AnswerState.ZuoDa:
                // Same formula as the state check. For example, 9,800 ms left gives 9 - 5 = 4
                // seconds, which is formatted for the timer label.
                long lpass = (m_data.EndTicks - Global.GetCorrectLocalTime()) / 1000 - TIME_TO_NEXTQUESTION;
                m_timeLb.text = string.Format(TMLocalization.Get("STR_SHENGYUDATISHIJIAN5731"), UIHelper.FormatSecs(lpass, "-"));
                break;
            case AnswerState.NextQuestion:
                // Counts down to EndTicks itself, not the answer cutoff, so this shows the
                // reserved seconds before the next question arrives.
                long lpass1 = m_data.EndTicks - Global.GetCorrectLocalTime();
                // On the last question no countdown is shown, only the final message.
                if (m_data.CurQuestion >= m_data.TotalQuestion)
                {
                    m_timeLb.text = TMLocalization.Get("STR_ZUIHOUYITIDATI5732");
                }
                else
                {
                    string text = string.Empty;
                    // The timeout text is put in front of the countdown only when nothing was
                    // chosen.
                    if (string.IsNullOrEmpty(GetSelectVal()))
                    {
                        text = TMLocalization.Get("STR_DATICHAOSHI5733");
                    }
                    m_timeLb.text = text + string.Format(TMLocalization.Get("STR_HOUZIDONGJINRUXIA5734"), UIHelper.FormatSecs(lpass1 / 1000, "-"));
                }

                break;
            default:
                break;
        }
    }

    IEnumerator DelayDisActive(GameObject go, Animator animator)
    {
        // Falls back to one second when there is no animator, no controller or no clips.
        float delta = 1f;
        if (animator && animator.runtimeAnimatorController && animator.runtimeAnimatorController.animationClips.Length > 0)
        {
            delta = animator.runtimeAnimatorController.animationClips[0].length;
        }
        yield return new WaitForSeconds(delta);
        go.SetActive(false);
    }

    /// <summary>
    /// Resets the marks and selection, lays out the options, restores a choice held by the other
    /// form, then refreshes through UpdateUI(false).
    /// </summary>
    public void SetData(BangHuiDaTiData data)
    {
        m_data = data;
        ClearSelection();
        ClearResult();
        // The format receives CurQuestion twice, followed by TotalQuestion.
        m_titleLb.text = string.Format(TMLocalization.Get("STR_DITI5735"), data.CurQuestion, data.CurQuestion, data.TotalQuestion);
        ZMQuestionVO vo = ZMQuestionVO.GetDataByID(m_data.QuestionID);
        m_vo = vo;
        // When the question ID is missing from the table, the method logs and returns before
        // options, restore and UpdateUI run.
        if (vo == null)
        {
            Debug.LogError("表格中不存在的数据ID=" + m_data.QuestionID);
            return;
        }
        m_contentLb.text = vo.TiGan;
        // All rows are hidden first, so a question with fewer than four options leaves the spare
        // rows hidden.
        m_ToggleList.ForEach(a => a.gameObject.SetActive(false));
        // Options are stored comma-separated, so an option text containing a comma splits into two
        // rows.
        string[] answerList = vo.XuanXiang.Split(',');
        // The rotation depends only on the question index and ID. The same question therefore lays
        // out identically on every reload, which the label-text restore below needs.
        answerList = RandomSort(answerList, data.CurQuestion,data.QuestionID);
        for (int i = 0; i < answerList.Length; i++)
        {
            m_ToggleList[i].gameObject.SetActive(true);
            m_ToggleList[i].value = false;
            m_AnswerLabelList[i].text = SelectionHeadStr[i] + answerList[i];
            m_AnswerLabelList[i].color = NormalColor;
            // The correct row is found by exact text equality with vo.DaAn, before the prefix is
            // added.
            if (string.Equals(answerList[i], vo.DaAn))
            {
                m_DaAnStr = SelectionHeadStr[i] + answerList[i];
            }
        }
        FightTeamFireAndAnswer fireAnswerForm = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FireAndAnswer) as FightTeamFireAndAnswer;
        if (fireAnswerForm != null && fireAnswerForm.isOpen())
        {
            // Stops the other form's pending answer, since this window is taking over the
            // question.
            fireAnswerForm.StopToAnswer();
            //重连选择按钮
            if (fireAnswerForm.AnswerResult != null && fireAnswerForm.AnswerResult.m_QuestionID == data.QuestionID)
            {
                UIToggle toggle = null;
                for (int i = 0; i < m_AnswerLabelList.Count; i++)
                {
                    // The match is against full label text, prefix included. There is no break, so
                    // the last matching row wins.
                    if (string.Equals(m_AnswerLabelList[i].text, fireAnswerForm.AnswerResult.m_AnswerSelect))
                    {
                        toggle = m_ToggleList[i];
                    }
                }
                if (toggle)
                {
                    // Set is used to check the toggle rather than assigning its value directly.
                    toggle.Set(true);
                }
            }
        }
        UpdateUI(false);
    }

    /// <summary>
    /// 根据题目index和当前帮派题目Id确定随机顺序
    /// </summary>
    T[] RandomSort<T>(T[] arr, int questionIdx, int questionId)
    {
        int arrCount = arr.Length;
        int startIdx = (questionIdx * questionId) % arrCount;
        T[] random = new T[arrCount];

        for (int i = 0; i < arrCount; i++)
        {
            random[i] = arr[(startIdx + i) % arrCount];
        }
        return random;
    }

    void SetCanAnswer(bool canAnswer)
    {
        // Answering is enabled or disabled by switching each toggle's BoxCollider, which leaves
        // the checked state unchanged.
        m_ToggleList.ForEach(e => e.GetComponent<BoxCollider>().enabled = canAnswer);
    }

    void ClearSelection()
    {
        m_ToggleList.ForEach(e => e.Set(false));
    }

    void ClearResult()
    {
        m_ResultList.ForEach(e => e.gameObject.SetActive(false));
    }

    /// <summary>
    /// Returns the full text of the first checked row, prefix included, or an empty string when
    /// nothing is checked. As a side effect it records selectIndex.
    /// </summary>
    string GetSelectVal()
    {
        for (int i = 0; i < m_ToggleList.Count; i++)
        {
            if (m_ToggleList[i].value)
            {
                selectIndex = i;
                return m_AnswerLabelList[i].text;
            }
        }
        return string.Empty;
    }

    int GetCorrectIndex()
    {
        // Strips the two-character prefix from each label and compares the rest with the table
        // answer. It returns 0 when nothing matches or when a label is shorter than the prefix and
        // Substring throws.
        try
        {
            string realAnswer = string.Empty;
            if (m_vo != null)
            {
                realAnswer = m_vo.DaAn;
            }
            for (int i = 0; i < m_ToggleList.Count; i++)
            {
                //部分上古荒古和神古题库里的答案会自带A.B.C.D.
                if (string.Equals(m_AnswerLabelList[i].text.Substring(SelectionHeadStr[0].Length), realAnswer))
                {
                    return i;
                }
            }
        }
        catch
        {
            return 0;
        }
        return 0;
    }

    void SetAnserResult(string answer)
    {
        for (int i = 0; i < m_ToggleList.Count; i++)
        {
            // Matching uses Contains against m_DaAnStr. An empty answer string is contained in
            // every label, so in that case every row is marked correct.
            if (m_AnswerLabelList[i].text.Contains(answer))
            {
                m_ResultList[i].gameObject.SetActive(true);
                m_ResultList[i].spriteName = YES_STATE_NAME;
                m_AnswerLabelList[i].color = YesColor;
            }
            else
            {
                m_AnswerLabelList[i].color = NormalColor;
                // A wrong row gets the NO mark only if it is the checked one. Other wrong rows
                // just return to NormalColor.
                if (m_ToggleList[i].value)
                {
                    m_ResultList[i].gameObject.SetActive(true);
                    m_ResultList[i].spriteName = NO_STATE_NAME;
                }
            }
        }
    }

    /// <summary>
    /// Maps a server error code to localised text. NOT_SerVER and STATE_ERROR share the same key,
    /// and unknown codes give an empty string.
    /// </summary>
    public static string DaTiErrorCodeToString(DaTiErrorCodes errCode)
    {
        switch (errCode)
        {
            case DaTiErrorCodes.NOT_JOIN_BANGHUI:
                return TMLocalization.Get("STR_NINHUANMEIYOUJIARU5736");
            case DaTiErrorCodes.NOT_SerVER:
                return TMLocalization.Get("STR_HUANMEIDAODATISHI5737");
            case DaTiErrorCodes.FUNC_NOT_OPEN:
                return TMLocalization.Get("STR_DATIGONGNENGSHANGWEI5738");
            case DaTiErrorCodes.MAP_CANT_DATI:
                return TMLocalization.Get("STR_DANGQIANDITUWUFA5739");
            case DaTiErrorCodes.CANT_FIND_REWARD:
                return TMLocalization.Get("STR_WEINENGZHENGQUEZHAODAO5740");
            case DaTiErrorCodes.JOIN_DATI_FAILED:
                return TMLocalization.Get("STR_YIJINGCANYUGUODA5741");
            case DaTiErrorCodes.COMMIT_ANSWER:
                return TMLocalization.Get("STR_TONGYIDAOTIQINGWU5742");
            case DaTiErrorCodes.STATE_ERROR:
                return TMLocalization.Get("STR_HUANMEIDAODATISHI5737");
            case DaTiErrorCodes.NOT_IN_ACT_TIME:
				return TMLocalization.Get("STR_JINRIDATIHUODONG5743");
            default:
                return string.Empty;
        }
    }

    public static void RequestJoinDaTi()
    {
        // The payload is the role ID alone, passed through the ':'-joining helper.
        string str = TMTools.GetStringWithSplitStr(":", Global.Data.RoleID);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_DATI_REQUEST, str);
    }

    /// <summary>
    /// 回答帮会答题
    /// 请求服务器轮播
    /// </summary>
    /// <param name="questionID"></param>
    /// <param name="result">1代表正确，0错误</param>
    /// <param name="rightIndex">正确答案index</param>
    public static void RequestAnswerDaTi(int questionID, int result,int rightIndex)
    {
        // Any result other than 1 shows the wrong-answer hint locally before the request is sent.
        if(result != 1)
        {
            Super.HintMainText(TMLocalization.Get("STR_HENYIHANBENTIMEI5744"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }
        // The payload is role ID, question ID, result and correct index, joined with ':'.
        string str = TMTools.GetStringWithSplitStr(":", Global.Data.RoleID, questionID, result,rightIndex);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_BANGHUI_DATI_ANSWER, str);
    }
}
