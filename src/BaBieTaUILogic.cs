/*
 * Runs the tower-climbing window for this tower type, filling in the base class's hooks with its
 * own image URLs, fuben ID range and the group table from the "BaBieTaFenZu" system parameter.
 * InitializeComponent binds the award and rank buttons and requests data. OnUILoadFinish loads the
 * activity list and calls InitAllData(0). InitAllData picks the floor to fight and its activity,
 * fills the info labels, builds up to five floor items and swaps the tower background.
 * InitTimeData stores the open times and weekdays, and Update marks isToday from them. The
 * challenge button checks time, weekday, map and faction before EnterFuBen enters the chosen
 * item's map.
 */
using Mellalia.Contract;
using System.Collections.Generic;
using AldaRix.GameEngine.Network;
using Mellalia.Contract.Data;
using AldaRix.UIEngine;
using System;
using System.Linq;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;

using UnityEngine;

public class BaBieTaUILogic : ClimbingTowerBaseLogic
{
    #region UI OBJECT
    protected const string n_BtnAward = "BtnAward";
    protected const string n_BtnRank = "BtnRank";

    protected const string n_TiShi = "TiShi";


    protected TMButton m_BtnAward;
    protected TMButton m_BtnRank;

    protected GameObject m_TiShi;
    #endregion

    /// <summary>
    /// PrepareTime, beginTimeList and openDate are set by InitTimeData. They are read by
    /// OnTiaoZhanBtnClick and Update.
    /// </summary>
    protected int PrepareTime;
    protected bool isTimeToBegin;
    protected bool isToday;
    protected bool crossDay;
    protected bool timeOpen;
    protected int reminTime;
    protected int timeToOpen;
    /// <summary>
    /// Weekday numbers 1 to 7, with 7 for Sunday, matching the mapping in Update and the names in
    /// InitTimeData. Stays null until InitTimeData runs, and Update skips its check until then.
    /// </summary>
    protected int[] openDate;
    protected List<KeyValuePair<int, int>> beginTimeList = new List<KeyValuePair<int, int>>();
    protected string openDateStr = string.Empty;

    private void OnBtnAwardClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaBieTaReward, true, false, true);
    }

    private void OnBtnRankClick(GameObject go)
    {
        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_BaBieTaRank, true, false, true);
    }
    #region 重写属性或方法
    //------------------------------------------------------------------------
    protected override string MaxLayerNetImageURL
    {
        // InitAllData uses this image when the chosen floor is the last activity entry, and
        // NormalLayerNetImageURL otherwise.
        get { return "NetImages/GameRes/MU2Images/BaBieTa/BaBieTa_Di02.png"; }
    }

    protected override string NormalLayerNetImageURL
    {
        get { return "NetImages/GameRes/MU2Images/BaBieTa/BaBieTa_Di.png"; }
    }
    public override int MinLevelFuBenID
    {
        get { return BaBieTaDataManager.MinLevelFuBenID; }
    }

    public override int MaxLevelFuBenID
    {
        get { return BaBieTaDataManager.MaxLevelFuBenID; }
    }

    /// <summary>
    /// 起始索引的偏移量=> 巴别塔0起始
    /// </summary>
    /// <returns></returns>
    public override int StartIdxOffset()
    {
        // InitAllData adds this offset when deciding which floor items show their Bg. With 0, only
        // the lowest item hides it.
        return 0;
    }
    /// <summary>
    /// 获取界面类型
    /// </summary>
    /// <returns></returns>
    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_BaBieTa;
    }

    public override int CurrentTowerType()
    {
        return (int)ActivityConst.PaTa_PataUnion;
    }

    public override ActivityTeamType CurrentActivityTeamType()
    {
        return ActivityTeamType.BaBieTa;
    }

    public override string GetUIPrefabName()
    {
        return UIConst.UI_BABIETA_UI_PATH;
    }

    public override int CurrentGongNengIDs()
    {
        return (int)GongNengType.BabelTower;
    }

    /// <summary>
    /// The parameter string holds groups separated by '|' and fields separated by ','. InitAllData
    /// reads field 0 as a 1-based group number and fields 1 and 2 as the min and max fuben IDs.
    /// </summary>
    public override string[] GetClimbingTowerFuBenID(int groupIndex)
    {
        string fuBenIDs_str = ConfigSystemParam.GetSystemParamByName("BaBieTaFenZu");
        string[] fuBenIDGroup_ary = fuBenIDs_str.Split(new[] { '|' });
        if (fuBenIDGroup_ary == null || fuBenIDGroup_ary.Length <= 0)
        {
            return null;
        }

        if(groupIndex < 0)
        {
            groupIndex = 0;
        }
        // An out-of-range index is clamped to the last group. With 3 groups, an index of 5 becomes
        // 2, and a negative index becomes 0.
        if(groupIndex >= fuBenIDGroup_ary.Length - 1)
        {
            groupIndex = fuBenIDGroup_ary.Length - 1;
        }
        return fuBenIDGroup_ary[groupIndex].Split(new[] { ',' });
    }


    /// <summary>
    /// 初始化所有组件
    /// </summary>
    /// <param name="bSuccess"></param>
    protected override void InitializeComponent(bool bSuccess)
    {
        base.InitializeComponent(bSuccess);
        m_BtnAward = GetTMButton(n_BtnAward, m_ActivityPanel);
        m_BtnRank = GetTMButton(n_BtnRank, m_ActivityPanel);
        
        //!---------------事件-----------------------------
        m_BtnTiaoZhan.MouseLeftButtonUp = OnTiaoZhanBtnClick;
        m_BtnAward.MouseLeftButtonUp = OnBtnAwardClick;
        m_BtnRank.MouseLeftButtonUp = OnBtnRankClick;

        //!-------------数据----------------------------

        m_TiShi = GetGameObject(n_TiShi, m_ActivityPanel);

        BaBieTaDataManager.RequestUIData(Global.Data.RoleID);

        UpdateRedPoint();


        
    }

    /// <summary>
    /// 初始化所有组件画面布局
    /// </summary>
    protected override void InitializeComponent_Local()
    {
        //-----修改游戏图示Panel中的背景大小
        UISprite infoPanelBg = m_HelpPanel.transform.Find("bg").GetComponent<UISprite>();
        // Widens the help panel background to 660.
        infoPanelBg.width = 660;
        //----------修改按按钮位置






        m_BtnHint.transform.localPosition = new Vector3(150, 186, -300);
        //---------设置ActivityPanel中的信息
        m_InfoGrid.GetComponent<UIGrid>().cellHeight = 30;
        // Tightens the info rows to 30 and moves the info grid to the left side.
        m_InfoGrid.transform.localPosition = new Vector3(-430, 0, 0);

    }

    protected override void OnUILoadFinish(bool bSuccess)
    {
        // InitAllData indexes this list by floor minus 1, so its order is taken as floor order.
        m_ActivityAllVo = ActivityShowUIBaseLogic.GetVoData(CurrentActivityTeamType());
        InitAllData(0);
        forceUpdate = true;
    }

    /// <summary>
    /// Checks the current weekday each frame once openDate exists. It only ever sets isToday to
    /// true, either for an empty openDate or when today's number is listed.
    /// </summary>
    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
        //----------------
        if (openDate == null)
        {
            return;
        }
        if (openDate.Length == 0)
        {
            isToday = true;
        }
        DateTime correctTime = Global.GetCorrectDateTime();
        int dayOfWeek = 0;
        // .NET numbers Sunday 0, so it is mapped to 7 to match the 1 to 7 config numbering.
        if (correctTime.DayOfWeek == DayOfWeek.Sunday)
        {
            dayOfWeek = 7;
        }
        else
        {
            dayOfWeek = (int) correctTime.DayOfWeek;
        }
        for (int i = 0; i < openDate.Length; i++)
        {
            if (openDate[i] == dayOfWeek)
            {
                isToday = true;
                break;
            }
        }
        //-------------




    }

    /// <summary>
    /// 关闭UI界面
    /// </summary>
    public override void Close()
    {
        // Makes a repeated Close a no-op.
        if (!m_bIsOpen)
        {
            return;
        }

        base.Close();
    }
    //------------------------------------------------------------------------
    #endregion
    #region 重写方法
    //------------------------------------------------------------------------
    public void OnTiaoZhanBtnClick(GameObject go)
    {
        // Checks run in order: forbidden function, activity time, weekday, two map checks, faction
        // membership. The first one that fails shows its hint and stops entry.
        if (Global.IsForbidFun(CurrentGongNengIDs())) { return; }
        Enum_Activity_Stage curStage = Enum_Activity_Stage.None;
        int nextTimeValue = 0;
        // Besides the stage, this call writes the isTimeToBegin field through its out parameter.
        ActivityTipManager.GetActivityStage(beginTimeList, PrepareTime, out curStage, out nextTimeValue, out isTimeToBegin);

        if (!isTimeToBegin || !isToday)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANBUZAIHUODONG356"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        
        // The two isKuaFuMap calls differ only in their flag and each has its own hint.
        if (!Global.isKuaFuMap(-1, true))
        {
            Super.HintMainText(TMLocalization.Get("STR_QINGQIANWANGSHENYUANSHI295"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        if (!Global.isKuaFuMap(-1, false))
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHANGJINGBUNENG5276"), 0,
                MainHintLogic.HintIconType.Goods);
            return;
        }
        // A Faction of zero or less blocks entry.
        if (Global.Data.roleData.Faction<=0)
        {
            Super.HintMainText(TMLocalization.Get("STR_JIARUZHANMENGHOUKE357"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }
        
        EnterFuBen();
    }

    /// <summary>
    /// 进入副本
    /// </summary>
    private void EnterFuBen()
    {
        // Does nothing without a chosen item. The item's name is built by InitAllData as
        // "floor|HuoDongMap", so element 1 is the map ID; int.Parse throws if the name has another
        // form.
        if (chooseItemObj != null)
        {
            ActivityAllVO currVo = ActivityAllVO.GetDataByHuoDongMap(int.Parse(chooseItemObj.name.Split('|')[1]));

            if (currVo != null)
            {
                string activityContidionResult = string.Empty;
                //活动开启判定
                bool isOpen = ActivityModuleManager.IsActivityOpen(currVo, out activityContidionResult);

                if (!isOpen)
                {
                    // The failure text produced by IsActivityOpen is shown as-is.
                    Super.HintMainText(activityContidionResult, 0, MainHintLogic.HintIconType.Goods);
                    return;
                }

                // A player in a team gets a confirmation. Confirming leaves the team and then
                // enters, while cancelling does nothing. Without a team the entry request is sent
                // directly, after the waiting indicator is shown.
                if (TeamUIManager.HasTeam)
                {
                    DalbeNo.MessageBox(TMLocalization.Get("STR_DANGQIANZHENGZAIDUIWU358"), delegate(GameObject e)
                    {
                        TeamUIManager.RequestLeaveTeam(true);
                        Super.ShowNetWaiting();
                        GameInstance.Game.SpriteEnterFuBen(currVo.HuoDongMap, false);
                    }, null, TMLocalization.Get("STR_TUICHUBINGJINRU359"));
                }
                else
                {
                    Super.ShowNetWaiting();
                    GameInstance.Game.SpriteEnterFuBen(currVo.HuoDongMap,false);
                }
            }
        }
    }
    

    /// <summary>
    /// 初始化所有数据
    /// </summary>
    public void InitAllData(int currentLayer)
    {

        // currentLayer is the player's record, clamped to 0 to MaxLayer. GetEnterStep turns it
        // into the floor to fight, which is also capped at MaxLayer.
        if (currentLayer < 0)
        {
            currentLayer = 0;
        }
        else if (currentLayer > MaxLayer)
        {
            currentLayer = MaxLayer;
        }

        //选中的层
        _currentFightLayer = BaBieTaDataManager.GetEnterStep(currentLayer);

        if (_currentFightLayer > MaxLayer)
        {
            _currentFightLayer = MaxLayer;
        }

        // The tower counts as passed once the record reaches MaxLayer.
        _isPassed = currentLayer >= MaxLayer;
        _myCurrentLayer = currentLayer;
        m_BtnTiaoZhan.Label.text = TMLocalization.Get("STR_TIAOZHAN74");
        m_BtnTiaoZhan.isEnabled = true;

        //----
        string[] fuBenIDStr_ary = GetClimbingTowerFuBenID((_currentFightLayer - 1) / _max);

        // The group index is (floor − 1) / _max. With _max 10, floor 12 gives group index 1 and
        // floor 10 gives 0. Missing config stops the update here.
        if (fuBenIDStr_ary == null) return;
        int minLevelFuBenID = fuBenIDStr_ary[1].SafeToInt32();
        int maxLevelFuBenID = fuBenIDStr_ary[2].SafeToInt32();
        // Field 0 is 1-based, so group number 2 gives 1 here and sets the floor base to 10 when
        // _max is 10.
        int index = int.Parse(fuBenIDStr_ary[0]) - 1;

        // matchNo counts matching activities within the group, 1-based. The chosen activity is the one
        // whose position equals the floor: with group number 2 and _max 10, floor 12 is the 2nd
        // match (10 + 2).
        int matchNo = 1;
        for (int i = 0; i < m_ActivityAllVo.Count; i++)
        {
            if (m_ActivityAllVo[i].HuoDongMap >= minLevelFuBenID &&
                m_ActivityAllVo[i].HuoDongMap <= maxLevelFuBenID)
            {
                if (_currentFightLayer == (index * _max) + matchNo)
                {
                    _curFightActivityAllVO = m_ActivityAllVo[i];
                    break;
                }
                else
                {
                    matchNo++;
                }
            }
        }

        // If no activity in the ID range matches the floor, nothing below is refreshed.
        if (_curFightActivityAllVO == null)
            return;
        InitTimeData(_curFightActivityAllVO);

        Dictionary<int, string> infoAryDic = new Dictionary<int, string>();

        //--------
        infoAryDic.Add(0, TMLocalization.Get("STR_ZHANMENGDENGJI360") + Global.SetLevel(_curFightActivityAllVO.NeedZhanMengLevel));
        infoAryDic.Add(1,TMLocalization.Get("STR_JINRUDENGJI5218") +Global.SetLevel(_curFightActivityAllVO.MinLevel));
        infoAryDic.Add(2, TMLocalization.Get("STR_HUODONGSHIJIAN5219") + _curFightActivityAllVO.HuoDongTime);
        infoAryDic.Add(3, TMLocalization.Get("STR_HUODONGRENSHU5220") + _curFightActivityAllVO.HuoDongNum);
        // Multi-language builds use one format string; otherwise prefix, layer and suffix are
        // concatenated.
        if (Context.IsMultiLanguage)
        {
            infoAryDic.Add(4, string.Format(TMLocalization.Get("STR_WODEJILUDICENG309"), currentLayer));
        }
        else
        {
        infoAryDic.Add(4, TMLocalization.Get("STR_WODEJILU5285") + currentLayer + TMLocalization.Get("STR_CENG5286"));
        }

        SetInfoData(infoAryDic);

        m_NameSubLb.text = string.Format(TMLocalization.Get("STR_DICENG5456"), _currentFightLayer);

        GameObject bossObj = GetGameObject("boss");
        UILabel numNow = GetLabel("NumNow");
        if (numNow != null)
        {
            // A floor of 0 still displays as "1".
            if (_currentFightLayer > 0)
                numNow.text = _currentFightLayer.ToString();
            else
                numNow.text = "1";
        }
        if (bossObj != null)
        {
            // Floor n uses activity entry n − 1. The boss marker shows when its BossId is not −1.
            ActivityAllVO vo = m_ActivityAllVo[_currentFightLayer - 1];
            if (vo != null)
            {

                bossObj.SetActive(vo.BossId != -1);
            }
            else
                bossObj.SetActive(false);
        }

        //--
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            // Every grid child is hidden first, so only the items refilled below stay visible.
            m_Grid.transform.GetChild(i).gameObject.SetActive(false);
        }


        // The shown window runs from the fight floor up to 4 floors above, capped at the list
        // count. With 50 entries, floor 12 shows 12 to 16. Floor 48 gives 52, which is capped to
        // 50 and sets isLast.
        int max = 4;
        int pataUnionFirstId = _currentFightLayer;
        int pataUnionEndId = pataUnionFirstId + max;

        bool isLast = false;
        if (pataUnionEndId >= m_ActivityAllVo.Count)
        {
            pataUnionEndId = m_ActivityAllVo.Count;
            isLast = true;
        }

        bool isarsenalmax = false;
        // The top-floor look applies only when the fight floor is the last activity entry.
        if (_currentFightLayer == m_ActivityAllVo.Count)
        {
            isarsenalmax = true;
        }

        int index2 = 0;
        // The loop runs from top to bottom, so pool slot 0 holds the highest floor shown.
        for (int i = pataUnionEndId; i >= pataUnionFirstId; i--)
        {

            GameObject arsenal_grid = ItemObjPool(index2);
            arsenal_grid.GetComponent<BoxCollider>().enabled = true;
            // EnterFuBen parses this "floor|HuoDongMap" name back into the map ID.
            arsenal_grid.name = i + "|" + m_ActivityAllVo[i - 1].HuoDongMap;
            arsenal_grid.SetActive(true);
            UILabel num = GetLabel(Num1, arsenal_grid);
            UISprite bossFlag = GetSprite("Boss", arsenal_grid);
            num.text = i.ToString();
            // Only the floor just above the fight floor gets depth 11. With a first floor of 12,
            // floor 13 gets 11 and floors 12 and 14 to 16 get 6.
            if (i == pataUnionFirstId || i > pataUnionFirstId + 1)
            {
                num.depth = 6;
            }
            else
            {
                num.depth = 11;
            }
            UITexture BG = GetUITexture("Bg", arsenal_grid);
            if (BG != null)
            {
                // With offset 0, the background is hidden only on the fight floor's item.
                BG.gameObject.SetActive(i > pataUnionFirstId + StartIdxOffset());
            }
            UISprite btnChoose = GetSprite(ChooseState, arsenal_grid);
            if (btnChoose != null)
            {
                // Boss floors get the boss background sprite and the others the plain one;
                // MakePixelPerfect then resizes to the new sprite.
                if (m_ActivityAllVo[i - 1].BossId != -1)
                {
                    btnChoose.spriteName = "PaTa_BOSSBG01";
                }
                else
                {
                    btnChoose.spriteName = "PaTa_BG01";
                }
                btnChoose.MakePixelPerfect();
            }
            UIEventListener.Get(arsenal_grid).onClick = ClickItemObj;
            index2++;
        }

        // The current floor is selected before the grid is repositioned.
        SetChooseItem(_currentFightLayer);

        m_Grid.Reposition();

        ShowNetImage towerBGNetImage = null;
        Transform tail_effect = null;
        if (towerBG != null)
        {
            towerBG.SetActive(true);
            towerBGNetImage = towerBG.GetComponent<ShowNetImage>();
            towerBGNetImage.AutoResize = true;
            tail_effect = towerBGNetImage.transform.Find("ShengTianTa_effect");
        }
        Vector3 bg_pos = Vector3.zero;
        if (towerBGNetImage != null)
        {
            bg_pos = towerBGNetImage.transform.localPosition;
        }

        // The top floor uses the max-layer image at y −54.7, raises the tail effect to y 48.2 and
        // reparents the top effect under the tower background. Other floors use the normal image
        // at y −136.
        if (isarsenalmax)
        {
            if (towerBGNetImage != null)
            {
                towerBGNetImage.URL = MaxLayerNetImageURL;
                towerBGNetImage.transform.localPosition = new Vector3(bg_pos.x, -54.7f, bg_pos.z);
            }
            Vector3 tail_effect_pos = Vector3.zero;
            if (tail_effect != null)
            {
                tail_effect_pos = tail_effect.transform.localPosition;
            }

            if (tail_effect != null)
            {
                tail_effect.transform.localPosition = new Vector3(tail_effect_pos.x, 48.2f, tail_effect_pos.z);
            }
            if (goTowerTopEffect != null)
            {
                goTowerTopEffect.transform.parent = towerBG.transform;
                goTowerTopEffect.transform.localPosition = new Vector3(-266.5f, -2.9f, 0);
            }
        }
        else
        {
            if (towerBGNetImage != null)
            {
                towerBGNetImage.URL = NormalLayerNetImageURL;
                towerBGNetImage.transform.localPosition = new Vector3(bg_pos.x, -136, bg_pos.z);
            }
            if (isLast && towerTop != null)
            {
                towerTop.SetActive(true);
                towerTop.transform.parent = m_Grid.transform.parent;
                Transform towerTopSprite = towerTop.transform.Find("TowerTopSprite");
                if (towerTopSprite != null)
                {
                    UITexture s = towerTopSprite.GetComponent<UITexture>();
                    if (s != null)
                    {
                        s.depth = 6;
                    }
                }

                // Child 0 holds the highest floor shown, because the loop fills items from the
                // top. The tower top sits 88.5 above it.
                Vector3 localPos = m_Grid.transform.localPosition + m_Grid.transform.GetChild(0).localPosition;
                towerTop.transform.localPosition =
                    new Vector3(localPos.x, localPos.y + 88.5f, localPos.z);
            }
        }
        
    }

 
    /// <summary>
    /// The award state is decoded from a role parameter. The hint shows only in the GetAward state
    /// and is hidden when decoding fails.
    /// </summary>
    public void UpdateRedPoint()
    {
        int roleParametersValue = Global.GetRoleCommonUseParamsValue(RoleCommonUseIntParamsIndexs.BabelTowerAward);
        int curReward;
        BaBieTaDataManager.BabelTowerAwardState rewardState;
        if (BaBieTaDataManager.DecodeBaBieTaRoleParamsValue(roleParametersValue, out curReward, out rewardState))
        {
            m_TiShi.SetActive(rewardState == BaBieTaDataManager.BabelTowerAwardState.GetAward);
        }
        else
        {
            m_TiShi.SetActive(false);
        }
    }

    #region 通过配置读取时间以及刷新时间
    /// <summary>
    /// Stores the activity's ready time, its parsed open-time list and its weekdays, and builds a
    /// readable weekday string.
    /// </summary>
    public void InitTimeData(ActivityAllVO vo)
    {
        PrepareTime = vo.ReadyTime;
        beginTimeList = UIHelper.ParserTimeListString(vo.OpenTime);
        string vodate = vo.ActivityDate;
        if (string.IsNullOrEmpty(vodate))
            openDate = new int[0]; // 如果没有配置，就代表活动没有日期限制，凡是能进入本界面都算
        else
        {
            // openDateStr is a prefix, then the weekday names joined by "、", then a suffix. For
            // example [1,3] gives prefix + YI + "、" + SAN + KAIQI. A number outside 1 to 7 adds no
            // name but still gets a separator.
            openDate = vodate.String2IntArray();
            openDateStr = TMLocalization.Get("STR_MEIZHOU5056");
            if (openDate != null)
            {
                for (int i = 0; i < openDate.Length; i++)
                {
                    if (openDate[i] == 1)
                        openDateStr += TMLocalization.Get("STR_YI1988");
                    else if (openDate[i] == 2)
                        openDateStr += TMLocalization.Get("STR_ER1989");
                    else if (openDate[i] == 3)
                        openDateStr += TMLocalization.Get("STR_SAN1990");
                    else if (openDate[i] == 4)
                        openDateStr += TMLocalization.Get("STR_SI1991");
                    else if (openDate[i] == 5)
                        openDateStr += TMLocalization.Get("STR_WU1992");
                    else if (openDate[i] == 6)
                        openDateStr += TMLocalization.Get("STR_LIU1993");
                    else if (openDate[i] == 7)
                        openDateStr += TMLocalization.Get("STR_RI1966");
                    // No separator is added after the last weekday.
                    if (i != openDate.Length - 1)
                        openDateStr += "、";
                }
            }
            openDateStr += TMLocalization.Get("STR_KAIQI7");
        }
    }
    #endregion

    #endregion
    
}
