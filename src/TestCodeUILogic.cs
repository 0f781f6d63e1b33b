/*
 * Builds a tabbed test panel whose pages are filled with generated rows, each row being a button
 * and/or input fields created from a localized spec string of '|'-separated parts. Pressing a
 * row's button passes its parts to AddOnClick, which switches on the numeric code in the second
 * part, reads that row's inputs through GetText, and then sends a '-' prefixed command through the
 * chat channel, calls a game system directly or changes a client-side value. The required order
 * is: Open loads the layout, InitializeComponent looks up the controls, Init fills the spec lists,
 * and SetAdd2 turns each list into rows while registering every input label with AddText under its
 * row's code. A DispatcherTimer started during setup refreshes the clock row every tenth of a
 * second, and Close stops and disposes it. Several toggles mirror global debug flags and write
 * them back when clicked.
 */
using UnityEngine;
using System.Collections;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using System.Collections.Generic;
using System;
using System.Text;
using Server.Data;
using System.Reflection;
using LitJson;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameFramework.Logic;

/// <summary>
/// A TMUIBase window; controls are looked up and rows generated in the InitializeComponent
/// override, and most actions end by closing the window.
/// </summary>
public class TestCodeUILogic : TMUIBase
{
    #region 页签对应btn名
    /// <summary>
    /// Object names of the four tab buttons; their order in m_ListBtns is the page index used by
    /// NowPosition.
    /// </summary>
    const string btn1 = "btn1";
    const string btn2 = "btn2";
    const string btn3 = "btn3";
    const string btn4 = "btn4";
    #endregion
    #region 定义属性Btn
    TMButton m_btn1;
    TMButton m_btn2;
    TMButton m_btn3;
    TMButton m_btn4;
    #endregion
    #region 定义shuxianBtn，panel，list控件
    /// <summary>
    /// Names looked up in the loaded layout by the Get* helpers; btn, Input and the list1_x/list2_x
    /// objects serve as templates that SetAdd2 clones for each generated row, button and input
    /// field.
    /// </summary>
    const string closeBtn = "closeBtn";
    const string btn = "btn";
    const string text1 = "text1";
    const string text2 = "text2";
    const string text3 = "text3";
    const string text4 = "text4";
    const string text5 = "text5";
    const string text6 = "text6";
    const string ScrollBar = "ScrollBar";
    const string AnQuanToggle = "AnQuanToggle";
    const string ZhangAiToggle = "ZhangAiToggle";
    const string CeShiToggle = "CeShiToggle";
    const string TipToggle = "TipToggle";
    const string GeZiToggle = "GeZiToggle";
    const string ShuXingToggle = "ShuXingToggle";
    const string DisableMoveToggle = "DisableMove";
    const string Panel1 = "Panel1";
    const string Panel2 = "Panel2";
    const string Panel3 = "Panel3";
    const string Panel4 = "Panel4";
    const string list1_1 = "list1_1";
    const string list1_2 = "list1_2";
    const string list1_3 = "list1_3";
    const string list2_1 = "list2_1";
    const string list2_2 = "list2_2";
    const string list2_3 = "list2_3";
    const string GameObject = "GameObject";
    const string Input = "Input";
    #endregion
    #region 定义shuxianBtn，panel，list控件属性
    /// <summary>
    /// The six property labels; AddLab3 fills them and the ShuXing toggle shows or hides all of
    /// them together.
    /// </summary>
    public List<UILabel> m_listShuXing = new List<UILabel>();
    TMButton m_closeBtn;
    TMButton m_btn;
    UILabel m_text1;
    UILabel m_text2;
    UILabel m_text3;
    UILabel m_text4;
    UILabel m_text5;
    UILabel m_text6;
    UIScrollBar m_ScrollBar;
    UIToggle m_AnQuanToggle;
    UIToggle m_ZhangAiToggle;
    UIToggle m_CeShiToggle;
    UIToggle m_TipToggle;
    UIToggle m_GeZiToggle;
    UIToggle m_ShuXingToggle;
    UIToggle m_DisableMoveToggle;
    GameObject m_Panel1;
    GameObject m_Panel2;
    GameObject m_Panel3;
    GameObject m_Panel4;
    GameObject m_list1_1;
    GameObject m_list1_2;
    GameObject m_list1_3;
    GameObject m_list2_1;
    GameObject m_list2_2;
    GameObject m_list2_3;
    GameObject m_GameObject;
    UIInput m_Input;
    #endregion
    /// <summary>
    /// Created by StartTimer and torn down in Close; null whenever no timer is running.
    /// </summary>
    DispatcherTimer m_Timer;
    /// <summary>
    /// Whether the property labels are currently shown; each ShuXing toggle click after the first
    /// fill flips it.
    /// </summary>
    private bool m_ShuXingBool = true;
    /// <summary>
    /// Rebuilt on every timer tick; when Init runs it is still empty, so the 307 row starts with an
    /// empty caption until the first tick replaces the button text.
    /// </summary>
    public string m_strTime = string.Empty;
    /// <summary>
    /// Evaluated once, when the object is created, so it shows the stored resolution from that
    /// moment and not the values that case 305 later swaps in.
    /// </summary>
    string m_PingMuMax = TMLocalization.Get("STR_PINGMU6843") + TestGUIData.ScreenWidth.ToString() + "x" + TestGUIData.ScreenHeight.ToString();
    /// <summary>
    /// Index of the selected tab, matching positions in m_ListBtns and m_ListPanl.
    /// </summary>
    public int m_IntPage;
    /// <summary>
    /// Backing field of showMenu; setting the property to false also closes the window.
    /// </summary>
    bool m_showMenu = true;
    //管理为TestCodeUILogic建造的数据
    public List<TextData> m_TextData = new List<TextData>();
    /// <summary>
    /// Stays true until AddLab3 finds property data, so the ShuXing toggle keeps trying to fill the
    /// labels until data exists.
    /// </summary>
    private bool m_AddList3Bool = true;
    /// <summary>
    /// Captions cycled by case 501 onto the first button of m_Btnlist2_2, indexed by t_paramIndex.
    /// </summary>
    string[] moneyTypeNames = new string[] { TMLocalization.Get("STR_MainUI_ChengJiu"), TMLocalization.Get("STR_QIFUJIFEN5419"), TMLocalization.Get("STR_MOJING6844"), TMLocalization.Get("STR_JUNGONG6106"), TMLocalization.Get("STR_SHENGWANG1969"), TMLocalization.Get("STR_SHENGWANGDENGJI6845"), TMLocalization.Get("STR_ZAIZAODIAN6846"), TMLocalization.Get("STR_JINGLINGJIFEN5422"), TMLocalization.Get("STR_MEILIDIAN6847") };
    /// <summary>
    /// Parameter ids that case 502 sends with -modifyparams, looked up at t_paramIndex; its length
    /// of 8 bounds the cycle in case 501.
    /// </summary>
    int[] moneyTypeIndexes = new int[] { 0, 1, 5, 11, 18, 19, 27, 24 };
    /// <summary>
    /// Selected money type shared by cases 501 and 502; starts at 0 and stays between 0 and 7.
    /// </summary>
    int t_paramIndex = 0;
    /// <summary>
    /// Tab buttons and page panels are paired by index: button i selects panel i.
    /// </summary>
    public List<TMButton> m_ListBtns = new List<TMButton>();
    public List<GameObject> m_ListPanl = new List<GameObject>();
    //第一页
    public List<TMButton> m_Btnlist1_1 = new List<TMButton>();
    /// <summary>
    /// Each string list holds row specs "caption|code|field...", and its button list gets one entry
    /// per row that produced a button; rows marked with '@' produce none, so the two lists line up
    /// by index only until the first such row.
    /// </summary>
    public List<string> m_List1_1 = new List<string>();
    public List<TMButton> m_Btnlist1_2 = new List<TMButton>();
    public List<string> m_List1_2 = new List<string>();
    public List<TMButton> m_Btnlist1_3 = new List<TMButton>();
    public List<string> m_List1_3 = new List<string>();
    //第二页
    public List<TMButton> m_Btnlist2_1 = new List<TMButton>();
    public List<string> m_List2_1 = new List<string>();
    public List<TMButton> m_Btnlist2_2 = new List<TMButton>();
    public List<string> m_List2_2 = new List<string>();
    public List<TMButton> m_Btnlist2_3 = new List<TMButton>();
    public List<string> m_List2_3 = new List<string>();
    protected DispatcherTimer SkillAttack10Per10Timer;
    System.Collections.ArrayList skillAttackIdList = new System.Collections.ArrayList();

    //test modal
    Modal3DShow RoleModal;

    /// <summary>
    /// Set by case 14 from its input field and formatted into a page-one caption when Init runs.
    /// </summary>
    public static float MoveSpeed = -1.0f;
    public static string TP_ProcID = "2";
    /// <summary>
    /// Flipped by every press of case 2, so successive presses alternate between the win and loss
    /// screens.
    /// </summary>
    bool BattleSuccess=true;

    /// <summary>
    /// Set by case 15 and appended into a page-one caption when Init runs; both are static, so the
    /// values persist across reopenings of the panel.
    /// </summary>
    public static int AddX;
    public static int AddY;

    /// <summary>
    /// Applies the selected-tab look to m_ListBtns[m_IntPage] and the unselected look to the
    /// others, showing only the matching panel. Both m_ListBtns and m_ListPanl must hold at least
    /// as many entries as there are buttons.
    /// </summary>
    public void NowPosition()
    {
        for (int i = 0; i < m_ListBtns.Count; i++)
        {
            // The selected tab keeps the highlighted sprite in every state, so it does not change
            // on hover.
            if (i == m_IntPage)
            {
                UISprite sprite = m_ListBtns[i].transform.GetComponentInChildren<UISprite>();
                m_ListBtns[i].normalSprite = "Quit_button02";
                m_ListBtns[i].hoverSprite = "Quit_button02";
                m_ListBtns[i].pressedSprite = "Quit_button02";
                
                // The panel is shown or hidden only when the button has a child UISprite; without
                // one, the panel keeps its current state.
                if ( null != sprite )
                {
                    sprite.spriteName = "Quit_button02";
                    NGUITools.SetActive(m_ListPanl[i], true);
                }
            }
            else
            {
                // Unselected tabs show the normal sprite and switch to the highlighted one on
                // hover or press.
                UISprite sprite = m_ListBtns[i].transform.GetComponentInChildren<UISprite>();
                if (null != sprite)
                {
                    sprite.spriteName = "Quit_button01";
                    NGUITools.SetActive(m_ListPanl[i], false);
                }
                m_ListBtns[i].normalSprite = "Quit_button01";
                m_ListBtns[i].hoverSprite = "Quit_button02";
                m_ListBtns[i].pressedSprite = "Quit_button02";
            }
        }
    }

    /// <summary>
    /// Puts the window at depth 49000 once loading finishes.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        WindowDepth = 49000;
    }
    /// <summary>
    /// Opening while the window is already open first closes it, which also disposes the running
    /// timer, and then starts a fresh load of the fullscreen layout.
    /// </summary>
    public override void Open()
    {     
            if (isOpen())
            {
                Close();
            }
            base.Open();
            m_bIsFullScreenUI = true;
            LoadUIByPath(UIConst.UI_F1_TESTCODE_UIPath);
            OpenForm();
    }
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_F1_TestCode;
    }
    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_MsgBox;
    }

    /// <summary>
    /// Looks up every control by name and builds the parallel tab, panel and label lists, then
    /// applies the tab look. Each tab handler captures its own copy Num, because the for-loop
    /// variable is shared by all closures and would end up equal to the button count. It then
    /// starts the clock timer, syncs the toggles in CheCkAdd, and fills the spec lists in Init;
    /// SetAdd2 must come after Init, because it reads those lists. Finally only the first page is
    /// left active.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        #region 查控件
        m_btn1 = GetTMButton(btn1);
        m_btn2 = GetTMButton(btn2);
        m_btn3 = GetTMButton(btn3);
        m_btn4 = GetTMButton(btn4);
        m_closeBtn = GetTMButton(closeBtn);
        m_btn = GetTMButton(btn);
        m_text1 = GetLabel(text1);
        m_text2 = GetLabel(text2);
        m_text3 = GetLabel(text3);
        m_text4 = GetLabel(text4);
        m_text5 = GetLabel(text5);
        m_text6 = GetLabel(text6);
        m_ScrollBar = GetScrollBar(ScrollBar);
        m_AnQuanToggle = GetToggle(AnQuanToggle);
        m_ZhangAiToggle = GetToggle(ZhangAiToggle);
        m_CeShiToggle = GetToggle(CeShiToggle);
        m_TipToggle = GetToggle(TipToggle);
        m_GeZiToggle = GetToggle(GeZiToggle);
        m_ShuXingToggle = GetToggle(ShuXingToggle);
        m_DisableMoveToggle = GetToggle(DisableMoveToggle);
        m_Panel1 = GetGameObject(Panel1);
        m_Panel2 = GetGameObject(Panel2);
        m_Panel3 = GetGameObject(Panel3);
        m_Panel4 = GetGameObject(Panel4);
        m_list1_1 = GetGameObject(list1_1);
        m_list1_2 = GetGameObject(list1_2);
        m_list1_3 = GetGameObject(list1_3);
        m_list2_1 = GetGameObject(list2_1);
        m_list2_2 = GetGameObject(list2_2);
        m_list2_3 = GetGameObject(list2_3);
        m_GameObject = GetGameObject(GameObject);
        m_Input = GetUIInput(Input);

        #endregion
        #region 添加控件到队列
        m_ListBtns.Add(m_btn1);
        m_ListBtns.Add(m_btn2);
        m_ListBtns.Add(m_btn3);
        m_ListBtns.Add(m_btn4);
        m_ListPanl.Add(m_Panel1);
        m_ListPanl.Add(m_Panel2);
        m_ListPanl.Add(m_Panel3);
        m_ListPanl.Add(m_Panel4);
        m_listShuXing.Add(m_text1);
        m_listShuXing.Add(m_text2);
        m_listShuXing.Add(m_text3);
        m_listShuXing.Add(m_text4);
        m_listShuXing.Add(m_text5);
        m_listShuXing.Add(m_text6);

        #endregion
        NowPosition();
        for (int i = 0; i < m_ListBtns.Count; i++)
        {
            int Num = 0;
            Num = i;
            m_ListBtns[Num].MouseLeftButtonUp = delegate(GameObject s)
            {
                m_IntPage = Num;
                NowPosition();
                MUDebug.Log(i + "--------------");                
            };
        }   
        m_closeBtn.MouseLeftButtonUp = delegate(GameObject s)
        {
            Close();

        };
        StartTimer();
        CheCkAdd();
        Init();
        SetAdd2(m_list1_1, m_List1_1,m_Btnlist1_1);
        SetAdd2(m_list1_2, m_List1_2, m_Btnlist1_2);
        SetAdd2(m_list1_3, m_List1_3, m_Btnlist1_3);
        SetAdd2(m_list2_1, m_List2_1, m_Btnlist2_1);
        SetAdd2(m_list2_2, m_List2_2, m_Btnlist2_2);
        SetAdd2(m_list2_3, m_List2_3, m_Btnlist2_3);
        NGUITools.SetActive(m_ListPanl[0].gameObject, true);
        NGUITools.SetActive(m_ListPanl[1].gameObject, false);
        NGUITools.SetActive(m_ListPanl[2].gameObject, false);
        NGUITools.SetActive(m_ListPanl[3].gameObject, false);        
    }

    /// <summary>
    /// Fills the six spec lists that SetAdd2 turns into rows. Each entry is split on '|', so the
    /// localized text together with any values appended here supplies the caption, the numeric
    /// event code and the default text of the input fields.
    /// </summary>
    public override void Init()
    {
        m_ListPanl.Add(m_Panel1);
        m_ListPanl.Add(m_Panel2);
        m_ListPanl.Add(m_Panel3);
        m_ListPanl.Add(m_Panel4);

        DateTime dt = Global.GetCorrectDateTime();
        m_List1_1.Add(TMLocalization.Get("STR_YONGZHEZHILUJIANGLI6848"));
        m_List1_1.Add(TMLocalization.Get("STR_ZHENYINGZHANJIANGLI6849"));
        m_List1_1.Add(TMLocalization.Get("STR_XINZHUANGBEITISHI6850"));
        m_List1_1.Add(TMLocalization.Get("STR_XINCHENGJIUTISHI6851"));
        m_List1_1.Add(TMLocalization.Get("STR_XIANSHIJIAOSE6852"));
        m_List1_1.Add(TMLocalization.Get("STR_LINSHIJINENGLIEBIAO6853"));
        m_List1_1.Add(TMLocalization.Get("STR_ZHANDOULIBIANHUA6854"));
        m_List1_1.Add(TMLocalization.Get("STR_DINGSHIXIAOXIKUANG6855"));
        m_List1_1.Add(TMLocalization.Get("STR_CESHIDAIMA6856")); 
        m_List1_1.Add(TMLocalization.Get("STR_XUETIAO6857"));
        m_List1_1.Add(TMLocalization.Get("STR_XINXITISHI6858"));
        m_List1_1.Add(TMLocalization.Get("STR_WUPINMOXING6859")); 
        m_List1_1.Add(TMLocalization.Get("STR_XIANSHINEICUN6860")); 
        // The current MoveSpeed is formatted into the localized text, so the row shows the last
        // value set through case 14.
        m_List1_1.Add(string.Format(TMLocalization.Get("STR_SHEZHIYIDONGSUDU6861"), MoveSpeed));
        // AddX and AddY are appended after the localized text and separated by '|', so after
        // splitting they become trailing parts that are shown as input defaults.
        m_List1_1.Add(TMLocalization.Get("STR_GONGJIJULI6862") + AddX + "|" + AddY);
        m_List1_2.Add(TMLocalization.Get("STR_FUBENJIANGLICHUANGKOU6863")); 
        m_List1_2.Add(TMLocalization.Get("STR_TIANSHISHENDIANJIANGLI6864")); 
        m_List1_2.Add(TMLocalization.Get("STR_RENWUCHUANGKOU6865"));
        m_List1_2.Add(TMLocalization.Get("STR_HUODETAOZHUANG6866")); 
        m_List1_2.Add(TMLocalization.Get("STR_GUIZUHEZHUXIANREN6867"));
        m_List1_2.Add(TMLocalization.Get("STR_HUODEJIAOSE6868")); 
        m_List1_2.Add(TMLocalization.Get("STR_HUOQUJIAOSEMINGZI6869"));
        m_List1_2.Add(TMLocalization.Get("STR_SHUARENWUWUPIN6870"));
        m_List1_2.Add(TMLocalization.Get("STR_SHANGHAISHUZI6871"));
        m_List1_2.Add(TMLocalization.Get("STR_XINRENWU6872")); 
        m_List1_2.Add(TMLocalization.Get("STR_TONGPINGKELONGZHUJIAO6873"));  
        m_List1_2.Add(TMLocalization.Get("STR_DAOJISHI6874")); 
        m_List1_2.Add(TMLocalization.Get("STR_XIANSHIYINCANG6875"));
        m_List1_2.Add(TMLocalization.Get("STR_QINGQIUPINGTAIHAOYOU6876"));
        m_List1_2.Add(TMLocalization.Get("STR_QINGQIUPINGTAIHAOYOU6877"));
        m_List1_3.Add(TMLocalization.Get("STR_DUANXIANZHONGLIAN6878"));
        m_List1_3.Add(TMLocalization.Get("STR_XINGHUN6879"));
        m_List1_3.Add(TMLocalization.Get("STR_JISUANSHIYEGEZI6880"));
        m_List1_3.Add(TMLocalization.Get("STR_YIJIANHUISHOUBAOGUO6881"));
        // Two parts, the size caption and code 305: SetAdd2 gives this row a full-width button
        // (300 / (2 - 1) = 300) and no inputs.
        m_List1_3.Add(m_PingMuMax + "|305");
        m_List1_3.Add(TMLocalization.Get("STR_JINGJICHANG6882")); 
        // Code 307 is the clock row that Timer_Tick keeps updating.
        m_List1_3.Add(m_strTime + "|307");
        // Stored values are appended before the code, so they become part of the caption.
        m_List1_3.Add(TMLocalization.Get("STR_YUYINCHANGDU6883") + TestGUIData.VoiceLength + "|308");
        m_List1_3.Add(TMLocalization.Get("STR_YASUOSHIJIAN6884") + "|309");
        m_List1_3.Add(TMLocalization.Get("STR_JIEYASHIJIAN6885") + "|310");
        m_List1_3.Add(TMLocalization.Get("STR_CHUANSONGSHIJIAN6886") + TestGUIData.TransmitLength + "|311");
        m_List1_3.Add(TMLocalization.Get("STR_JIEMI6887") + TestGUIData.DecryptName + "|312");
        m_List1_3.Add(TMLocalization.Get("STR_JIEMIKAISHI6888") + TestGUIData.DecryptBeginTime + "|313");
        m_List1_3.Add(TMLocalization.Get("STR_JIEMIJIESHU6889") + TestGUIData.DecryptEndTime + "|314");
        m_List1_3.Add(TMLocalization.Get("STR_DAKAIPANDUOLASHANG6890"));




        // Page-two entries; their codes decide which case in AddOnClick each generated button
        // reaches.
        m_List2_1.Add(TMLocalization.Get("STR_JIHUOJUQING459"));
        m_List2_1.Add(TMLocalization.Get("STR_JIHUOYINDAO460"));
        m_List2_1.Add(TMLocalization.Get("STR_GONGNENGKAIQI6893"));
        m_List2_1.Add(TMLocalization.Get("STR_GUIZUDENGJI6894"));
        m_List2_1.Add(TMLocalization.Get("STR_SHUAGUAI6895"));
        m_List2_1.Add(TMLocalization.Get("STR_SHEZHIDENGJI6896"));
        m_List2_1.Add(TMLocalization.Get("STR_TIANJIAJINGYAN6897"));
        m_List2_1.Add(TMLocalization.Get("STR_SHENGJIDAODENGJI6898"));
        m_List2_1.Add(TMLocalization.Get("STR_SHEZHIRENWU6899"));  
        m_List2_1.Add(TMLocalization.Get("STR_SHEZHIRENWU6900"));
        m_List2_1.Add(TMLocalization.Get("STR_GENSUIJIAOSE6901"));
        m_List2_1.Add(TMLocalization.Get("STR_DIANJI6902"));
        m_List2_1.Add(TMLocalization.Get("STR_CHANGJINGTEXIAO6903"));
        m_List2_1.Add(TMLocalization.Get("STR_JIANSHAONAIJIU6904"));
        m_List2_1.Add(TMLocalization.Get("STR_FASONGXIAOXI6905"));

        //第二页
        m_List2_2.Add(TMLocalization.Get("STR_CHENGJIU6906"));// 成就
        m_List2_2.Add(TMLocalization.Get("STR_TIANJIA6907"));
        // The stored goods id and "|1" are appended, so once split they supply the trailing parts
        // of this entry.
        m_List2_2.Add(TMLocalization.Get("STR_SHUAWUPIN6908") + TestGUIData.GoodsID + "|1");
        m_List2_2.Add(TMLocalization.Get("STR_SHUAWUPIN6909"));
        m_List2_2.Add(TMLocalization.Get("STR_SHUAZHUANGBEI6910") + TestGUIData.GoodsID + "|1");
        m_List2_2.Add(TMLocalization.Get("STR_SHUAZHUANGBEI6911"));
        m_List2_2.Add(TMLocalization.Get("STR_JINBI6912"));
        m_List2_2.Add(TMLocalization.Get("STR_JINBI6913"));
        m_List2_2.Add(TMLocalization.Get("STR_ZUANSHI6914"));
        m_List2_2.Add(TMLocalization.Get("STR_BANGZUAN6915"));
        m_List2_2.Add(TMLocalization.Get("STR_MOTIE6916"));
        m_List2_2.Add(TMLocalization.Get("STR_XINGHUN6917")); 
        m_List2_2.Add(TMLocalization.Get("STR_JINRUFUBEN6918"));
        m_List2_2.Add(TMLocalization.Get("STR_SOUSUOWUPINMINGNV6919"));
        m_List2_2.Add(TMLocalization.Get("STR_SHANGPINLIEBIAO6920"));
        m_List2_2.Add(TMLocalization.Get("STR_CHENGZHANJINGJIA6921"));
        m_List2_2.Add(TMLocalization.Get("STR_CHENGZHANJIANGLI6922"));
        m_List2_2.Add(TMLocalization.Get("STR_JINRUCHENGZHAN6923"));
        m_List2_3.Add(TMLocalization.Get("STR_SHEZHIGUANGMU6924"));
        m_List2_3.Add(TMLocalization.Get("STR_SHEZHIHUODONGCISHU6925"));
        m_List2_3.Add(TMLocalization.Get("STR_SHEZHIFUBENCISHU6926"));
        m_List2_3.Add(TMLocalization.Get("STR_TIANSHISHENDIANBILI6927"));
        m_List2_3.Add(TMLocalization.Get("STR_KAIQIHUODONG6928"));
        m_List2_3.Add(TMLocalization.Get("STR_SHABAKECHENGZHU6929"));
        m_List2_3.Add(TMLocalization.Get("STR_YUANSUFENMO6930"));
        m_List2_3.Add(TMLocalization.Get("STR_SHABAKECHENGZHANJIE6931"));
        // The player's current faction value is formatted into the localized text when the list is
        // built.
        m_List2_3.Add(string.Format(TMLocalization.Get("STR_ZHANMENG6932"), Global.Data.roleData.Faction));
        m_List2_3.Add(TMLocalization.Get("STR_YINSHENHESHUNYI6933"));
        m_List2_3.Add(TMLocalization.Get("STR_SHEZHIZHI6934"));
        m_List2_3.Add(TMLocalization.Get("STR_DAKAIRENWUSHUXING6935"));
        m_List2_3.Add(TMLocalization.Get("STR_DAKAIRENWUSHUXING6936"));
        m_List2_3.Add(TMLocalization.Get("STR_TOUBAOCISHU6937"));
        m_List2_3.Add(TMLocalization.Get("STR_QUNXIAOXI333"));
    }
    /// <summary>
    /// Turns each spec in listStr into one 30-unit-high row inside a 300-unit width that runs from
    /// -150 to 150. A row gets a button of width x followed by (parts - 2) input fields that share
    /// the remaining span. For example "Name|14|5" has 3 parts, so x = 300 / 2 = 150 and the button
    /// covers -150..0, with one 150-wide input at 0. Buttons are added to listBtn, and each input
    /// label is registered with AddText under the row's code.
    /// </summary>
    void SetAdd2(GameObject list,List<string> listStr,List<TMButton> listBtn)
    {
        for (int i = 0; i < listStr.Count; i++)
        {
            // strs[0] is the caption and name, strs[1] the event code, and strs[2..] the default
            // texts of the inputs.
            string[] strs = listStr[i].Split('|');
            GameObject go = U3DUtils.Clone(list.gameObject, m_GameObject);
            if (null != go)
            {
                // Rows are stacked downward, 30 units apart, in list order.
                go.transform.localPosition = new Vector3(0, -i * 30, 0);
                go.name = strs[0];
            }
            int m = 0;
            int num = strs.Length;
            // Integer division spreads the width over the button and the inputs: 3 parts give 150,
            // 4 parts give 100, 6 parts give 60.
            int x = 300 / (num - 1);
            string str = string.Empty;
            if (i > 0)
            {
                str=listStr[i-1].Split('|')[0];
            }
            // A caption equal to the previous entry's caption plus "@" continues that row's inputs
            // on a new line: x = 0 and m = -1, no button is made, and the inputs fill the full 300
            // width.
            if (strs[0].Equals(str + "@"))
            {
               x = 0;
               m = -1;
            }
            else
            {
                // With 7 or more parts the button is fixed at 90 wide, because 300 / (parts - 1)
                // would be 50 or less.
                if (strs.Length >= 7)
                {
                    x = 90;
                }
                // Rows with at least 5 parts and a caption of 5 or more characters also get a
                // 90-wide button to fit the caption.
                if (strs.Length >= 5 && strs[0].Length >= 5)
                {
                    x = 90;
                }
                if (null != go)
                {
                    // The button is cloned from the btn template into the row; its background and
                    // collider are resized to x by 30.
                    GameObject go1 = U3DUtils.Clone(go.gameObject, m_btn.gameObject);
                    if (null != go1)
                    {
                        if (null != go1.transform.Find("Background"))
                        {
                            UISprite us = go1.transform.Find("Background").GetComponent<UISprite>();
                            if (us != null)
                            {
                                us.width = x;
                                us.height = 30;
                                // Centering the button at x / 2 - 150 puts its left edge at -150,
                                // the start of the row.
                                go1.transform.localPosition = new Vector3(x / 2 - 150, 0, 0);
                            }
                        }
                        BoxCollider bc = go1.transform.GetComponent<BoxCollider>();
                        if (null != bc)
                        {
                            bc.size = new Vector3(x, 30, 0);
                        }
                        UILabel label = go1.transform.Find("Label").GetComponent<UILabel>();
                        if (null != label)
                        {
                            label.text = strs[0];
                        }
                        if (null != go1.transform.GetComponent<TMButton>())
                        {
                            // The handler captures this row's parts, so clicking calls AddOnClick
                            // with the same split strings that built the row.
                            go1.transform.GetComponent<TMButton>().MouseLeftButtonUp = delegate(GameObject s)
                            {
                                AddOnClick(strs);
                            };
                            listBtn.Add(go1.transform.GetComponent<TMButton>());
                        }
                    }
                }
            }
            // After subtracting the caption and the code, num is the number of input fields this
            // row gets.
            num -= 2;
            for (int j = 0; j < num; j++)
            {
                // addnum + 1 is the number of slots that share the 300 width: parts - 1 for a
                // normal row, or parts - 2 for an '@' row, whose inputs take the button's share.
                int addnum = m + num;
                if (null != go)
                {
                    GameObject go2 = U3DUtils.Clone(go.gameObject, m_Input.gameObject);
                    if (null != go2)
                    {
                        // The first input starts at x - 150, right where the button ends, and each
                        // following one is shifted by one slot width. For 9 parts: x = 90 and slot
                        // = 300 / 8 = 37, so inputs start at -60, -23, 14 and so on.
                        go2.transform.localPosition = new Vector3(x / 2 - 150 + x / 2 + j * 300 / (addnum + 1), 0, 0);
                        UISprite bg = go2.transform.Find("Background").GetComponent<UISprite>();
                        if (null != bg)
                        {
                            bg.width = 300 / (addnum + 1);
                            bg.height = 30;
                        }
                        UILabel la = go2.transform.Find("Label").GetComponent<UILabel>();
                        BoxCollider bc2 = go2.transform.GetComponent<BoxCollider>();
 
                        bc2.size = new Vector3(300 / (addnum + 1), 30, 0);
                        // The collider center is shifted by half a slot, so the clickable area
                        // begins at the input's own position and extends to the right.
                        bc2.center = new Vector3(150 / (addnum + 1), 0, 0);
                        if (null != bg)
                        {
                            la.lineWidth = 300 / (addnum + 1);
                            // The part after the code at the same offset becomes the field's
                            // starting text.
                            la.text = strs[j + 2];
                            // The label is registered under the row's code, so GetText for that
                            // code returns this field's current text, including fields on
                            // following '@' rows, which carry the same code.
                            AddText(int.Parse(strs[1]), la);
                        } 
                    }
                }
            }
        }
    }
    /// <summary>
    /// Setting this to false closes the window immediately. AddOnClick's closing Close call still
    /// runs afterwards, and that is harmless, because Close checks for a null timer.
    /// </summary>
    public bool showMenu
    {
        get
        {
            return m_showMenu;
        }
        set
        {
            m_showMenu = value;
            if (!m_showMenu)
            {
               Close();
            }
        }
    }

    /// <summary>
    /// Stops, disposes and clears the clock timer before the base close, so no tick runs against a
    /// closed panel; StartTimer creates a new one.
    /// </summary>
    public override void Close()
    {
        if (m_Timer != null)
        {
            m_Timer.Stop();
            m_Timer.Dispose();
            m_Timer = null;
        }
        base.Close();
    }

    /// <summary>
    /// Handles a row button: str is the row's split spec, and str[1] is parsed as the event code.
    /// Cases read the row's current input texts through GetText(code) and then act. Most cases fall
    /// through to Close at the end. Those that return (case 3 with no item, 409 without a main
    /// task, 501, 502, 503) leave the panel open. Codes with no case simply close the panel.
    /// </summary>
    public void AddOnClick(string[] str)
    {
        MUDebug.Log(str[0]);
        int evt = int.Parse(str[1]);
        switch (evt)
        {
            // Flips BattleSuccess and shows the battle-end screen with fixed sample values, so
            // each press alternates between the two results.
            case 2:
                BattleSuccess = !BattleSuccess;
                PlayZone.GetInstance().ShowBattleEndPart(BattleSuccess, 999, 5252525, 30000, 1200, 800, 200, 2, "2000,4,1,0,0,0,0|2003,3,1,0,0,0,0");
                break;
            // Looks for goods of category 0 with second argument 0, then 1. If neither lookup
            // finds anything, the method returns before the final Close, and the panel stays open.
            case 3:
                {
                    GoodsData goodsData = GoodsManager.GetGoodsDataByCatetoriy(Global.Data.roleData.GoodsDataList, 0, 0);
                    if (null == goodsData)
                    {
                        goodsData = GoodsManager.GetGoodsDataByCatetoriy(Global.Data.roleData.GoodsDataList, 0, 1);
                    }
                    if (null == goodsData)
                    {
                        return;
                    }
                }
                break;
            // Toggles a 3D model of the player, built from the current role data, that is shown
            // 100 units to the right under PlayZone. A second press destroys it and clears
            // RoleModal.
            case 5:
                if (null == RoleModal)
                {
                    RoleModal = U3DUtils.NEW<Modal3DShow>();
                    U3DUtils.AddChild(PlayZone.GetInstance().gameObject, RoleModal.gameObject, false, false);
                    RoleModal.transform.localPosition = new Vector3(100, 0, 0);
                    UIHelper.LoadRoleRes(RoleModal, Global.Data.roleData.Occupation, Global.Data.roleData.RoleSex, Global.Data.RoleName, Global.Data.roleData.GoodsDataList, null, Global.Data.roleData.MyWingData, Global.Data.roleData.RoleID, Global.Data.roleData.MyShieldData, Global.Data.roleData.RoleEquipPartDataDic, 1f, 0, null, 0, null, null);
                }
                else
                {
                    UnityEngine.Object.Destroy(RoleModal.gameObject);
                    RoleModal = null;
                }
                break;
            // With fewer than 4 skills a temporary skill is added at the next index, skillCount;
            // otherwise the skill bar is reset.
            case 6:
                {
                    int skillCount = Global.Data.roleData.SkillDataList.Count;
                    if (skillCount < 4)
                    {
                        PlayZone.GetInstance().GameCtrlBar.AddTempSkill(skillCount, 1);
                    }
                    else
                    {
                        PlayZone.GetInstance().GameCtrlBar.ResetSkillBar();
                    }
                }
                break;
            // Feeds random combat-power values, each from 0 to 99999 because the integer
            // Random.Range excludes its upper bound, to the power-change window. isOpen is checked
            // again after the open request, because opening may not take effect right away.
            case 7:
            case 10:
                {
                    int oldZhanLi = UnityEngine.Random.Range(0, 100000);
                    int newZhanLi = UnityEngine.Random.Range(0, 100000);
                    bool showNew = (oldZhanLi + newZhanLi) % 2 == 5;
                    ZhanDouLiUpLogic zhanLiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ZhanLiTiSheng) as ZhanDouLiUpLogic;
                    if (zhanLiLogic != null)
                    {
                        if (!zhanLiLogic.isOpen())
                        {
                            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_ZhanLiTiSheng, true, false, true, true, null);
                        }
                        if (zhanLiLogic.isOpen())
                        {
                            zhanLiLogic.ZhanLiChangeTo(oldZhanLi, showNew ? newZhanLi : -1);
                        }
                    }
                }
                break;
            // Reads the DiaoXiangPos integer array from the MapCode 6090 node of the new-player
            // copy scene config.
            case 9:
                {
                    XmlNodeData data = XmlDataManager.GetXmlData("Config/FreshPlayerCopySceneInfo.xml");
                    XmlNodeData nodeData = data.GetChildNode("MapCode", "6090");
                    XmlManager.GetXElementAttributeIntArray(nodeData, "DiaoXiangPos");
                }
                break;
            case 11:
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Normal, ShowGameInfoTypes.OnlyErr, TMLocalization.Get("STR_XIAYIBOGUAIWUSHUA5501"), 0, -1, -1, 0, 10000);
                break;
            // Same toggle as case 5, but it loads a wings model with fixed arguments instead of
            // the full role.
            case 12:
                if (null == RoleModal)
                {
                    RoleModal = U3DUtils.NEW<Modal3DShow>();
                    U3DUtils.AddChild(PlayZone.GetInstance().gameObject, RoleModal.gameObject, false, false);
                    RoleModal.transform.localPosition = new Vector3(100, 0, 0);
                    UIHelper.LoadWingsRes(RoleModal, 1010801, 100f, 0.005f, 0, false);
                }
                else
                {
                    UnityEngine.Object.Destroy(RoleModal.gameObject);
                    RoleModal = null;
                }
                break;
            // Opens a window, then logs texture, mesh, audio, animation and material memory in
            // megabytes, along with the Mono heap figures after a GC.Collect.
            case 13:
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FuLiItemZhiGou, true, false, true, true, null);
                    UnityEngine.Object[] textures = Resources.FindObjectsOfTypeAll(typeof(Texture));
                    double totalTextureSize = 0;
                    for (int i = 0; i < textures.Length; i++)
                    {
                        Texture texture = textures[i] as Texture;
                        int size = Profiler.GetRuntimeMemorySize(texture);
                        totalTextureSize += size;
                        // Integer division means only textures of at least 1 MB (1048576 bytes)
                        // are listed one by one; the total is a double and keeps fractions.
                        if (size / 1024 / 1024 >= 1)
                        {
                            MUDebug.Log("Texture object " + texture.name + " using: " + size / 1024 / 1024 + "M");
                        }
                    }
                    MUDebug.Log("TotalTextureSize:" + totalTextureSize / 1024 / 1024);
                    MUDebug.Log("totalMeshSize:" + GetTotalRuntimeMemorySize<Mesh>() / 1024 / 1024);
                    MUDebug.Log("totalAudioSize:" + GetTotalRuntimeMemorySize<AudioClip>() / 1024 / 1024);
                    MUDebug.Log("totalAnimationsSize:" + GetTotalRuntimeMemorySize<Animation>() / 1024 / 1024);
                    MUDebug.Log("totalMaterialSize:" + GetTotalRuntimeMemorySize<Material>() / 1024 / 1024);
                    GC.Collect();
                    MUDebug.Log("Mono used size" + Profiler.GetMonoUsedSize() / 1024f / 1024f + "M");
                    MUDebug.Log("Allocated Mono heap size" + Profiler.GetMonoHeapSize() / 1024f / 1024f + "M");
                }
                break;
            // Reads this row's single input as the new MoveSpeed.
            case 14:
                {
                    List<string> listStr = GetText(14);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写404");
                    }
                    MoveSpeed = Global.SafeConvertToFloat(listStr[0]);
                }
                break;
            // Reads the two inputs of row 15 as AddX and AddY; int.Parse throws on non-numeric
            // text.
            case 15:
                {
                    List<string> listStr = GetText(15);
                    if (listStr.Count != 2)
                    {
                        MUDebug.Log("错误编写404");
                    }
                    AddX = int.Parse(listStr[0]);
                    AddY = int.Parse(listStr[1]);
                }
                break;
            // Closes the menu and, after 3 seconds, shows the dungeon-pass window with fixed
            // sample scores and four reward ids captured by the closure.
            case 201:
                {
                    showMenu = false;
                    FuBenTongGuanData fuBenTongGuanData = new FuBenTongGuanData();
                    fuBenTongGuanData.FuBenID = 1;
                    fuBenTongGuanData.TotalScore = 1950;
                    fuBenTongGuanData.KillNum = 35;
                    fuBenTongGuanData.KillScore = 1750;
                    fuBenTongGuanData.MaxKillScore = 1750;
                    fuBenTongGuanData.UsedSecs = 540;
                    fuBenTongGuanData.TimeScore = 240;
                    fuBenTongGuanData.MaxTimeScore = 300;
                    fuBenTongGuanData.DieCount = 9;
                    fuBenTongGuanData.DieScore = 50;
                    fuBenTongGuanData.MaxDieScore = 500;
                    fuBenTongGuanData.AwardExp = 120000;
                    fuBenTongGuanData.AwardJinBi = 600000;
                    fuBenTongGuanData.GoodsIDList = new List<int>() { 2000, 2001, 2002, 2003 };
                    UIHelper.DelayInvoke(3f, delegate(object sender, EventArgs args)
                    {
                        PlayZone.GetInstance().ShowFuBenPassWindow(fuBenTongGuanData, null);
                    });
                }
                break;
            // These codes only close the menu.
            case 202:
            case 207:
            case 210:
                showMenu = false;
                break;
            case 203:
                showMenu = false;
                PlayZone.GetInstance().ShowTaskPart(0, 0, 0, 0, false, 0);
                break;
            // Stores the four inputs (suit id, level, appearance level, color level) in
            // TestGUIData. It then sends an -addid command for each configured good whose SuitID
            // matches and whose occupation is valid for the player.
            case 204:
                {
                    List<string> listStr = GetText(204);
                    if (listStr.Count != 4)
                    {
                        MUDebug.Log("错误编写404");
                    }
                    TestGUIData.SuitID = listStr[0];
                    TestGUIData.GoodsLevel = listStr[1];
                    TestGUIData.GoodsAppLev = listStr[2];
                    TestGUIData.SuitColorLevel = listStr[3];
                    foreach (KeyValuePair<int, GoodVO> pair in ConfigVO<GoodVO>.Instance.GetData())
                    {
                        GoodVO goodVO = pair.Value;
                        if (goodVO.SuitID == LibExt.SafeToInt32(TestGUIData.SuitID, 0) && (int)goodVO.ToOccupation >= 0 && Global.ValidOccupation(goodVO.ToOccupation, Occupation.None))
                        {
                            // The last argument is a bit mask with the lowest n bits set: color
                            // level 3 gives (1 << 3) - 1 = 7, binary 111.
                            string cmd = string.Format("-addid {0} {1} 1 0 {2} {3} 1 {4}", Global.FormatZoneRoleName(Global.Data.roleData), goodVO.ID, TestGUIData.GoodsLevel, TestGUIData.GoodsAppLev, (1 << LibExt.SafeToInt32(TestGUIData.SuitColorLevel, 0)) - 1);
                            GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                        }
                    }
                }
                break;
            // Sets the completed main task to int.MaxValue and raises the VIP level by one up to
            // 12. Pressing again at 12 resets it to 0 and clears IsVIP. The change is only made to
            // the client data, and the new level is shown in a hint.
            case 205:
                showMenu = false;
                Global.Data.roleData.CompletedMainTaskID = int.MaxValue;
                if (Global.Data.roleData.VIPLevel < 12)
                {
                    Global.Data.roleData.VIPLevel++;
                    Global.Data.roleData.IsVIP = 1;
                }
                else
                {
                    Global.Data.roleData.VIPLevel = 0;
                    Global.Data.roleData.IsVIP = 0;
                }
                Super.HintMainText(TMLocalization.Get("STR_KEHUDUANXUNIGUI461") + Global.Data.roleData.VIPLevel, 0, MainHintLogic.HintIconType.Goods, -1, -1);
                break;
            // Sends an -addid command for each of the three fixed goods ids that the player can
            // currently use.
            case 208:
                foreach (int goodsID in new int[] { 1005002, 1015002, 1025402 })
                {
                    if (GoodsManager.CanUseGoods(goodsID, false, true, true, null))
                    {
                        string cmd = string.Format("-addid {0} {1} 1 0 10 10 1 131071", Global.FormatZoneRoleName(Global.Data.roleData), goodsID);
                        GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                    }
                }
                break;
            case 209:
                showMenu = false;
                Global.Data.GameScene.OnLeaderInjured(0, 127d, -1);
                break;
            // Adds a copy of the player as another role: the id comes from Global.GetMyTimer, and
            // the position is shifted by Random.Next(-600, 600) and Next(-350, 350), whose upper
            // bounds are exclusive.
            case 211:
                {
                    RoleData roleData = (RoleData)Global.Data.roleData.Clone();
                    roleData.RoleID = Global.GetMyTimer();
                    System.Random random = new System.Random();
                    roleData.PosX += random.Next(-600, 600);
                    roleData.PosY += random.Next(-350, 350);
                    Global.Data.OtherRoles.Add(roleData.RoleID, roleData);
                    Global.Data.GameScene.AddRoleToLoadingList(roleData, roleData.PosX, roleData.PosY, roleData.RoleDirection, false);
                }
                break;
            case 212:
                showMenu = false;
                SystemHelpPart.Countdown(3, null, false);
                break;
            // Toggles the FPSCounter on the main camera, if one is attached.
            case 213:
                {
                    showMenu = false;
                    FPSCounter fpsCounter = Global.MainCamera.GetComponent<FPSCounter>();
                    if (null != fpsCounter)
                    {
                        fpsCounter.enabled = !fpsCounter.enabled;
                    }
                }
                break;
            // Expects inputs platform ("qq" or "wx"), device ("a" or "i") and ';'-separated ids,
            // compared case-insensitively. An unknown value shows a hint and leaves that field
            // unset, and the request is serialized and sent in either case.
            case 214:
                {
                    showMenu = false;
                    List<string> listStr = GetText(214);
                    List<string> ids = new List<string>(listStr[2].Split(';'));
                    QWFriendRequire require = new QWFriendRequire();
                    if (string.Equals(listStr[0], "qq", StringComparison.OrdinalIgnoreCase))
                    {
                        require.QWType = "2";
                    }
                    else if (string.Equals(listStr[0], "wx", StringComparison.OrdinalIgnoreCase))
                    {
                        require.QWType = "1";
                    }
                    else
                    {
                        Super.HintMainText(TMLocalization.Get("STR_CANSHUCUOWU6940"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    }
                    if (string.Equals(listStr[1], "a", StringComparison.OrdinalIgnoreCase))
                    {
                        require.IosAndroid = "1";
                    }
                    else if (string.Equals(listStr[1], "i", StringComparison.OrdinalIgnoreCase))
                    {
                        require.IosAndroid = "0";
                    }
                    else
                    {
                        Super.HintMainText(TMLocalization.Get("STR_CANSHUCUOWU6941"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                    }
                    require.ids = ids;
                    byte[] bytes = DataHelperEx.ObjectToBytes<QWFriendRequire>(require);
                    GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_QW_REQUIRE_FRIENDS, bytes);
                }
                break;
            case 301:
                GameInstance.Game.PingTimeOut();
                break;
            // Casts a ray from the main camera through every 30th pixel of the screen and records
            // each hit's x and z as an offset from the leader. Duplicates are skipped, and the
            // points are sorted by Manhattan distance |X| + |Y| from the leader before being
            // written as "{x,y}," text.
            case 303:
                {
                    int leaderX = (int)LeaderInfo.LeaderPos.x;
                    int leaderY = (int)LeaderInfo.LeaderPos.y;
                    List<AldaRix.Drawing.Point> points = new List<AldaRix.Drawing.Point>();
                    Camera camera = Global.MainCamera;
                    if (null != camera)
                    {
                        for (int x = 0; x < Screen.width; x += 30)
                        {
                            for (int y = 0; y < Screen.height; y += 30)
                            {
                                Ray ray = camera.ScreenPointToRay(new Vector3(x, y));
                                RaycastHit hit;
                                if (Physics.Raycast(ray, out hit, float.PositiveInfinity))
                                {
                                    AldaRix.Drawing.Point point = new AldaRix.Drawing.Point((int)hit.point.x - leaderX, (int)hit.point.z - leaderY);
                                    if (!points.Contains(point))
                                    {
                                        points.Add(point);
                                    }
                                }
                            }
                        }
                        // The comparison returns a negative value when first is closer, so the
                        // points come out ordered from nearest to farthest.
                        points.Sort(delegate(AldaRix.Drawing.Point first, AldaRix.Drawing.Point second)
                        {
                            return Mathf.Abs(first.X) + Mathf.Abs(first.Y) - Mathf.Abs(second.X) - Mathf.Abs(second.Y);
                        });
                        StringBuilder sb = new StringBuilder();
                        foreach (AldaRix.Drawing.Point point in points)
                        {
                            sb.AppendFormat("{{{0},{1}}},", point.X, point.Y);
                        }
                    }
                }
                break;
            // Joins the ids of all carried goods with commas, for example "12,15,20", and requests
            // a one-key quick sale with type 2 and then type 1.
            case 304:
                {
                    string goodsIds = string.Empty;
                    for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
                    {
                        GoodsData goodsData = Global.Data.roleData.GoodsDataList[i];
                        if (goodsIds.Length > 0)
                        {
                            goodsIds += ",";
                        }
                        goodsIds += goodsData.Id;
                    }
                    GameInstance.Game.SpriteOneKeyQuickSaleOut(2, goodsIds, 1);
                    GameInstance.Game.SpriteOneKeyQuickSaleOut(1, goodsIds, 1);
                }
                break;
            // Swaps the current screen resolution with the one stored in TestGUIData, so pressing
            // again switches back.
            case 305:
                {
                    int width = Screen.width;
                    int height = Screen.height;
                    Screen.SetResolution(TestGUIData.ScreenWidth, TestGUIData.ScreenHeight, true);
                    TestGUIData.ScreenWidth = width;
                    TestGUIData.ScreenHeight = height;
                }
                break;
            case 306:
                TencentPluginMgr.ShowGZone(null);
                break;
            case 315:
                GamePandora.Instance.OpenPandoraTestUI();
                break;
            // A positive plot id from the single input triggers that task plot; 0, or text that is
            // not a number, does nothing.
            case 401:
                {
                    List<string> listStr = GetText(401);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写401");
                    }
                    int plotID = LibExt.SafeToInt32(listStr[0], 0);
                    if (plotID > 0)
                    {
                        PlayZone.GetInstance().TriggerTaskPlotByID(plotID);
                    }
                }
                break;
            // Sets the active help id from the input and shows its hint.
            case 402:
                {
                    List<string> listStr = GetText(402);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写402");
                    }
                    SystemHelpMgr.ActiveHelpID = LibExt.SafeToInt32(listStr[0], 0);
                    SystemHelpMgr.ShowHint(SystemHelpMgr.ActiveHelpID, 2);
                }
                break;
            case 403:
                {
                    List<string> listStr = GetText(403);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写403");
                    }
                    GongnengYugaoMgr.ReadyFlyingImgAnimation(PlayZone.GetInstance().Root, LibExt.SafeToInt32(listStr[0], 0), true);
                }
                break;
            // Sends -setviplev for the player with the input value.
            case 404:
                {
                    showMenu = false;
                    List<string> listStr = GetText(404);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写404");
                    }
                    string cmd = string.Format("-setviplev {0} {1}", Global.FormatZoneRoleName(Global.Data.roleData), listStr[0]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
                break;
            case 405:
                {
                    List<string> listStr = GetText(405);
                    if (listStr.Count != 2)
                    {
                        MUDebug.Log("错误编写405");
                    }
                    string cmd = string.Format("-summon {0} {1}", listStr[0], listStr[1]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
                break;
            // Reads three inputs. The command puts the second input before the first, and the
            // third is appended only when it is not blank.
            case 406:
                {
                    List<string> listStr = GetText(406);
                    string cmd;
                    if (string.IsNullOrEmpty(listStr[2].Trim()))
                    {
                        cmd = string.Format("-setlev {0} {1} {2}", Global.FormatZoneRoleName(Global.Data.roleData), listStr[1], listStr[0]);
                    }
                    else
                    {
                        cmd = string.Format("-setlev {0} {1} {2} {3}", Global.FormatZoneRoleName(Global.Data.roleData), listStr[1], listStr[0], listStr[2]);
                    }
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
                break;
            // Sends -addexp with the input amount, unless the input is empty.
            case 407:
                {
                    showMenu = false;
                    List<string> listStr = GetText(407);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写407");
                    }
                    if (!string.IsNullOrEmpty(listStr[0]))
                    {
                        string cmd = string.Format("-addexp {0} {1}", Global.FormatZoneRoleName(Global.Data.roleData), listStr[0]);
                        GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                    }
                }
                break;
            // Adds the experience needed to reach the target level, counting from the current
            // level and experience. Each level's requirement is scaled by the proportion for the
            // player's ChangeLifeCount when one is configured. The total is sent in chunks: one
            // -addexp is sent after any level needing more than 1e9, and another at the last
            // level, after which the sum restarts at 0.
            case 408:
                {
                    showMenu = false;
                    List<string> listStr = GetText(408);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写408");
                    }
                    double exp = 0;
                    int targetLevel = AldaRix.GameEngine.Common.ConvertExt.SafeConvertToInt32(listStr[0]);
                    for (int level = Global.Data.roleData.Level; level < targetLevel; level++)
                    {
                        // The cost of going from level to level + 1 is taken from
                        // LevelUpExperienceList[level + 1].
                        double levelExp = Global.Data.LevelUpExperienceList[level + 1];
                        double proportion = 0;
                        if (Global.Data.LevelUpExpProportionList.TryGetValue(Global.Data.roleData.ChangeLifeCount, out proportion))
                        {
                            levelExp *= proportion;
                        }
                        if (level == Global.Data.roleData.Level)
                        {
                            // On the first step the experience already held is subtracted. For
                            // example, level 10 with 300 of a 1000 requirement gives 700, and the
                            // following levels add their full cost.
                            exp = levelExp - Global.Data.roleData.Experience;
                        }
                        else
                        {
                            exp += levelExp;
                        }
                        if (levelExp > 1e9 || level == targetLevel - 1)
                        {
                            string cmd = string.Format("-addexp {0} {1}", Global.FormatZoneRoleName(Global.Data.roleData), (long)exp);
                            GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                            exp = 0;
                        }
                    }
                }
                break;
            // Input 0 clears duplicate main tasks. A target at or beyond the current main task is
            // recorded in nSetToTaskID, and the current task is completed after 0.5 seconds. A
            // smaller target completes the current task right away.
            case 409:
                {
                    List<string> listStr = GetText(409);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写409");
                    }
                    int taskID = LibExt.SafeToInt32(listStr[0], 0);
                    TaskVO mainTask = TaskUILogic.GetMainTaskVO(TaskClasses.Main);
                    if (mainTask == null)
                    {
                        Super.HintMainText("MainTask is Null!", 0, MainHintLogic.HintIconType.Goods, -1, -1);
                        return;
                    }
                    int currentTask = mainTask.ID;
                    if (taskID == 0)
                    {
                        PlayZone.GetInstance().ClearDupMainTask();
                    }
                    else if (currentTask <= taskID)
                    {
                        PlayZone.GetInstance().nSetToTaskID = taskID;
                        UIHelper.DelayInvoke(0.5f, delegate(object sender, EventArgs args)
                        {
                            PlayZone.GetInstance().SetTaskToComplete(currentTask);
                        });
                    }
                    else
                    {
                        PlayZone.GetInstance().SetTaskToComplete(currentTask);
                    }
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANRENWUHAO462") + currentTask, 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                break;
            // Sends -setmaintask with the input task id.
            case 410:
                {
                    showMenu = false;
                    List<string> listStr = GetText(410);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写410");
                    }
                    string cmd = string.Format("-setmaintask {0} {1}", Global.FormatZoneRoleName(Global.Data.roleData), listStr[0]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
                break;
            case 411:
                {
                    List<string> listStr = GetText(411);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写411");
                    }
                    string cmd = string.Format("-follow {0}", listStr[0]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
                break;
            // Simulates clicking an NPC: the role id is the input id plus a fixed offset, and the
            // extension id is the plain input id.
            case 412:
                {
                    showMenu = false;
                    List<string> listStr = GetText(412);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写412");
                    }
                    PlayZone playZone = PlayZone.GetInstance();
                    SpriteNotifyEventArgs notifyArgs = new SpriteNotifyEventArgs();
                    notifyArgs.RoleID = LibExt.SafeToInt32(listStr[0], 0) + 2130706432;
                    notifyArgs.ExtensionID = LibExt.SafeToInt32(listStr[0], 0);
                    notifyArgs.SpriteType = GSpriteTypes.NPC;
                    playZone.ProcessNpcClickOnStart(notifyArgs);
                }
                break;
            // Requests decoration effect id at the leader's x and z position, scaled by 100.
            case 413:
                {
                    showMenu = false;
                    List<string> listStr = GetText(413);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写413");
                    }
                    Global.GetDecoration(LibExt.SafeToInt32(listStr[0], 0), new AldaRix.Drawing.Point((int)(LeaderInfo.LeaderPos.x * 100f), (int)(LeaderInfo.LeaderPos.z * 100f)));
                }
                break;
            case 414:
                {
                    showMenu = false;
                    List<string> listStr = GetText(414);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写414");
                    }
                    string cmd = string.Format("-substrong {0} {1}", Global.FormatZoneRoleName(Global.Data.roleData), listStr[0]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
                break;
            // The first input must be a TCPGameServerCmds value and the second is sent as its
            // content, through Debug_SendMessage.
            case 415:
                {
                    showMenu = false;
                    List<string> listStr = GetText(415);
                    if (listStr.Count != 2)
                    {
                        MUDebug.Log("错误编写415");
                    }
                    Debug_SendMessage(int.Parse(listStr[0]), listStr[1]);
                }
                break;
            // Advances the money type, wrapping 7 back to 0, and shows its name on the first
            // page-two button. It returns so that the panel stays open and shows the new caption.
            case 501:
                t_paramIndex = moneyTypeIndexes.Length <= 0 ? t_paramIndex + 1 : (t_paramIndex + 1) % moneyTypeIndexes.Length;
                m_Btnlist2_2[0].Text = moneyTypeNames[t_paramIndex];
                return;
            // Sends the single input value for the selected money type: index 7 uses -addzhangong,
            // index 1 uses -zjd, and the others use -modifyparams with
            // moneyTypeIndexes[t_paramIndex] (index 2 sends parameter 5). The input is read from
            // the fields registered under 501. The method returns, so the panel stays open.
            case 502:
                {
                    List<string> listStr = GetText(501);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写502");
                    }
                    string value = listStr[0];
                    string cmd;
                    if (t_paramIndex == 7)
                    {
                        cmd = string.Format("-addzhangong {0} 0 {1}", value, value);
                    }
                    else if (t_paramIndex == 1)
                    {
                        cmd = string.Format("-zjd {0}", value);
                    }
                    else
                    {
                        cmd = string.Format("-modifyparams {0} {1} {2}", Global.FormatZoneRoleName(Global.Data.roleData), moneyTypeIndexes[t_paramIndex], value);
                    }
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
                return;
            // Stores the seven goods fields in TestGUIData and asks PlayZone for the item.
            // Non-numeric text becomes 0 through SafeToInt32, and the panel stays open.
            case 503:
                {
                    List<string> listStr = GetText(503);
                    if (listStr.Count != 7)
                    {
                        MUDebug.Log("错误编写503");
                    }
                    TestGUIData.GoodsID = listStr[0];
                    TestGUIData.GoodsCount = listStr[1];
                    TestGUIData.GoodsBind = listStr[2];
                    TestGUIData.GoodsLevel = listStr[3];
                    TestGUIData.GoodsAppLev = listStr[4];
                    TestGUIData.GoodsLuck = listStr[5];
                    TestGUIData.GoodsExcelence = listStr[6];
                    PlayZone.GetInstance().GMGetGoodsByID(LibExt.SafeToInt32(TestGUIData.GoodsID, 0), LibExt.SafeToInt32(TestGUIData.GoodsCount, 0), LibExt.SafeToInt32(TestGUIData.GoodsBind, 0), LibExt.SafeToInt32(TestGUIData.GoodsLevel, 0), LibExt.SafeToInt32(TestGUIData.GoodsAppLev, 0), LibExt.SafeToInt32(TestGUIData.GoodsLuck, 0), LibExt.SafeToInt32(TestGUIData.GoodsExcelence, 0));
                }
                return;
            case 504:
                {
                    List<string> listStr = GetText(504);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写504");
                    }
                    string cmd = string.Format("-addyl {0} {1}", Global.FormatZoneRoleName(Global.Data.roleData), listStr[0]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
                break;
            case 505:
                {
                    List<string> listStr = GetText(505);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写505");
                    }
                    string cmd = string.Format("-addmoney {0} {1}", Global.FormatZoneRoleName(Global.Data.roleData), listStr[0]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
                break;
            case 506:
                {
                    List<string> listStr = GetText(506);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写506");
                    }
                    string cmd = string.Format("-adddj {0} {1}", Global.FormatZoneRoleName(Global.Data.roleData), listStr[0]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
                break;
            case 507:
                {
                    List<string> listStr = GetText(507);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写507");
                    }
                    string cmd = string.Format("-addgold {0} {1}", Global.FormatZoneRoleName(Global.Data.roleData), listStr[0]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
                break;
            case 508:
                {
                    List<string> listStr = GetText(508);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写508");
                    }
                    string cmd = string.Format("-modifyparams {0} 5 {1}", Global.FormatZoneRoleName(Global.Data.roleData), listStr[0]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
                break;
            case 509:
                {
                    List<string> listStr = GetText(509);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写509");
                    }
                    string cmd = string.Format("-addxh {0} {1}", Global.FormatZoneRoleName(Global.Data.roleData), listStr[0]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, cmd, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
                break;
            // A second input of 0 or less enters the dungeon by id; otherwise the dungeon id and
            // the second value are sent through the notify call.
            case 510:
                {
                    List<string> listStr = GetText(510);
                    if (listStr.Count != 2)
                    {
                        MUDebug.Log("错误编写510");
                    }
                    if (LibExt.SafeToInt32(listStr[1], 0) <= 0)
                    {
                        GameInstance.Game.SpriteEnterFuBen(LibExt.SafeToInt32(listStr[0], 0), true);
                    }
                    else
                    {
                        GameInstance.Game.SpriteNotifyEnterFuBen(int.Parse(listStr[0]), int.Parse(listStr[1]));
                    }
                }
                break;
            // Prints the ids of every configured good whose title contains the input text, the
            // match count, and the elapsed milliseconds, since one tick is 100 ns and 10000 ticks
            // make 1 ms.
            case 511:
                {
                    List<string> listStr = GetText(511);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写511");
                    }
                    long startTicks = DateTime.Now.Ticks;
                    StringBuilder sb = new StringBuilder();
                    int count = 0;
                    foreach (KeyValuePair<int, GoodVO> pair in ConfigVO<GoodVO>.Instance.GetData())
                    {
                        if (pair.Value.Title.IndexOf(listStr[0]) >= 0)
                        {
                            count++;
                            sb.Append(pair.Key);
                            sb.Append(",");
                        }
                    }
                    MonoBehaviour.print(sb.ToString().TrimEnd() + "    " + count + "    " + (DateTime.Now.Ticks - startTicks) / 10000);
                }
                break;
            // Stores the five market filter inputs and sends them joined by '$' with an empty
            // sixth part, for example "1$2$3$4$5$".
            case 512:
                {
                    showMenu = false;
                    List<string> listStr = GetText(512);
                    if (listStr.Count != 5)
                    {
                        MUDebug.Log("错误编写512");
                    }
                    TestGUIData.SaleType = listStr[0];
                    TestGUIData.SaleID = listStr[1];
                    TestGUIData.SaleMoney = listStr[2];
                    TestGUIData.SaleColor = listStr[3];
                    TestGUIData.SaleDesc = listStr[4];
                    GameInstance.Game.SpriteMarketGoodsList2(3, string.Format("{0}${1}${2}${3}${4}${5}", TestGUIData.SaleType, TestGUIData.SaleID, TestGUIData.SaleMoney, TestGUIData.SaleColor, TestGUIData.SaleDesc, string.Empty), 0, 4);
                }
                break;
            case 513:
                {
                    List<string> listStr = GetText(513);
                    if (listStr.Count != 3)
                    {
                        MUDebug.Log("错误编写513");
                    }
                    GameInstance.Game.ChengZhanJingJia(int.Parse(listStr[0]), int.Parse(listStr[1]), int.Parse(listStr[2]));
                }
                break;
            case 514:
                GameInstance.Game.GetChengZhanDailyAwards();
                break;
            case 515:
                GameInstance.Game.LuoLanChengZhan(0);
                break;
            case 516:
                {
                    List<string> listStr = GetText(516);
                    if (listStr.Count != 6)
                    {
                        MUDebug.Log("错误编写516");
                    }
                    PlayZone.GetInstance().GMGetEquipByID(LibExt.SafeToInt32(listStr[0], 0), LibExt.SafeToInt32(listStr[1], 0), LibExt.SafeToInt32(listStr[2], 0), LibExt.SafeToInt32(listStr[3], 0), LibExt.SafeToInt32(listStr[4], 0), LibExt.SafeToInt32(listStr[5], 0));
                }
                break;
            // A first input of 0 or more sets that single light curtain to the second value; a
            // negative first input sets every light curtain.
            case 601: 
                {
                    List<string> listStr = GetText(601);
                    if (listStr.Count != 2)
                    {
                        MUDebug.Log("错误编写601");
                    }
                    int num = LibExt.SafeToInt32(listStr[0], 0);
                    if (num >= 0)
                    {
                        Global.Data.GameScene.SetGuangMuState(num, int.Parse(listStr[1]), true);
                    }
                    else
                    {
                        Global.Data.GameScene.SetGuangMuStateAll(int.Parse(listStr[1]));
                    }
                }
                break;
            case 602:
                {
                    List<string> listStr = GetText(602);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写602");
                    }
                    // Sends the same count for activity types 1 and 2, as two separate commands.
                    for (int i = 1; i <= 2; i++)
                    {
                        string str1 = string.Format("-sethdnum {0} {1} {2}", Global.FormatZoneRoleName(Global.Data.roleData), i, listStr[0]);
                        GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, str1, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                    }  
                }
                break;
            case 603:
                {
                    showMenu = false;
                    List<string> listStr = GetText(603);
                    if (listStr.Count != 2)
                    {
                        MUDebug.Log("错误编写603");
                    }
                    string str1 = string.Format("-setfbnum {0} {1} {2}", Global.FormatZoneRoleName(Global.Data.roleData), listStr[0], listStr[1]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, str1, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
                break;
            case 604:
                {
                    List<string> listStr = GetText(604);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写604");
                    }
                    string str1 = string.Format("-testdata 2 {0}", listStr[0]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, str1, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                } 
                break;
            case 605:
                {
                    List<string> listStr = GetText(605);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写605");
                    }
                    string str1 = string.Format("-testproc {0} {1}", TestGUIData.TP_ProcID, listStr[0]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, str1, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
                break;
            case 606:
                {
                    GameInstance.Game.GetLuoLanChengZhuInfo();
                }
                break;
            case 607:
                {
                    List<string> listStr = GetText(607);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写607");
                    }
                    string str1 = string.Format("-addyuansufenmo {0}", listStr[0]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, str1, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
            break;
            // Opens the share panel and sets it up for one share type; this assumes the panel
            // instance exists once the open request returns.
            case 609:
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindow_SharePanel, true, false, true, true, null);
                    SharePanelUILogic sharePanel = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SharePanel) as SharePanelUILogic;
                    sharePanel.InitPanelData(ShareType.ShareType_ChiSeYaoSai, string.Empty);
                }
                break;
            // Changes the map code in the session role data and moves the leader to the given
            // point on the client side only; nothing is sent to the server here.
            case 610:
                {
                    List<string> listStr = GetText(610);
                    if (listStr.Count != 3)
                    {
                        MUDebug.Log("错误编写610");
                    }
                    GameInstance.Game.CurrentSession.roleData.MapCode = LibExt.SafeToInt32(listStr[0], 0);
                    GSprite leader = Global.Data.GameScene.Leader;
                    leader.Coordinate = new AldaRix.Drawing.Point(LibExt.SafeToInt32(listStr[1], 0), LibExt.SafeToInt32(listStr[2], 0));
                } 
                break;
            case 611:
                {
                    List<string> listStr = GetText(611);
                    if (listStr.Count != 2)
                    {
                        MUDebug.Log("错误编写611");
                    }
                    string str1 = string.Format("-setpkv {0} {1} {2}", Global.FormatZoneRoleName(Global.Data.roleData), listStr[0], listStr[1]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, str1, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                } 
                break;
            // Sets up the share panel for the alliance-leader share, but only when the panel is
            // already open and the player is in a faction with BHZhiWu equal to 1.
            case 612:
                SharePanelUILogic sharePanelUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_SharePanel) as SharePanelUILogic;
                if (sharePanelUILogic != null && sharePanelUILogic.isOpen())
                {
                    if (Global.Data.roleData.Faction > 0 && Global.Data.roleData.BHZhiWu == 1)
                    {
                        sharePanelUILogic.InitPanelData(ShareType.ShareType_LuoLanMengZhu, Global.Data.roleData.BHName);
                    }
                }
                break;
            case 613:
                PlayZone.GetInstance().ShowUI(ChuanQiUI.TaskPart, 0);
                break;
            case 614:
                {
                    List<string> listStr = GetText(614);
                    if (listStr.Count != 2)
                    {
                        MUDebug.Log("错误编写614");
                    }
                    string str1 = string.Format("-toubao {0} {1}", listStr[0], listStr[1]);
                    GameInstance.Game.SpriteSendChat(0, string.Empty, string.Empty, str1, ChatType.TextOrSymbol, Server.Data.ChatMsgState.Normal);
                }
                break;
            // Sends -toubao with the two inputs, without the player's name.
            case 615:
                {
                    List<string> listStr = GetText(615);
                    if (listStr.Count != 1)
                    {
                        MUDebug.Log("错误编写615");
                    }
                    string content = listStr[0];
                    string title = TMLocalization.Get("STR_MENGZHUFAQILIAOJI114");
                    string message = TMLocalization.Get("STR_CESHIXIAOXI334");
                    // Sends the input text as a group message. The callback logs the outcome: a
                    // null response, a request error, an empty body, or the "ret" field of the
                    // decoded JSON, where 0 means success and anything else logs "msg".
                    TencentPluginMgr.QQSendMsgToGroup(content, title, message, delegate (WWW www)
                    {
                        if (www == null)
                        {
                            MUDebug.LogError("群消息 www 为null");
                            return;
                        }
                        if (!string.IsNullOrEmpty(www.error))
                        {
                            MUDebug.LogError("群消息www error ：" + www.error);
                            return;

                        }
                        if (string.IsNullOrEmpty(www.text))
                        {
                            MUDebug.LogError("群消息www text 为null");
                            return;
                        }
                        MUDebug.LogError("群消息www text 为" + www.text);
                        System.Collections.Hashtable table = MUJson.jsonDecode(www.text) as System.Collections.Hashtable;
                        int ret = (int)table["ret"];
                        if (ret == 0)
                        {
                            MUDebug.LogError("群消息 发送成功");
                        }
                        else
                        {
                            MUDebug.LogError("群消息 发送失败：" + table["msg"]);
                            return;

                        }
                    });
                }
                break;
        }
        // Reached by every case that breaks, as well as by codes that have no case.
        Close();
    }

    /// <summary>
    /// Adds up the Profiler runtime size, in bytes, of every loaded object of type T, including
    /// objects that are not in the scene.
    /// </summary>
    private static double GetTotalRuntimeMemorySize<T>() where T : UnityEngine.Object
    {
        double total = 0;
        foreach (T obj in Resources.FindObjectsOfTypeAll<T>())
        {
            total += Profiler.GetRuntimeMemorySize(obj);
        }
        return total;
    }

    /// <summary>
    /// Copies the current global flags into the toggles and then installs click handlers that write
    /// each toggle's value back. The values are copied first so that the handlers start from the
    /// real state.
    /// </summary>
    public void CheCkAdd()
    {
        m_AnQuanToggle.value = DebugInfo.Instance.ShowAnQuanQu;
        m_ZhangAiToggle.value = TestGUIData.ShowZuDang;
        m_CeShiToggle.value = Global.g_bIsYaoQingCeShi;
        m_TipToggle.value = Global.g_bIsTipsShowCuiHuiBtn;
        m_GeZiToggle.value = TestGUIData.ShowZhouWei;
        UIEventListener.Get(m_AnQuanToggle.gameObject).onClick = delegate(GameObject s)
        {
            DebugInfo.Instance.ShowAnQuanQu = m_AnQuanToggle.value;
        };
        UIEventListener.Get(m_ZhangAiToggle.gameObject).onClick = delegate(GameObject s)
        {
            TestGUIData.ShowZuDang = m_ZhangAiToggle.value;
            MUDebug.Log(m_ZhangAiToggle.value);
        };
        UIEventListener.Get(m_CeShiToggle.gameObject).onClick = delegate(GameObject s)
        {
            Global.g_bIsYaoQingCeShi = m_CeShiToggle.value;
        };
        UIEventListener.Get(m_TipToggle.gameObject).onClick = delegate(GameObject s)
        {
            Global.g_bIsTipsShowCuiHuiBtn = m_TipToggle.value;
        };
        UIEventListener.Get(m_GeZiToggle.gameObject).onClick = delegate(GameObject s)
        {
            TestGUIData.ShowZhouWei = m_GeZiToggle.value;
        };
        // The first clicks try to fill the labels through AddLab3 and return. Once filled, each
        // click shows or hides all six labels together.
        UIEventListener.Get(m_ShuXingToggle.gameObject).onClick = delegate(GameObject s)
        {
            if (m_AddList3Bool)
            {
                AddLab3();
                return;
            }
            if (m_ShuXingBool)
            {
                for (int i = 0; i < m_listShuXing.Count; i++)
                {
                    NGUITools.SetActive(m_listShuXing[i].gameObject, false);
                }
                m_ShuXingBool = false;
            }
            else
            {
                for (int i = 0; i < m_listShuXing.Count; i++)
                {
                    NGUITools.SetActive(m_listShuXing[i].gameObject, true);
                }
                m_ShuXingBool = true;
            }
        };
        // The toggle is on when the player's life is 0. Clicking sets life to 0 or back to maximum
        // and refreshes the leader's life display.
        m_DisableMoveToggle.value = Global.Data.roleData.LifeV == 0;
        UIEventListener.Get(m_DisableMoveToggle.gameObject).onClick = delegate(GameObject s)
        {
            if (m_DisableMoveToggle.value)
            {
                Global.Data.roleData.LifeV = 0;
            }
            else
            {
                Global.Data.roleData.LifeV = Global.Data.roleData.MaxLifeV;
            }
            RoleInfoManager.Instance.UpdateRoleLife(PlayZone.GetInstance().scene.Leader, true);
        };
    }
    /// <summary>
    /// Fills the first label with a header and one property name per value in Props_VArray[0], for
    /// as many names as ExtPropIndexChineseNames has. The following labels each get one title with
    /// its values. Nothing changes until both Titles and VArray have entries.
    /// </summary>
    public void AddLab3()
    {
        if (TestGUIData.Props_Titles.Count > 0 && TestGUIData.Props_VArray.Count > 0)
        {
            m_AddList3Bool = false;
           string ss = TMLocalization.Get("STR_LAIYUAN6943") + Environment.NewLine;
            // Names are added up to the length of the first value array, so that each name lines
            // up with a value row in the other labels.
            for (int m = 0; m < TestGUIData.Props_VArray[0].Length; m++)
            {
                if (m < ExtPropIndexes.ExtPropIndexChineseNames.Length)
                {
                    ss += ExtPropIndexes.ExtPropIndexChineseNames[m] + Environment.NewLine;
                }
                m_listShuXing[0].text = ss;
            }
            for (int i = 0; i < TestGUIData.Props_Titles.Count;i++ )
            {               
                string str =  TestGUIData.Props_Titles[i] + Environment.NewLine;
                
                for (int j = 0; j < TestGUIData.Props_VArray[i].Length; j++)
                {
                    // "0.#####" prints up to five decimals without trailing zeros: 1.5 stays "1.5"
                    // and 2.0 becomes "2".
                    str += TestGUIData.Props_VArray[i][j].ToString("0.#####") + Environment.NewLine;
                }
                // With six labels at most five titles are shown, because label 0 is taken by the
                // names.
                if (i + 1 >= m_listShuXing.Count)
                {
                    break;
                }
                m_listShuXing[i + 1].text = str;
            }
        }
    }
    /// <summary>
    /// 开启计时器
    /// </summary>
    public void StartTimer()
    {
        // Removes any existing timer first, so that repeated calls never leave two timers ticking
        // on this panel.
        if (m_Timer != null)
        {
            m_Timer.Tick = null;
            m_Timer.Stop();
            m_Timer.Dispose();
            m_Timer = null;
        }

        // Ticks every 0.1 s into Timer_Tick until Close or StopTimer clears it.
        m_Timer = new DispatcherTimer("TestCodePart_Timer");
        m_Timer.Interval = TimeSpan.FromSeconds(0.1f);
        m_Timer.Tick = new DispatcherTimerEventHandler(Timer_Tick);
        m_Timer.Start();
    }
    /// <summary>
    /// 调制显示时间
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Timer_Tick(object sender, object e)
    {
        // Formats the corrected server time without zero padding, for example "2024-3-5 9:7:4".
        DateTime dt = Global.GetCorrectDateTime();
        m_strTime = dt.Year + "-" + dt.Month + "-" + dt.Day + " " + dt.Hour + ":" + dt.Minute + ":" + dt.Second;

        // Every m_List1_3 entry must contain a '|'. The same index i is used in m_Btnlist1_3,
        // which lines up only while every earlier entry produced a button.
        for (int i = 0; i < m_List1_3.Count; i++)
        {
            if (m_List1_3[i].Split('|')[1].ToString().Equals("307"))
            {
                m_Btnlist1_3[i].Text = m_strTime;
            }
        }
    }

    /// <summary>
    /// 停用计时器
    /// </summary>
    public void StopTimer()
    {
        // Detaches the handler and stops the timer; a later StartTimer call creates a new one.
        if (m_Timer != null)
        {
            m_Timer.Tick = null;
            m_Timer.Stop();
            m_Timer = null;
        }   
    }
    /// <summary>
    /// 向控件队列添加 key,value
    /// </summary>
    /// <param name="key"></param>
    /// <param name="text"></param>
    void AddText(int key ,UILabel text)
    {
        // Registers an input label under its row's event code; GetText later reads the label's
        // live text.
        TextData textData = new TextData();
        textData.key = key;
        textData.text = text;
        m_TextData.Add(textData);
    }

    /// <summary>
    /// Returns the current text of every label registered under key, in registration order: rows in
    /// list order, inputs left to right. A key with no labels gives an empty list.
    /// </summary>
    List<string> GetText(int key)
    {
        List<string> listStr = new List<string>();
        for (int i = 0; i < m_TextData.Count;i++)
        {
            if (m_TextData[i].key == key)
            {
                listStr.Add(m_TextData[i].text.text.ToString());
            }
        }
        return listStr;
    }
    /// <summary>
    /// w为客户端特有的调试选项
    /// </summary>
    /// <param name="messageCode"></param>
    /// <param name="msgContent"></param>
    private void Debug_SendMessage(int messageCode, string msgContent)
    {
        // Codes that are not defined in TCPGameServerCmds are logged as errors and not sent.
        bool bDefined = System.Enum.IsDefined(typeof(TCPGameServerCmds), messageCode);
        if (!bDefined)
        {
            Debug.LogError("消息：" + messageCode + "不存在");
        }
        else
        {
            TCPGameServerCmds cmdpacket = (TCPGameServerCmds)messageCode;
            GameInstance.Game.SendMessage(cmdpacket, msgContent);
        }

    }

	/// <summary>
	/// Pairs an event code with one generated input label; entries live in m_TextData.
	/// </summary>
	public class TextData
	{
		public int key;
		public UILabel text;
	}
	
}
