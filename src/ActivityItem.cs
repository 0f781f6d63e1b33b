/*
 * Represents one activity entry in a list. ActivityItem is the prefab component that holds the
 * entry's widgets. ActivityItemBase wraps it, links itself back through itemBase, and exposes
 * those widgets as pass-through properties. SetData reads an ActivityAllVO and builds the weekday
 * caption, reward and cost icons and the open or not-open display. It then calls the
 * OnDataChanged, RequestServerInfo and RegHongDian hooks that subclasses override. UpdateTime
 * refreshes the time label and join button of time-limited entries. SortVal turns remaining uses,
 * open state and timing into a ranking number that ActivityItem.SortVal reads through itemBase.
 */
using System;
using AldaRix.UIEngine;
using System.Collections.Generic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using Server.Data;
using UnityEngine;

/// <summary>
/// 封装每一项活动
/// </summary>
public class ActivityItem : MonoBehaviour
{
    //活动标题
    public UILabel TitleLb;

    //活动内容
    public UILabel ContentLb;

    public UILabel ContentLb1;

    //时间状态（等级xx级）
    public UILabel TimeLb;

    //任务完成状态
    public GameObject DoneGo;

    //进入按钮
    public TMButton JoinBtn;

    //底图
    public ShowNetImage NetImg;

    public GameObject ReadyBeginGo;

    //旗子（栏号）
    public GameObject FlagGo;

    //已完成状态
    public GameObject IsSucess;

    //遮罩
    public GameObject ZheZhao;

    //栏号
    public UILabel FlagLb;

    //红点
    public GameObject HongDian;

    //整体的触发物体
    public GameObject ItemCollider;

    /// <summary>
    /// Parent under which SetData places one icon for each reward parsed from ActivityIcon.
    /// </summary>
    public GameObject AwardObj;

    public GameObject NotOpenObj;

    /// <summary>
    /// Shows the not-open hint. Its printed width sizes the sprite on NotOpenObj.
    /// </summary>
    public UILabel NotOpenLb;


    //消耗道具
    public GameObject NeedGoodsParentObj;
 
    /// <summary>
    /// Shows the required cost count, with a red colour prefix when the player holds too few.
    /// </summary>
    public UILabel NeedGoodsLb;

    public GameObject GoodCostObj;

    /// <summary>
    /// Item基本逻辑
    /// </summary>
    public ActivityItemBase itemBase;
    /// <summary>
    /// Rewritten with the current ranking each time SortVal is read. It is 0 when no itemBase is
    /// linked.
    /// </summary>
    public int _sortVal;
    public int SortVal
    {
        get { return _sortVal = itemBase != null ? itemBase.SortVal : 0; }
    }
}
/// <summary>
/// 活动Item的基本逻辑
/// </summary>
public class ActivityItemBase
{
    /// <summary>
    /// Set in the constructor, which also points the component's itemBase back at this object so
    /// both sides can reach each other.
    /// </summary>
    public ActivityItem itemGo;
    /// <summary>
    /// 数据表示
    /// </summary>
    private ActivityAllVO m_Data;
    /// <summary>
    /// Copied from vo.ReadyTime and passed to GetActivityTimeStr as its lead time.
    /// </summary>
    protected int PrepareTime = 0;
    protected bool isTimeToBegin = false;

    /// <summary>
    /// Result of ActivityModuleManager.IsActivityOpen. It gates UpdateTime and OnItemClick, and
    /// chooses between SortVal's open and not-open ranks.
    /// </summary>
    protected bool isOpen = false;

    /// <summary>
    /// Set when openDate contains today's weekday number; it is only ever set to true in this
    /// class.
    /// </summary>
    protected bool isToday = false;
    protected bool crossDay = false;
    /// <summary>
    /// True when today is an open day and GetActivityTimeStr reports the start time reached.
    /// SortVal ranks such entries at 0.
    /// </summary>
    protected bool timeOpen = false;

    //剩余时间(秒)
    protected int reminTime = 0;
    /// <summary>
    /// Filled by GetActivityTimeStr in UpdateTime and used directly as the sort value of open
    /// time-limited entries that are waiting to start.
    /// </summary>
    protected int timeToOpen = 0;
    protected List<KeyValuePair<int, int>> beginTimeList = new List<KeyValuePair<int, int>>();

    /// <summary>
    /// Weekday numbers parsed from ActivityDate: 1 to 6 for Monday to Saturday and 7 for Sunday,
    /// matching todayWeek in UpdateTime. The array is empty when ActivityDate is empty, and SortVal
    /// treats a length of 7 as open every day.
    /// </summary>
    protected int[] openDate;
    /// <summary>
    /// Caption listing the open weekdays, built in SetData and shown when the activity is not
    /// running today.
    /// </summary>
    protected string openDateStr = string.Empty;

    /// <summary>
    /// 需要物品
    /// </summary>
    private bool needGoods = false;

    /// <summary>
    /// 背包UI类型
    /// </summary>
    private SceneUIClasses m_SceneClass = SceneUIClasses.None;
    /// <summary>
    /// 物品是否足够了
    /// </summary>
    private bool needGoodEnougth = true;

    private GameObject m_Go;
    /// <summary>
    /// OnItemClick only ever sets this to true, for the listed window types, so the value carries
    /// over to later clicks on this entry.
    /// </summary>
    protected bool closeOther = false;
    /// <summary>
    /// Window reopened when the public top UI closes after a closeOther jump. A value of 0 disables
    /// that reopening.
    /// </summary>
    protected E_UIWindows_Type m_goBackWinType = E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic;

    /// <summary>
    /// Time of the last server request. UpdateTime compares only its day of the month with the
    /// current date.
    /// </summary>
    protected DateTime requestTime = DateTime.MinValue;
    private string hint = string.Empty;
    /// <summary>
    /// Hint from IsActivityOpen, shown when a not-open entry is clicked.
    /// </summary>
    private string notOpenStr = string.Empty;
    public ActivityItemBase(GameObject go)
    {
        m_Go = go;
        itemGo = go.GetComponent<ActivityItem>();
        itemGo.itemBase = this;
        // ItemCollider, JoinBtn and ZheZhao are read through itemGo, so these hooks depend on
        // itemGo being assigned first. The whole-row collider and the done mask both route to
        // OnItemClick.
        UIEventListener.Get(ItemCollider).onClick = delegate(GameObject e) { OnItemClick(); };
        JoinBtn.MouseLeftButtonUp = delegate (GameObject e) { OnJoinBtnClick(); };
        UIEventListener.Get(ZheZhao).onClick = delegate(GameObject e) { OnItemClick(); };

        ContentLb.color = Color.white;
    }

    public UILabel TitleLb
    {
        get { return itemGo.TitleLb; }
    }

    public UILabel ContentLb
    {
        get { return itemGo.ContentLb; }
    }
    public UILabel ContentLb1
    {
        get { return itemGo.ContentLb1; }
    }

    public UILabel TimeLb
    {
        get { return itemGo.TimeLb; }
    }

    public TMButton JoinBtn
    {
        get { return itemGo.JoinBtn; }
    }

    public ShowNetImage NetImg
    {
        get { return itemGo.NetImg; }

    }


    public GameObject ReadyBeginGo
    {
        get { return itemGo.ReadyBeginGo; }
    }

    public GameObject DoneGo
    {
        get { return itemGo.DoneGo; }
    }

    public GameObject FlagGo
    {
        get { return itemGo.FlagGo; }
    }

    public GameObject IsSucess
    {
        get { return itemGo.IsSucess; }
    }

    public GameObject ZheZhao
    {
        get { return itemGo.ZheZhao; }
    }

    public UILabel FlagLb
    {
        get { return itemGo.FlagLb; }
    }

    public GameObject HongDian
    {
        get { return itemGo.HongDian; }
    }
    public GameObject ItemCollider
    {
        get { return itemGo.ItemCollider; }
    }

    public GameObject AwardObj
    {
        get { return itemGo.AwardObj; }
    }

    public GameObject NotOpenObj
    {
        get { return itemGo.NotOpenObj; }
    }

    public UILabel NotOpenLb
    {
        get { return itemGo.NotOpenLb; }
    }

    public GameObject NeedGoodsParentObj
    {
        get { return itemGo.NeedGoodsParentObj; }
    }

    public UILabel NeedGoodsLb
    {
        get { return itemGo.NeedGoodsLb; }
    }

    public GameObject GoodCostObj
    {
        get { return itemGo.GoodCostObj; }
    }
    public ActivityAllVO Data
    {
        get { return m_Data; }
        private set { m_Data = value; }
    }

    public SceneUIClasses SceneClass
    {
        get
        {
            // Needs SetData to have run first, because Data is dereferenced here.
            if (m_SceneClass == SceneUIClasses.None)
            {
                m_SceneClass = Global.GetMapSceneUIClass(Data.HuoDongMap);
            }
            return m_SceneClass;
        }
    }

    public ActityBaseUILogic.UIActivityType CurActivityType
    {
        // Raw numbers from the data row cast to enums without any range check.
        get { return (ActityBaseUILogic.UIActivityType)m_Data.ActivityType; }
    }

    public ActivityTeamType TeamType
    {
        get { return (ActivityTeamType)m_Data.ActivityTeam; }
    }

    public bool NeedGoodEnougth
    {
        get { return needGoodEnougth; }
    }

    public bool NeedGoods
    {
        get { return needGoods; }
    }

    public virtual int SortVal
    {
        get
        {
            //进行中的优先
            //未进行的根据时间
            //过期的暗沉
            int reVal = 0;
            //剩余时间小于0 表明已经完成了
            if (reminTime <= 0)
            {
                // A larger order gives a smaller value here: order 5 gives 2147483642 and order 9
                // gives 2147483638.
                reVal = int.MaxValue - m_Data.ActivityOrder;
                
            }
            //定时的
            else if (CurActivityType == ActityBaseUILogic.UIActivityType.TimeLimit)
            {
                //开启的
                if (isOpen)
                {
                    //正在计时的
                    if (timeOpen)
                    {
                        reVal = 0;
                    }
                    //开启日期在今天 但是今天的计时已经结束了 或者开启日期为多天
                    else if ((isToday && !crossDay) || openDate.Length == 7)
                    {
                        reVal = timeToOpen;
                    }
                    else
                    {

                        reVal = 604800 + m_Data.ActivityOrder;
                    }
                }//还没有开启的次之
                else
                {
                    reVal = 100000000 + m_Data.ActivityOrder;
                }

            }
            else
            {
                if (isOpen)
                {
                    reVal = m_Data.ActivityOrder;
                }
                else
                {
                    reVal = 100000000 + m_Data.ActivityOrder;
                }
            }

            return reVal;
        }
    }

    public GameObject gameObject
    {
        get { return m_Go; }
    }

    public virtual void RegHongDian()
    {
    }

    public virtual void UnRegHongDian()
    { }


    /// <summary>
    /// Only unregisters the red-dot hook; the widgets and data stay as they are.
    /// </summary>
    public void Close()
    {
        UnRegHongDian();
    }

    public virtual void OnJoinBtnClick()
    {
    }
    public virtual void OnItemClick()
    {
        if (Data != null)
        {
            //没开启的活动不能进去
            if (!isOpen)
            {
                Super.HintMainText(notOpenStr, 0, MainHintLogic.HintIconType.Goods);
                return;
            }

            bool isJoin = false;
            // The target window type comes straight from the row's MeiJu number.
            E_UIWindows_Type curSceneType = (E_UIWindows_Type)Data.MeiJu;
            if (TeamType == ActivityTeamType.CangBaoTu)
            {
                // A CangBaoTu entry proceeds only if the player holds an item of that category;
                // with none, a guide window is shown and isJoin stays false.
                int count = GoodsManager.GetGoodsCountByCategory(ItemCategories.ItemCangBaoTu);
                if (count > 0)
                {
                    isJoin = true;
                }
                else
                {
                    Super.ShowGuideWindow(2401);
                }
            }
            else
            {
                isJoin = true;
            }

            if (isJoin)
            {
                if (curSceneType == E_UIWindows_Type.E_UIWindow_JingJiChang
                    || curSceneType == E_UIWindows_Type.E_UIWindows_BackpackLogic
                    || curSceneType == E_UIWindows_Type.E_UIWindows_TaskUI
                    || curSceneType == E_UIWindows_Type.E_UIWindows_BeiBao
                    || curSceneType == E_UIWindows_Type.E_UIWindows_NewBackPack
                    || curSceneType == E_UIWindows_Type.E_UIWindows_FightTeamManager
                    || curSceneType == E_UIWindows_Type.E_UIWindow_CastleWarUI
                    || curSceneType == E_UIWindows_Type.E_UIWindows_FuBenShiLuoZhiTa
                    || curSceneType == E_UIWindows_Type.E_UIWindows_ShengTianTa
                    || curSceneType == E_UIWindows_Type.E_UIWindows_BaBieTa
                    || curSceneType == E_UIWindows_Type.E_UIWindows_AngelPalaceUI
                    || curSceneType == E_UIWindows_Type.E_UIWindows_ShenYuanZhengBa_MainUI
                    || curSceneType == E_UIWindows_Type.E_UIWindows_WeddingParty
                    || curSceneType == E_UIWindows_Type.E_UIWindows_Gift)
                {
                    closeOther = true;
                }

                if (TeamType == ActivityTeamType.CangBaoTu)
                {
                    // The base activity list is closed first when jumping to a CangBaoTu activity.
                    ActityBaseUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
                    if (logic != null && logic.isOpen())
                    {
                        logic.Close();
                    }
                }

                if (curSceneType == E_UIWindows_Type.E_UIWindows_WeddingParty)
                {
                    // Assumes a wedding party VO exists for this activity ID, since its ID is read
                    // without a check.
                    var weddingPartyVo = WeddingPartyManager.GetWeddingPartyVO_ActivityAllID(Data.ID);
                    WeddingPartyManager.TakePartWeddingPartyType = (WeddingPartyType)weddingPartyVo.ID;
                }
                // The server's activity table keys an activity's item by its window type; a screen with
                // one there is handed it.
                DalbeNo.UI(curSceneType, true, closeOther, true, true, ActivityTabData.GetDataByID((int)curSceneType));
                // The top UI's close is rerouted to reopen m_goBackWinType only when all of these
                // hold: closeOther is set, the target is not one of these four types,
                // m_goBackWinType is non-zero, and both the target window and the public top UI
                // are open.
                if (closeOther && curSceneType != E_UIWindows_Type.E_UIWindows_FightTeamManager && curSceneType != E_UIWindows_Type.E_UIWindows_TaskUI
                    && curSceneType != E_UIWindows_Type.E_UIWindows_FuBenShiLuoZhiTa && curSceneType != E_UIWindows_Type.E_UIWindows_ShengTianTa && m_goBackWinType != 0)
                {
                    TMUIBase tbase = GameUIFrameLogic.GetInstance().GetUIInstanceByType(curSceneType);
                    if (tbase != null && tbase.isOpen())
                    {
                        PublicTopUILogic logic = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
                        if (logic != null && logic.isOpen())
                        {
                            logic.OnTopCloseOver = delegate()
                            {
                                //活动
                                DalbeNo.UI(m_goBackWinType, true, true);
                            };
                        }
                    }
                }
            }
            // Runs on every click with data that gets past the open check, whether or not a window
            // was opened.
            DalbeNo.SetUICloseCallBack(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic, null);
        }
    }

    public virtual void UpdateTime()
    {
        if (!isOpen)
            return;

        // Only the day of the month is compared, so a request made on the 14th is repeated on the
        // first call on the 15th.
        if (requestTime.Day != Global.GetCorrectDateTime().Day)
        {
            RequestServerInfo();
        }

        // Entries that are not time-limited stop here, leaving the time label and join button as
        // SetData and SetLeftTimes set them.
        if (CurActivityType != ActityBaseUILogic.UIActivityType.TimeLimit)
        {
            return;
        }
        isTimeToBegin = false;
        if (TimeLb)
        {
            DateTime now = Global.GetCorrectDateTime();
            int todayWeek = 0;
            // Sunday is mapped to 7 so today's number uses the same 1 to 7 encoding as openDate.
            if (now.DayOfWeek == DayOfWeek.Sunday)
            {
                todayWeek = 7;
            }
            else
            {
                todayWeek = (int) now.DayOfWeek;
            }
            for (int i = 0; i < openDate.Length; i++)
            {
                if (openDate[i] == todayWeek)
                {
                    isToday = true;
                    break;
                }
            }
            string timeStr = ActivityTipManager.GetActivityTimeStr(beginTimeList, PrepareTime, out isTimeToBegin, out timeToOpen, out crossDay);
            bool isContain = beginTimeList != null && beginTimeList.Count > 0;
            // When open times exist, the weekday caption is shown if the time crosses a day and
            // the activity is not open all week, or if today is not an open day; otherwise the
            // countdown text is shown. Without open times, the text from GetActivityTimeStr is
            // always shown.
            if (isContain)
            {
                if (crossDay && openDate.Length < 7)
                    TimeLb.text = openDateStr;
                else if (isToday)
                    TimeLb.text = timeStr;
                else
                    TimeLb.text = openDateStr;
            }
            else
            {
                TimeLb.text = timeStr;
            }

            timeOpen = isToday && isTimeToBegin;
        }
        // The join button shows only when the start time is reached, the entry is open and today
        // is an open day, and there are uses left or the team type is WanMoTa or YongZheShiLian.
        // With no TimeLb, isTimeToBegin stays false and the button hides.
        JoinBtn.gameObject.SetActive(isTimeToBegin && isOpen && isToday
            && (reminTime > 0 || TeamType == ActivityTeamType.WanMoTa || TeamType == ActivityTeamType.YongZheShiLian));

    }

    public virtual void SetData(ActivityAllVO vo)
    {
        // A null row is ignored and all earlier state is kept.
        if (vo == null)
        {
            return;
        }
        m_Data = vo;
        PrepareTime = vo.ReadyTime;

        beginTimeList = UIHelper.ParserTimeListString(vo.OpenTime);

		string actDateString = vo.ActivityDate;
		if (String.IsNullOrEmpty(actDateString))
		{
            // With no weekday list, openDateStr keeps whatever value it had before.
            openDate = new int[0];
        }
		else
		{
            openDate = actDateString.String2IntArray(',');
		    // Non-"zh" languages use one set of weekday keys joined by "|", and "zh" uses another
		    // set joined by "、". For example, ActivityDate "1,3,5" under "zh" gives the prefix,
		    // the keys for 1, 3 and 5 joined by "、", and then the suffix. A number outside 1 to 7
		    // adds no text but still gets a separator.
		    if (TMLocalization.CurLanguage !="zh")
		    {
                openDateStr = TMLocalization.Get("STR_MEI50");
                if (openDate!=null)
                {
                    for (int i = 0; i < openDate.Length; i++)
                    {
                        if (openDate[i] == 1)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOUYI51");
                        }
                        else if (openDate[i] == 2)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOUER52");
                        }
                        else if (openDate[i] == 3)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOUSAN53");
                        }
                        else if (openDate[i] == 4)

                        {
                            openDateStr += TMLocalization.Get("STR_ZHOUSI54");
                        }
                        else if (openDate[i] == 5)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOUWU55");
                        }
                        else if (openDate[i] == 6)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOULIU56");
                        }
                        else if (openDate[i] == 7)
                        {
                            openDateStr += TMLocalization.Get("STR_ZHOURI57");
                        }
                        if (i != openDate.Length - 1)
                        {
                            openDateStr += "|";
                        }
                    }
                }
            }
		    else
		    {
                openDateStr = TMLocalization.Get("STR_MEIZHOU5056");
                if (openDate !=null)
                {
                    for (int i = 0; i < openDate.Length; i++)
                    {
                        if (openDate[i] == 1)
                        {
                            openDateStr += TMLocalization.Get("STR_YI1988");

                        }
                        else if (openDate[i] == 2)
                        {
                            openDateStr += TMLocalization.Get("STR_ER1989");

                        }
                        else if (openDate[i] == 3)
                        {
                            openDateStr += TMLocalization.Get("STR_SAN1990");
                        }
                        else if (openDate[i] == 4)
                        {
                            openDateStr += TMLocalization.Get("STR_SI1991");
                        }
                        else if (openDate[i] == 5)
                        {
                            openDateStr += TMLocalization.Get("STR_WU1992");
                        }
                        else if (openDate[i] == 6)
                        {
                            openDateStr += TMLocalization.Get("STR_LIU1993");
                        }
                        else if (openDate[i] == 7)
                        {
                            openDateStr += TMLocalization.Get("STR_RI1966");
                        }
                        if (i != openDate.Length - 1)
                        {
                            openDateStr += "、";
                        }
                    }
                }
            }
            openDateStr += TMLocalization.Get("STR_KAIQI7");
		}

        TitleLb.text = vo.ActivityName;
        if (!string.IsNullOrEmpty(vo.ActivityIcon))
        {
            var goods = UIHelper.ParseRewardGoodsList(vo.ActivityIcon);
            for (int i = 0; i < goods.Count; i++)
            {
                GoodsIcon icon = GoodIconManager.GetGoodsIcon();
                icon.goodsData = goods[i];
                icon.SetPartent(AwardObj.transform);
                icon.TipType = 1;
                // The icon variable is declared inside the loop, so each click handler shows the
                // tip of its own icon.
                icon.OnMouseButtonUp = delegate(GameObject s)
                    {
                        TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData);
                    };
                icon.EnhanceLevel.gameObject.SetActive(false);
            }
        }
        isOpen = ActivityModuleManager.IsActivityOpen(vo, out hint);
        notOpenStr = hint;
        // The cost display is reset first, so it stays hidden unless the entry is open and has a
        // cost.
        GoodCostObj.SetActive(false);
        NeedGoodsLb.text = string.Empty;
        // Only the first parsed cost item is checked. For example, holding 3 of an item that costs
        // 5 makes needGoodEnougth false and the label "[F94F4F]X5".
        if (isOpen && !string.IsNullOrEmpty(vo.NeedGoods))
        {
            List<GoodsData> needGoodsLists = UIHelper.ParseRewardGoodsList(vo.NeedGoods);
            if (needGoodsLists != null && needGoodsLists.Count > 0)
            {
                needGoods = true;

                var goods = needGoodsLists[0];
                int totalCount = GoodsManager.GetTotalGoodsCountByID(goods.GoodsID);
                needGoodEnougth = totalCount >= goods.GCount;
                string colorStr = !needGoodEnougth ? "[F94F4F]" : "[ffffff]";
                GoodCostObj.SetActive(true);
                NeedGoodsLb.text = string.Format("{0}X{1}", colorStr, goods.GCount);
                GoodsIcon icon = GoodIconManager.GetGoodsIcon();
                icon.goodsData = goods;
                icon.SetPartent(NeedGoodsParentObj.transform);
                icon.TipType = 1;
                icon.BackgroundSprite.gameObject.SetActive(true);
                icon.OnMouseButtonUp = delegate(GameObject s)
                    {
                        TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData);
                    };
                // Only these three languages move the cost icon; the others keep the prefab
                // position.
                if (TMLocalization.CurLanguage == "ina")
                {
                    NeedGoodsParentObj.transform.localPosition = new Vector3(24, -36, 0);
                }
                else if (TMLocalization.CurLanguage == "en")
                {
                    NeedGoodsParentObj.transform.localPosition = new Vector3(50, -36, 0);
                }
                else if (TMLocalization.CurLanguage == "ru")
                {
                    NeedGoodsParentObj.transform.localPosition = new Vector3(0, -36, 0);
                }
            }
        }

        ContentLb.gameObject.SetActive(isOpen);
        NotOpenObj.SetActive(!isOpen);
        JoinBtn.gameObject.SetActive(isOpen);
        TimeLb.gameObject.SetActive(false);
        // A reminTime of 1 counts as not done until SetLeftTimes writes the real count.
        reminTime = 1;
        ContentLb.text = string.Empty;
        // OnDataChanged runs after these defaults, so subclasses can override the visibility just
        // set here.
        OnDataChanged();

        if (isOpen)
        {
            //请求次数
            RequestServerInfo();
            if (CurActivityType == ActityBaseUILogic.UIActivityType.TimeLimit)
            {
                TimeLb.gameObject.SetActive(true);
                UpdateTime();
            }
        }
        else
        {
            NotOpenLb.text = "[737BA3]" + hint;
            UISprite bgSprite = NotOpenObj.GetComponent<UISprite>();
            if (bgSprite)
            {
                // The background is sized to the printed hint width plus 20 pixels of padding.
                bgSprite.width = Mathf.RoundToInt(NotOpenLb.printedSize.x) + 20;
            }
        }

        if (!string.IsNullOrEmpty(Data.ActivityLogo))
        {
            // Expects "label,spriteName"; both parts are read.
            var list = Data.ActivityLogo.Split(',');
            FlagLb.text = list[0];
            FlagGo.GetComponent<UISprite>().spriteName = list[1];
            FlagGo.SetActive(true);
        }
        else
        {
            FlagGo.SetActive(false);
        }

        if(!string.IsNullOrEmpty(Data.ActivityPic))
        {
            NetImg.gameObject.SetActive(true);
            NetImg.ShowImage("NetImages/GameRes/MU2ImagesNew/activity/" + Data.ActivityPic);
        }
        else
        {
            NetImg.gameObject.SetActive(false);
        }
        // The red-dot hook is registered last, after all widgets are set.
        RegHongDian();
    }



    public virtual void OnDataChanged()
    {
    }

    public virtual void RequestServerInfo()
    {
        // The base only stamps the request time; overrides call it and then send their own
        // request.
        requestTime = Global.GetCorrectDateTime();
    }

    public virtual void RefreshUI(string param = "")
    {
    }

    /// <summary>
    /// 显示参加剩余次数的文字
    /// 为便于使用直接附加了设置描述信息
    /// </summary>
    /// <param name="useTimes"></param>
    /// <param name="isUseTime"></param>
    /// <param name="headStr"></param>
    public void UpdateTimesInfo(int useTimes,bool isUseTime,string headStr)
    {
        if (Data == null)
        {
            return;
        }

        //是不是读的剩余次数
        var leftTimes = 0;
        // With isUseTime the value is a used count: an ActivityTime of 5 with 2 used leaves 3.
        // Otherwise the value is already the remaining count.
        if (isUseTime)
        {
            leftTimes = Data.ActivityTime - useTimes;
        }
        else
        {
            leftTimes = useTimes;
        }
        
        SetLeftTimes(leftTimes, Data.ActivityTime,headStr);
    }

    /// <summary>
    /// 显示参加剩余次数的文字
    /// </summary>
    /// <param name="useTimes"></param>
    /// <param name="totalTime"></param>
    /// <param name="headStr"></param>
    public void UpdateTimesInfo(int useTimes, int totalTime, string headStr)
    {
        if (Data == null)
        {
            return;
        }

        var leftTimes = totalTime - useTimes;

        SetLeftTimes(leftTimes, totalTime, headStr);
    }


    public void SetLeftTimes(int leftTimes,int totalTimes,string headStr = "")
    {
        // An empty head string falls back to a default localized caption.
        if (headStr == string.Empty)
        {
            headStr = TMLocalization.Get("STR_CISHU5341");
        }
        // A negative total means no limit: the unlimited text is shown and reminTime is kept at 1
        // so the entry never sorts as done.
        if (totalTimes < 0)
        {
            ContentLb.text = string.Format(TMLocalization.Get("STR_BUXIAN5342"), headStr);
            reminTime = 1;
        }
        else
        {
            reminTime = leftTimes;
            // With 5 total and none left the text reads "[8DACC8]head[-][F94F4F]0/5", the entry is
            // marked done, and the join button hides. WanMoTa and YongZheShiLian skip this branch,
            // but reminTime still holds the count, so SortVal ranks them as done at 0.
            if (leftTimes <= 0 && (TeamType != ActivityTeamType.WanMoTa && TeamType != ActivityTeamType.YongZheShiLian))
            {
                ContentLb.text = string.Format("[8DACC8]{0}[-]{1}/{2}", headStr, "[F94F4F]0", totalTimes);
                ContentLb.gameObject.SetActive(false);
                JoinBtn.gameObject.SetActive(false);
                SetDoneState(true);
            }
            else
            {
                ContentLb.text = string.Format("[8DACC8]{0}[-]{1}/{2}", headStr, "[7ae47a]" + leftTimes, totalTimes);
                ContentLb.gameObject.SetActive(true);
                JoinBtn.gameObject.SetActive(isOpen);
                SetDoneState(false);
            } 
        }

      
    }

    /// <summary>
    /// The done badge and the mask toggle together, and a click on the mask still reaches
    /// OnItemClick.
    /// </summary>
    public void SetDoneState(bool isDone)
    {
        IsSucess.SetActive(isDone);
        ZheZhao.SetActive(isDone);
    }
}
