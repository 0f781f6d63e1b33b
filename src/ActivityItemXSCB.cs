/*
 * Drives one activity entry in the activity list: it picks the config row for the role's level,
 * tracks how many entries remain, and decides whether the join button shows. OnDataChanged loads
 * the level-matched row into yongZheData and, when Data.ActivityTime is positive, calls RefreshUI,
 * which derives remindTimes. UpdateTime then reads remindTimes for button visibility.
 * OnJoinBtnClick checks the time window and the remaining count, offers team or solo entry, and
 * ends in the static EnterFubenHandler, which may charge for missing entry goods before requesting
 * the map. yongZheData is created in LoadStaticInfo, so RefreshUI and OnJoinBtnClick need
 * OnDataChanged to have run first.
 */
using System;
using Server.Data;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.GameCore;

public class ActivityItemXSCB : ActivityItemBase
{
    /// <summary>
    /// Entries left, set in RefreshUI. It stays 0 until then, which keeps the join button hidden in
    /// UpdateTime.
    /// </summary>
    private int remindTimes;
    /// <summary>
    /// Holds the level-matched config row and the entry counts; null until LoadStaticInfo runs.
    /// </summary>
    private BloodCastleActivityUILogic.YongZheData yongZheData = null;

    public ActivityItemXSCB(GameObject go)
        : base(go)
    {
        itemGo.itemBase = this;
    }

    public override void OnDataChanged()
    {
        base.OnDataChanged();
        if (isOpen)
        {
            LoadStaticInfo();
            // With no entries configured, the count label is hidden and RefreshUI is skipped, so
            // remindTimes keeps its last value.
            if (Data.ActivityTime > 0)
            {
                ContentLb.gameObject.SetActive(true);
                RefreshUI();
            }
            else
            {
                ContentLb.gameObject.SetActive(false);
            }

            JoinBtn.Text = TMLocalization.Get("STR_QIANWANG78");
        }
    }

    public override void RequestServerInfo()
    {
        base.RequestServerInfo();
        GameInstance.Game.SpriteBloodCastleInfo();
    }

    public override void UpdateTime()
    {
        base.UpdateTime();
        // All three conditions are needed: a remindTimes of 0 or below hides the button even
        // during the open window.
        JoinBtn.gameObject.SetActive(isTimeToBegin && isOpen && remindTimes > 0);
    }

    public override void OnJoinBtnClick()
    {
        if (Global.IsForbidFun(2900, true))
            return;

        if (!isTimeToBegin)
        {
            Super.HintMainText(TMLocalization.Get("STR_DANGQIANSHIJIANDUANXUE5190"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        // Blocks only when both counts are known (non-negative) and none remain. For example,
        // MaxEnterNum 5 and enterCount 5 give 0 and stop here, while an enterCount of -1 skips the
        // check.
        if (yongZheData.MaxEnterNum >= 0 && yongZheData.enterCount >= 0 && yongZheData.MaxEnterNum - yongZheData.enterCount <= 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_BENRICISHUYIYONG5221"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        if (TeamUIManager.HasTeam)
        {
            // A player in a team picks one of the two labeled buttons. The first passes the
            // current row to TeamUIManager.judgmentGoodEnough, whose callback starts team entry;
            // the second leaves the team and enters alone.
            DalbeNo.MessageBox(TMLocalization.Get("STR_SHIFOUKAIQIZUDUI5222"), delegate(GameObject _)
            {
                TeamUIManager.judgmentGoodEnough(yongZheData.CurVOData, delegate
                {
                    TeamUIManager.TeamEnterHandler(4);
                }, null);
            }, (GameObject _) =>
            {
                TeamUIManager.RequestLeaveTeam(false);
                EnterFubenHandler(yongZheData.CurVOData);
            }, TMLocalization.Get("STR_ZUDUIJINRU33"), TMLocalization.Get("STR_DANRENJINRU32")).SetParam(new int[]{-1, 0});
        }
        else
        {
            EnterFubenHandler(yongZheData.CurVOData);
        }
    }

    public override void RefreshUI(string param = "")
    {
        base.RefreshUI(param);
        // With no param, remindTimes is worked out from the last known used count; an unknown
        // (negative) count gives 0, so the label then shows all entries as used.
        remindTimes = yongZheData.enterCount >= 0 ? yongZheData.MaxEnterNum - yongZheData.enterCount : 0;
        // A non-empty param overrides the stored count: the text after the first colon is read as
        // the used count, so param must contain a colon. For example, MaxEnterNum 5 and param
        // "x:4" set enterCount to 4 and remindTimes to 1.
        if (!string.IsNullOrEmpty(param))
        {
            string[] temp = param.Split(':');
            int count = Global.SafeConvertToInt32(temp[1]);
            yongZheData.enterCount = count;
            remindTimes = yongZheData.MaxEnterNum - yongZheData.enterCount;
        }
       
        // The label shows used over maximum; MaxEnterNum 5 with remindTimes 3 formats as 2 and 5.
        ContentLb.text = string.Format(TMLocalization.Get("STR_CISHU5343"), yongZheData.MaxEnterNum - remindTimes, yongZheData.MaxEnterNum);
        reminTime = remindTimes;
    }

    /// <summary>
    /// Returns without feedback when the game is not running, a map change is pending, there is no
    /// network object or there is no row. The only case that shows a hint is an attacking leader.
    /// </summary>
    public static void EnterFubenHandler(ActivityAllVO activityAllVo)
    {
        if (!Global.Data.PlayGame)
        {
            return;
        }

        if (PlayZone.OnPreChangeMap())
            return;

        if (GameUIFrameLogic.GetInstance().Net == null)
        {
            return;
        }

        LeaderSprite leaderSprite = Global.Data.GameScene.Leader;
        if (leaderSprite != null&&leaderSprite.Action == GActions.Attack)
        {
            Super.HintMainText(TMLocalization.Get("STR_CHUYUZHANDOUZHUANGTAI5346"), 0, MainHintLogic.HintIconType.Goods);
            return;
        }

        if (activityAllVo == null)
        {
            return;
        }

        // NeedGoods is read as "goodsID,count". Any other number of comma parts skips the cost
        // check, and non-numeric parts make int.Parse throw.
        string tmp = activityAllVo.NeedGoods;
        if (!string.IsNullOrEmpty(tmp))
        {
            string[] temp = tmp.Split(',');
            if (temp.Length == 2)
            {
                int goodsID = int.Parse(temp[0]);
                int count = int.Parse(temp[1]);

                int itemCount = GoodsManager.GetTotalGoodsCountByID(goodsID);
                GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(goodsID);

                // Only a shortfall with a known goods config shows a prompt. The cost is the price
                // times the missing amount: price 10, need 3 and hold 1 give 20.
                if (itemCount < count && goodVO != null)
                {
                    string str = TMLocalization.Get("STR_GUAJI_ZuanShi");

                    ISymbolParamParser parser = null;
                    if(SymbolPaserManager.Inst.TryGetSymbolParser(SymbolFlag.Currency, out parser))
                    {
                        str = parser.Encode(50, 1);
                    }
                    int cost = goodVO.ZuanShiPrice * (count - itemCount);

                    DalbeNo.MessageBox(string.Format(TMLocalization.Get("STR_BUZUSHIFOUHUAFEI5347"), goodVO.Title, str, cost), delegate(GameObject go1)
                    {
                        // Gold is checked first. If it is short, a second prompt offers UserMoney
                        // for the same cost, and the guide window opens when that is also short.
                        if (Global.Data.roleData.Gold < cost)
                        {
                            string bindStr = TMLocalization.Get("STR_GUAJI_ZuanShi");
                            ISymbolParamParser bindParser = null;
                            if (SymbolPaserManager.Inst.TryGetSymbolParser(SymbolFlag.Currency, out bindParser))
                            {
                                bindStr = parser.Encode(40, 1);
                            }
                            DalbeNo.MessageBox(string.Format(TMLocalization.Get("STR_BUZUSHIFOUSHIYONG248"), TMLocalization.Get("STR_FENZUAN2333"), bindStr, cost), delegate(GameObject go2)
                            {
                                if (Global.Data.roleData.UserMoney < cost)
                                {
                                    Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
                                }
                                else
                                {
                                    GameInstance.Game.SpriteEnterFuBen(activityAllVo.HuoDongMap);
                                }
                            });
                        }
                        else
                        {
                            GameInstance.Game.SpriteEnterFuBen(activityAllVo.HuoDongMap);
                        }
                    });
                    // The prompt path returns here, so entry happens only from a confirm callback,
                    // and HideNetWaiting is not reached.
                    return;
                }
            }
        }
        Super.HideNetWaiting();
        GameInstance.Game.SpriteEnterFuBen(activityAllVo.HuoDongMap);
    }

    private void LoadStaticInfo()
    {
        // Created once and reused; later calls only overwrite its fields.
        if (yongZheData == null)
        {
            yongZheData = new BloodCastleActivityUILogic.YongZheData();
        }
        // Needs at least one row, because index 0 is read for the lowest level.
        yongZheData.staticDataList = ActivityShowUIBaseLogic.GetVoData(ActivityTeamType.XueSeChengBao);
        int firstLevel = yongZheData.staticDataList[0].MinLevel;
        for (int i = 0; i < yongZheData.staticDataList.Count; i++)
        {
            ActivityAllVO vo = yongZheData.staticDataList[i];
            int minLevel = vo.MinLevel;
            int maxLevel = vo.MaxLevel;
            int level = Global.Data.roleData.Level;
            // Takes the first row whose range holds the role level, or row 0 when the level is
            // below row 0's MinLevel, since the test is then true on the first pass. With rows
            // 30-49 and 50-69, level 55 picks the second row and level 20 the first. A level in no
            // range leaves the earlier row in place.
            if ((level >= minLevel && level <= maxLevel) || (level < firstLevel))
            {
                // 活动时间
                string timeStr = vo.OpenTime;
                string[] tempVipTimes = ConfigSystemParam.GetSystemParamByName("VIPEnterDaimonSquareCountAddValue", true).Split(',');

                yongZheData.CurVOData = vo;
                Global.GameDebugError(TMLocalization.Get("STR_LUOJI5364"), vo.HuoDongMap, vo.ID, yongZheData.staticDataList.Count);

                yongZheData.beginTimeList = UIHelper.ParserTimeListString(timeStr);
                yongZheData.prepareTime = vo.ReadyTime;
                yongZheData.minLevel = minLevel;
                yongZheData.maxLevel = maxLevel;
                // The entry cap adds the VIP bonus to the row's ActivityTime.
                yongZheData.MaxEnterNum = vo.ActivityTime + VipManager.GetVIPBloodCast();
                yongZheData.zhanLi = vo.ComZhanLi;
                yongZheData.AwardGoodsList = vo.AwardGoods;
                yongZheData.mapCode = vo.HuoDongMap;
                break;
            }
        }
    }
}
