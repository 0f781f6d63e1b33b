/*
 * Drives the chat window, which is opened as a main-level UI. Its child objects are found by the
 * string names below, and their widgets are cached in the fields that follow. Open loads the chat
 * layout, resets the send flag and subscribes to voice-room, real-time-voice and GFM join/quit
 * callbacks; Close removes those same subscriptions, clears cached widgets and list state, saves
 * the chat record, stops offline voice playback and finally calls base Close. Every frame, Update
 * counts down the item-send cooldown, resizes the voice bubble, watches a hold-to-record timer
 * and, through an accumulator, runs a once-per-second refresh of the mic-grab (QiangMai) area.
 * Static fields such as MaxMessageNum, LastChannelSelect and the Last*Ticks counters outlive any
 * one window, because Close never resets them.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Server.Data;
using AldaRix.UIEngine;
using AldaRix.GameFramework;
using AldaRix.GameEngine.Logic;
using HTMLEngine;

public partial class ChatUILogic : TMUIBase
{

    #region UI路径
    //主父层
    private const string Foreground = "Foreground";
    //不说话状态
    private const string UnSpeaker = "UnSpeaker";
    //说话状态
    private const string Speakering = "Speakering";

    ////星星
    private const string StarsObj = "StarsObj";
    //颜色
    private const string BG = "BG";
    //角色名称
    private const string RoleName_Label = "RoleName_Label";
    //位置
    private const string RoleLocation_Label = "RoleLocation_Label";
    //聊天类型
    private const string ChatType_Label = "ChatType_Label";
    //音频时间
    private const string AudioTime_label = "AudioTime_label";
    //音频播放按钮
    private const string Audio_Button = "Audio_Button";
    //红字警示
    private const string Red = "Red";
    //主聊天父层
    private const string MeassagePanel = "MeassagePanel";
    //父亲表格
    private const string Table = "Table";
    //父层表格
    private const string ChatTable = "ChatTable";
    //小头像
    private const string Icon = "Icon";
    //身份标志
    private const string IdentityLabel = "IdentityLabel";
    //Vip等级
    private const string VipLevel = "VipLevel";
    //红包
    private const string Hongbao = "Hongbao";
    //头像
    protected const string HeadIcon = "HeadIcon";
    //关系标志
    protected const string RelationLabel = "RelationLabel";
    //等级
    protected const string LevelLabel = "LevelLabel";
    //红点
    protected const string Hongdian = "Hongdian";
    //角色名字
    protected const string PrivateRoleName_Label = "PrivateRoleName_Label";
    //CostTypeSprite
    private const string CostTypeSprite = "CostTypeSprite";
    //ItemName
    private const string ItemName = "ItemName";
    //CostNum
    private const string CostNum = "CostNum";
    //goodIcon
    private const string goodIcon = "goodIcon";



    //发送按或deug按钮
    private const string Send_Button = "Send_Button";

    //其他按钮
    private const string Other_Button = "Other_Button";
    //喇叭按钮
    private const string Speaker_Button = "Speaker_Button";
    //语音输入按钮
    private const string VoiceInput_Button = "VoiceInput_Button";
    //加入战盟按钮
    private const string JionZhanMeng_Button = "JionZhanMeng_Button";
    //发送坐标
    private const string SendZuoBiao_Button = "SendZuoBiao_Button";

    //关闭按钮
    private const string Close_Button = "Close_Button";
    //关闭其他聊天
    private const string OtherPanelClose_Button = "OtherPanelClose_Button";
    //关闭悄悄话
    private const string PrivateClose_Button = "PrivateClose_Button";
    //锁按钮
    private const string Suo_Button = "Suo_Button";
    //最近聊天界面按钮
    private const string RecentBtn = "RecentBtn";
    //好友界面按钮
    private const string FriendBtn = "FriendBtn";

    //聊天框的Container
    private const string Container = "Container";
    //世界红点
    private const string HongdianWorld = "HongdianWorld";
    //阵营红点
    private const string HongdianFaction = "HongdianFaction";
    //系统红点
    private const string HongdianOther = "HongdianOther";
    /// <summary>
    /// Name of the red-dot object on the chat button; the matching cached object is
    /// m_HongdianButton.
    /// </summary>
    private const string HongdianButton = "HongdianButton";

    /// <summary>
    /// Name of the info label child, cached as m_InfoLabel.
    /// </summary>
    private const string InfoLabel = "InfoLabel";
    //新消息提醒
    private const string NewMessageTip = "NewMessageTip";

    //newtext标签
    private const string nullText = "nullText";

    //表情Item
    private const string ExpressionItem = "ExpressionItem";
    //自己聊天界面
    private const string MineChatItem = "MineChatItem";
    //别人聊天界面
    private const string OtherChatItem = "OtherChatItem";
    //底部UI
    private const string BottonUI = "BottonUI";
    //ComboBox
    private const string PopupList = "PopupList";

    //战盟同盟界面
    private const string SpeakeringOBJ = "SpeakeringOBJ";
    //点击后界面
    private const string OtherPanel = "OtherPanel";
    //传声筒动画
    private const string SpeakeringObj = "SpeakeringObj";

    //通用聊天界面
    private const string TongYongYuPart = "TongYongYuPart";

    //悄悄话界面
    private const string PrivateChat = "PrivateChat";

    //名单Item
    private const string NameItem = "NameItem";

    //OtherPanel_BG1
    private const string OtherPanel_BG01 = "OtherPanel_BG01";

    //悄悄话界面
    private const string BackpackPartSoftClipOBJ = "BackpackPartSoftClipOBJ";
    //背包界面
    private const string BackpackPart = "BackpackPart";

    //交易行Item
    private const string JiaoYiHangItem = "JiaoYiHangItem";

    //聊天文本列表
    private const string TextList = "TextList";

    //名单界面名单列表
    private const string NameTable = "NameTable";
    //名单界面摆摊列表
    private const string SellTable = "SellTable";

    //Input
    private const string Input = "Input";

    //聊天面板
    private const string Panel = "Panel";
    //输入和发送按钮面板
    private const string OtherPanelObj = "OtherPanelObj";

    //右侧摆摊名单名单
    private const string NameScrollView = "NameScrollView";
    //右侧名单名单
    private const string OtherPanelGrid = "OtherPanelGrid";



    //切换键盘按钮
    private const string KeyBoard_Button = "KeyBoard_Button";
    //文字输入容器
    private const string TextContainer = "TextContainer";
    //切换语音按钮
    private const string Voice_Button = "Voice_Button";
    //语音输入容器
    private const string VoiceContainer = "VoiceContainer";

    //聊天禁止
    private const string DisableChat = "DisableChat";

    //左侧选项
    private const string LeftOBJ = "LeftOBJ";

    //小点点
    private const string PageDot = "PageDot";
    //滑动ScrollView
    private const string PageScrollView = "PageScrollView";
    //滑动Table
    private const string PageTable = "PageTable";


    //container
    private const string ContentScrollView = "ContentScrollView";
    //表情列表
    private const string ContentGrid = "ContentGrid";
    //黑市商品Container
    private const string GoodContainer = "GoodContainer";



    //小喇叭按钮
    private const string XiaoLaBa = "XiaoLaBa";
    //大喇叭按钮
    private const string LoudSpeak = "LoudSpeak";

    //查看角色信息菜单
    private const string RoleInfoCaiDan = "RoleInfoCaiDan";
    //查看角色属性按钮
    private const string ShowRoleAttributeBtn = "ShowRoleAttributeBtn";
    //私聊按钮
    private const string SiLiangBtn = "SiLiangBtn";
    //组队按钮
    private const string ZuDuiBtn = "ZuDuiBtn";
    //邀请入会按钮
    private const string BangHuiBtn = "BangHuiBtn";
    //交易按钮
    private const string JiaoYiBtn = "JiaoYiBtn";
    //加好友按钮
    private const string AddFriendBtn = "AddFriendBtn";
    //关闭角色信息界面
    private const string CloseRoleInfo = "CloseRoleInfo";

    //私聊名单菜单按钮
    private const string SiLiaoList_Button = "SiLiaoList_Button";
    //关闭私聊按钮
    private const string SiLiao_Button = "SiLiao_Button";
    //总按钮父层
    private const string ButtonOBJ = "ButtonOBJ";
    //私聊名单
    private const string privateItem = "privateItem";
    //私聊正在聊的人
    private const string ChatingName = "ChatingName";

    //系统传闻消息
    private const string SystemChatItem = "SystemChatItem";

    //聊天滚动条
    private const string ChatScrollBar = "ChatScrollBar";

    //聊天记录列表
    private const string RecordTable = "RecordTable";
    //聊天记录
    private const string ChatRecord = "ChatRecord";
    //自动播放
    private const string AutoPlay = "AutoPlay";

    /// <summary>
    /// Names of the hide, copy-name and report buttons, cached as m_DontSeeIt, m_CopyName and
    /// m_TipOff.
    /// </summary>
    private const string DontSeeIt = "DontSeeIt";
    private const string CopyName = "CopyName";
    private const string TipOff = "TipOff";

    /// <summary>
    /// Names of the red-packet button and of its result label object.
    /// </summary>
    private const string HongBao_Button = "HongBao_Button";
    private const string HongBaoResultLbl = "HongBaoResultLbl";

    /// <summary>
    /// The constant names and their string values differ: _bg names the child "Bg", and scrollView
    /// names "ButtonGroup2", which backs m_scrollView.
    /// </summary>
    private const string SendFlower = "SendFlower";
    private const string _bg = "Bg";
    private const string scrollView = "ButtonGroup2";
    private const int INT_SCROLL_MAX_LENGTH = 2;

    /// <summary>
    /// Both values are seconds; MaxAudioLength equals the starting value of Speakeringtimer, the
    /// countdown that Update uses to end a recording.
    /// </summary>
    public const float Length = 60.0f; // 播放语音最大长度
    public const float MaxAudioLength = 20.0f;

    /// <summary>
    /// string.Format template that puts a value in square brackets, for example an item name
    /// "Sword" becomes "[Sword]".
    /// </summary>
    private const string GoodsTemplate = "[{0}]";
    #endregion








    /// <summary>
    /// Static handle to the chat window; Close sets it to null so no code keeps reaching a closed
    /// window through it.
    /// </summary>
    public static ChatUILogic Instance;

    /// <summary>
    /// Open sets this back to true every time, so a block left over from an earlier session does
    /// not carry into a reopened window.
    /// </summary>
    private bool _bIsCanSendChat = true;

    #region 控件

    
    //抢麦按钮
    private TMButton m_QiuHunBtn;
    

    /// <summary>
    /// Plain wrapper over _isLock; reading or writing it has no side effects.
    /// </summary>
    private bool isLock
    {
        get
        {
            return _isLock;
        }

        set
        {
            this._isLock = value;

        }
    }
	//锁开关
	private bool _isLock;
	//发送按或Bug按钮
	private TMButton m_Send_Button;
	//其他按钮
	private TMButton m_Other_Button;
	//喇叭按钮
	private TMButton m_Speaker_Button;
	//语音输入按钮
	private TMButton m_VoiceInput_Button;
	//加入战盟按钮
	private TMButton m_JionZhanMeng_Button;
	//发送坐标
	private TMButton m_SendZuoBiao_Button;
	
	//关闭按钮
	private TMButton m_Close_Button;
	//关闭其他按钮
	private TMButton m_OtherPanelClose_Button;
	//关闭悄悄话
	private TMButton m_PrivateClose_Button;
	//锁按钮
	private UISprite m_Suo_Button;
	//最近聊天界面按钮
	private UISprite m_RecentBtn;
	//好友界面按钮
	private UISprite m_FriendBtn;
	
	//聊天框的Container
	private GameObject m_Container;
	//世界红点
	private GameObject m_HongdianWorld;
	//阵营红点
	private GameObject m_HongdianFaction;
	//系统红点
	private GameObject m_HongdianOther;
	//原聊天按钮红点
	private GameObject m_HongdianButton;

	/// <summary>
	/// Label found under the InfoLabel name.
	/// </summary>
	private UILabel m_InfoLabel;
	//新消息提醒
	private UILabel m_NewMessageTip;
	
	//newtext
	private UILabel m_nullText;

	//表情Item
	private GameObject m_ExpressionItem;
	//自己聊天界面
	private GameObject m_MineChatItem;
	//别人聊天界面
	private GameObject m_OtherChatItem;
	//底部UI
	private GameObject m_BottonUI;
	//ComboBox
	private GameObject m_PopupList;
	//说话界面
	private GameObject m_SpeakeringOBJ;
	//点击后界面
	private GameObject m_OtherPanel;
	//传声筒动画
	private GameObject m_SpeakeringObj;
	
	//通用聊天界面
	private GameObject m_TongYongYuPart;
	
	//悄悄话界面
	private GameObject m_PrivateChat;
	
	//名单Item
	private GameObject m_NameItem;
	
	//OtherPanel_BG1
	private GameObject m_OtherPanel_BG01;
	
	//悄悄话界面
	private GameObject m_BackpackPartSoftClipOBJ;
	//背包界面
	private GameObject m_BackpackPart;
	
	//交易行Item
	private GameObject m_JiaoYiHangItem;
	
	//聊天文本列表
	private UITable m_TextList;
	
	//名单界面名单列表
	private UITable m_NameTable;
	//名单界面摆摊列表
	private UITable m_SellTable;
	
	//Input
	public UIInput m_Input;
	
	//聊天面板
    private UIScrollView m_Panel;
    //输入和发送按钮面板
	private UIScrollView m_OtherPanelObj;
	//右侧摆摊名单名单
	private UIScrollView m_NameScrollView;
	//右侧名单名单
    private UIGrid m_OtherPanelGrid;

	/// <summary>
	/// Buttons of the clicked-role menu: copy name, hide and report.
	/// </summary>
	private TMButton m_CopyName;
	private TMButton m_DontSeeIt;
	private TMButton m_TipOff;

	/// <summary>
	/// Send-flower button, found under the SendFlower name.
	/// </summary>
	private TMButton m_SendFlower;

	//切换键盘按钮
	private TMButton m_KeyBoard_Button;
	//文字输入容器
	private GameObject m_TextContainer;
	//切换语音按钮
	private TMButton m_Voice_Button;
	//语音输入容器
	private GameObject m_VoiceContainer;

	//聊天禁止
	private GameObject m_DisableChat;

	//左侧选项
	private GameObject m_LeftOBJ;

	//小点点
	private UISprite m_PageDot;
	//滑动ScrollView
	private UIScrollView m_PageScrollView;
	//滑动Table
    private UITable m_PageTable;


	//container
	private UIScrollView m_ContentScrollView;
	//表情列表
	private UIGrid m_ContentGrid;
	//黑市商品Container
	private GameObject m_GoodContainer;




	//小喇叭按钮
	private TMButton m_XiaoLaBa;
	/// <summary>
	/// Child names inside the loudspeaker panel; each one pairs with the protected widget field of
	/// the same suffix declared further down, for example n_SendBtn with m_SendBtn.
	/// </summary>
	protected const string n_SendBtn = "SendBtn";
    protected const string n_LaBa = "LaBa";
    protected const string n_OtherInfoBtn = "OtherInfoBtn";
    protected const string n_VoiceBtn = "VoiceBtn";
    protected const string n_CloseLoudSpeakBtn = "CloseLoudSpeakBtn";
    protected const string n_LaBaHeadIcon = "LaBaHeadIcon";
    protected const string n_LeftNum = "LeftNum";
    protected const string n_LaBaLabel = "LaBaLabel";
    protected const string n_LaBaNameLabel = "LaBaNameLabel";
    protected const string n_LaBaMeassagePanel = "LaBaMeassagePanel";
    protected const string n_LaBaTalk = "LaBaTalk";
    protected const string n_TextInPut = "TextInPut";
    


	//查看角色信息菜单
	//查看角色属性按钮
	private TMButton m_ShowRoleAttributeBtn;
	//私聊按钮
	private TMButton m_SiLiangBtn;
	//组队按钮
	private TMButton m_ZuDuiBtn;
	//邀请入会按钮
	private TMButton m_BangHuiBtn;
	//交易按钮
	private TMButton m_JiaoYiBtn;
	//加好友按钮
	private TMButton m_AddFriendBtn;

	/// <summary>
	/// Root object of the role-info menu that holds the attribute, private chat, team, guild, trade
	/// and add-friend buttons.
	/// </summary>
	private GameObject m_RoleInfoCaiDan;
	//关闭角色信息界面
	private GameObject m_CloseRoleInfo;

	//关闭私聊按钮
	private TMButton m_SiLiao_Button;
	/// <summary>
	/// Button that opens the private-chat list, beside m_SiLiao_Button, which closes the current
	/// private chat.
	/// </summary>
	private TMButton m_SiLiaoList_Button;
	//总按钮父层
	private GameObject m_ButtonOBJ;
	//私聊名单
	private GameObject m_privateItem;
	//私聊正在聊的人
	private UILabel m_ChatingName;

	//系统传闻消息
	private GameObject m_SystemChatItem;

	//聊天滚动条
	private UIScrollBar m_ChatScrollBar;

	//私聊提示小人
	private GameObject mLoudSpeakObj;
	//聊天记录列表
	private UITable m_RecordTable;
	//聊天记录
	private GameObject m_ChatRecord;
	//自动播放
	private UIToggle m_AutoPlay;

	/// <summary>
	/// Red-packet button and the object that shows its result.
	/// </summary>
	private TMButton m_HongBao_Button;
	private GameObject m_HongBaoResultLbl;

    /// <summary>
    /// Widgets found under the "Bg" and "ButtonGroup2" names.
    /// </summary>
    private UISprite m_bg;
    private UIScrollView m_scrollView;




    //公斗
    protected GameObject m_ZhuBoObj;

    /// <summary>
    /// Paired host-area states: one object for when a host is present, the other for when none is.
    /// </summary>
    protected GameObject m_HaveZhuBoObj;
    protected GameObject m_NoHaveZhuBoObj;

    /// <summary>
    /// Head picture, name and state text of the current host.
    /// </summary>
    protected UITexture m_ZhuBoHeadTex;
    protected UILabel m_ZhuBoNameLb;
    protected UILabel m_ZhuBoStateLb;

    /// <summary>
    /// Play, stop and "more" buttons of the host area.
    /// </summary>
    private TMButton m_Play_Button;
    private TMButton m_Stop_Button;
    private TMButton m_More_Button;

    //麦黄区
    protected GameObject m_QiangMaiObj;
    /// <summary>
    /// Mic-grab area widgets; UpdateOneSec refreshes this area about once a second through
    /// UpdateQiangMaiUIInfo.
    /// </summary>
    protected TMButton m_QMQiangMai_Button;
    protected TMButton m_QMMore_Button;
    protected TMButton m_QMPlay_Button;
    protected TMButton m_QMStop_Button;
    protected UILabel m_QMCountDownTimeLb;
    protected UILabel m_QMZhuBoNameLb;
    protected UILabel m_QMZhuBoLastTimeLb;
    protected UITexture m_QMZhuBoHeadTex;
    protected GameObject m_QMHaveObj;
    protected GameObject m_QMNoHaveObj;
    protected GameObject m_CostNotEnougthObj;
    protected GameObject m_QMCostGoodIconParent;
    #endregion

    #region 变量
    /// <summary>
    /// Instance value of 5 seconds, not a const.
    /// </summary>
    private float SEND_TIEM = 5.0f;

    /// <summary>
    /// Send-chat delay object; Close sets it to null along with the other cached helpers.
    /// </summary>
    private AldaRix.UIEngine.DelayTime m_iDelay_SendChat;

    //道具发送CD
    private float SEND_GOODS = 300.0f;

    /// <summary>
    /// Update lowers this by deltaTime only while it is at least 0, so it stops just below zero:
    /// 0.01 minus a 0.02 s frame gives -0.01, and it then stays there until something else sets it
    /// again.
    /// </summary>
    private float Send_Goods_Elapse = 0.0f;
	//当前的聊天频道
	private AldaRix.GameEngine.ENUM_ChatChannel CurENUM_ChatChannel = AldaRix.GameEngine.ENUM_ChatChannel.Max;
	//点击列表后的回调函数
	private SpringPanel mSpringPanel;

	//聊天框下拉选项
	private UIPopupList mUIPopupList;
	/// <summary>
	/// Collider references for the channel drop-down; Close sets them to null.
	/// </summary>
	private BoxCollider m_mUIPopupListBoxCollider;
	private UICollider mUICollider;

	//道具信息
	private List<Server.Data.GoodsData> goodsList = new List<Server.Data.GoodsData>();

    //聊天发送内容中是否包含 [功能]
    private bool isContainFunctionStr = false;

	//闪烁
	private bool isRed = false;

	//Item集合类
	private List<GameObject> mList;

	//密聊的名字
    private string curPrivateChatName
    {
        // Getter and setter do not mirror each other: the getter reads
        // ChatManager.CurPrivateChatName, while the setter only shows or hides the close button
        // and stores a role ID.
        get
        {
            return AldaRix.GameEngine.ChatManager.GetInstance().CurPrivateChatName;
        }
        set
        {
            // A null name hides the close-private-chat button; any non-null name shows it.
            m_SiLiao_Button.gameObject.SetActive(value != null);
            int roleID = -1;
            // int.TryParse writes 0 into roleID when parsing fails, so null or non-numeric text
            // stores 0, not the -1 it started with; "1234" stores 1234.
            int.TryParse(value, out roleID);
            // The comparison has to run before the store below, since it needs the old ID; the
            // button grid is laid out again only when the ID really changes.
            if (AldaRix.GameEngine.ChatManager.GetInstance().CurPrivateChatRoleID != roleID)
            {
                m_ButtonOBJ.GetComponent<UIGrid>().Reposition();
            }
            AldaRix.GameEngine.ChatManager.GetInstance().CurPrivateChatRoleID = roleID;
        }
    }
    /// <summary>
    /// Current private-chat tab and an ID field that starts at -1.
    /// </summary>
    private ENUM_PrivateChatTab curPrivateChatTab;
    private int nPirvateID = -1;
	//背包界面枚举类
	private ENUM_BeiBaoUIPanel curENUM_BeiBaoUIPanel = ENUM_BeiBaoUIPanel.None;
	//临时缓存聊天界面
	private GameObject tempSpeakeringOBJ;

	/// <summary>
	/// Star and width-tween helpers for the speaking bubble; Close sets both to null.
	/// </summary>
	private TMUIStars mTMUIStars;
	private TweenWidth mSpeakeringTweenWidth;

	//是否启动语音计时器
	private bool isStartTimer = false;
	//剩余语音时间
	private float Speakeringtimer = 20.0f;

	//传声筒前景色
	private UISprite SpeakeringProgressBarbforeground;

	//卖出模板
	private string Sell_Tamplate_Str = "STR_WOJINGTIAOXIXUANCHU5527";
	//求购模板
	private string AskToBuy_Tamplate_Str = "STR_QIUGOUJIQUEJIANYOU5528";
	//查看详情模板
	private string Link_Str = "STR_CHAKANXIANGQING5529";

	/// <summary>
	/// Default goods token: seven underscore-separated fields between full-width braces, the first
	/// -1 and the rest 0.
	/// </summary>
	private string Good_Tmp_Str = "｛-1_0_0_0_0_0_0｝";

	//上一次向服务端发送内容时间
	private double LastSendMessageTicks = 0.0;
	//聊天信息总条数
    private int ChatInfoTotal = 0;


	//世界频道和战盟频道可以共用UI
	//世界，战盟，同盟聊天界面脚本
	private TongYongYuPart tongYongYuPart;




	//点击的人的角色Id
	private int nCurClickRoleID = -1;
	//点击的人的角色名
	private string nCurClickRoleName = string.Empty;
    /// <summary>
    /// Level given to a clicked role before any click sets it.
    /// </summary>
    private int nCurClickRoleLevel = 200;
    /// <summary>
    /// Selected role ID; -1 means none.
    /// </summary>
    private int m_nCurSelectRoleID = -1;
	

    /// <summary>
    /// Red-dot objects for the private-chat list button and for the private-chat button.
    /// </summary>
    private GameObject mSiLiaoListHongDian;
    private GameObject mSiLiaoHongDian;

	//坐标信息
	private string zuoBiaoInfo = string.Empty;

	private int nOtherPanelTab = -1; //3051中发送消息后关闭聊天界面，只有点击坐标和道具加号

	/// <summary>
	/// Static, so the remembered channel survives Close and later reopening; Close never resets it.
	/// </summary>
	public static int LastChannelSelect = -1;//记忆的频道选择

    /// <summary>
    /// Job of the clicked role, and that role's full data, empty until a role is clicked.
    /// </summary>
    private int nCurClickOccu = 0;

    private Server.Data.RoleData mCurrClickRoleData = null;


    /// <summary>
    /// Head-icon object and controller of the loudspeaker panel.
    /// </summary>
    private GameObject mLaBaHeadIconGO;
    private LaBaPanelControl laBaPanelControl;

    /// <summary>
    /// Static flags shared by every instance of the window.
    /// </summary>
    private static bool CloseGameMusic = false;
    private static bool CloseGameAudio = false;

    /// <summary>
    /// Backing field of CurChatUITab, which the real-time voice handler set in Open reads to pick
    /// which area to refresh.
    /// </summary>
    private ENUM_ChatUI _CurChatUITab;

    /// <summary>
    /// -1 marks the value as not yet loaded; Open queries the config only while it is -1 and then
    /// keeps the result for all later openings. A config value of -1 would make every Open query
    /// again.
    /// </summary>
    public static int MaxMessageNum = -1;

    /// <summary>
    /// Static volume marker object; Close sets it to null.
    /// </summary>
    public static GameObject curVolumeTagObj = null;

    /// <summary>
    /// Static tick counters shared by every window instance, all starting at 0 and never cleared by
    /// Close.
    /// </summary>
    public static int LastSendWorldMsgTicks = 0;
    public static int LastSendMaiWangMsgTicks = 0;
    public static int LastSendQiangMaiMsgTicks = 0;
    public static int LastSendLaBaTicks = 0;

    /// <summary>
    /// Seven six-digit RGB hex colour strings; index 0 is white.
    /// </summary>
    public static string[] TabListColor = new string[] { "FFFFFF", "bfb270", "80c977", "6cb0c3", "986eb3", "cc8a79", "a2a6ad" };

    /// <summary>
    /// Backing field of isSend; Close writes false into it through the property.
    /// </summary>
    private bool _isSend = true;

    private bool isSend
    {
        get
        {
            return _isSend;
        }
        set
        {
            // Only on a mobile platform with debug output on, the setter logs the new value and
            // two stack traces before it assigns.
            if (MUDebug.IsOpenDebug && Application.isMobilePlatform)
            {
                MUDebug.LogError("the value is " + value);
                MUDebug.LogError(DebugHelper.GetExceptionStack());
                // The exception is thrown and caught at once, only to log its StackTrace; it never
                // leaves the setter, and the assignment below always runs.
                try
                {
                    throw new Exception("isSend异常");
                }
                catch (Exception e)
                {
                    MUDebug.LogError(e.StackTrace);
                }
            }
            _isSend = value;
        }
    }

    /// <summary>
    /// Looks up the voice manager singleton on each access instead of caching it.
    /// </summary>
    public MUVoiceManager MUVoice
    {
        get
        {
            return MUVoiceManager.GetInstance();
        }
    }

    /// <summary>
    /// Plain property over _CurChatUITab with no side effects.
    /// </summary>
    private ENUM_ChatUI CurChatUITab
    {
        get
        {
            return _CurChatUITab;
        }
        set
        {
            _CurChatUITab = value;
        }
    }

    #region public 
    ///大辣椒
    //背景
    public readonly int BG_SIZE_WIDTH = 104;
    /// <summary>
    /// Background sizes of the speech bubble, 104 by 50; a voice bubble uses width 160.
    /// </summary>
    public readonly int BG_SIZE_HEIGHT = 50;
    public readonly int BG_VOICE_SIZE_WIDTH = 160;
    
    /// <summary>
    /// Loudspeaker panel widgets that pair with the n_ name constants above.
    /// </summary>
    protected TMButton m_SendBtn;
    protected TMButton m_LaBa;
    protected TMButton m_OtherInfoBtn;
    protected TMButton m_VoiceBtn;
    protected TMButton m_CloseLoudSpeakBtn;
    protected UISprite m_LaBaHeadIcon;
    protected UILabel m_LeftNum;
    protected UILabel m_LaBaLabel;
    protected UILabel m_LaBaNameLabel;
    protected GameObject m_LaBaMeassagePanel;
    protected GameObject m_LaBaTalk;
    protected UIInput m_TextInPut;
    protected UILabel m_LoudVipLabel;
    protected UISprite qqVIp;
    #endregion
    /// <summary>
    /// Goods ID for the small horn; -1 means none is set.
    /// </summary>
    private int XiaoLabaGoodsID = -1;

    /// <summary>
    /// 本次要退出并加入的房间类型
    /// </summary>
    private RealTimeRoomType quitToJoinRoomType;

    #endregion


    #region 方法
    /// <summary>
    /// The static ChatCache.initConfig flag makes HTML device registration happen once per process,
    /// however many windows are built. The flag is set before RegisterDevice runs, so a throw from
    /// it would not lead to another try.
    /// </summary>
    public ChatUILogic()
	{

        if (!ChatCache.initConfig) {
            ChatCache.initConfig = true;
            HtEngine.RegisterDevice(new HTMLEngine.NGUI.NGUIDevice());
        }
    }

    #region 抢麦
    /// <summary>
    /// Seconds gathered since the last one-second tick; Update keeps the remainder after each tick.
    /// </summary>
    private float m_TimeDelta = 0;

    /// <summary>
    /// Mic-grab request flag and cooldown in seconds.
    /// </summary>
    private bool requestQMDataFlag;

    private long qiangMaiCoolDownSec;
    #endregion
    //所有界面
    
    public override E_UIWindows_Type UIWinowsType()
	{
		// Identifies this window as the chat UI.
		return E_UIWindows_Type.E_UIWindows_ChatUI;
	}
    //图层类型
	public override E_UIWindow_Level UIWindowLevel()
	{
		// Places the chat window on the main UI layer.
		return E_UIWindow_Level.E_UIWindow_Level_MainUI;
	}
    public override void Open()
	{
		// An already open window goes through the full Close teardown first, so the handlers added
		// below are added again after the removal in Close.
		if(isOpen())
		{
			this.Close();
		}

        // The message limit is read from system parameters once and kept in the static field.
        if(MaxMessageNum == -1)
        {
            MaxMessageNum = ConfigSystemParam.GetSystemParamIntNumByName("MaxMessageNum");
        }

        base.Open ();
        LoadUIByPath(UIConst.UI_CHATUI_PATH);
        OpenForm();
		// Sending starts out allowed on every opening.
		_bIsCanSendChat = true;

        // Each subscription made here is removed in Close; Close also sets RealTimeVoiceHandler to
        // null.
        EventDelegate.Add(MUVoice.OnRoomTypeChange, OnRealTimeTypeChange);

        // The bool argument is not used; only the MaiWang tab refreshes its host play/stop buttons
        // and only the QiangMai tab refreshes its mic-grab buttons, while other tabs do nothing.
        MUVoice.RealTimeVoiceHandler = delegate(bool b) {
            MUDebug.Log("RealTimeVoiceHandler");
            if (CurChatUITab == ENUM_ChatUI.MaiWang) {
                RefreshZhuBoPlayOrStop();
            }
            else if (CurChatUITab == ENUM_ChatUI.QiangMai) {
                RefreshQMPlayOrStopBtn();
            }
        };

        EventDelegate.Add(GFMPlugin.Instance.joinOKHandler, GFMJoinOKHandler);
        EventDelegate.Add(GFMPlugin.Instance.quitOKHandler, GFMQuitOKHandler);

    }

	public override void Close()
	{
        EventDelegate.Remove(MUVoice.OnRoomTypeChange, OnRealTimeTypeChange);
        MUVoice.RealTimeVoiceHandler = null;

        EventDelegate.Remove(GFMPlugin.Instance.joinOKHandler, GFMJoinOKHandler);
        EventDelegate.Remove(GFMPlugin.Instance.quitOKHandler, GFMQuitOKHandler);

        // Tells the mic-grab manager that the player is no longer in its channel.
        QiangMaiDataManager.RequestSetInQiangMaiChannel(false);

        Instance = null;

        // The popup list may never have been assigned, so the handler is removed only when it
        // exists.
        if (mUIPopupList != null)
		{
			EventDelegate.Remove(mUIPopupList.onChange, OnChatChannelSelectionChange);
		}

		if(mList != null)
		{
			mList.Clear();
		}

        // Clears the text list before the cached references below are set to null.
        ClearTextList();

		mList = null;
		mUIPopupList = null;
		mUICollider = null;
		m_mUIPopupListBoxCollider = null;
		m_iDelay_SendChat = null;
		tempSpeakeringOBJ = null;
		mTMUIStars = null;
		mSpeakeringTweenWidth = null;
		SpeakeringProgressBarbforeground = null;
		tongYongYuPart = null;

        // Saves the chat record through ChatManager while closing.
        AldaRix.GameEngine.ChatManager.GetInstance().SaveChatRecord();
        curVolumeTagObj = null;
        MUVoiceManager.GetInstance().StopPlayingOffLineSound();

        isSend = false;//如果声音被打断，这个需要修复成false

        
        // Recording stops with no button object only for overseas builds with voice turned on.
        if (Context.IsHaiwai && Context.IsOpenVoice)
        {
            StopRecord(null);
        }

        ResetMusicAndAudio();

        // Passes null for each of the three activity tip IDs.
        ActivityTipManager.RegActivityTipItem(304, null);
        ActivityTipManager.RegActivityTipItem(305, null);
        ActivityTipManager.RegActivityTipItem(306, null);


        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_FightTeamAnswer, false, false, true, true);

        // The base Close runs last, after this window's own cleanup.
        base.Close ();
	}
    public override void Update(float deltaTime)
	{
		base.Update(deltaTime);
		// Item-send cooldown countdown.
		if(Send_Goods_Elapse >= 0.0f)
		{
			Send_Goods_Elapse = Send_Goods_Elapse - deltaTime;
		}

		//语音喇叭UI
		if(null != tempSpeakeringOBJ && tempSpeakeringOBJ.activeSelf)
		{
			VoiceSize();
		}

		//进度条
		if(isStartTimer)
		{
			Speakeringtimer -= deltaTime;
            GameObject objectOver = null;
            // The three record buttons are checked in order, speaker, voice input and voice
            // button, and the first one held becomes objectOver.
            if(UICamera.IsPressed(m_Speaker_Button.gameObject))
            {
                objectOver = m_Speaker_Button.gameObject;
            }
            if(objectOver == null)
            {
                if (UICamera.IsPressed(m_VoiceInput_Button.gameObject))
                {
                    objectOver = m_VoiceInput_Button.gameObject;
                }
            }
            if (objectOver == null)
            {
                if (UICamera.IsPressed(m_VoiceBtn.gameObject))
                {
                    objectOver = m_VoiceBtn.gameObject;
                }
            }

            // Recording stops when the time runs out (from 20 s, after about 20 s of holding),
            // when no record button is held, or when the panel is inactive in the hierarchy.
            // StopRecord gets the held button, or null.
            if (Speakeringtimer <= 0f || null == objectOver ||
                false == aTmUIPanel.gameObject.activeInHierarchy)
			{
				//注销精度条
                StopRecord(objectOver);
            }
        }

        // One tick per frame at most: 0.98 plus a 0.05 s frame gives 1.03, so it ticks and keeps
        // 0.03. A 2.5 s frame ticks once and leaves 1.5, so the next frame ticks again.
        m_TimeDelta += deltaTime;
        if (m_TimeDelta >= 1f) {
            m_TimeDelta -= 1f;
            UpdateOneSec();
        }



    }
    /// <summary>
    /// Once-per-second work; for now that is only refreshing the mic-grab area.
    /// </summary>
    void UpdateOneSec() {
        UpdateQiangMaiUIInfo();
    }
    #region 逻辑
    #endregion
    #region 事件监听
    #endregion
    #endregion
}
