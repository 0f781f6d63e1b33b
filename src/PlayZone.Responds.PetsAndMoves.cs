/*
 * Handles server replies and broadcasts for the PlayZone scene, one handler per command. Each
 * handler reads its payload from the string fields array, from bytesData deserialized with
 * DataHelperEx.BytesToObject, or from the prebuilt objectData. It checks the shape with
 * AssertNetworkException or a null test and returns early on a mismatch. Valid values are passed
 * to the scene object, written into Global.Data, or used to refresh open UI windows. The handlers
 * cover goods packs, pets, map changes, movement, combat, and life and mana sync. The static
 * bRefushRoleFace flag and Global.Data.roleData are the state they share.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using AldaRix.GameEngine.Common;
using AldaRix.GameEngine.GoodsPack;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using Server.Data;
using Server.Tools;

using TMAudio;
using Client;
using AldaRix.UIEngine;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using Object = UnityEngine.Object;
using AldaRix.GameEngine;


/// <summary>
/// PlayZone 实现 ISystemHelpPart
/// </summary>
public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    /// <summary>
    /// 是否需要刷新人物反白
    /// </summary>
    static bool bRefushRoleFace = false;

     /// <summary>
    /// 从物品包中拾取物品(收到这条指令要向其他角色广播)
    /// </summary>
    void DELGOODSPACKRespond(MUSocketConnectEventArgs e)
    {
        // Exactly two fields are expected: fields[0] is the goods pack id used for lookup, and
        // both fields are passed as ints to ServerDelGoodsPack.
        if (!AssertNetworkException(2 == e.fields.Length, e.fields.Length,
                                    (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        // In JinBiFuBen and JingYanFuBen maps, a pack owned by the local role is used up on the
        // spot before the pack is removed; on all other maps the pack is removed and then
        // DelGoodsPackLogic runs.
        if(
            Global.GetMapSceneUIClass(-1) == SceneUIClasses.JinBiFuBen ||
            Global.GetMapSceneUIClass(-1) == SceneUIClasses.JingYanFuBen 
           )
        {
            //这部分直接拾取
            int pickUpGoodsPack = Convert.ToInt32(e.fields[0]);
            // The lookup has to run before ServerDelGoodsPack at the end of this branch, since the
            // pack is removed from the scene there.
            GGoodsPack gGoodsPack = ObjectsManager.FindGoodsPack(pickUpGoodsPack);
            // Packs owned by other roles skip the use step and are only removed.
            if (gGoodsPack != null && gGoodsPack.OwnerRoleID == Global.Data.roleData.RoleID)
            {
                GoodVO good = ConfigVO<GoodVO>.Instance.GetData(gGoodsPack.GoodsID);
                // Only goods allowed by IsCanUseGoodsByGongnengID are used. If the bag has no
                // entry for the goods id, SpriteUseGoods is skipped but the task windows below are
                // still refreshed.
                if(ConfigSystemParam.IsCanUseGoodsByGongnengID(good.ID))
                {
                    GoodsData gd = GoodsManager.GetGoodsDataByID(good.ID);
                    if(gd != null)
                        GameInstance.Game.SpriteUseGoods(gd.Id, gd.GoodsID, gd.GCount);
                    // Both task windows are refreshed only while open, and each receives the
                    // pack's DropRandJinBi value, passed as a long to the experience window and as
                    // an int to the coin window.
                    RiChangJingYanTaskLogic taskJingYan = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingYanTask) as RiChangJingYanTaskLogic;
                    if (taskJingYan != null && taskJingYan.isOpen())
                    {
                        long j = gGoodsPack.DropRandJinBi;
                        taskJingYan.RefreshExp(j);
                    }

                    RiChangJinBiTaskLogic taskJinBi = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JinBiTask) as RiChangJinBiTaskLogic;
                    if (taskJinBi != null && taskJinBi.isOpen())
                    {
                        int i = gGoodsPack.DropRandJinBi;
                        taskJinBi.RefreshMoney(i);
                    }
                }

            }

            scene.ServerDelGoodsPack(Convert.ToInt32(e.fields[0]), Convert.ToInt32(e.fields[1]));
        }
        else
        {
            scene.ServerDelGoodsPack(Convert.ToInt32(e.fields[0]), Convert.ToInt32(e.fields[1]));
            DelGoodsPackLogic(Convert.ToInt32(e.fields[0]));
        }
    }

    /// <summary>
    /// 点击掉落物品之后的返回
    /// </summary>
    void CLICKONGOODSPACKRespond(MUSocketConnectEventArgs e)
    {
        // The whole byte payload is deserialized into one GoodsPackListData.
        GoodsPackListData gpld = DataHelperEx.BytesToObject<Server.Data.GoodsPackListData>(e.bytesData, 0, e.bytesData.Length);
        // A null result or an OpenState of zero or less is ignored, and ToOpenGoodsPack is left as
        // it was.
        if (null == gpld || gpld.OpenState <= 0)
        {
            return;
        }

        // A reply that carries a goods list also returns before ToOpenGoodsPack is cleared.
        if (null != gpld.GoodsDataList)
        {
            //捡到冻冻了
            return;
        }

        // The pending pack is cleared before RetError is checked. For a code other than 0, -1, -2
        // or -3, this clearing is the only effect.
        scene.ToOpenGoodsPack = null;

        // RetError 0 picks the pack up for the local role. -1 removes the pack with -1 as the
        // second argument and shows an error box. -2 and -3 only show messages.
        if(0 == gpld.RetError)
        {
            scene.ServerPickUpGoodsPack(gpld.AutoID, Global.Data.roleData.RoleID);
        }
        else if (-1 == gpld.RetError)
        {
            scene.ServerDelGoodsPack(gpld.AutoID, -1);
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_DIAOLUODEBAOGUOYI4291")), 0, -1, -1, 0, 10000);
        }
        else if (-2  == gpld.RetError)
        {
            // LeftTicks is in milliseconds and integer division turns it into whole seconds, so
            // 4500 becomes 4, then it is cast to int for the message.
            long lt = gpld.LeftTicks / 1000;
            // PackTicks -1 and -2 show the same text with the remaining seconds; any other
            // PackTicks value shows nothing.
            if(gpld.PackTicks == -1 )//非贡品包裹
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_GAIWUPINHUANXUDENG4292"), (int)lt), 0, -1, -1, 0, 10000);
            }
            else if(gpld.PackTicks == -2)//贡品包裹
            {
                GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_GAIWUPINHUANXUDENG4292"), (int)lt), 0, -1, -1, 0, 10000);
            }
        }
        else if(gpld.RetError == -3)
        {
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_DIAOLUODEBAOGUOZHENG4293")), 0, -1, -1, 0, 10000);
        }
    }

    /// <summary>
    /// 切换地图通知
    /// </summary>
    void NOTIFYCHGMAPRespond(MUSocketConnectEventArgs e)
    {
        // Six fields are required, but fields[0] is not read; fields[1] through fields[5] are
        // passed to MapConversion in order.
        if (!AssertNetworkException(6 == e.fields.Length, e.fields.Length,
                                    (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        MapConversion(Convert.ToInt32(e.fields[1]), Convert.ToInt32(e.fields[2]), Convert.ToInt32(e.fields[3]), Convert.ToInt32(e.fields[4]), Convert.ToInt32(e.fields[5]));
    }

    /// <summary>
    /// 增加精灵
    /// </summary>
    void ADDPETRespond(MUSocketConnectEventArgs e)
    {
        // A null deserialization result is dropped without changing the pet data.
        PetData petData = DataHelperEx.BytesToObject<Server.Data.PetData>(e.bytesData, 0, e.bytesData.Length);
        if (null == petData)
        {
            return;
        }

        Global.AddPetData(petData);
    }

    void GETPETLISTRespond(MUSocketConnectEventArgs e)
    {
        // On success the whole list reference replaces Global.Data.PetsDataList; on null the
        // previous list is kept.
        List<PetData> jingLingDataList = DataHelperEx.BytesToObject<List<Server.Data.PetData>>(e.bytesData, 0, e.bytesData.Length);
        if (null == jingLingDataList)
        {
            return;
        }

        Global.Data.PetsDataList = jingLingDataList;
    }

    /// <summary>
    /// 更新精灵
    /// </summary>
    void MODPETRespond(MUSocketConnectEventArgs e)
    {
        PetData petData = DataHelperEx.BytesToObject<Server.Data.PetData>(e.bytesData, 0, e.bytesData.Length);
        if (null == petData)
        {
            return;
        }

        // A PetID of -1 marks a removal keyed by DbID; any other PetID updates the stored record.
        if (-1 == petData.PetID)
        {
            Global.RemovePetData(petData.DbID);
        }
        else
        {
            Global.UpdatePetData(petData);
        }
    }

    /// <summary>
    /// 获取身上的精灵列表
    /// </summary>
    void GET_PET_LISTRespond(MUSocketConnectEventArgs e)
    {
        List<GoodsData> goodsDataList = DataHelperEx.BytesToObject<List<GoodsData>>(e.bytesData, 0, e.bytesData.Length);

        // The result is stored without a null test, so whatever BytesToObject returns replaces the
        // current list before PetTip runs.
        Global.Data.JingLingGoodsDataList = goodsDataList;

        ActivityTipManager.PetTip();
    }

    /// <summary>
    /// 玩家装扮
    /// </summary>
    void PLAYDECORespond(MUSocketConnectEventArgs e)
    {
        // Eleven fields in fixed order: role id, head, body, weapon, back, four back effects,
        // dutyParam and huodongJiFen. All are forwarded to ServerPlayDeco unchanged.
        // Convert.ToInt32 throws on non-numeric text, unlike the SafeConvert calls used elsewhere.
        if (!AssertNetworkException(11 == e.fields.Length, e.fields.Length,
                                    (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int roleID = Convert.ToInt32(e.fields[0]);
        int equipHead = Convert.ToInt32(e.fields[1]);
        int equipBody = Convert.ToInt32(e.fields[2]);
        int equipWeapon = Convert.ToInt32(e.fields[3]);
        int equipBack = Convert.ToInt32(e.fields[4]);
        int equipBackEffect1 = Convert.ToInt32(e.fields[5]);
        int equipBackEffect2 = Convert.ToInt32(e.fields[6]);
        int equipBackEffect3 = Convert.ToInt32(e.fields[7]);
        int equipBackEffect4 = Convert.ToInt32(e.fields[8]);
        int dutyParam = Convert.ToInt32(e.fields[9]);
        int huodongJiFen = Convert.ToInt32(e.fields[10]);

        scene.ServerPlayDeco(roleID, equipHead, equipBody, equipWeapon,
            equipBack, equipBackEffect1, equipBackEffect2,
            equipBackEffect3, equipBackEffect4, dutyParam, huodongJiFen);
    }


    /// <summary>
    /// (冲值玩家之间的魔晶与气符的兑换)
    /// </summary>
    void EXCHANGEMOJINGANDQIFURespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(2 == e.fields.Length, e.fields.Length,
                                    (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int ret = Convert.ToInt32(e.fields[1]);
    }

    /// <summary>
    /// 精灵出战
    /// </summary>
    void GET_PET_INFORespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(2 == e.fields.Length, e.fields.Length,
                                    (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        long petID = Convert.ToInt64(e.fields[1]);
    }

    /// <summary>
    /// 精灵送回精灵背包
    /// </summary>
    void CALL_PETRespond(MUSocketConnectEventArgs e)
    {
        // The waiting indicator is hidden before the field check, so it clears even when the reply
        // is rejected.
        Super.HideNetWaiting();

        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length,
                                    (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int error = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int callFlag = ConvertExt.SafeConvertToInt32(e.fields[1]);
        // The summon-in-progress flag is cleared for every error code once the four-field check
        // passes; fields[2] and fields[3] are not read.
        Global.Data.IsDoingJingLingZhaoHuan = false;

        // Error 4 opens the NeedYuanBao guide window, errors 1 and 6 show specific hints, and any
        // other nonzero code shows the generic failure hint.
        if (error == 0)
        {

        }
        else if (error == 4)
        {
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao, null, string.Empty, string.Empty);
        }
        else if(error == 1)
        {
            Super.HintMainText(TMLocalization.Get("STR_JINGLINGZHAOHUANCANSHU4294"), 0, MainHintLogic.HintIconType.Goods);
        }
        else if (error == 6)
        {
            Super.HintMainText(TMLocalization.Get("STR_JINGLINGCANGKUYIMAN4295"), 0, MainHintLogic.HintIconType.Goods);
            // n becomes 10 only when callFlag is 10; every other callFlag leaves it at 1. It is
            // shown in the second of the two hints for error 6.
            int n = 1;
            if (callFlag == 1)
                n = 1;
            else if (callFlag == 10)
                n = 10;
            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_JINGLINGCANGKUBIXU4296"), n), 0, MainHintLogic.HintIconType.Goods);
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_ZHAOHUANSHIBAI4297"), 0, MainHintLogic.HintIconType.Goods);
        }
    }

    /// <summary>
    /// 载入已加载角色
    /// </summary>
    void LOADALREADYRespond(MUSocketConnectEventArgs e)
    {
        // The payload arrives already parsed in objectData. A null value or an object of another
        // type fails the as cast and is ignored.
        LoadAlreadyData data = e.objectData as LoadAlreadyData;
        if (null == data)
        {
            return;
        }

        int roleID = data.RoleID;
        int mapCode = data.MapCode;
        int currentX = data.CurrentX;
        int currentY = data.CurrentY;
        int currentDirection = data.CurrentDirection;
        int action = data.Action;
        int toX = data.ToX;
        int toY = data.ToY;
        double moveCost = data.MoveCost;
        int extAction = data.ExtAction;
        long startMoveTicks = data.StartMoveTicks;
        int currentPathIndex = data.CurrentPathIndex;
        scene.ServerLoadAlready(roleID, mapCode, currentX, currentY, currentDirection, action, toX, toY, moveCost, extAction, startMoveTicks, data.PathString, currentPathIndex);
    }



    /// <summary>
    /// 角色紫名状态更新
    /// </summary>
    void CHGPURPLENAMERespond(MUSocketConnectEventArgs e)
    {
        // fields[1] is read as Int64 so large tick values fit.
        if (!AssertNetworkException(2 == e.fields.Length, e.fields.Length,
                                    (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int roleID    = Convert.ToInt32(e.fields[0]);
        long purpleNameTicks = Convert.ToInt64(e.fields[1]);

        scene.ServerPurpleNameTicks(roleID, purpleNameTicks);
    }

    /// <summary>
    /// 角色PK状态信息通知
    /// </summary>
    void CHGBATTLENAMEINFORespond(MUSocketConnectEventArgs e)
    {
        // The same tick field as the purple-name reply, plus the PK level in fields[2], goes to
        // ServerChangeBattleName.
        if (!AssertNetworkException(3 == e.fields.Length, e.fields.Length,
                                    (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int roleID = Convert.ToInt32(e.fields[0]);
        long purpleNameTicks = Convert.ToInt64(e.fields[1]);
        int pkLevel = Convert.ToInt32(e.fields[2]);

        scene.ServerChangeBattleName(roleID, purpleNameTicks, pkLevel);
    }

    /// <summary>
    /// 角色速度改变
    /// </summary>
    void POSITIONRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(2 == e.fields.Length, e.fields.Length,
                                    (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int roleID = Convert.ToInt32(e.fields[0]);
        double speedRate = Convert.ToDouble(e.fields[1]);

        scene.ChangeSpeedRate(roleID, speedRate);
    }

    /// <summary>
    /// 天使神殿消息通知
    /// </summary>
    void ANGELTEMPLETIMERINFORespond(MUSocketConnectEventArgs e)
    {
        // Fields are a status code, an int passed with it to UpdataState, and a millisecond time
        // used for the activity window.
        if (!AssertNetworkException(3 == e.fields.Length, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        MoNengYaoSaiInfoLogic moNengYaoSaiInfoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MoNengYaoSaiInfo) as MoNengYaoSaiInfoLogic;
       
        // If no info window instance exists, the info update is skipped entirely. If one exists
        // but is closed, DalbeNo.UI is called with its type, the instance is fetched again, and it
        // is updated only if it is now open.
        if (moNengYaoSaiInfoLogic != null)
        {
            if(moNengYaoSaiInfoLogic.isOpen())
            {
                AngelTempleStatus status = (AngelTempleStatus)ConvertExt.SafeConvertToInt32(e.fields[0]);
                moNengYaoSaiInfoLogic.UpdataState(status, ConvertExt.SafeConvertToInt32(e.fields[1]));
            }
            else
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MoNengYaoSaiInfo);

                moNengYaoSaiInfoLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MoNengYaoSaiInfo) as MoNengYaoSaiInfoLogic;

                if(moNengYaoSaiInfoLogic != null && moNengYaoSaiInfoLogic.isOpen())
                {
                    AngelTempleStatus status = (AngelTempleStatus)ConvertExt.SafeConvertToInt32(e.fields[0]);
                    moNengYaoSaiInfoLogic.UpdataState(status, ConvertExt.SafeConvertToInt32(e.fields[1]));
                }
            }
        }


        // This window is handled independently of the info window above. fields[2] is divided by
        // 1000, so 90500 becomes 90, and long.Parse throws on non-numeric text.
        MoNengYaoSaiLogic moNengYaoSaiLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MoNengYaoSaiLogic) as MoNengYaoSaiLogic;

        if(moNengYaoSaiLogic != null && moNengYaoSaiLogic.isOpen())
        {
            moNengYaoSaiLogic.HandleActivityLastTime(long.Parse(e.fields[2]) / 1000);
        }
    }

    /// <summary>
    /// 角色移动
    /// </summary>
    void MOVERespond(MUSocketConnectEventArgs e)
    {
        SpriteNotifyOtherMoveData data = e.objectData as SpriteNotifyOtherMoveData;
        if (!AssertNetworkException(null != data, e.CmdID))
        {
            return;
        }
        // The last argument to ServerLinearMove is always 0 here.
        scene.ServerLinearMove(data.roleID, data.mapCode, data.action, data.toX, data.toY, data.moveCost, data.extAction, data.fromX, data.fromY, data.autoBuildFlag, data.pathString, 0);
    }

    /// <summary>
    /// 地图ai事件(数异步)
    /// </summary>
    void MAPAIEVENTRespond(MUSocketConnectEventArgs e)
    {
        // Fields are the guangmu id, a show flag and a delay in seconds.
        if (!AssertNetworkException(3 == e.fields.Length, e.fields.Length,
                                (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int guangmuID = Global.SafeConvertToInt32(e.fields[0]);
        int isShow = Global.SafeConvertToInt32(e.fields[1]);
        int iSec = Global.SafeConvertToInt32(e.fields[2]);

        // On a BloodCastle map, hiding guangmu 1 restarts the background and ambient sound for the
        // local role's current map code.
        if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.BloodCastle && guangmuID == 1 && isShow == 0)
        {
            TMAudioManager.Instance.PlayBackgroundSound(SettingMapVOLogic.GetMapMusicFileByCode(Global.Data.roleData.MapCode, true));
            TMAudioManager.Instance.PlayGlobalAMB(SettingMapVOLogic.GetEnvironmentMusicByCode(Global.Data.roleData.MapCode));
        }

        if (Global.Data.GameScene != null)
        {
            GGuangMuData gmd;
            // The entry is written back after Show is set, which keeps the stored value current
            // even if GGuangMuData is a value type. An unknown id leaves the dictionary untouched,
            // but the scene state below is still set.
            if (Global.Data.GameScene.CurrentMapData.GuangMuDict.TryGetValue(guangmuID, out gmd))
            {
                // The stored Show value changes at once, even when the visible change is delayed.
                gmd.Show = isShow;
                Global.Data.GameScene.CurrentMapData.GuangMuDict[guangmuID] = gmd;
            }

            // A delay above zero runs the scene update in a coroutine after that many seconds;
            // zero or a negative value applies it immediately.
            if (iSec > 0)
            {
                //异步处理
                StartCoroutine(DelayShowGuangMuState(guangmuID, isShow, iSec));
            }
            else
            {
                Global.Data.GameScene.SetGuangMuState(guangmuID, isShow);
            }
        }
    }

    /// <summary>
    /// The int delay from the handler is received as a float. Global.Data.GameScene is read again
    /// after the wait, not the instance checked before the coroutine started.
    /// </summary>
    IEnumerator DelayShowGuangMuState(int guangMuID, int isShow, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        Global.Data.GameScene.SetGuangMuState(guangMuID, isShow);
    }

    void QUERYCOPYKILLMONSTERDICTRespond(MUSocketConnectEventArgs e)
    {
        //副本杀怪数量情况
        Dictionary<int, int> monsterDict = DataHelperEx.BytesToObject<Dictionary<int, int>>(e.bytesData, 0, e.bytesData.Length);

        // The kill counts are applied only while the LevelPT window is open and the dictionary is
        // non-null; otherwise the reply is discarded.
        LevelPTLogic levelPT = LevelPTLogic.Instance;
        if (levelPT != null && levelPT.isOpen())
        {
            if (null != monsterDict)
            {
                levelPT.SetMonsterList(monsterDict);
            }
        }
    }

    /// <summary>
    /// 交互式运动
    /// </summary>
    void ACTTIONRespond(MUSocketConnectEventArgs e)
    {
        SpriteActionData data = e.objectData as SpriteActionData;
        if (!AssertNetworkException(null != data, e.CmdID))
        {
            return;
        }

        scene.ServerRunAction(data.roleID, data.mapCode, data.direction, data.action, data.toX, data.toY, data.targetX, data.targetY, data.yAngle, data.moveToX, data.moveToY);
    }

    /// <summary>
    /// 角色受伤
    /// </summary>
    void INJURERespond(MUSocketConnectEventArgs e)
    {
        SpriteInjuredData vo = e.objectData as SpriteInjuredData;
        if (!AssertNetworkException(null != vo, e.CmdID))
        {
            return;
        }



        // After the assert, this guard also returns when Global.Data, its roleData or scene is
        // null, since the calls below use all three.
        if (null == vo || null == Global.Data || null == Global.Data.roleData || null == scene)
        {
            return;
        }

        scene.ServerInjured(vo.attackerRoleID, vo.injuredRoleID, vo.burst, vo.injure, vo.injuredRoleLife, vo.attackerLevel, vo.hitToGridX, vo.hitToGridY);
        // The third argument is true only when the injured role is the local role.
        NotifyRoleFace(vo.injuredRoleID, vo.attackerRoleID, vo.injuredRoleID == Global.Data.roleData.RoleID);

        if (vo.injuredRoleID == Global.Data.RoleID)
        {
            // When the local role is hit with stopCaiJi above zero, an ongoing Collect action is
            // stopped and the role is set to Stand; any other action state is left alone.
            if (vo.stopCaiJi > 0)
            {
                if (Global.Data.GameScene.Leader.RoleAction.GetCurrentState() == ActionState.Collect)
                {
                    GameUIFrameLogic.GetInstance().StopCaiJi();
                    GetInstance().scene.DoAction(GActions.Stand);
                }
            }

        }
    }

    /// <summary>
    /// 魔法牌子
    /// </summary>
    void MAGICCODERespond(MUSocketConnectEventArgs e)
    {
        SpriteMagicCodeData data = e.objectData as SpriteMagicCodeData;
        if (!AssertNetworkException(null != data, e.CmdID))
        {
            return;
        }

        scene.ServerMagicCode(data.roleID, data.mapCode, data.magicCode, data.targetPosX, data.targetPosY, data.attackRoleID);
    }

    /// <summary>
    /// 玩家攻击返回数据
    /// </summary>
    void ATTACKRespond(MUSocketConnectEventArgs e)
    {
        SpriteAttackResultData vo = e.objectData as SpriteAttackResultData;
        if (null == vo)
        {
            return;
        }
        if (!AssertNetworkException(null != vo, e.CmdID))
        {
            UnityEngine.Debug.LogError("<<<<<<<<<<<<<<<<<<<<<攻击回调出错了");
            return;
        }


        // The whole result object goes to ServerAttack, and the face refresh passes -1 as the
        // second argument.
        scene.ServerAttack(vo);

        NotifyRoleFace(vo.TargetID, -1, vo.TargetID == Global.Data.roleData.RoleID);
    }

    /// <summary>
    /// 玩家物理技能受害者
    /// </summary>
    void HITEDRespond(MUSocketConnectEventArgs e)
    {
        SpriteHitedData vo = e.objectData as SpriteHitedData;
        if (!AssertNetworkException(null != vo, e.CmdID))
        {
            return;
        }
        scene.ServerHited(vo.roleId, vo.enemy, vo.enemyX, vo.enemyY, vo.magicCode);
    }

    void HITEDEXRespond(MUSocketConnectEventArgs e)
    {
        SpriteHitedDataEx vo = e.objectData as SpriteHitedDataEx;
        if (!AssertNetworkException(null != vo, 0, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        // ServerHited is called once per enemy entry with the shared roleId and magicCode; an
        // empty enemy list does nothing.
        for (int i = 0; i < vo.enemys.Count; i++)
        {
            scene.ServerHited(vo.roleId, vo.enemys[i].enemy, vo.enemys[i].enemyX, vo.enemys[i].enemyY, vo.magicCode);
        }
    }


    /// <summary>
    /// 角色重生
    /// </summary>
    void RELIFERespond(MUSocketConnectEventArgs e)
    {
        SpriteRelifeData data = e.objectData as SpriteRelifeData;
        if (!AssertNetworkException(null != data, e.CmdID))
        {
            return;
        }
        scene.ServerRealife(data.roleID, data.x, data.y, data.direction, data.lifeV, data.magicV, data.force);

        // The face refresh runs only when local role data exists, because its RoleID is compared.
        if (null != Global.Data.roleData)
        {
            NotifyRoleFace(data.roleID, -1, data.roleID == Global.Data.roleData.RoleID);
        }
    }

    /// <summary>
    /// 更新角色生命
    /// </summary>
    void UPDATE_ROLELifeDATARespond(MUSocketConnectEventArgs e)
    {
        SpriteLifeChangeData data = DataHelperEx.BytesToObject<Server.Data.SpriteLifeChangeData>(e.bytesData, 0, e.bytesData.Length);
        if (null == data)
        {
            return;
        }


        // The scene value changes first, then other-role bars, the face display and team HP are
        // refreshed from the same data.
        scene.ServerUpdateOtherRoleLifeData(data.roleID, data.lifeV, data.currentLifeV);

        UpdateOtherRoleHMP(data.roleID);


		NotifyLeaderRoleFace(data.roleID);

        UpdateTeamHP(data);

        // For the local role, the previous LifeV is captured before it is overwritten so the log
        // gets both values; a drop from 800 to 650 logs 800 and 650. NotifyLeaderRoleFace runs a
        // second time in this case.
        if (data.roleID == Global.Data.roleData.RoleID)
        {
            int nBef = Global.Data.roleData.LifeV;
            int nNow = data.currentLifeV;

            Global.Data.roleData.MaxLifeV = data.lifeV;
            Global.Data.roleData.LifeV	  = data.currentLifeV;

            NotifyLeaderRoleFace(Global.Data.roleData.RoleID);

            GameSecRoundEndFlowLogHpMp.SafeLogRoleHP(nBef, nNow);
        }
    }
    /// <summary>
    /// 玩家魔法值更新
    /// </summary>
    void UPDATE_ROLEMagicDATARespond(MUSocketConnectEventArgs e)
    {
        SpriteManaChangeData data = DataHelperEx.BytesToObject<Server.Data.SpriteManaChangeData>(e.bytesData, 0, e.bytesData.Length);
        if (null == data)
        {
            return;
        }
        scene.ServerUpdateRoleMagicData(data.roleID, data.magicV, data.currentMagicV);

        // The static flag is set immediately before RefushRoleFace.
        bRefushRoleFace = true;
        RefushRoleFace();
    }

    /// <summary>
    /// 角色状态信息更新
    /// </summary>
    void UPDATE_ROLEDATARespond(MUSocketConnectEventArgs e)
    {
        SpriteLifeManaChangeData data = DataHelperEx.BytesToObject<Server.Data.SpriteLifeManaChangeData>(e.bytesData, 0, e.bytesData.Length);
        if (!AssertNetworkException(null != data, e.CmdID))
        {
            return;
        }

        int roleID = data.roleID;
        // Max and current life come from the double NewMaxLifeV and NewCurLifeV fields, while the
        // magic values stay ints.
        double maxLifeV = data.NewMaxLifeV;
        int maxMagicV = data.magicV;
        double lifeV = data.NewCurLifeV;
        int magicV = data.currentMagicV;

        scene.ServerUpdateRoleData(roleID, maxLifeV, maxMagicV, lifeV, magicV);

        // The local role is passed to NotifyLeaderRoleFace as -1, and any other role by its own
        // id.
        if (null != Global.Data && null != Global.Data.roleData && roleID == Global.Data.roleData.RoleID)
        {
            NotifyLeaderRoleFace(-1);
        }
        else
        {
            NotifyLeaderRoleFace(roleID);
        }
	}

     /// <summary>
    /// BOSS出生马和魔剑
    /// </summary>
    void PLAYBOSSANIMATIONRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(9 == e.fields.Length, e.fields.Length,
                                    (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        // All nine fields use SafeConvert; fields[1] through fields[8] go to PlayBossAnimation,
        // with fields[7] read as Int64.
        int type = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int mapCode = ConvertExt.SafeConvertToInt32(e.fields[1]);
        int bossId = ConvertExt.SafeConvertToInt32(e.fields[2]);
        int gridX = ConvertExt.SafeConvertToInt32(e.fields[3]);
        int gridY = ConvertExt.SafeConvertToInt32(e.fields[4]);
        int param1 = ConvertExt.SafeConvertToInt32(e.fields[5]);
        int param2 = ConvertExt.SafeConvertToInt32(e.fields[6]);
        long param3 = ConvertExt.SafeConvertToInt64(e.fields[7]);
        int param4 = ConvertExt.SafeConvertToInt32(e.fields[8]);

        scene.PlayBossAnimation(mapCode, bossId, gridX, gridY, param1, param2, param3, param4);
    }

    void CHANGEANGLERespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(3 == e.fields.Length, e.fields.Length,
                                    (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        // Fields are map code, role id and angle, passed to ServerChangeAngle in that order.
        int mapCode = ConvertExt.SafeConvertToInt32(e.fields[0]);
        int roleID = ConvertExt.SafeConvertToInt32(e.fields[1]);
        int nAngle = ConvertExt.SafeConvertToInt32(e.fields[2]);

		scene.ServerChangeAngle(mapCode, roleID, nAngle);
    }
}
