/*
 * Shows a ranking reward window: reward tiers built from the JingJiVO config, the player's own
 * rank and reward, and a countdown to when the reward can next be claimed. Open loads the layout.
 * InitializeComponent binds the widgets, requests detail data from the server and builds the tier
 * list, whose rows then scale in one by one through a coroutine. DisplayCDTime takes
 * JingJiDetailData, fills in the rank and reward, and decides whether the claim button is enabled
 * or a countdown runs. While isUpdata is set, Update calls CountTime once per second to redraw the
 * countdown until it ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRix.UIEngine;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;
using AldaRix.Common;

public class JingJiChangAwardLogic : TMUIBase
{
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindow_JingJiChangAward;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    public override void Open()
    {
        // An instance that is already open is closed first, so the layout is always loaded into a
        // closed window.
        m_bIsFullScreenUI = true;
        if (isOpen())
        {
            Close();
        }

        base.Open();

        LoadUIByPath(UIConst.UI_JINGJICHANGAWARD_PATH);

        OpenForm();
    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
    }

    public override void Close()
    {
        // Clearing isUpdata stops Update from ticking the countdown once the window is closed.
        isUpdata = false;
        base.Close();
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        if (!isUpdata)
        {
            return;
        }
        // Time accumulates across frames. When it reaches one second, the counter goes back to
        // zero and any remainder is dropped, so the label is redrawn at most once per second.
        m_TimeOneSec += deltaTime;
        if (m_TimeOneSec >= 1f)
        {
            m_TimeOneSec = 0f;
            CountTime();
        }
    }

    #region 成员 
    private const string Btn_Submint = "Btn_Submint";
    private const string Item_Lbl_RankName = "Item_Lbl_RankName";
    private const string Item_Lbl_Rank = "Item_Lbl_Rank";
    private const string Lbl_JieSuanRank = "Lbl_JieSuanRank";
    private const string Lbl_GetAwardCutDown = "Lbl_GetAwardCutDown";
    private const string AwardItem = "AwardItem";
    private const string ScrollView = "ScrollView";
    private const string Grid_AwardList = "Grid_AwardList";
    private const string Item_Grid = "Item_Grid";
    private const string Grid_MyAward = "Grid_MyAward";
    private const string NumSprite = "NumSprite";
    private const string CloseBtn = "CloseBtn";
    private const string LeftInfo = "LeftInfo";
    private const string MyRank = "MyRank";
    private const string NoAward = "NoAward";

    private TMButton m_Btn_Submint;
    private UILabel m_Item_Lbl_RankName;
    private UILabel m_Item_Lbl_Rank;
    private UILabel m_Lbl_JieSuanRank;
    private UILabel m_Lbl_GetAwardCutDown;
    private GameObject m_AwardItem;
    private GameObject m_ScrollView;
    private UIGrid m_Grid_AwardList;
    private UIGrid m_Item_Grid;
    private UIGrid m_Grid_MyAward;
    private TMButton m_CloseBtn;
    private GameObject m_LeftInfo;
    private UILabel m_MyRank;
    private GameObject m_NoAward;

    private bool isToday22_00 = false;
    private float m_TimeOneSec = .0f;//一秒记时
    /// <summary>
    /// Set by DisplayCDTime when a countdown is pending and cleared by CountTime or Close; it gates
    /// the per-second work in Update.
    /// </summary>
    private bool isUpdata = false;
    private string StrCutDown = string.Empty;
    /// <summary>
    /// True when the last claim is older than the current reward day. DisplayCDTime computes it and
    /// CountTime reuses it.
    /// </summary>
    private bool isCanGet;
    #endregion

    /// <summary>
    /// Runs once the layout has loaded, and a failed load closes the window. On success it binds
    /// every named widget, wires the claim and close buttons, requests detail data with type 0 and
    /// builds the tier list. The claim button sends nothing while the bag is full and shows a hint
    /// instead.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (bSuccess == false)
        {
            Close();
            return;
        }

        m_Btn_Submint = GetTMButton(Btn_Submint);
        m_Item_Lbl_RankName = GetLabel(Item_Lbl_RankName);
        m_Item_Lbl_Rank = GetLabel(Item_Lbl_Rank);
        m_Lbl_JieSuanRank = GetLabel(Lbl_JieSuanRank);
        m_Lbl_GetAwardCutDown = GetLabel(Lbl_GetAwardCutDown);
        m_AwardItem = GetGameObject(AwardItem);
        m_ScrollView = GetGameObject(ScrollView);
        m_Grid_AwardList = GetGrid(Grid_AwardList);
        m_Item_Grid = GetGrid(Item_Grid);
        m_Grid_MyAward = GetGrid(Grid_MyAward);
        m_CloseBtn = GetTMButton(CloseBtn);
        m_LeftInfo = GetGameObject(LeftInfo);
        m_MyRank = GetLabel(MyRank);
        m_NoAward = GetGameObject(NoAward);
        m_Btn_Submint.MouseLeftButtonUp = (s) =>
        {
            if (GoodsManager.IsBagFull())
            {
                MainHintLogic.HintIconType t = MainHintLogic.HintIconType.Goods;
                Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGQING4106"), 0, t, -1, -1);
                return;
            }
            SpriteJingJiRankingRewardCmd();
        };
        m_CloseBtn.MouseLeftButtonUp = (s) =>
        {
            Close();
        };
        StrCutDown = TMLocalization.Get("STR_LINGJIANGDAOJISHI6146");
        SpriteJingJiDetailCmd(0);//请求数据
        ShowAwardList();
        NetAtlasManagerEx.SetPng(m_Grid_MyAward.transform.parent.Find("NumSprite (1)").gameObject, "NetImages/GameRes/MU2ImagesFromAtlas/JingJiChang/PaiMingWo.png", 18);
    }

    //显示奖励
    private void ShowAwardList()
    {
        // The template row is hidden so that only its clones appear in the grid.
        m_AwardItem.SetActive(false);
        ListView<JingJiVO> list = ConfigVO<JingJiVO>.Instance.GetDataList();

        for (int i = 0; i < list.Count; i++)
        {
            GameObject item = NGUITools.AddChild(m_Grid_AwardList.gameObject, m_AwardItem);
            item.SetActive(true);
            // Each row starts with zero width; ShowRewardEffect later enables the row's TweenScale
            // to animate it in.
            item.transform.localScale = new Vector3(0f, 1f, 1f);

            int id = Global.SafeConvertToInt32(list[i].ID);
            int maxRank = Global.SafeConvertToInt32(list[i].MaxRank);
            // Tier 1 shows a single rank with the sprite PaiMing1. Any other tier shows a
            // MinRank-MaxRank range and the sprite PaiMing{id}, so tier 3 uses PaiMing3.
            if (id == 1)
            {
                GetLabel(Item_Lbl_Rank, item).text = TMLocalization.Get("STR_DI628") + list[i].MinRank + TMLocalization.Get("STR_MING6147");
                GetSprite(NumSprite, item).spriteName = "PaiMing1";
            }
            else
            {
                GetLabel(Item_Lbl_Rank, item).text = TMLocalization.Get("STR_DI628") + list[i].MinRank + "-" + list[i].MaxRank + TMLocalization.Get("STR_MING6147");
                GetSprite(NumSprite, item).spriteName = string.Format("PaiMing{0}", id);
            }

            GoodsData data = new GoodsData();
            // GoodsID must hold at least three comma-separated parts, or the indexing below
            // throws.
            string[] reward = list[i].GoodsID.Split(',');
            data.GoodsID = Global.SafeConvertToInt32(reward[0]);
            data.GCount = Global.SafeConvertToInt32(reward[1]);
            data.Binding = Global.SafeConvertToInt32(reward[2]);
            UIGrid grid = this.GetGrid(Item_Grid, item);  //获得奖励列表的格子
            if (grid != null)
            {
                // The row is a clone of the template, so anything already under its grid is
                // removed before the parsed reward icons are added.
                this.ClearAllChild(grid.transform);
                List<GoodsData> goodslist = UIHelper.ParseRewardGoodsList(list[i].GoodsID, 0, int.MaxValue);  				//获取物品列表
                for (int index = 0; index < goodslist.Count; index++)
                {
                    GoodsIcon icon = GetGoodsIcon(null);
                    icon.goodsData = goodslist[index];
                    // Each lambda captures the icon declared in its own loop pass, so a click
                    // shows the tip for that icon's goods.
                    icon.OnMouseButtonUp = (s) =>
                    {
                        TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData);   //显示物品悬浮框
                    };
                    icon.SetIconParent(grid.transform);
                    grid.Reposition();
                }
            }
        }
        
        // The entrance animation starts only after every row has been created.
        StartCoroutine(ShowRewardEffect(), "JingJiChangAwardLogic.ShowRewardEffect");
    }

    IEnumerator ShowRewardEffect()
    {
        // After a 0.2 s delay, each active row's TweenScale is enabled 0.1 s apart, so with 4 rows
        // the last one starts at 0.6 s. After the row at index 5 starts, another 0.1 s passes
        // before the LeftInfo panel animates; if that row is missing or inactive, this loop never
        // enables the panel's tween.
        yield return new WaitForSeconds(.2f);
        if (m_Grid_AwardList != null && m_Grid_AwardList.transform.childCount > 0)
        {
            for (int i = 0; i < m_Grid_AwardList.transform.childCount; i++)
            {
                if (m_Grid_AwardList.transform.GetChild(i).gameObject.activeSelf)
                {
                    yield return new WaitForSeconds(.1f);
                    m_Grid_AwardList.transform.GetChild(i).GetComponent<TweenScale>().enabled = true;
                    if (i == 5)
                    {
                        yield return new WaitForSeconds(.1f);
                        m_LeftInfo.GetComponent<TweenScale>().enabled = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds one goods icon to the grid, and when no GoodsData is given it makes a new one from
    /// goodsID. The count always comes from GCount, replacing any count already in gd.
    /// </summary>
    private void AddAwardGoods(UIGrid grid, GoodsData gd = null, int goodsID = 0, int GCount = 0)
    {
        GoodsIcon icon = GetGoodsIcon(null);
        if (gd == null)
        {
            MUDebug.Log("GoodsData == null");
            gd = new GoodsData();
            gd.GoodsID = goodsID;
        }
        gd.GCount = GCount;
        icon.goodsData = gd;
        icon.OnMouseButtonUp = (s) =>
        {
            TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData);   //显示物品悬浮框
        };
        icon.SetGoodIconValue(7018, GCount);

        icon.SetIconParent(grid.transform);
        grid.Reposition();
    }

    private void ClearAllChild(Transform trf)
    {
        // Children are destroyed from the last index down because DestroyImmediate removes each
        // one at once, which shifts the indices of the children after it.
        for (int i = trf.transform.childCount - 1; i >= 0; i--)
        {
            UnityEngine.Object.DestroyImmediate(trf.transform.GetChild(i).gameObject);
        }
    }

    #region NETCMD

    /// <summary>
    /// Sends the claim request carrying only the current role ID. It does nothing when
    /// Global.Data.PlayGame is false or no network object exists.
    /// </summary>
    public void SpriteJingJiRankingRewardCmd()
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }
        if (GameUIFrameLogic.GetInstance().Net == null)
        {
            return;
        }
        string sendRoleID = GameUIFrameLogic.GetInstance().Net.GetCurrentSession().RoleID.ToString();
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_JINGJI_RANKING_REWARD, sendRoleID);
    }

    /// <summary>
    /// Requests detail data as the role ID and type joined with a colon; InitializeComponent passes
    /// type 0. The same PlayGame and network checks apply.
    /// </summary>
    public void SpriteJingJiDetailCmd(int type)
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }
        if (GameUIFrameLogic.GetInstance().Net == null)
        {
            return;
        }
        string strCmd = TMTools.GetStringWithSplitStr(":", GameUIFrameLogic.GetInstance().Net.GetCurrentSession().RoleID.ToString(), type);
        GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_JINGJI_DETAIL, strCmd);
    }
    #endregion

    #region Function

    /// <summary>
    /// Null data leaves the window unchanged. An AwardRank above 1000 shows a localized label
    /// instead of a number.
    /// </summary>
    public void DisplayCDTime(JingJiDetailData data)
    {
        if (data == null)
        {
            return;
        }

        if (data.AwardRank > 1000)//1000名是最低了
        {
            m_MyRank.text = TMLocalization.Get("STR_MINGYIHOU6149");
        }
        else
        {
            m_MyRank.text = data.AwardRank.ToString();
        }

        //显示奖励
        bool isNoAward = false;
        ListView<JingJiVO> list = ConfigVO<JingJiVO>.Instance.GetDataList();
        // The first tier whose MinRank..MaxRank range contains AwardRank supplies the reward
        // icons; for example, rank 7 falls in a 4-10 tier. Only when the last tier is reached
        // without a match is the grid cleared and NoAward shown, and that case also skips the
        // countdown.
        for (int i = 0; i < list.Count; i++)
        {
            int Min = Global.SafeConvertToInt32(list[i].MinRank);
            int Max = Global.SafeConvertToInt32(list[i].MaxRank);
            if (data.AwardRank >= Min && data.AwardRank <= Max)
            {
                this.ClearAllChild(m_Grid_MyAward.transform);
                List<GoodsData> goodslist = UIHelper.ParseRewardGoodsList(list[i].GoodsID, 0, int.MaxValue);  				//获取物品列表
                for (int index = 0; index < goodslist.Count; index++)
                {
                    GoodsIcon icon = GetGoodsIcon(null);
                    icon.goodsData = goodslist[index];
                    icon.OnMouseButtonUp = (s) =>
                    {
                        TMTools.ShowTip(icon, TipTypes.GoodsText, GoodsOwnerTypes.SysGifts, icon.goodsData);   //显示物品悬浮框
                    };
                    icon.SetIconParent(m_Grid_MyAward.transform);
                    m_Grid_MyAward.Reposition();
                }
                m_NoAward.SetActive(false);
                isNoAward = false;
                break;
            }
            else
            {
                if (i == (list.Count - 1))
                {//名字太低,没有奖励
                    this.ClearAllChild(m_Grid_MyAward.transform);
                    m_NoAward.SetActive(true);
                    isNoAward = true;
                }
            }
        }

        if (isNoAward)
        {
            return;
        }
        //计算领取时间,倒计时
        DateTime tempTime = Global.GetCorrectDateTime();
        int dayOffset = Global.GetOffsetDay(tempTime);
        // Reward days change at 22:00. Before that hour the day offset is reduced by one, so 21:30
        // still counts as the previous day and 22:30 as the current one. A claim is allowed when
        // lastRewardTime is lower than this offset.
        if (tempTime.Hour < 22)//显示的时间是前一天的
        {
            dayOffset = dayOffset - 1;
        }
        isCanGet = data.lastRewardTime < dayOffset;//true表示能领取奖励了
        long cutDownSec = 0;
        if (!isCanGet)
        {
            DateTime time = Global.GetCorrectDateTime();
            DateTime time22_00 = new DateTime(time.Year, Global.GetCorrectDateTime().Month, Global.GetCorrectDateTime().Day, 22, 00, 00);
            // Before 22:00 the countdown runs to 22:00 today, and otherwise to 22:00 tomorrow: at
            // 21:30 that is 1800 s, and at 23:00 it is 82800 s.
            if (tempTime.Hour < 22)
            {
                TimeSpan time4 = time22_00 - tempTime;
                cutDownSec = (long)time4.TotalSeconds;
                isToday22_00 = true;
            }
            else
            {
                TimeSpan time4 = time22_00.AddDays(1) - tempTime;
                cutDownSec = (long)time4.TotalSeconds;
                isToday22_00 = false;
            }
        }

        // A pending countdown disables the claim button and turns on per-second updates; otherwise
        // the label is cleared and the button enabled. CountTime then draws the label at once
        // instead of after the first second.
        if (cutDownSec > 0)
        {
            isUpdata = true;
            m_Btn_Submint.isEnabled = false;
        }
        else
        {
            m_Lbl_GetAwardCutDown.text = UIConst.Color_Str_Normal + Global.GetLang(string.Empty);
            m_Btn_Submint.isEnabled = true;
        }
        CountTime();
    }

    /// <summary>
    /// Recomputes the remaining seconds the same way as DisplayCDTime and shows them in red after
    /// the localized prefix. When isCanGet is true, or the remaining time truncates to zero
    /// seconds, the label is cleared, the button enabled and the ticking stopped; isCanGet itself
    /// is not changed here.
    /// </summary>
    private void CountTime()
    {
        DateTime tempTime = Global.GetCorrectDateTime();//当前时间
        long cutDownSec = 0;
        if (!isCanGet)
        {
            DateTime time = Global.GetCorrectDateTime();
            DateTime time22_00 = new DateTime(time.Year, Global.GetCorrectDateTime().Month, Global.GetCorrectDateTime().Day, 22, 00, 00);
            if (tempTime.Hour < 22)
            {
                TimeSpan time4 = time22_00 - tempTime;
                cutDownSec = (long)time4.TotalSeconds;
                isToday22_00 = true;
            }
            else
            {
                TimeSpan time4 = time22_00.AddDays(1) - tempTime;
                cutDownSec = (long)time4.TotalSeconds;
                isToday22_00 = false;
            }
        }
        if (cutDownSec > 0)
        {
            m_Lbl_GetAwardCutDown.text = UIConst.Color_Str_Normal + StrCutDown +
                        UIConst.Color_Str_Red + UIHelper.FormatSecs(cutDownSec, "-");
        }
        else
        {
            m_Lbl_GetAwardCutDown.text = UIConst.Color_Str_Normal + Global.GetLang(string.Empty);
            m_Btn_Submint.isEnabled = true;
            isUpdata = false;
        }
    }
    #endregion
}
