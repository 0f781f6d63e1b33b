/*
 * Runs the experience copy-map activity window. Open queries copy-map info, and after the prefab
 * loads RefreshStaticInfo stores the JingYanFuBen activity row that fits the player's level in
 * m_CurVO and fills labels and rewards. The enter handler passes a series of gates, then sends a
 * throttled enter request, with VIP extra entries taken from VipManager for the player's VIP
 * level. The sweep handler sends all remaining base entries when the month-card flag is set and
 * otherwise offers the month-card page. UpdateFubenTabTimes shows level range, time, player count
 * and entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client;
using Server;
using Server.Data;
using ProtoBuf;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;

// 经验副本
public class JingYanFuBenLogic : ActivityShowUIBaseLogic
{
    List<FuBenData> datas;

    /// <summary>
    /// Activity row matched to the player's level by RefreshStaticInfo. The enter handler returns
    /// while it is null.
    /// </summary>
    ActivityAllVO m_CurVO = null;

    /// <summary>
    /// Time of the last enter request sent. Starting at zero means the first click is never
    /// throttled.
    /// </summary>
    long LastEnterCopyMapCmdTicks = 0;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_JingYanFuBen;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// Re-opening closes first so Reset runs. The copy-map info query is sent before the base
    /// window opens.
    /// </summary>
    public override void Open()
    {
        if (isOpen())
            Close();

        LoadStaticInfo();

        GameInstance.Game.SpriteQueryFubenInfo();

        base.Open();
    }

    /// <summary>
    /// Labels are filled only after the prefab has loaded, since RefreshStaticInfo writes to them.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshStaticInfo();
    }

    /// <summary>
    /// Shows the sweep button once components initialise. A failed load closes the window instead.
    /// </summary>
    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
        
        base.InitializeComponent(bSuccess);
        GetComponent();

        m_Sweep.gameObject.SetActive(true);
    }

    /// <summary>
    /// Layout specific to this window: hint button position, plus width 500 and a slice border on
    /// the right-hand background sprite.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_BtnHint.transform.localPosition = new Vector3(0.0f, 186.0f, -300.0f);
        UISprite rightBg = m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>();
        rightBg.width = 500;
        rightBg.border = new Vector4(100, 100, 0, 0);
    }
    
    /// <summary>
    /// Sweeping needs a positive month-card entry in the role's common int params. It then sends
    /// rest, which is EnterNumber minus the stored EnterNum, as the count. Otherwise a confirm
    /// dialog leads to the month-card welfare page, unless welfare row 415 is switched off or that
    /// function is forbidden.
    /// </summary>
    protected override void OnSweepClick(GameObject go)
    {
        if (Global.IsForbidFun((int)Client.FunctionId.JINGYAN_SAODANG))
        {
            return;
        }

        FuBenVO fubenvo = FuBenVO.GetFuBenVOById(m_CurVO.HuoDongMap);
        // Only base entries count. For example, EnterNumber 2 with EnterNum 2 gives rest 0, and
        // only a hint is shown.
        int rest = fubenvo.EnterNumber - GetEnterTime(fubenvo.ID);
        bool bHasFuben = true;
        FuBenData fubendata = Global.GetFuBenData(fubenvo.ID);
        if (fubendata == null)
        {
            bHasFuben = false;
        }

        if (bHasFuben && FuBenBaseUILogic.IsFubenOpen(fubenvo.ID) && !FuBenBaseUILogic.IsGeRenBossFubenOpen(fubenvo.ID))
        {
        }

        if (Global.Data.roleData.RoleCommonUseIntPamams[(int)RoleCommonUseIntParamIndex.VIPHasBuyOrRewardMonthCard] > 0 &&
            fubenvo != null)
        {
            if (rest > 0)
            {
                GameInstance.Game.SpriteSaoDangFuBen(fubenvo.MapCode, m_CurVO.HuoDongMap, 0, rest);
            }
            else
            {
                Super.HintMainText(TMLocalization.Get("STR_JINRICISHUYIYONG5443"));
            }
        }
        else
        {
          
            DalbeNo.MessageBoxCanSelect(
                TMLocalization.Get("STR_SHIYONGZUNGUIFULI315"), temp =>
                {
                    FuLiTabVO fulivo = ConfigVO<FuLiTabVO>.Instance.GetData(415);
                    if (fulivo != null && fulivo.Switch <= 0)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"));
                        return;
                    }
                    if (Global.IsForbidFun((int)FunctionId.FU_LI_YUE_KA, false))
                    {
                        Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI3444"));
                        return;
                    }

                    DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FuLiPartYueKa, true, true, true, true);
                }, temp => { });
                
                
        }
    }

    /// <summary>
    /// EnterNum from the player's FuBenData for this copy map, or 0 when no record exists.
    /// </summary>
    public static int GetEnterTime(int fubenID)
    {
        FuBenData fubenData = Global.GetFuBenData(fubenID);
        if (fubenData == null)
        {
            return 0;
        }
        return fubenData.EnterNum;
    }

    /// <summary>
    /// Gates run in this order and each failure ends the click: forbidden function, cross-server
    /// map, no activity row, pending map change, required main task, minimum level. Entry counts
    /// come last.
    /// </summary>
    protected override void OnBtnEnterClick(GameObject go)
    {
        if (Global.IsForbidFun((int)Client.FunctionId.JINGYAN_SAODANG))
        {
            return;
        }

        if (Global.isKuaFuMap())
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUSHENYUANSHIJIE2626"));
            return;
        }    
        if (m_CurVO == null)
            return;

        // The help-guide action is reported before any later gate returns.
        SystemHelpMgr.OnAction(UIObjIDs.RiChangFuBenDetailpartEnter, HelpStateEvents.Clicked);

        if (PlayZone.OnPreChangeMap(-1, 0))
        {
            return;
        }

        int[] needtask;
        int taskid = -1;
        // Element 1 of the JingYanFuBen FuBenNeed array is the required task id. When there is no
        // entry, -1 means any completed-task id of -1 or more passes.
        Dictionary<int, int[]> dicTaskNeed = ConfigSystemParam.GetSystemParamIntDict1ByName("FuBenNeed", '|', ',');
        if (dicTaskNeed.TryGetValue((int)Client.FuBenNeedType.JingYanFuBen, out needtask))
        {
            taskid = System.Convert.ToInt32(needtask[1]);
        }

        // Blocks only when the task row exists. An unknown task id lets the player in.
        if (Global.Data.roleData.CompletedMainTaskID < taskid)
        {
            TaskVO tempTask = ConfigVO<TaskVO>.Instance.GetData(taskid);

            if (tempTask != null)
            {
                Super.HintMainText(string.Format(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI2710"), tempTask.Title));
                return;
            }
        }

        int curEnterTime = 0;
        FuBenData fubenData = Global.GetFuBenData(m_CurVO.HuoDongMap);
        if (fubenData != null)
        {
            curEnterTime = fubenData.EnterNum;            
        }

        FuBenVO fubenvo = FuBenVO.GetFuBenVOById(m_CurVO.HuoDongMap);
        if (Global.Data.roleData.Level < m_CurVO.MinLevel)
        {
            Super.HintMainText(TMLocalization.Get("STR_WEIDADAOFUBENJIN3240"));
            return;
        }

        // A negative EnterNumber means no cap is checked. Past the base cap, the VIP extra count
        // is compared with the extra entries already used. For example, EnterNumber 2, EnterNum 2
        // and VIP extra 1 give 1 > 0, so the request is sent. At EnterNum 3 the comparison is 1 ≤
        // 1, and only the hint appears.
        if (fubenvo != null && fubenvo.EnterNumber >= 0 && curEnterTime >= fubenvo.EnterNumber)
        {
            //已到达最大次数
            int maxTime = 0;
            maxTime = VipManager.GetJingYanFuBenExternNumByVip(Global.Data.roleData.VIPLevel);

            if (maxTime <= curEnterTime - fubenvo.EnterNumber)
            {
                Super.HintMainText(TMLocalization.Get("STR_JINRICISHUYIMAN5301"));
                return;
            }

            EnterCopyMapCmd(m_CurVO.HuoDongMap);
        } 
        else
        {
            EnterCopyMapCmd(m_CurVO.HuoDongMap);
        }
    }

    public override string GetPrefabPath()
    {
        return UIConst.UI_ACTIVITY_JINGYANINFO_PATH;
    }

    /// <summary>
    /// Runs Reset before the base close.
    /// </summary>
    public override void Close()
    {
        Reset();
        base.Close();
    }

    /// <summary>
    /// Close after the base handler makes sure Reset runs.
    /// </summary>
    protected override void OnBtnCloseClick(GameObject go)
    {
        base.OnBtnCloseClick(go);
        Close();
    }

    /// <summary>
    /// Drops requests too close to the previous one by GetCorrectLocalTime, then shows the
    /// network-wait indicator. Copy map 5009 also sends an event first.
    /// </summary>
    private void EnterCopyMapCmd(int FUBENID)
    {
        long cur = Global.GetCorrectLocalTime();
        if (cur - LastEnterCopyMapCmdTicks < 2000)  // 2秒内只能发送一次
            return;

        // Stored before sending, so the next click is throttled even if this request fails.
        LastEnterCopyMapCmdTicks = cur;
        Super.ShowNetWaiting(string.Empty);

        if (FUBENID == 5009)
        {
            Global.SendEvent("2800",TMLocalization.Get("STR_JINGYANFUBENTIAOZHAN5310"));
        }

        GameInstance.Game.SpriteEnterFuBen(FUBENID, true);
    }

    void LoadStaticInfo()
    {
    }

    void Reset()
    {
    }

    /// <summary>
    /// Picks the first JingYanFuBen row whose inclusive level range holds the player's level. With
    /// no match, m_CurVO is left as it was, and the error is logged only while it is null.
    /// </summary>
    public void RefreshStaticInfo()
    {
        ListView<ActivityAllVO> vo = GetVoData(ActivityTeamType.JingYanFuBen);
        //主角等级是否在某个区间内
        for (int i = 0; i < vo.Count; i++)
        {
            if (Global.Data.roleData.Level >= vo[i].MinLevel && Global.Data.roleData.Level <= vo[i].MaxLevel)
            {
                m_CurVO = vo[i];
                break;
            }
        }
        if (m_CurVO == null)
        {
            UnityEngine.Debug.LogError("ActivityAll中没有对应" + Global.Data.roleData.Level + "等级的金币副本");
            return;
        }
        SetRewardGoods(m_CurVO.AwardGoods);

        m_DescLb.text = m_CurVO.HuoDongDes;
        m_TitleLb.text = m_CurVO.ActivityName;

        m_NameLb.text = m_CurVO.HuoDongName;
        SetBaseInfo(m_CurVO);
    }

    void RefreshDynamicInfo()
    {
    }

    /// <summary>
    /// 获取一些常用控件
    /// </summary>
    void GetComponent()
    {

    }

    /// <summary>
    /// Collects level range, activity time, player count and entries used over total, then passes
    /// them to SetInfoData. The total is EnterNumber plus the VIP extra for the player's VIP level.
    /// </summary>
    public void UpdateFubenTabTimes()
    {
        if (m_CurVO == null)
        {
            return;
        }

        string title = TMLocalization.Get("STR_KAIQITIAOJIAN5303");//开启条件：
        Dictionary<int, int[]> dicTaskNeed = ConfigSystemParam.GetSystemParamIntDict1ByName("FuBenNeed", '|', ',');
        // With no FuBenNeed config, nothing is passed to SetInfoData.
        if (dicTaskNeed == null)
        {
            return;
        }
        int[] needtask;
        if (dicTaskNeed != null)
        {
            int taskid = -1;
            if (dicTaskNeed.TryGetValue((int)FuBenNeedType.JingYanFuBen, out needtask))
            {
                taskid = System.Convert.ToInt32(needtask[1]);
            }
            TaskVO tempTask = ConfigVO<TaskVO>.Instance.GetData(taskid);
            if (tempTask != null)
            {
                title = title + TMLocalization.Get("STR_WANCHENGRENWU5304") + tempTask.Title + TMLocalization.Get("STR_HOUKAIQI5305");
            }
        }

        List<string> tempList = new List<string>();
        tempList.Add(string.Format(TMLocalization.Get("STR_JINRUDENGJI292"), Global.SetLevel(m_CurVO.MinLevel), Global.SetLevel(m_CurVO.MaxLevel)));//人物等级{0}-{1}
        tempList.Add(string.Format(TMLocalization.Get("STR_HUODONGSHIJIAN5307"), m_CurVO.HuoDongTime));//活动时间:{0}
        tempList.Add(string.Format(TMLocalization.Get("STR_HUODONGRENSHU5308"), m_CurVO.HuoDongNum));//活动人数{0}
        int curEnterNumber = 0;
        FuBenData fubenData = Global.GetFuBenData(m_CurVO.HuoDongMap);
        if (fubenData != null)
        {
            curEnterNumber = fubenData.EnterNum;
        }
        FuBenVO fubenvo = FuBenVO.GetFuBenVOById(m_CurVO.HuoDongMap);
        int vipfubennum = 0;
        vipfubennum = VipManager.GetJingYanFuBenExternNumByVip(Global.Data.roleData.VIPLevel);
        if (fubenvo != null)
        {
            // For example, 1 entry used with 2 base and 1 VIP extra shows 1/3, and Mathf.Max keeps
            // the used part from going below zero.
            tempList.Add(string.Format(TMLocalization.Get("STR_JINRUCISHU5309"), Mathf.Max(0, curEnterNumber), fubenvo.EnterNumber + vipfubennum));//进入次数:{0}/{1}
        }
        SetInfoData(tempList);
    }
}
