/*
 * Handles server replies for rankings, battle broadcasts, activity settlements, equipment
 * refining, resource recovery, lucky money and feasts, as part of PlayZone. Most handlers either
 * check the text field count with AssertNetworkException or deserialize e.bytesData with
 * DataHelperEx.BytesToObject, and return early on a wrong count or a null result. They then pass
 * the data to a UI logic fetched from GameUIFrameLogic, usually only when that window is open.
 * Refining state is shared through GoodsData entries in Global.Data.roleData.GoodsDataList and the
 * static JingLianLogic.ServerData. The refine reply stores unsaved properties on an item, and the
 * save reply merges them into Refining_Props. Negative refining codes go through SetErrorCode,
 * which maps each known code to a localized hint.
 */
using System;
using System.Collections.Generic;
using UnityEngine;




using Server.Data;
using Server.Protocol;
using Server.Tools;



using AldaRix;
using ProtoBuf;
using ProtoBuf.Meta;
using Server.Data;
using ProtoBuf.Compiler;
using Server;
using static AldaRix.GameEngine.Network.GameInstance;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Network;
using Server.Protocol;
using Server.Data;
using Server.Tools;
using UnityEngine.SceneManagement;

using UIWindows = AldaRix.UIEngine.E_UIWindows_Type;
using GameFramework = AldaRix.GameFramework;

public partial class PlayZone : BasePlayZone, AldaRix.GameFramework.Logic.ISystemHelpPart
{
    /// <summary>
    /// Needs exactly three fields. It passes the first field, a fixed 0, then the second and third
    /// fields to NotifyHuoDongData. If the ChiSeYaoSai window is missing or closed, the message is
    /// dropped.
    /// </summary>
    private void GETTHEKINGOFPKINFORespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
            return;
        ActivityChiSeYaoSaiUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(AldaRix.UIEngine.E_UIWindows_Type.E_UIWindows_ChiSeYaoSai) as ActivityChiSeYaoSaiUILogic;
        if (logic != null)
        {
            if (logic.isOpen())
            {
                logic.NotifyHuoDongData(e.fields[0],0, e.fields[1], e.fields[2]);
            }           
        }
    }

    private void NOTIFYTHEKINGOFPKAWARDINFORespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The whole payload is decoded into ActivityJieSuanData. A null result stops the handler
        // before any window is touched.
        ActivityJieSuanData _data = DataHelperEx.BytesToObject<ActivityJieSuanData>(e.bytesData, 0, e.bytesData.Length);
        if (_data == null)
            return;
        int exp = _data.MyRankData.IParam02;       
        int gold = _data.IMyAwardParam3;
        int derate = Convert.ToInt32(_data.IMyAwardParam2);
        int prise = _data.IMyAwardParam1;
        long time = _data.MyRankData.IParam01;
        int winflag = _data.IMyAwardParam4;
        // A winflag above 2 while the role's LifeV is zero or below ends the handler before the
        // settlement window is requested. For example, winflag 3 with LifeV 0 shows nothing, while
        // winflag 2 with LifeV 0 carries on.
        if (winflag > 2 && AldaRix.GameEngine.Logic.Global.Data.roleData.LifeV <=0)
        {
            return;
        }
        // Requests the CopyJieSuan settlement window before it is looked up, so the lookup just
        // below can find it.
        DalbeNo.UI(UIWindows.E_UIWindow_CopyJieSuanLogic, true, false, true, true);
        ChiSeYaoSaiTaskUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIWindows.E_UIWindows_ChiSeYaoSaiRaskUILogic) as ChiSeYaoSaiTaskUILogic;
        CopyJieSuanUILogic copyjiesuanLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIWindows.E_UIWindow_CopyJieSuanLogic) as CopyJieSuanUILogic;
        // All the settlement building below runs only when that window exists and is open;
        // otherwise the award data is dropped.
        if (copyjiesuanLogic != null && copyjiesuanLogic.isOpen())
        {
            AldaRix.GameEngine.JieSuanData _JieSuanData = new AldaRix.GameEngine.JieSuanData();
            // derate fills the JingYan reward, gold fills the JinBi reward and prise fills the
            // ShengWang reward; the full decoded data is also attached as ActivityData.
            _JieSuanData.JingYanRewardNum = derate;
            _JieSuanData.JinBiRewardNum = gold;
            _JieSuanData.ActivityData = _data;
            _JieSuanData.ShengWangRewardNum = prise;
            // Item rewards are parsed from SMyAwardParam1 only when that string is non-empty.
            // Otherwise ItemRewardList keeps whatever JieSuanData sets it to.
            if (!string.IsNullOrEmpty(_data.SMyAwardParam1))
            {
                _JieSuanData.ItemRewardList = UIHelper.ParseRewardGoodsList(_data.SMyAwardParam1);
            }
            // The right button gets its label and the task window's JieSuanRightBtnCallBack only
            // when the ChiSeYaoSai task window is open.
            if (logic != null && logic.isOpen())
            {
                if (winflag > 1 && AldaRix.GameEngine.Logic.Global.Data.roleData.LifeV <= 0)
                {
                    _JieSuanData.RightBtnName = TMLocalization.Get("STR_LINGQUBINGLIKAI4109");
                    _JieSuanData.TwoRightBtnCallBack = logic.JieSuanRightBtnCallBack;
                }
                else
                {
                    _JieSuanData.RightBtnName = TMLocalization.Get("STR_LINGQUBINGLIKAI4109");
                    _JieSuanData.TwoRightBtnCallBack = logic.JieSuanRightBtnCallBack;
                }
                
             }
            copyjiesuanLogic.ShowChiSeYaoSai(_JieSuanData);            
            // This test is the exact negation of the early-return style check on winflag above 1
            // with LifeV zero or below. For example, winflag 2 with LifeV 0 skips SetBtnState(2),
            // while winflag 1 always gets it.
            if (winflag <= 1 || AldaRix.GameEngine.Logic.Global.Data.roleData.LifeV > 0)
            {
                copyjiesuanLogic.SetBtnState(2);
            }
        }
    }



    /// <summary>
    /// Shows the rank list in the ChiSeYaoSai task window when that window is open.
    /// </summary>
    private void CHISEYAOSAIRankRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        ArenaBattleRankList data = DataHelperEx.BytesToObject<ArenaBattleRankList>(e.bytesData, 0, e.bytesData.Length);

        if (data == null) return;
        ChiSeYaoSaiTaskUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIWindows.E_UIWindows_ChiSeYaoSaiRaskUILogic) as ChiSeYaoSaiTaskUILogic;
        if (logic!=null && logic.isOpen() )
        {
            logic.ShowRankItem(data);
        }
        else
        {
            //缓存数据
            Global.tmpPKkingRoleList = data;
        }    
        
    }



    private void ChiSeYaoSaiBroadcastRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        WarBroadcastData data = DataHelperEx.BytesToObject<WarBroadcastData>(e.bytesData, 0, e.bytesData.Length);

        if (data == null)
            return;


        // A type value that matches no case falls through the switch with no effect, but the
        // GodLike window may already have been requested by then.
        Battle_BroadCast_Type type = (Battle_BroadCast_Type)data.type;

        GodLikeUILogic gameLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIWindows.E_UIWindows_GodLike) as GodLikeUILogic;
        // A missing or closed GodLike window is requested through DalbeNo.UI and then looked up
        // again. Only a still-null instance aborts, and this happens before the type is examined,
        // so it also happens for types that do nothing.
        if (gameLogic == null || gameLogic.isOpen() == false)
        {
            DalbeNo.UI(UIWindows.E_UIWindows_GodLike, true, false, true, true);
            gameLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIWindows.E_UIWindows_GodLike) as GodLikeUILogic;
            if (gameLogic == null)
            {
                return;
            }
        }

        switch (type)
        {
            case Battle_BroadCast_Type.None:
                break;
            // ContinueKill, EndTargetContinueKill and FirstKill are handled the same way. Each
            // copies the broadcast into a new GodLikeData, queues it on dataQueue and calls
            // TweenFinish. BossBeHert, GuangMu, ZLMonster and None are ignored.
            case Battle_BroadCast_Type.Type_ContinueKill:
                {
                    GodLikeData dataInfo = new GodLikeData();
                    dataInfo.Copy(data);
                    gameLogic.dataQueue.Enqueue(dataInfo);
                    gameLogic.TweenFinish();
                    
                }
                break;
            case Battle_BroadCast_Type.Type_EndTargetContinueKill:
                {
                    GodLikeData dataInfo = new GodLikeData();
                    dataInfo.Copy(data);
                    gameLogic.dataQueue.Enqueue(dataInfo);
                    gameLogic.TweenFinish();
                }
                break;
            case Battle_BroadCast_Type.Type_BossBeHert:
                break;
            case Battle_BroadCast_Type.Type_GuangMu:
                break;
            case Battle_BroadCast_Type.Type_ZLMonster:
                break;
            case Battle_BroadCast_Type.Type_FirstKill:
                {
                    GodLikeData dataInfo = new GodLikeData();
                    dataInfo.Copy(data);
                    gameLogic.dataQueue.Enqueue(dataInfo);
                    gameLogic.TweenFinish();
                }
                break;
        }
    }


    /// <summary>
    /// Rank data is applied only when the EMoFighting info window is open and its SceneCode is
    /// Demon. The same window in any other scene ignores it.
    /// </summary>
    private void EMORANKRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        List<ArenaBattleRankData> data = DataHelperEx.BytesToObject<List<ArenaBattleRankData>>(e.bytesData, 0, e.bytesData.Length);

        if (data == null)
            return;
        EMoFightingInfoLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIWindows.E_UIWindows_EMoFightingInfo) as EMoFightingInfoLogic;
        if (logic != null && logic.isOpen() && logic.SceneCode == SceneUIClasses.Demon)
        {
             logic.HandleRankData(data);
        }
    }

    private void MoNengYaoSaiJieSuanRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {          
        // After the null check, the decoded settlement is passed unchanged to
        // ShowAngleTempleAwardPart.
        ActivityJieSuanData data = DataHelperEx.BytesToObject<ActivityJieSuanData>(e.bytesData, 0, e.bytesData.Length);

        if (data == null)
            return;

        ShowAngleTempleAwardPart(data);
    }

    private void BLOODRANKINFORespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // A null payload is rejected here because the e.bytesData.Length argument below would
        // throw on null.
        if (e.bytesData == null)
        {
            return;
        }

        List<BloodRankData> data = DataHelperEx.BytesToObject<List<BloodRankData>>(e.bytesData, 0, e.bytesData.Length);

        if (data == null)
            return;

        // The blood rank list reaches the YongZhe task window only while that window is open.
        YongZheTaskLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIWindows.E_UIWindows_YongZheTask) as YongZheTaskLogic;
        if (logic != null && logic.isOpen())
        {
            logic.HandleRankData(data);
        }
    }

    private void QUERY_TODAYCANDOINFORespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The network-wait indicator is hidden before decoding, so it is dismissed even when the
        // payload decodes to null.
        GameFramework.Logic.Super.HideNetWaiting();
        List<GameServer.Data.TodayCandoData> data = DataHelperEx.BytesToObject<List<GameServer.Data.TodayCandoData>>(e.bytesData, 0, e.bytesData.Length);
    }

    private void QUERY_GETOLDRESINFORespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        GameFramework.Logic.Super.HideNetWaiting();
        List<ResourceGetInfo> data = DataHelperEx.BytesToObject<List<ResourceGetInfo>>(e.bytesData, 0, e.bytesData.Length);

        // A null decode is treated as an empty list, so the steps below handle it the same as
        // having nothing to recover.
        if (data == null)
        {
            data = new List<ResourceGetInfo>();
        }

        // An empty list switches off activity tip item 20102. A non-empty list leaves that tip as
        // it is.
        if (data.Count == 0)
        {
            AldaRix.GameEngine.Logic.ActivityTipManager.SetActivityTipItemActive(20102, false);
        }

        FuLiPartZiYuanZhaoHuiLogic dialogLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIWindows.E_UIWindow_FuLiItemZiYuan) as FuLiPartZiYuanZhaoHuiLogic;
        if (dialogLogic != null && dialogLogic.isOpen())
        {
            // An open recovery window is refreshed from the same list, including the empty one.
            dialogLogic.RefreshByServerData(data);
        }

        // While the hint queue window is open, the ZiYuanZhaoHui hint is added when entries remain
        // and removed when the list is empty.
        HintQueueUILogic logic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
        if (logic != null && logic.isOpen())
        {
            if (data != null)
            {
                if (data.Count > 0)
                {
                    logic.AddNewHint(HintQueueUILogic.HintTypes.ZiYuanZhaoHui);
                }
                else
                {
                    logic.RemoveHint(HintQueueUILogic.HintTypes.ZiYuanZhaoHui);
                }
            }

        }

    }

    /// <summary>
    /// Needs exactly two fields. A first field of 0 does nothing, and any other code goes to
    /// SetErrorCode. Convert.ToInt32 throws FormatException if the field is not numeric.
    /// </summary>
    private void QUERY_JingLianBindRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
            return;


        string errorCode = e.fields[0];

        if (Convert.ToInt32(errorCode) == 0)
        {

        }
        else
        {
            SetErrorCode(Convert.ToInt32(errorCode));
        }

    }

    private void QUERY_DoJingLianRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {

        // The refining result carries errorCode, the item's dbid, refiningType and the new props.
        RefiningResult data = DataHelperEx.BytesToObject<RefiningResult>(e.bytesData, 0, e.bytesData.Length);
        if (data == null)
            return;

        if (data.errorCode == 0)
        {

            // Scans the role's goods list in order and stops at the first item whose Id equals
            // dbid, so only one item is updated.
            for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
            {
                GoodsData data1 = new GoodsData();
                data1 = Global.Data.roleData.GoodsDataList[i];
                if (data.dbid == data1.Id)
                {
                    // With null props nothing is stored, but a matching Id still ends the search.
                    if (data.props != null)
                    {
                        // For the JingLianHunDun type, the whole result goes into the static
                        // JingLianLogic.ServerData and SetAutoJingLianProp applies it to the item.
                        // Other types keep the props as Refining_NoSave_Props until the save reply
                        // merges them.
                        if (data.refiningType == (int)eJingLianType.JingLianHunDun)
                        {

                            JingLianLogic.ServerData = data;
                            JingLianLogic.SetAutoJingLianProp(data1);
                        }
                        else
                        {
                            data1.Refining_NoSave_Props = data.props;
                        }
                    }
                        break;
                }
            }
            JingLianLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIWindows.E_UIWindows_JingLian) as JingLianLogic;
            if (logic != null && logic.isOpen())
            {
                // ServerData is set again here, so the open window sees this result for every
                // refining type, not only JingLianHunDun.
                JingLianLogic.ServerData = data;
                if (data.refiningType == (int)eJingLianType.JingLianHunDun)
                    logic.isJingLianMsgBack = true;

                // Turning m_LevelEffect off and back on in the same call makes its components go
                // through OnDisable and OnEnable, so anything started on enable starts again.
                logic.m_LevelEffect.SetActive(false);
                logic.m_LevelEffect.SetActive(true);
                logic.SetLeftData();
                // The item is fetched again by dbid through GoodsManager instead of reusing the
                // loop's match.
                logic.RefreshSelectItemState(GoodsManager.GetGoodsDataByDbID(data.dbid));
            }
        }
        else
        {
            SetErrorCode(data.errorCode);
        }

    }

    /// <summary>
    /// Needs exactly two fields: an error code, and the dbid of the item whose unsaved refining
    /// should be kept.
    /// </summary>
    private void QUERY_JingLianSaveRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
            return;
        string errorCode = e.fields[0];

        if (Convert.ToInt32(errorCode) == 0)
        {
            long dbid = Global.SafeConvertToInt64(e.fields[1]);

            for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
            {
                GoodsData data = new GoodsData();
                data = Global.Data.roleData.GoodsDataList[i];
                if (dbid == data.Id)
                {
                    // When the item already has saved properties, each unsaved value is added to
                    // the value under the same key, or inserted if the key is new. For example,
                    // saved {5: 10.0} and unsaved {5: 2.5, 7: 1.0} become {5: 12.5, 7: 1.0}.
                    if (data.Refining_Props.Count > 0)
                    {
                        foreach (var p in data.Refining_NoSave_Props)
                        {
                            if (data.Refining_Props.ContainsKey(p.Key))
                            {
                                data.Refining_Props[p.Key] += p.Value;
                            }
                            else
                            {
                                data.Refining_Props[p.Key] = p.Value;
                            }
                        }
                    }
                    else
                    {
                        // With no saved properties yet, the keys come from the JinBiShuXing string
                        // of the item's JingLian config entry. That string is split on ';', and
                        // only the part before the first ',' of each entry is parsed as a property
                        // id. For example, "3,100;8,50" gives ids 3 and 8.
                        GoodVO good = ConfigVO<GoodVO>.Instance.GetData(data.GoodsID);
                        JingLianShuXingVO vo = JingLianShuXingVO.GetJingLianShuXingVO(good.JingLianID);

                        string[] strsProps = vo.JinBiShuXing.Split(';');

                        foreach (string str in strsProps)
                        {
                            long propid = long.Parse(str.Split(',')[0]);
                            // The unsaved value for each id is copied over. An id missing from
                            // Refining_NoSave_Props throws KeyNotFoundException, and Add throws on
                            // an id that is already present.
                            data.Refining_Props.Add(propid, data.Refining_NoSave_Props[propid]);
                        }
                    }

                    // The unsaved set is replaced with a new empty dictionary, so a second save
                    // with no refine in between adds nothing on the merge path.
                    data.Refining_NoSave_Props = new Dictionary<long, double>();

                    break;
                }
            }


            JingLianLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIWindows.E_UIWindows_JingLian) as JingLianLogic;
            if (logic != null && logic.isOpen())
            {
                // After a save, an open refining window reloads its left panel and re-reads the
                // saved item by dbid.
                logic.SetLeftData();
                logic.RefreshSelectItemState(GoodsManager.GetGoodsDataByDbID(dbid));
            }
        }
        else
        {
            SetErrorCode(Convert.ToInt32(errorCode));
        }
    }

    /// <summary>
    /// Maps refining error codes -1 to -13 to localized main-screen hints with the Goods icon. Code
    /// -11 opens a message box instead, and any other code, positive ones included, shows nothing.
    /// </summary>
    void SetErrorCode(int errorCode)
    {
        switch (errorCode)
        {
            case -1: GameFramework.Logic.Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_XIEYICANSHUCUOWU180")), 0, MainHintLogic.HintIconType.Goods); break;
            case -2: GameFramework.Logic.Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_XITONGWEIKAIQIWU181")), 0, MainHintLogic.HintIconType.Goods); break;
            case -3: GameFramework.Logic.Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JINGLIANLEIXINGCUOWU182")), 0, MainHintLogic.HintIconType.Goods); break;
            case -4: GameFramework.Logic.Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_WEIZHAODAOZHUANGBEIXIN183")), 0, MainHintLogic.HintIconType.Goods); break;
            case -5: GameFramework.Logic.Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DAOJULEIXINGCUOWU184")), 0, MainHintLogic.HintIconType.Goods); break;
            case -6: GameFramework.Logic.Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_GAIZHUANGBEIMEIYOUPEI185")), 0, MainHintLogic.HintIconType.Goods); break;
            case -7: GameFramework.Logic.Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_WEIZHAODAOJINGLIANDE186")), 0, MainHintLogic.HintIconType.Goods); break;
            case -8: GameFramework.Logic.Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_SUOYOUJINGLIANSHUXING187")), 0, MainHintLogic.HintIconType.Goods); break;
            case -9: GameFramework.Logic.Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_HUOBIBUZU188")), 0, MainHintLogic.HintIconType.Goods); break;
            case -10: GameFramework.Logic.Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_DAOJUBUZU189")), 0, MainHintLogic.HintIconType.Goods); break;
            case -11: 
                // The box style is set to YesOnly, so it offers a single button.
                MsgBoxUILogic.MsgBoxStyle style = new MsgBoxUILogic.MsgBoxStyle();
                  style.BtnType=MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                  DalbeNo.MessageBox(TMLocalization.Get("STR_ERROR_TOKEN_LOSE"), null, null, style, string.Empty, string.Empty, true, -1, null, null, true);
                break;
            case -12: GameFramework.Logic.Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_SHUJUKUFANMANGBAO190")), 0, MainHintLogic.HintIconType.Goods); break;
            case -13: GameFramework.Logic.Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_MEIYOUKEBAOCUNDE6541")), 0, MainHintLogic.HintIconType.Goods); break;
        }
    }

    /// <summary>
    /// Needs exactly three fields: result, resource type and amount.
    /// </summary>
    private void GET_OLDRESOURCERespond(MUSocketConnectEventArgs e)
    {
        GameFramework.Logic.Super.HideNetWaiting();

        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
            return;

        int result = Convert.ToInt32(e.fields[0]);
        int resType = Convert.ToInt32(e.fields[1]);
        int amount = Convert.ToInt32(e.fields[2]);

        // Asks for fresh recovery info on every reply, success or failure, before the result is
        // examined.
        AldaRix.GameEngine.Network.GameInstance.Game.QueryGetOldResourceInfo();

        switch (result)
        {
            // On success, an open recovery window is told which resource type was recovered.
            case 0:
                FuLiPartZiYuanZhaoHuiLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIWindows.E_UIWindow_FuLiItemZiYuan) as FuLiPartZiYuanZhaoHuiLogic;
                if (logic != null && logic.isOpen())
                {
                    logic.NotifyServerResult(resType);
                }
                break;
            // Codes -1 to -5 each show their own hint. Any other code gives no feedback here.
            case -1: GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_JINBIBUZU4110"), 0, MainHintLogic.HintIconType.Goods); break;
            case -2: GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_ZUANSHIBUZU4111"), 0, MainHintLogic.HintIconType.Goods); break;
            case -3: GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_NINMEIYOUKEZHAOHUI4112"), 0, MainHintLogic.HintIconType.Goods); break;
            case -4: GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_BUNENGZHONGFUZHAOHUI4113"), 0, MainHintLogic.HintIconType.Goods); break;
            case -5: GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_BUFUHELINGQUTIAO4114"), 0, MainHintLogic.HintIconType.Goods); break;
        }

    }



    private void GETSHAREAWARDRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Checks for exactly two fields and reads the error code and zone ID from them as strings.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
            return;

        string errorCode = e.fields[0];
        string ZoneID = e.fields[1];
    }

    private void GETSHARESTATERespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (AldaRix.GameEngine.Network.TCPGameServerCmds)e.CmdID))
            return;

        string errorCode = e.fields[0];
        string ZoneID = e.fields[1];
    }

    /// <summary>
    /// Applies a new lucky-money total for the local role only. fields[0] is the role ID and
    /// fields[1] is the new total, not a change amount.
    /// </summary>
    private void LuckMoneyChangeRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        if (e.fields != null && e.fields.Length > 0)
        {
            int iRoleID = Global.SafeConvertToInt32(e.fields[0]);
            long changeMoney = long.Parse(e.fields[1]);

            if (Global.Data.roleData.RoleID == iRoleID)
            {
                // The difference from the stored total is shown as a hint only when it is
                // positive. For example, stored 120 and new 150 shows 30, while a drop to 100
                // updates silently.
                long offset = changeMoney - Global.Data.roleData.LuckMoney;
                if (offset > 0)
                {
                    GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_HUODEXINGYUNBI4115") + offset, 0, MainHintLogic.HintIconType.Goods);
                }

                // The stored total is updated before the currency display is refreshed, so
                // RefreshHuoBi reads the new value.
                Global.Data.roleData.LuckMoney = changeMoney;

                UIGlobal.RefreshHuoBi();
            }
        }
    }


    /// <summary>
    /// Success (0) shows a hint and, if the feast window is open, passes fields[1] and fields[3] to
    /// JuBanSuccess. Codes 3 to 13 each show their own hint, and all other codes are ignored.
    /// </summary>
    private void HOLD_QINGGONGYANRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        if (e.fields.Length >= 1)
        {
            int iErrorCode = Convert.ToInt32(e.fields[0]);

            switch (iErrorCode)
            {
                case 0:
                    GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_JUBANCHENGGONG4116"), 0, MainHintLogic.HintIconType.Goods);

                    CastleWarEatUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIWindows.E_UIWindow_CastleWarEatUI) as CastleWarEatUILogic;
                    if (logic != null && logic.isOpen())
                    {
                        logic.JuBanSuccess(iErrorCode, Convert.ToInt32(e.fields[1]), Convert.ToInt32(e.fields[3]));
                    }
                    break;
                case 3: GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_QINGGONGYANZHENGZAIJU4117"), 0, MainHintLogic.HintIconType.Goods); break;
                case 9: GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_JINQIANBUZU4118"), 0, MainHintLogic.HintIconType.Goods); break;
                case 4: GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_ZHIYOULUOLANCHENGZHU4119"), 0, MainHintLogic.HintIconType.Goods); break;
                case 5: GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_BUZAISHENQINGDESHI4120"), 0, MainHintLogic.HintIconType.Goods); break;
                case 6: GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_ZHONGFUSHENQING4121"), 0, MainHintLogic.HintIconType.Goods); break;
                case 7: GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_CANJIACISHUBUZU4122"), 0, MainHintLogic.HintIconType.Goods); break;
                case 8: GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_ZONGCANJIACISHUBU4123"), 0, MainHintLogic.HintIconType.Goods); break;
                case 10: GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_QINGGONGYANBUCUNZAI4124"), 0, MainHintLogic.HintIconType.Goods); break;
                case 11: GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_MEIYOUQINGGONGYANJU4125"), 0, MainHintLogic.HintIconType.Goods); break;
                case 12: GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_MEIYOUBANGHUI4126"), 0, MainHintLogic.HintIconType.Goods); break;
                case 13: GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_BANGHUIDEDENGJIBU4127"), 0, MainHintLogic.HintIconType.Goods); break;

                default:

                    break;
            }
        }
    }

    /// <summary>
    /// Reads nine integer fields by position. Identity, time, guild cost, leftcount minus
    /// totalcount, and the language value go to the feast window when it is open.
    /// </summary>
    private void GET_QINGGONGYANRespond(AldaRix.GameEngine.Network.MUSocketConnectEventArgs e)
    {
        if (e.fields.Length >= 0)
        {
            int errcode = System.Convert.ToInt32(e.fields[0]);
            int useridentity = System.Convert.ToInt32(e.fields[1]);
            int totalcount = System.Convert.ToInt32(e.fields[2]);
            int leftcount = System.Convert.ToInt32(e.fields[3]);
            int totalCost = System.Convert.ToInt32(e.fields[4]);
            int huoYueCost = System.Convert.ToInt32(e.fields[5]);
            int bangHuiCost = System.Convert.ToInt32(e.fields[6]);
            int time = System.Convert.ToInt32(e.fields[7]);
            int Language = System.Convert.ToInt32(e.fields[8]);


            CastleWarEatUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(UIWindows.E_UIWindow_CastleWarEatUI) as CastleWarEatUILogic;
            if (logic != null && logic.isOpen())
            {                
                // The fourth argument is leftcount minus totalcount. For example, leftcount 2 and
                // totalcount 5 pass -3.
                logic.ShowPanelInfoByServerData(useridentity, time, bangHuiCost, leftcount - totalcount, Language);
             }
        }
    }

}
