/*
 * Runs the gold copy-map activity window. Open sends a copy-map info query. After the prefab
 * loads, RefreshStaticInfo picks the activity row that matches the player's level, stores it in
 * m_CurVO and fills the labels and rewards. Both click handlers read m_CurVO. Entering checks
 * function bans, cross-server maps, a required main task, minimum level and entry counts before it
 * sends a throttled enter request. Sweeping needs the month-card flag and otherwise offers the
 * month-card page. UpdateFubenTabTimes builds info lines from the same row and entry counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Client;
using Server;
using Server.Data;
using AldaRix.Common;
using LitJson;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;

// 金币副本
public class JinBiFuBenLogic : ActivityShowUIBaseLogic
{
    /// <summary>
    /// Activity row chosen by RefreshStaticInfo for the player's level. While it is null, both
    /// click handlers return without doing anything.
    /// </summary>
    ActivityAllVO m_CurVO = null;

    /// <summary>
    /// Local time of the last enter request that was sent. EnterCopyMapCmd compares against it to
    /// drop repeated clicks, and its starting value of zero lets the first request through.
    /// </summary>
    long LastEnterCopyMapCmdTicks = 0;

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_JinBiFuBen;
    }

    public override E_UIWindow_Level UIWindowLevel()
    {
        return E_UIWindow_Level.E_UIWindow_Level_NormalTop;
    }

    /// <summary>
    /// Closing first when the window is already open runs Reset before everything is loaded again.
    /// The copy-map info query goes out before the base window opens.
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
    /// The panel is filled only here, after the prefab has loaded, because RefreshStaticInfo writes
    /// to label fields. The sweep button is also shown here and wired to OnSweepClick.
    /// </summary>
    protected override void OnUILoadFinish(bool bSuccess)
    {
        RefreshStaticInfo();

        if (m_Sweep != null)
        {
            m_Sweep.gameObject.SetActive(true);
            m_Sweep.MouseLeftButtonUp = OnSweepClick;
        }
    }

    protected override void InitializeComponent(bool bSuccess)
    {
        if (!bSuccess)
        {
            Close();
            return;
        }
        
        base.InitializeComponent(bSuccess);
        GetComponent();
    }

    /// <summary>
    /// Window-specific layout: moves the hint button, sets the right-hand background sprite's width
    /// to 500 and gives it a slice border.
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        m_BtnHint.transform.localPosition = new Vector3(0.0f, 187.0f, -300.0f);
        UISprite rightBg = m_BaseObj.FindChild("BasePanel/BgObj/Sprite5").GetComponent<UISprite>();
        rightBg.width = 500;
        rightBg.border = new Vector4(100, 100, 0, 0);
    }
    
    /// <summary>
    /// A sweep is sent only when the month-card entry in the role's common int params is positive.
    /// Its count is rest, the configured EnterNumber minus the stored EnterNum. Without the flag, a
    /// confirm dialog opens the month-card welfare page unless welfare row 415 has Switch at zero
    /// or below, or that function is forbidden.
    /// </summary>
    protected override void OnSweepClick(GameObject go)
    {
        if (Global.IsForbidFun((int)Client.FunctionId.JINBI_SAODANG))
        {
            return;
        }

        if (m_CurVO == null)
        {
            return;
        }

        FuBenVO fubenvo = FuBenVO.GetFuBenVOById(m_CurVO.HuoDongMap);
        bool bHasFuben = true;
        FuBenData fubendata = Global.GetFuBenData(fubenvo.ID);
        if (fubendata == null)
        {
            bHasFuben = false;
        }
        

        if (bHasFuben && FuBenBaseUILogic.IsFubenOpen(fubenvo.ID) && !FuBenBaseUILogic.IsGeRenBossFubenOpen(fubenvo.ID))
        {
        }

        // Counts only base entries, so VIP extra entries are never swept. For example, EnterNumber
        // 3 and EnterNum 1 give rest 2.
        int rest = fubenvo.EnterNumber - GetEnterTime(fubenvo.ID);

        if (Global.Data.roleData.RoleCommonUseIntPamams[(int)RoleCommonUseIntParamIndex.VIPHasBuyOrRewardMonthCard] > 0 &&
            fubenvo != null)
        {
            if (rest > 0)
            {
                GameInstance.Game.SpriteSaoDangFuBen(fubenvo.MapCode, m_CurVO.HuoDongMap, 0, rest);
            }
            else
            {
                // When rest is zero or below, only a hint is shown and no sweep is sent.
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
    /// Returns EnterNum from the player's FuBenData for the given copy map, or 0 when there is no
    /// record yet.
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
    /// Each gate below ends the click when it fails, in this order: forbidden function,
    /// cross-server map, no activity row, pending map change, required main task, minimum level.
    /// Only after all of them are entry counts compared.
    /// </summary>
    protected override void OnBtnEnterClick(GameObject go)
    {
        if (Global.IsForbidFun((int)Client.FunctionId.JINBI_SAODANG))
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

        // Reports the click to the help guide before any later gate can return.
        SystemHelpMgr.OnAction(UIObjIDs.RiChangFuBenDetailpartEnter, HelpStateEvents.Clicked);

        if (PlayZone.OnPreChangeMap(-1, 0))
        {
            return;
        }
        
        int[] needtask;
        int taskid = -1;
        // FuBenNeed maps a need type to an int array, and element 1 is the required task id. With
        // no entry, taskid stays -1, so any completed-task id of -1 or more passes the next check.
        Dictionary<int, int[]> dicTaskNeed = ConfigSystemParam.GetSystemParamIntDict1ByName("FuBenNeed",'|', ',');
        if (dicTaskNeed.TryGetValue((int)FuBenNeedType.JingBiFuBen, out needtask))
        {
            taskid = System.Convert.ToInt32(needtask[1]);
        }

        // Blocks only when the task row exists, because the hint needs its Title. An unknown task
        // id lets the player through.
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
        // A negative EnterNumber skips the cap. Once base entries are used up, extra entries come
        // from the VIP-level param VIPJinBiFuBenNum. For example, EnterNumber 2, EnterNum 3 and a
        // VIP value of 2 give 1 extra used, and 2 > 1, so the request is sent. With EnterNum 4 the
        // comparison is 2 ≤ 2, and only the full hint appears.
        if (fubenvo != null && fubenvo.EnterNumber >= 0 && curEnterTime >= fubenvo.EnterNumber)
        {
            //已到达最大次数
            int maxTime = 0;
            maxTime = ConfigSystemParam.GetSystemParamVipLeveValue("VIPJinBiFuBenNum");
          

            if (maxTime <= curEnterTime - fubenvo.EnterNumber)
            {
                Super.HintMainText(TMLocalization.Get("STR_JINRICISHUYIMAN5301"));
            }
            else
            {
                EnterCopyMapCmd(m_CurVO.HuoDongMap);
            }   
        }    
        else
        {
            EnterCopyMapCmd(m_CurVO.HuoDongMap);
        }
    }

    public override string GetPrefabPath()
    {
        return UIConst.UI_ACTIVITY_JINGBI_PATH;
    }

    /// <summary>
    /// Reset runs before the base close.
    /// </summary>
    public override void Close()
    {
        Reset();
        base.Close();
    }

    /// <summary>
    /// Calls Close after the base handler so this class's Reset also runs.
    /// </summary>
    protected override void OnBtnCloseClick(GameObject go)
    {
        base.OnBtnCloseClick(go);
        Close();
    }

    /// <summary>
    /// Throttles by the difference in GetCorrectLocalTime and shows the network-wait indicator. For
    /// copy map 5100 it also sends an event before the enter request.
    /// </summary>
    private void EnterCopyMapCmd(int FUBENID)
    {
        long cur = Global.GetCorrectLocalTime();
        if (cur - LastEnterCopyMapCmdTicks < 2000)  // 2秒内只能发送一次
            return;

        // The time is stored before the request goes out, so a request that fails still throttles
        // the next click.
        LastEnterCopyMapCmdTicks = cur;
        Super.ShowNetWaiting(string.Empty);

        if (FUBENID == 5100)
        {
            Global.SendEvent("2700",TMLocalization.Get("STR_JINBIFUBENTIAOZHAN5302"));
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
    /// Takes the first row in the TanLanDongKu activity group whose MinLevel to MaxLevel range,
    /// both ends inclusive, holds the player's level. For example, level 60 matches a 50–69 row.
    /// When no row matches, m_CurVO keeps its earlier value, and the error is logged only if it is
    /// still null.
    /// </summary>
    public void RefreshStaticInfo()
    {
        ListView<ActivityAllVO> vo = GetVoData(ActivityTeamType.TanLanDongKu);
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
    /// Builds info lines for level range, activity time, player count and entries used over total,
    /// then passes them to SetInfoData. The total adds VipManager's extra entries to EnterNumber,
    /// so 2 base plus 1 VIP shows as 1/3 after one entry.
    /// </summary>
    public void UpdateFubenTabTimes()
    {
        if (m_CurVO == null)
        {
            return;
        }

        string title = TMLocalization.Get("STR_KAIQITIAOJIAN5303");//开启条件：
        Dictionary<int, int[]> dicTaskNeed = ConfigSystemParam.GetSystemParamIntDict1ByName("FuBenNeed", '|', ',');
        // A null FuBenNeed config stops the whole update, so no info lines are set.
        if (dicTaskNeed == null)
        {
            return;
        }
        int[] needtask;
        if (dicTaskNeed != null)
        {
            int taskid = -1;
            if (dicTaskNeed.TryGetValue((int)FuBenNeedType.JingBiFuBen, out needtask))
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
        int vipfubennum = VipManager.GetJinBiFuBenExternNumByVip();
        if (fubenvo != null)
        {
            // Mathf.Max keeps the shown used count at zero or above.
            tempList.Add(string.Format(TMLocalization.Get("STR_JINRUCISHU5309"), Mathf.Max(0, curEnterNumber), fubenvo.EnterNumber + vipfubennum));//进入次数:{0}/{1}
        }
        SetInfoData(tempList);
    }
}
