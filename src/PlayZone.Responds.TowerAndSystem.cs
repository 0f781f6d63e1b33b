/*
 * Handles server replies for the play zone. Each method receives a MUSocketConnectEventArgs and
 * either checks its string field count with AssertNetworkException or decodes a protobuf payload
 * from bytesData. It then writes shared state such as Global.Data.roleData, UIGlobal,
 * ClimbingTowerDataManager and the BasePlayZone statics, and refreshes UI windows it finds through
 * GameUIFrameLogic, mostly only when they exist and are open. The replies covered are treasure-map
 * item use, item identification, dungeon monster positions, two sweep flows, job level changes,
 * climbing-tower data, GM level, version prompts, heartbeats, speed checks, second-password state
 * and the fashion/title list. The sweep handlers open the result window with DalbeNo.UI and look
 * it up on the next line, so that open call must come first for the window to be filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameServer;
using Server.Data;
using ProtoBuf;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Common;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using AldaRix.GameEngine.GameCore;
using GameServer.Logic;
using Server.Tools;
using System.Diagnostics;
using ProtoBuf.Meta;
using AldaRix.Common;
using Server.Protocol;
using ProtoBuf.Meta;



/// <summary>
/// 玩游戏分区类
/// 体现在服务器端，即某台游戏服务器只处理某地图ID范围的角色，
/// 前端客户端连接时只连接到这台特定服务器
/// 取名为PlayZone，是因为最初想在每个区里只跑一个地图，不过似乎可行性不高，
/// 后来又可能要实现一个区跑多个地图，不过争取实现为超大的地图
/// </summary>
public partial class PlayZone : BasePlayZone, ISystemHelpPart
{

    /// <summary>
    /// Reads four fields in order: a result type, an event ID, a distance and a drop count. Type 0
    /// and type 1 are the working cases. Negative types only show a localized hint, a log entry, or
    /// both.
    /// </summary>
    private void UseCangBaoTuEndRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Any field count other than four logs a message and returns before any field is parsed,
        // so none of the branches below can run on short input.
        if (!this.AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            MUDebug.Log(new object[]
            {
                "服务器返回的参数不对!!!!!"
            });
            return;
        }
        int type = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(e.fields[0]);
        int eventID = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(e.fields[1]);
        int distance = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(e.fields[2]);
        int drop = AldaRix.GameEngine.Logic.Global.SafeConvertToInt32(e.fields[3]);
        switch (type)
        {
            // Stops the current gathering action, then searches the bag. The break inside the loop
            // only leaves the for loop, so at most one treasure-info request is sent, for the
            // first matching item in list order.
            case 0:
                {
                    GameUIFrameLogic.GetInstance().StopCaiJi(true);
                    if (AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList != null)
                    {
                        for (int i = 0; i < AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList.Count; i++)
                        {
                            // Null bag entries and goods with no GoodVO config row are skipped;
                            // only a config Categoriy equal to 122 qualifies.
                            if (AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i] != null)
                            {
                                GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i].GoodsID);
                                if (goodVO != null)
                                {
                                    if (goodVO.Categoriy == 122)
                                    {
                                        GameInstance.Game.CMD_SPR_GET_TREASUREINFO_Request(AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[i].Id);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    break;
                }
            // Shows the success hint first. When drop is above zero the event request waits behind
            // a confirm dialog; otherwise it is sent at once.
            case 1:
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGXINIWADAOYI4393"), 0, MainHintLogic.HintIconType.Goods);
                    if (drop > 0)
                    {
                        string text = TMLocalization.Get("STR_TUICHUDANGQIANJIEMIAN4394");
                        string[] btnTexts = new string[]
                        {
                        TMLocalization.Get("STR_Common_Sure"),
                        TMLocalization.Get("STR_Common_Cancel")
                        };
                        // Confirm sends the request and cancel does nothing, so the event runs
                        // only if the player confirms.
                        DalbeNo.MessageBox(text, delegate (GameObject s)
                        {
                            // eventID is captured by the closure, so a late confirm still sends
                            // the value parsed from this reply.
                            GameInstance.Game.CMD_SPR_EXE_TREASUREMAP_EVENT_Request(eventID);
                        }, delegate (GameObject s)
                        {
                        }, string.Empty, string.Empty, true, -1, null, null, true);
                    }
                    else
                    {
                        GameInstance.Game.CMD_SPR_EXE_TREASUREMAP_EVENT_Request(eventID);
                    }
                    break;
                }
            // Type 2, and any type with no case below, takes no action.
            case 2:
                break;
            case -1:
                // Only logs; the player sees no hint for this code.
                MUDebug.LogError("使用之前没有获得过坐标");
                break;
            case -2:
                // This code shows a hint and also logs an error, unlike the other negative codes.
                Super.HintMainText(TMLocalization.Get("STR_YAOSHIYONGDEDAOJU4386"), 0, MainHintLogic.HintIconType.Goods);
                MUDebug.LogError("要使用的道具不存在");
                break;
            case -3:
                Super.HintMainText(TMLocalization.Get("STR_YIYUANLIWABAODI4387"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -4:
                Super.HintMainText(TMLocalization.Get("STR_PEIZHICUOWU4388"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -5:
                Super.HintMainText(TMLocalization.Get("STR_BUSHIYIGECANGBAO4389"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -6:
                Super.HintMainText(TMLocalization.Get("STR_DANGQIANZHUANGTAIBUNENG4390"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -7:
                Super.HintMainText(TMLocalization.Get("STR_DUTIAOSHIJIANBUZU4391"), 0, MainHintLogic.HintIconType.Goods);
                break;
            case -8:
                Super.HintMainText(TMLocalization.Get("STR_SHIYONGDAOJUSHIBAI4392"), 0, MainHintLogic.HintIconType.Goods);
                break;
        }
    }


    /// <summary>
    ///  鉴定物品
    /// </summary>
    private void IDENTIFIEDRespond(MUSocketConnectEventArgs e)
    {
        // Expects two fields: the database ID of the item and a result flag. long.Parse and
        // int.Parse throw on non-numeric text, unlike the SafeConvert calls used elsewhere.
        if (!this.AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        long identifyid = long.Parse(e.fields[0]);
        int flag = int.Parse(e.fields[1]);
        // Returns the local copy of the item, or null when it is not in the local inventory. With
        // null, both success branches and the final backpack update change nothing.
        GoodsData tmpgd = GoodsManager.GetGoodsDataByDbID(identifyid);
        switch (flag)
        {
            // Flag 0 marks the item identified and shows the hint with LieShaPrice appended to the
            // localized text. It then redraws the tip window if open and refreshes the backpack's
            // in-use state.
            case 0:
                if (tmpgd != null)
                {
                    tmpgd.nIdentified = 1;
                    GoodVO good = ConfigVO<GoodVO>.Instance.GetData(tmpgd.GoodsID);
                    if (good != null)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_JIANDINGCHENGGONGKOUCHU4395") + good.LieShaPrice, 0, MainHintLogic.HintIconType.Goods);
                    }
                    object uiinstance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GoodIconTip);
                    GoodIconTip tip_goodsicon = uiinstance as GoodIconTip;
                    if (tip_goodsicon != null)
                    {
                        if (tip_goodsicon.isOpen())
                        {
                            tip_goodsicon.RefreshJianDingState();
                        }
                    }
                    CommonBackPackUILogic commonbp = CommonBackPackUILogic.CommonBackInstance;
                    if (commonbp != null)
                    {
                        // This refresh runs whenever the backpack instance exists, without the
                        // isOpen check used for the tip window.
                        commonbp.RefreshGoodsUsing();
                    }
                }
                break;
            case -1:
                Super.HintMainText(TMLocalization.Get("STR_SHUJUKUCUOWU4381"), 0, MainHintLogic.HintIconType.Goods);
                break;
            // Flag -2 marks the item identified and shows the same hint, but does not refresh the
            // tip window or the in-use state.
            case -2:
                if (tmpgd != null)
                {
                    tmpgd.nIdentified = 1;
                    GoodVO good = ConfigVO<GoodVO>.Instance.GetData(tmpgd.GoodsID);
                    if (good != null)
                    {
                        Super.HintMainText(TMLocalization.Get("STR_JIANDINGCHENGGONGKOUCHU4395") + good.LieShaPrice, 0, MainHintLogic.HintIconType.Goods);
                    }
                }
                break;
        }

        // After the switch, an open backpack redraws the single item for both flags 0 and -2,
        // provided the item was found locally.
        CommonBackPackUILogic commonbackpackLogic = CommonBackPackUILogic.CommonBackInstance;
        if (commonbackpackLogic != null)
        {
            if (commonbackpackLogic.isOpen())
            {
                if (flag == 0 || flag == -2)
                {
                    if (tmpgd != null)
                    {
                        commonbackpackLogic.UpdataBackpackGoods(tmpgd);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Decodes a CopyMonsterPosData from the byte payload and passes its monster list to the area
    /// navigation window. The data is not stored, so if the window is closed, or the message is for
    /// another map, it is lost.
    /// </summary>
    public void CMD_SPR_NOTIFY_COPY_MONSTER_POS_Respond(MUSocketConnectEventArgs e)
    {
        CopyMonsterPosData data = DataHelperEx.BytesToObject<CopyMonsterPosData>(e.bytesData, 0, e.bytesData.Length);
        if (data == null)
        {
            return;
        }
        // A notification whose MapCode differs from the player's current roleData.MapCode is
        // discarded.
        if (data.MapCode != AldaRix.GameEngine.Logic.Global.Data.roleData.MapCode)
        {
            return;
        }
        AreaNavigationUILogic anLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_AreaNavigation) as AreaNavigationUILogic;
        if (anLogic != null && anLogic.isOpen())
        {
            anLogic.RefreshDynamicMonsterInfo(data.MonstersInMap, data.MapCode);
        }
    }



    /// <summary>
    /// 响应扫荡结果
    /// </summary>
    public void RespondPataSweepResult(MUSocketConnectEventArgs e)
    {
        // The network-wait indicator is hidden before validation, so it clears even when the field
        // count check fails.
        Super.HideNetWaiting();
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID)) return;
        // Fields are the success value and an inclusive lower and upper map ID. Convert.ToInt32 on
        // a string throws on non-numeric text.
        int success = System.Convert.ToInt32(e.fields[0]);
        int mapIDLower = System.Convert.ToInt32(e.fields[1]);
        int mapIDUpper = System.Convert.ToInt32(e.fields[2]);

        // Any positive value counts as success; zero or negative only logs an error.
        if (success > 0)
        {
            //显示扫荡结果界面，不关闭本界面
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_SweepResult, true, false, true/*不隐藏，可能功勋等界面挡住扫荡界面*/, true, null);
            SweepResultUILogic sweepLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SweepResult) as SweepResultUILogic;
            if (sweepLogic != null && sweepLogic.isOpen())
            {
                Queue<SweepResultUILogic.AwardData> awardDataQueue = new Queue<SweepResultUILogic.AwardData>();
                // The range is inclusive: lower 3 and upper 5 queue three entries, for maps 3, 4
                // and 5. Lower greater than upper leaves the queue empty.
                for (int mapid = mapIDLower; mapid <= mapIDUpper; mapid++)
                {
                    FubenMapVO fmd = ConfigVO<FubenMapVO>.Instance.GetData(mapid);
                    SweepResultUILogic.AwardData awardData = new SweepResultUILogic.AwardData();
                    awardData.mapID = mapid;
                    List<GoodsData> goodsDataList = UIHelper.ParseRewardGoodsList(fmd.GoodsIDs);
                    awardData.goodsDataDic = new Dictionary<int, List<GoodsData>>();
                    if (goodsDataList != null)
                    {
                        for (int i = 0; i < goodsDataList.Count; i++)
                        {
                            // Each reward goods ID becomes its own one-item list. Dictionary.Add
                            // throws ArgumentException if the same GoodsID appears twice in one
                            // map's reward list.
                            awardData.goodsDataDic.Add(goodsDataList[i].GoodsID, new List<GoodsData> { goodsDataList[i] });
                        }
                    }
                    // Mathf.Max makes negative experience or money config values count as zero.
                    awardData.exp += Mathf.Max(0, fmd.Experienceaward);
                    awardData.money += Mathf.Max(0, fmd.Moneyaward);
                    awardDataQueue.Enqueue(awardData);
                }
                // Data is set before StartCount so the count-up starts with the full queue.
                sweepLogic.SetData(awardDataQueue);
                sweepLogic.StartCount(true);
            }

            // The sweep is reported to every open window that can start one, independently; each
            // check is skipped if its window is closed.
            ActivityShiLuoZhiTaUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiLuoZhiTa) as ActivityShiLuoZhiTaUILogic;
            if (logic != null && logic.isOpen())
            {
                logic.OnSaoDangOver();
            }

            ActityBaseUILogic baseActivityLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
            if (baseActivityLogic != null && baseActivityLogic.isOpen())
            {
                ActivityItemWMT wmt = baseActivityLogic.GetItem(ActivityTeamType.WanMoTa) as ActivityItemWMT;
                if (wmt != null)
                {
                    wmt.OnSaoDangOver();
                }
            }

            FuBenShiLuoZhiTaUILogic fubenLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FuBenShiLuoZhiTa) as FuBenShiLuoZhiTaUILogic;
            if (fubenLogic != null && fubenLogic.isOpen())
            {
                fubenLogic.OnSaoDangOver();
            }
        }
        else
        {
            UnityEngine.Debug.LogError("扫荡发生错误");
        }
    }

    /// <summary>
    /// 响应转职数据
    /// </summary>
    public void RespondZhuanZhiData(MUSocketConnectEventArgs e)
    {
        // Expects two fields: the role ID and its new job level. The role may be any visible role,
        // not only the player.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID)) return;
        int roleID = int.Parse(e.fields[0]);
        int zhuanZhiLv = int.Parse(e.fields[1]);
        //更改对象的职业
        int oldZhuanZhiLv = AldaRix.GameEngine.Logic.Global.Data.roleData.ZhuanZhiLv;
        // FindSprite may return nothing, or a sprite that is not a RoleSpriteBase; the level is
        // then not applied to a sprite, but the steps below still run.
        RoleSpriteBase rb = ObjectsManager.FindSprite(roleID) as RoleSpriteBase;
        if (rb != null)
        {
            rb.ZhuanZhiLv = zhuanZhiLv;
        }

        //如果是用户自己，则获取转职属性
        if (roleID == AldaRix.GameEngine.Logic.Global.Data.RoleID)
        {
            // Runs for the player even when the level did not change.
            TouXianUILogic.OnPlayerLevelChange();
            // The sound, the success window and the lead prompt appear only when the level
            // actually changed.
            if (zhuanZhiLv != oldZhuanZhiLv)
            {
                TMAudio.TMAudioManager.Instance.PlaySound("HUD_Player_Transfer", 1);
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GrapeUpSuccess, true, false, false, true, null);
                GradeUpSuccessLogic suc = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GrapeUpSuccess) as GradeUpSuccessLogic;
                if (suc != null)
                {
                    DictionaryView<int, GradeUpData> datadic = new DictionaryView<int, GradeUpData>();
                    // Row 1 shows the level step, built from the new level rather than the stored
                    // old one: a new level of 3 shows "2" to "3".
                    GradeUpData data = new GradeUpData(1, (zhuanZhiLv - 1).ToString(), zhuanZhiLv.ToString(), "");
                
                    datadic.Add(1, data);
                    // 未转职时outerProp为空
                    ZhuanZhiVO zhuanzvoold =ZhuanZhiVO.GetZhuanZhiVO(AldaRix.GameEngine.Logic.Global.Data.roleData.Occupation, zhuanZhiLv-1);
                    var extprop1 = ZhuanZhiVO.GetExtProp(zhuanzvoold);
                    ZhuanZhiVO zhuanzvo = ZhuanZhiVO.GetZhuanZhiVO(AldaRix.GameEngine.Logic.Global.Data.roleData.Occupation,zhuanZhiLv);
                    var extprop2 = ZhuanZhiVO.GetExtProp(zhuanzvo);
                    // Property rows are numbered from 2. Each extra property of the new level gets
                    // a row holding its old value, or "0" if the previous level lacked that key,
                    // then the colored new value, then the key. For example, a key worth 50 that
                    // is new at this level gives "0" and "[7AE47A]50".
                    int position = 2;
                    foreach (var pair in extprop2)
                    {
                        string value = "0";
                        if (extprop1 != null && extprop1.ContainsKey(pair.Key))
                        {
                            value = extprop1[pair.Key];
                        }
                        datadic.Add(position, new GradeUpData(position, value, "[7AE47A]" + pair.Value, pair.Key));
                        ++position;
                    }

                    suc.ShowData(string.Empty, datadic, 3);
                    suc.SetHintTxt(string.Empty);

                    // When the success window exists, the lead-to-score prompt waits for it to
                    // close. Otherwise the else branch shows the prompt at once.
                    suc.OnClose = () => { LeadToScoreUILogic.CheckAndShowLeadUI(LeadToScoreUILogic.LeadToScoreType.TouXianLV, zhuanZhiLv); };
                }
                else
                {
                    //转职成功了，显示是否去练级
                    LeadToScoreUILogic.CheckAndShowLeadUI(LeadToScoreUILogic.LeadToScoreType.TouXianLV, zhuanZhiLv);
                }
            }
            TouXianUILogic touxian = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_TouXian) as TouXianUILogic;
            if (touxian != null && touxian.isOpen())
            {
                //刷新头像
                touxian.RefreshUI();
            }

            MainUILogic mainui = GameUIFrameLogic.GetInstance().m_MainUILogic;
            if (mainui != null && mainui.isOpen())
            {
                //刷新转职图标
                mainui.SetZhuanZhi();
            }
            // The experience bar is refreshed for the player on every reply, whether or not the
            // level changed.
            RefreshLeaderExprienceBar();
        }

        //如果是东南亚，调用新手教程完成的记录接口
        if (Context.IsDNY && zhuanZhiLv == 8)
        {
            PlatSDKMgr.MasterLevelLog();
            MUDebug.Log("zhuanZhiLv======" + zhuanZhiLv);
        }
        if (Context.IsDNY)
        {
            PlatSDKMgr.ChangeJobLog(zhuanZhiLv.ToString());
            MUDebug.Log("zhuanZhiLv======" + zhuanZhiLv);
        }
    }

    /// <summary>
    /// Decodes ClimbingTowerData and stores it in ClimbingTowerDataManager under its own type. A
    /// null decode is ignored, and no window is refreshed here.
    /// </summary>
    public void UPDDATE_TowerDataRespond(MUSocketConnectEventArgs e)
    {
        ClimbingTowerData data = DataHelperEx.BytesToObject<ClimbingTowerData>(e.bytesData, 0, e.bytesData.Length);
        if (data != null)
        {
            ClimbingTowerDataManager.UpdateClimbingTowerDataByType(data.type, data);
        }
    }

    public void TOWER_SWEEPRespond(MUSocketConnectEventArgs e)
    {
        // Only fields[0] is read before the result check. On success, fields 1 to 4 hold the tower
        // type, the sweep count and the inclusive lower and upper map ID; no field count is
        // asserted.
        int success = int.Parse(e.fields[0]);
        if (success == TowerErrorCodes.Success)
        {
            int type = int.Parse(e.fields[1]);
            int times = int.Parse(e.fields[2]);
            int mapIDLower = System.Convert.ToInt32(e.fields[3]);
            int mapIDUpper = System.Convert.ToInt32(e.fields[4]);

            //显示扫荡结果界面，不关闭本界面
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_SweepResult, true, false, true/*不隐藏，可能功勋等界面挡住扫荡界面*/, true, null);
            SweepResultUILogic sweepLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_SweepResult) as SweepResultUILogic;
            if (sweepLogic != null && sweepLogic.isOpen())
            {
                // For type 65 the step comes from the map ID modulo 10000, so map 12345 gives step
                // 2345, and the count advances one step at a time. Other types clear the mapping
                // and use five steps per count.
                if (type == 65)
                {
                    sweepLogic.GetStepByFuBenID = (a) => { return a % 10000; };
                    sweepLogic.StepPerCount = 1;
                }
                else
                {
                    sweepLogic.GetStepByFuBenID = null;
                    sweepLogic.StepPerCount = 5;
                }

                Queue<SweepResultUILogic.AwardData> awardDataQueue = new Queue<SweepResultUILogic.AwardData>();
                // Same inclusive map range as the earlier sweep. Here lingLi is also summed, with
                // negative config values treated as zero.
                for (int mapid = mapIDLower; mapid <= mapIDUpper; mapid++)
                {
                    FubenMapVO fmd = ConfigVO<FubenMapVO>.Instance.GetData(mapid);
                    SweepResultUILogic.AwardData awardData = new SweepResultUILogic.AwardData();
                    awardData.mapID = mapid;
                    List<GoodsData> goodsDataList = UIHelper.ParseRewardGoodsList(fmd.GoodsIDs);
                    awardData.goodsDataDic = new Dictionary<int, List<GoodsData>>();
                    if (goodsDataList != null)
                    {
                        for (int i = 0; i < goodsDataList.Count; i++)
                        {
                            awardData.goodsDataDic.Add(goodsDataList[i].GoodsID, new List<GoodsData> { goodsDataList[i] });
                        }
                    }
                    awardData.exp += Mathf.Max(0, fmd.Experienceaward);
                    awardData.money += Mathf.Max(0, fmd.Moneyaward);
                    awardData.lingLi += Mathf.Max(0, fmd.LingLiAward);
                    awardDataQueue.Enqueue(awardData);
                }
                sweepLogic.SetData(awardDataQueue);
                sweepLogic.StartCount(true);
            }

            ActityBaseUILogic baseActivityLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseActivityUIlogic) as ActityBaseUILogic;
            if (baseActivityLogic != null && baseActivityLogic.isOpen())
            {
                // The activity item to notify is chosen by mapping the tower type through
                // GetActivityTeamTypeByType.
                ActivityItemCLIMTOWER start = baseActivityLogic.GetItem(ClimbingTowerDataManager.GetActivityTeamTypeByType(type)) as ActivityItemCLIMTOWER;
                if (start != null)
                {
                    start.OnSaoDangOver(times);
                }
            }

            // The sweep count is written into the cached tower data, so it holds even when no
            // tower window is open.
            ClimbingTowerData towerData = ClimbingTowerDataManager.GetClimbingTowerDataByType(type);
            if (towerData != null)
            {
                towerData.sweepTimes = times;
            }

            ClimbingTowerBaseLogic tower = ClimbingTowerBaseLogic.Instance;
            if (tower != null && tower.isOpen())
            {
                tower.OnSaoDangOver(times);
            }

            // 助神升庭
            ActivityZhuShenShengLianUILogic ZhuShenUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ZhuShenShengLianUI) as ActivityZhuShenShengLianUILogic;
            if (ZhuShenUILogic != null && ZhuShenUILogic.isOpen())
            {
                ZhuShenUILogic.OnSaoDangOver(times);
            }
        }
        else if (success == TowerErrorCodes.GoldNotEnough)
        {
            Super.HintMainText(TMLocalization.Get("STR_JINBIBUZUSAODANG5281"), 0, MainHintLogic.HintIconType.Goods);
        }
        else if (success == TowerErrorCodes.SweepTimes)
        {
            Super.HintMainText(TMLocalization.Get("STR_SAODANGCISHUBUZU5279"), 0, MainHintLogic.HintIconType.Goods);
        }
        else if (success == TowerErrorCodes.FunctionNotOpen)
        {
            Super.HintMainText(TMLocalization.Get("STR_GONGNENGSHANGWEIKAIQI7090"), 0, MainHintLogic.HintIconType.Goods);
        }
        else if (success == TowerErrorCodes.GoodsNotEnough)
        {
            Super.HintMainText(TMLocalization.Get("STR_SAODANGQUANBUZUSAO282"), 0, MainHintLogic.HintIconType.Goods);
        }
        else if (success == TowerErrorCodes.GoodsNotEnough)
        {
            Super.HintMainText(TMLocalization.Get("STR_DENGLUSHIXIAOZUANSHI4092"), 0, MainHintLogic.HintIconType.Goods);
        }
    }
    /// <summary>
    /// 响应GM权限
    /// </summary>
    private void GMAUTHRespond(MUSocketConnectEventArgs e)
    {
        //检查返回数据
        if (!this.AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        // Only the second field is used; it is stored globally as the GM level for other code to
        // read.
        int gmauth = System.Convert.ToInt32(e.fields[1]);

        AldaRix.GameEngine.Logic.Global.Data.GMAuth = gmauth;
    }

    /// <summary>
    /// 提示更新 活动推送
    /// </summary>
    private void PUSH_VERSIONRespond(MUSocketConnectEventArgs e)
    {
        //检查返回数据
        if (!this.AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int pushtype = System.Convert.ToInt32(e.fields[0]);
        // Prompts when a non-empty server main version or resource version differs from the local
        // one, compared case-insensitively. For example, a local "1.2" against a server "1.3"
        // prompts. An empty field skips that comparison.
        if ((!string.IsNullOrEmpty(e.fields[1]) && string.Compare(AldaRix.GameEngine.Logic.Context.MainExeVer, e.fields[1], true) != 0) || (!string.IsNullOrEmpty(e.fields[2]) && string.Compare(AldaRix.GameEngine.Logic.Context.ResSwfVer, e.fields[2], true) != 0))
        {
            string tips =TMLocalization.Get("STR_DANGQIANYOUXIYIBU4396");
            // Confirming hands off to the platform update flow.
            DalbeNo.MessageBoxStyle1(tips, (GameObject obj) =>
            {
                PlatSDKMgr.ToUpdateGame();
            }, false);
        }
    }

    /// <summary>
    /// 服务器响应客户端心跳包
    /// </summary>

    private void CLIENTHEARTRespond(MUSocketConnectEventArgs e)
    {
        // Any exception while decoding is swallowed; msg then stays null and the method returns
        // without forwarding anything.
        SCClientHeart msg = null;
        try
        {
            SCClientHeart scb = new SCClientHeart();
            scb.fromBytes(e.bytesData, 0, e.bytesData.Length);
            msg = scb;
        }
        catch (Exception)
        {
        }
        if (msg == null)
        {
            return;
        }

        int roleID = msg.RoleID;
        long randToken = msg.RandToken;
        int ticks = msg.Ticks;



        // The role ID, token and tick values are passed unchanged to the scene's heartbeat
        // handling.
        scene.ServerClientHeart(roleID, randToken, ticks);


    }

    /// <summary>
    /// 检查
    /// </summary>
    private void CHECKRespond(MUSocketConnectEventArgs e)
    {
        // Only the field count is checked; the field's content is never read.
        if (!this.AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        // Marks the speed check as done and resets the count of pings still waited for.
        BasePlayZone.IsSpeedCheck = true;
        BasePlayZone.InWaitPingCount = 0;
    }



    /// <summary>
    /// 二级密码设置
    /// </summary>
    private void SECOND_PASSWORD_SETRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int roleId = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int resultCode = ConvertExt.SafeConvertToInt32(e.fields[1]);
        // Both global second-password flags are set before the result code is handled, so
        // HandleSecondPasswordErrorCode sees the new state.
        AldaRix.GameEngine.Logic.Global.HasSecondPassword = ConvertExt.SafeConvertToInt32(e.fields[2]);
        AldaRix.GameEngine.Logic.Global.NeedVerifySecondPassword = ConvertExt.SafeConvertToInt32(e.fields[3]);

        AldaRix.GameEngine.Logic.Global.HandleSecondPasswordErrorCode(resultCode);
    }

    private void STOP_ADMIRE_LUOLAN_KEYRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }


        int currencyValue = ConvertExt.SafeConvertToInt32(e.fields[0]);

        // A non-negative value calls DalbeNo.UI for the Mobaing window with false as the second
        // argument, where the sweep handlers pass true. A negative value does nothing.
        if (currencyValue >= 0)
        {
            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_Mobaing, false, false, true, true, null);
        }
    }

    private void TASKLIST_KEYRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }
        int serialType = System.Convert.ToInt32(e.fields[0]);
        int taskId = System.Convert.ToInt32(e.fields[1]);
        // The completion time is passed on as the raw string without parsing.
        string completeTime = e.fields[2];

        RobotTaskSender.getInstance().Initialize(serialType, taskId, completeTime);
    }



    private void FASHION_Respond(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();
       // An undecodable payload yields null, which skips the list and buff updates but still
       // reaches the window refresh below.
       List<GoodsData> dressList = DataHelperEx.BytesToObject<List<GoodsData>>(e.bytesData, 0, e.bytesData.Length);

        if (dressList != null)
        {
            // Clear empties the previous list object before the reference is replaced, so any
            // holder of that old list now sees it empty.
            UIGlobal.ChengHaoData.Clear();
            UIGlobal.ChengHaoData = dressList;
            BufferData fashionBuff = null;
            // While buffer 39 is still active, a dummy goods 2001002 carrying the buffer's start
            // and end times is added as a fashion buff.
            if (!BuffManager.IsBufferDataOver(39, out fashionBuff))
            {
                GoodsData gd = GoodsManager.GetDummyGoodsData(2001002);
                // StartTime is read as milliseconds, and multiplying by 10000 gives DateTime ticks
                // of 100 ns. BufferSecs times 1000 turns seconds into milliseconds, so 3600
                // seconds adds 3,600,000 ms to the end time.
                gd.Starttime = new DateTime(fashionBuff.StartTime * 10000L).ToString("yyyy-MM-dd HH:mm:ss");
                gd.Endtime = new DateTime((fashionBuff.StartTime + fashionBuff.BufferSecs * (long)1000) * 10000L).ToString("yyyy-MM-dd HH:mm:ss");
                UIGlobal.AddFashionBuff(gd, false);
            }
            UIGlobal.UpdateFashionEffectBuff();
        }
        // The open title window gets the decoded list, or null if decoding failed.
        ChengHaoLogic chengHaoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChengHao) as ChengHaoLogic;
        if (chengHaoLogic != null && chengHaoLogic.isOpen())
        {
            chengHaoLogic.SetDressList(dressList);
        }
        // The leader's city-lord icon flag is recomputed from role data on every reply, whether or
        // not the list decoded.
        scene.Leader.HasCityLordIcon = RoleDataHelper.IsCityLord(AldaRix.GameEngine.Logic.Global.Data.roleData);
    }


}
