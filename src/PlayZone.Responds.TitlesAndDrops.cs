/*
 * Handles server replies about role titles, equipment and inscription advancement, and
 * goods-bearing notices, by updating cached game data and refreshing whichever UI window shows it.
 * Each handler reads either a serialized object from bytesData or string fields from the event
 * args, and checks the field count before it touches state. The title handlers share
 * Global.Data.roleData.TitleDatas and the per-role lists in Global.Data.OtherRoles, and then
 * recompute the achievement icon that a sprite shows from those lists. DropGoodsMsg dispatches on
 * MsgWithGoodsType, parses the colon- or bar-separated param1, and routes the result to hints,
 * chat, broadcast bars or the queued award-tips window. CombinFallGoodsInfo, with
 * GextTextByRoleIdHTML and GetFallWay, builds the HTML text that describes an item dropped on
 * death.
 */
using System;
using UnityEngine;
using Server.Data;
using System.Collections.Generic;
using AldaRix.UIEngine;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameFramework.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Network.Protocol;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    /// <summary>
    /// 称号信息响应
    /// </summary>
    /// <param name="e"></param>
    private void Title_UpdateTitleRespond(MUSocketConnectEventArgs e)
    {
        // The waiting indicator is hidden first, so it goes away even when the payload fails to
        // deserialize and nothing else happens.
        Super.HideNetWaiting();

        // The whole byte buffer is one serialized TitleData; a null result means nothing is
        // updated and no follow-up query is sent.
        TitleData newTd = DataHelperEx.BytesToObject<TitleData>(e.bytesData, 0, e.bytesData.Length);
        if (newTd != null)
        {
            List<TitleData> lstTd = Global.Data.roleData.TitleDatas;
            if (lstTd != null)
            {
                bool isExist = false;
                // The loop does not break, so every cached entry with the same ID is overwritten
                // in place through Copy rather than replaced in the list.
                for (int i = 0; i < lstTd.Count; i++)
                {
                    TitleData oldTd = lstTd[i];
                    if (oldTd.ID == newTd.ID)
                    {
                        isExist = true;
                        oldTd.Copy(newTd);
                    }
                }

                //以前不存在
                if (!isExist)
                {
                    lstTd.Add(newTd);
                }
            }
            else
            {
                // With no cached list, a fresh list holding only this title is built so that the
                // window below still receives the update.
                lstTd = new List<TitleData>();
                lstTd.Add(newTd);
            }

            // The title window is refreshed only if an instance of it exists; otherwise the cached
            // data is simply used the next time it opens.
            ChengHaoLogic chLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChengHao) as ChengHaoLogic;
            if (chLogic != null)
            {
                chLogic.UpdateTitleData(lstTd, true);
            }

            // The follow-up query goes out only while in game, so updates that arrive before then
            // change the cache and the window only.
            if (!Global.Data.PlayGame)
            {
                return;
            }

            string strcmd = string.Empty;
            // The command body is the title ID formatted by GetStringWithSplitStr with ':' as
            // separator, and it is sent as CMD_QUERY_ONEROLE_TITLE.
            strcmd = TMTools.GetStringWithSplitStr(":", newTd.ID);

            TCPOutPacket tcpOutPacket = TCPOutPacket.MakeTCPOutPacket(GameInstance.Game.GameClient.OutPacketPool, strcmd, (int)TCPGameServerCmds.CMD_QUERY_ONEROLE_TITLE);
            GameInstance.Game.GameClient.SendData(tcpOutPacket);
        }
    }

    /// <summary>
    /// 称号穿戴或卸下响应
    /// </summary>
    /// <param name="e"></param>
    private void Title_PutOnOroffRespond(MUSocketConnectEventArgs e)
    {
        // Dismisses the waiting indicator before validation, so a malformed reply still does not
        // leave it on screen.
        Super.HideNetWaiting();

        // Replies must carry exactly two fields, the title ID and a status; any other count is
        // reported through AssertNetworkException and dropped.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int titleId = Convert.ToInt32(e.fields[0]);
        int status = Convert.ToInt32(e.fields[1]);
        List<TitleData> lstTd = Global.Data.roleData.TitleDatas;

        // Only status 1 changes anything; for any other status the cached titles and the window
        // are left untouched.
        if (status == 1 && lstTd != null)
        {
            // The action is inferred from the current cached state, since the reply only names the
            // title. For example, if title 5 is worn the reply means PutOff; if it is not worn,
            // PutOn. If the ID is not in the list the action stays None.
            TitleHandleType handlerType = TitleHandleType.None;

            //找出称号改变的状态
            foreach (TitleData item in lstTd)
            {
                if (item.ID == titleId)
                {
                    if (item.IsUse == 1)
                    {
                        handlerType = TitleHandleType.PutOff;
                    }
                    else
                    {
                        handlerType = TitleHandleType.PutOn;
                    }
                }
            }

            //将当前称号都设置未使用
            lstTd.ForEach(td =>
            {
                td.IsUse = 0;
            });
            //设置当前称号的使用状态
            if (TitleHandleType.PutOn == handlerType)
            {
                foreach (TitleData item in lstTd)
                {
                    if (item.ID == titleId)
                    {
                        item.IsUse = 1;
                    }
                }
            }

            //主角更改称号
            if (scene.Leader != null)
            {
                // The leader's icon is recomputed from roleData after the flags change; if it ran
                // earlier it would show the previous title.
                scene.Leader.AchievementIconIndex = RoleDataHelper.GetAchievementID(Global.Data.roleData);
            }

            ChengHaoLogic chLogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChengHao) as ChengHaoLogic;
            if (chLogic != null)
            {
                chLogic.UpdateTitleData(lstTd, true);
            }
        }
    }

    /// <summary>
    /// 其它角色称号状态变化时收到的通知
    /// </summary>
    /// <param name="e"></param>
    private void Title_OtherRoleTitleRespond(MUSocketConnectEventArgs e)
    {
        // Expects three fields: role number, title ID and new usage status.
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int rolenum = Convert.ToInt32(e.fields[0]);
        int titleID = Convert.ToInt32(e.fields[1]);
        int titleStatus = Convert.ToInt32(e.fields[2]);

        RoleData rd;
        // Notices for roles not in OtherRoles are ignored, as are roles with no title list.
        if (Global.Data.OtherRoles.TryGetValue(rolenum, out rd))
        {
            if (rd.TitleDatas == null)
            {
                return;
            }

            // Only the first entry with the matching ID is updated, because the loop breaks there.
            for (int i = 0; i < rd.TitleDatas.Count; i++)
            {
                if (rd.TitleDatas[i].ID == titleID)
                {
                    rd.TitleDatas[i].IsUse = titleStatus;
                    break;
                }
            }

            #region 人物精灵
            // The sprite is looked up by the same role number; if it is not in the scene, only the
            // cached RoleData changes.
            GSprite p_Player = ObjectsManager.FindSprite(rolenum);

            if (p_Player != null)
            {
                p_Player.AchievementIconIndex = RoleDataHelper.GetAchievementID(rd);
            }
            #endregion
        }
    }

    /// <summary>
    /// 突破装备
    /// </summary>
    /// <param name="e"></param>
    private void HECHENG_EQUIPRespond(MUSocketConnectEventArgs e)
    {
        // A valid reply has exactly three fields: result code, a second code, and the new goods ID
        // as a 64-bit value.
        if (!AssertNetworkException(e.fields != null && e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        if (e.fields.Length > 0)
        {
            // Here 1 means success; the SafeConvert helpers are used instead of Convert, unlike
            // the title handlers.
            int result = Global.SafeConvertToInt32(e.fields[0]);

            int code = Global.SafeConvertToInt32(e.fields[1]);
            long newGoodsID = Global.SafeConvertToInt64(e.fields[2]);

            HeChengEquipLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeCheng_Equip) as HeChengEquipLogic;
            // The advancement window is reset and told the outcome only while open, so a closed
            // window never gets stale results.
            if (logic != null && logic.isOpen())
            {
                logic.Reset();
                logic.HandJinJie((result == 1), newGoodsID);
            }

            if (result == 1)
            {
                //成功
            }
            else
            {
                // Each known failure code is mapped to its own localized hint with the goods icon;
                // codes not listed produce no message.
                if (result == (int)HeChengEquipResult.AddWrongNum)
                {
                    Super.HintMainText(TMLocalization.Get("STR_TIANJIAXINDAOJUCUO4397"), 0, MainHintLogic.HintIconType.Goods);
                }
                else if (result == (int)HeChengEquipResult.NotEquip)
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZHUANGBEIBUNENGJINJIE4398"), 0, MainHintLogic.HintIconType.Goods);
                }
                else if (result == (int)HeChengEquipResult.NotFoundItem)
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZHUANGBEIBUCUNZAI4399"), 0, MainHintLogic.HintIconType.Goods);
                }
                else if (result == (int)HeChengEquipResult.NotHaveEnoughItem)
                {
                    Super.HintMainText(TMLocalization.Get("STR_WUPINYICHUANDAIBU4400"), 0, MainHintLogic.HintIconType.Goods);
                }
                else if (result == (int)HeChengEquipResult.QualityNotEqual)
                {
                    Super.HintMainText(TMLocalization.Get("STR_WUPINPINZHIBUYI217"), 0, MainHintLogic.HintIconType.Goods);

                }
                else if (result == (int)HeChengEquipResult.LackCailiao)
                {
                    Super.HintMainText(TMLocalization.Get("STR_CAILIAOBUZU241"), 0, MainHintLogic.HintIconType.Goods);
                }
                else if (result == (int)HeChengEquipResult.LackZuanshi)
                {
                    Super.HintMainText(TMLocalization.Get("STR_ZUANSHIBUZU2988"), 0, MainHintLogic.HintIconType.Goods);
                }
                else if (result == (int)HeChengEquipResult.NotHaveGold)
                {
                    Super.HintMainText(TMLocalization.Get("STR_ITEM_GOLD_NOTENOUGH"), 0, MainHintLogic.HintIconType.Goods);
                }
                else if (result == (int)HeChengEquipResult.LackConfig)
                {
                    Super.HintMainText(TMLocalization.Get("STR_JINJIESHUJUBIAOBU4403"), 0, MainHintLogic.HintIconType.Goods);
                }
                else if (result == (int)HeChengEquipResult.FuncNoOpen)
                {
                    Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIFANG3503"), 0, MainHintLogic.HintIconType.Goods);
                }
                else if (result == (int)HeChengEquipResult.LackGoods)
                {
                    Super.HintMainText(TMLocalization.Get("STR_WUPINBUZAIBEIBAO4404"), 0, MainHintLogic.HintIconType.Goods);
                }
                else if (result == (int)HeChengEquipResult.EquipAwaken_UpgradeNofu)
                {
                    Super.HintMainText(TMLocalization.Get("STR_EQUIPAWAKEN_UPGRADENOFU"), 0, MainHintLogic.HintIconType.Goods);
                }
                else if (result == (int)HeChengEquipResult.LowZuanShi)
                {
                    // This failure is shown in a message box with only a Yes button instead of the
                    // transient hint used for the other codes.
                    MsgBoxUILogic.MsgBoxStyle msgBoxStyle = new MsgBoxUILogic.MsgBoxStyle();
                    msgBoxStyle.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;

                    DalbeNo.MessageBox(TMLocalization.Get("STR_DENGLUSHIXIAOZUANSHI4092"), null, null, msgBoxStyle);
                }
                else if (result == -100)
                {
                    Super.HintMainText(TMLocalization.Get("STR_BUSHIXIANGTONGDEZHUANG4401"), 0, MainHintLogic.HintIconType.Goods);
                }
            }
        }
    }

    /// <summary>
    /// 铭文进阶返回消息
    /// </summary>
    /// <param name="e"></param>
    private void CMD_EPIGRAPH_ADVANCE_DownMsg(MUSocketConnectEventArgs e)
    {
        // Only a missing or empty field array is rejected. Field 1 is read below only when present,
        // so a reply with just the result code is still handled.
        if (null == e ||
            null == e.fields ||
            0 == e.fields.Length)
        {
            return;
        }

        if (e.fields.Length > 0)
        {
            // Unlike equipment advancement, success here is result 0, which is what HandJinJie
            // receives as its flag.
            int result = Global.SafeConvertToInt32(e.fields[0]);

            // When the second field is absent the new goods ID defaults to 0.
            long newGoodsID = e.fields.Length > 1 ? Global.SafeConvertToInt64(e.fields[1]) : 0;

            HeChengEpigraphLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeCheng_Epigraph) as HeChengEpigraphLogic;
            if (logic != null && logic.isOpen())
            {
                logic.Reset();
                logic.HandJinJie(result == 0, newGoodsID);
            }

            // The result is passed to IsDefeated whether or not the window is open.
            IsDefeated(result);
        }
    }

    /// <summary>
    /// Deserializes one NotifyMsgWithGoodsData from the whole byte buffer and dispatches on its
    /// index. Most cases read param1 as a ':'-separated list, while the boss kill case uses '|'.
    /// Several cases are left empty and simply ignore their message.
    /// </summary>
    private void DropGoodsMsg(MUSocketConnectEventArgs e)
    {
        NotifyMsgWithGoodsData data = DataHelperEx.BytesToObject<NotifyMsgWithGoodsData>(e.bytesData, 0, e.bytesData.Length);

        if (data != null)
        {
            MsgWithGoodsType index = (MsgWithGoodsType)data.index;
            switch (index)
            {
                case MsgWithGoodsType.KillBossGetGoods:
                    {
                        // param1 must have at least four '|' parts. Parts 0 and 3 are localization
                        // keys and part 1 is inserted as is; part 2 is not read.
                        string desStr = string.Format(TMLocalization.Get("STR_ZAIDEMOUGEJIAOLUO4405"), TMLocalization.Get(data.param1.Split('|')[0]),
                            data.param1.Split('|')[1], TMLocalization.Get(data.param1.Split('|')[3]));
                        if (data.goodsDataList != null && data.goodsDataList.Count > 0)
                        {
                            for (int i = 0; i < data.goodsDataList.Count; i++)
                            {
                                int goodID = data.goodsDataList[i].GoodsID;
                                // Any excellence attributes on the item add a localized prefix
                                // before its title.
                                List<string> zhuoYueAttr = GoodsManager.GetZhuoYueAttribute(data.goodsDataList[i]);

                                string strZhuoYue = string.Empty;
                                if (zhuoYueAttr != null && zhuoYueAttr.Count > 0)
                                {
                                    strZhuoYue = TMLocalization.Get("STR_ZHUOYUEDE1775");
                                }

                                GoodVO gxd = ConfigGoods.GetGoodsXmlNodeByID(goodID);
                                // Items whose ID is not found in the goods config are skipped. The
                                // lead-in text is tied to index 0, not to the first item actually
                                // found.
                                if (gxd != null)
                                {
                                    //获得物品
                                    if (i == 0)
                                    {
                                        // Each name is wrapped in [color]…[-] markup using the
                                        // configured goods color, and later items are joined with
                                        // '、'.
                                        desStr += TMLocalization.Get("STR_SUIHOUJIANG4406") + gxd.GoodsColor + "]" + strZhuoYue + gxd.Title + "[-]";
                                    }
                                    else
                                    {
                                        desStr += "、[" + gxd.GoodsColor + "]" + strZhuoYue + gxd.Title + "[-]";
                                    }
                                }
                            }
                            // The closing text is appended only when the message carried goods;
                            // otherwise the base sentence is posted alone.
                            desStr += TMLocalization.Get("STR_DIUJINLIAOZIJIDE4407");
                        }
                        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.SysHintAndChatBox, desStr);
                    }
                    break;
                case MsgWithGoodsType.JingJiChangConWin:
                case MsgWithGoodsType.JingJiChangOverWin:
                case MsgWithGoodsType.JingJiChangTenChange:
                case MsgWithGoodsType.ZhanShenTaTenChange:
                    {
                        // These arena and tower results are passed to the broadcast bar with
                        // param1 unparsed.
                        ISystemBroadCast.instance.AddMsgInof((MsgWithGoodsType)data.index, data.param1);
                    }
                    break;
                case MsgWithGoodsType.BattleKilling:
                case MsgWithGoodsType.OverBattleKilling:
                    {
                        ISystemBroadCast.instance.AddShengMoMsgInof((MsgWithGoodsType)data.index, data.param1);
                        // The broadcast bar is always fed; the extra on-screen banner appears only
                        // when the current map's UI class is Battle.
                        if (Global.GetMapSceneUIClass() == SceneUIClasses.Battle)
                        {
                            BattleBroadCast.ShowBattleBroadCast(this.Root.gameObject, (MsgWithGoodsType)data.index, data.param1);
                        }
                    }
                    break;
                case MsgWithGoodsType.PKKing:
                case MsgWithGoodsType.OverPKKing:
                    {
                    }
                    break;
                case MsgWithGoodsType.BroadcastInfos:                         //泡泡堂
                    {
                        ISystemBroadCast.instance.AddNewMsgGongGaoInfo((MsgWithGoodsType)data.index, data.param1);
                    }
                    break;
                case MsgWithGoodsType.JinBiFuBen:
                    {
                        RiChangJinBiTaskLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JinBiTask) as RiChangJinBiTaskLogic;
                        // The count is applied only while the gold-dungeon task window is open;
                        // otherwise the notice is dropped.
                        if (logic != null && logic.isOpen())
                        {
                            int num = 0;
                            // param1 is either "map:count" or just "count". For example "12:300"
                            // and "300" both refresh the display with 300.
                            string[] numArray = data.param1.Split(':');
                            if (numArray.Length > 1)
                            {
                                int mapCodeId = Global.SafeConvertToInt32(numArray[0]);
                                num = Global.SafeConvertToInt32(numArray[1]);
                            }
                            else
                            {
                                num = Global.SafeConvertToInt32(numArray[0]);
                            }

                            logic.RefreshMoney(num);
                        }
                    }
                    break;
                case MsgWithGoodsType.FuBenBestInfo:            //副本最佳通关信息
                    {
                    }
                    break;
                case MsgWithGoodsType.JingYanFuBen:         //经验副本
                    {
                    }
                    break;
                case MsgWithGoodsType.ZhanLingZhanQi:
                    {
                        // param1 needs at least two ':' parts. Part 0 is inserted as is, and part
                        // 1 is used as a localization key.
                        string[] paramArr = data.param1.Split(':');
                        SystemHelpPart.ShowHintTextNoTarget(true, string.Format(TMLocalization.Get("STR_ZHANLING4408"), paramArr[0], TMLocalization.Get(paramArr[1])), 3);

                    }
                    break;
                case MsgWithGoodsType.ZhanLingHuangGong:
                    {
                        SystemHelpPart.ShowHintTextNoTarget(true, string.Format(TMLocalization.Get("STR_ZHANLINGHUANGGONG4409"), data.param1), 3);
                    }
                    break;
                case MsgWithGoodsType.KaoHuoState:

                    break;
                case MsgWithGoodsType.KaoHuoTotalAward:

                    break;
                case MsgWithGoodsType.KaoHuoRank:

                    break;
                case MsgWithGoodsType.NewFireKing:
                    {
                        string[] paramArr = data.param1.Split(':');

                        // Fewer than two parts leaves the whole method. Part 0 goes through
                        // int.Parse, so a non-numeric role ID throws instead of falling back to 0.
                        if (paramArr.Length < 2) return;

                        int roleID = int.Parse(paramArr[0]);

                        string content = Global.GetLang(TMLocalization.Get("STR_GONGXI4410") + paramArr[1] + TMLocalization.Get("STR_HUODEHUOYANZHIWANG4411"));
                        // Everyone gets the announcement in the system hint and chat box. The chat
                        // line then differs only for the winner, who sees a personal message.
                        GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.SysHintAndChatBox, content);

                        if (Global.Data.RoleID == roleID)
                        {
                            string ownContent = TMLocalization.Get("STR_NINYIHUODEHUOYAN4412");
                            ChatUILogic.AddSystemChatMessage(Global.GetLang(ownContent), ENUM_ChatChannel.System);
                        }
                        else
                        {
                            ChatUILogic.AddSystemChatMessage(Global.GetLang(content), ENUM_ChatChannel.System);
                        }
                    }
                    break;
                case MsgWithGoodsType.BossBorn:         //野外BOSS出生
                    {
                        string[] paramArr = data.param1.Split(':');

                        int mapId = Global.SafeConvertToInt32(paramArr[0]);

                        // Map 8000 inside a Battle-class scene gets its own hint and returns
                        // before the region check.
                        if (mapId == 8000 && Global.GetMapSceneUIClass() == SceneUIClasses.Battle)
                        {
                            Super.HintBossText(TMLocalization.Get("STR_ZHANCHANGLINGZHUZAIZHAN4413"), 2f);

                            return;
                        }

                        // The region is the map ID divided by 1000; for example 7005 gives 7,
                        // which is the only region with a hint. Maps in other regions show
                        // nothing.
                        int regionNum = mapId / 1000;

                        switch (regionNum)
                        {
                            case 7:
                                Super.HintBossText(TMLocalization.Get("STR_XUESEFENGHOUCHUXIAN4414"), 2f);
                                break;
                            default:
                                break;
                        }
                    }
                    break;
                case MsgWithGoodsType.XinFuBossBorn:
                    {
                        Super.HintBossText(TMLocalization.Get("STR_GONGCHENGZAIBIQICHENG4415"), 2f);
                    }
                    break;
                case MsgWithGoodsType.FallRoleGoods:        //人物死亡掉东西
                    {
                    }
                    break;
                case MsgWithGoodsType.FallRoleGoodsKill:    //人物被杀掉东西
                    {
                    }
                    break;
                case MsgWithGoodsType.FireKillOne:
                    {
                        string[] paramArr = data.param1.Split(':');

                        // Needs at least two parts. The sentence is part 1, text, part 0, text, so
                        // the two parts appear in reverse order.
                        if (paramArr.Length < 2) return;

                        string fireString = paramArr[1] + TMLocalization.Get("STR_HUOYANZHIWANGHUODONG4416") + paramArr[0] + TMLocalization.Get("STR_JIBAI225");

                        ChatUILogic.AddSystemChatMessage(fireString, ENUM_ChatChannel.System);
                    }
                    break;
                case MsgWithGoodsType.BattleKillOne:
                    {
                        string[] paramArr = data.param1.Split(':');

                        string strCamp1 = TMLocalization.Get("STR_XIANLING1984");
                        string strCamp2 = TMLocalization.Get("STR_XIULUO1983");
                        // When part 0 is "1" the two camp names are swapped, so which camp is
                        // named first depends on that flag. Parts 1 and 3 are read below, so
                        // param1 needs at least four parts.
                        if (!string.IsNullOrEmpty(paramArr[0]) && paramArr[0].Equals("1"))
                        {
                            strCamp2 = TMLocalization.Get("STR_XIANLING1984");
                            strCamp1 = TMLocalization.Get("STR_XIULUO1983");
                        }
                        else
                        {
                            strCamp1 = TMLocalization.Get("STR_XIANLING1984");
                            strCamp2 = TMLocalization.Get("STR_XIULUO1983");
                        }
                        string fireString = string.Format(TMLocalization.Get("STR_ZHENYINGDEJIBAILIAO226"), new object[] { strCamp1, paramArr[1], strCamp2, paramArr[3] });

                        ChatUILogic.AddSystemChatMessage(fireString, ENUM_ChatChannel.System);
                    }
                    break;
                case MsgWithGoodsType.AwardGoodsListTips:
                    {
                        if (data.goodsDataList != null && data.goodsDataList.Count > 0)
                        {
                            // The message is queued on the award-tips list and the window is
                            // opened, but only when it carries goods.
                            GetInstance().AwardTipsDatas.Add(data);
                            GetInstance().OpenAwardTipsWindow();
                        }
                    }
                    break;
                case MsgWithGoodsType.ShiLuoZhiTa:
                case MsgWithGoodsType.ClimbingTower:
                    {
                        //处理获得爬塔奖励通知
                        if (!string.IsNullOrEmpty(data.param1))
                        {
                            if (data.goodsDataList == null)
                            {
                                data.goodsDataList = new List<GoodsData>();
                            }
                            // A value above zero in part 4 becomes a currency pseudo-item put at
                            // the front of the list. For example "a:b:c:d:50" prepends one entry
                            // with count 50.
                            string[] gridCount = data.param1.Split(':');
                            int lingli = 0;
                            if (gridCount.Length > 4)
                            {
                                lingli = Global.SafeConvertToInt32(gridCount[4]);
                            }
                            if (lingli > 0)
                            {
                                GoodsData gd = new GoodsData();
                                gd.GoodsID = UIHelper.GetGoodIDByCurrencyType(MoneyTypes.GodHeadLingLi);
                                gd.GCount = lingli;
                                data.goodsDataList.Insert(0, gd);
                            }
                        }
                        // Tower notices are queued only if goods remain after the currency entry
                        // is added.
                        if (data.goodsDataList != null && data.goodsDataList.Count > 0)
                        {
                            GetInstance().AwardTipsDatas.Add(data);
                            GetInstance().OpenAwardTipsWindow();
                        }
                    }
                    break;
                case MsgWithGoodsType.KuaFuBabelTower:
                    {
                        if (!string.IsNullOrEmpty(data.param1))
                        {
                            if (data.goodsDataList == null)
                            {
                                data.goodsDataList = new List<GoodsData>();
                            }
                            string[] gridCount = data.param1.Split(':');
                            if (gridCount.Length > 4)
                            {
                                // Part 4 and part 5 become two currency items. Both are inserted
                                // at index 0, so for "…:20:30" the list starts with the 30-count
                                // entry and then the 20-count entry.
                                int gongjun = Global.SafeConvertToInt32(gridCount[4]);
                                if (gongjun > 0)
                                {
                                    GoodsData gd = new GoodsData();
                                    gd.GoodsID = UIHelper.GetGoodIDByCurrencyType(MoneyTypes.ZhanGong);
                                    gd.GCount = gongjun;
                                    data.goodsDataList.Insert(0, gd);
                                }
                            }
                            if (gridCount.Length > 5)
                            {
                                int fenmo = Global.SafeConvertToInt32(gridCount[5]);
                                if (fenmo > 0)
                                {
                                    GoodsData gd = new GoodsData();
                                    gd.GoodsID = UIHelper.GetGoodIDByCurrencyType(MoneyTypes.PowderOfOrnament);
                                    gd.GCount = fenmo;
                                    data.goodsDataList.Insert(0, gd);
                                }
                            }
                        }
                        // Unlike the other award cases, this one queues the message and opens the
                        // window whether or not it holds any goods.
                        GetInstance().AwardTipsDatas.Add(data);
                        GetInstance().OpenAwardTipsWindow();
                        break;
                    }
                case MsgWithGoodsType.NeedQueryMeditateInfo:
                    {
                        //刷新通知
                        if (MingXiangAwardBarUILogic.Instance != null)
                        {
                             DalbeNo.UI(E_UIWindows_Type.E_UIWindows_MingXiangAwardBar, false, false, true, true, null);
                        }

                        //刷新离线收益
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_LiXianShouYi, true, false, true, true, null);
                    }
                    
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 拼凑人物死亡掉落物品信息
    /// </summary>
    /// <param name="fallInfo"></param>
    /// <param name="goodsDataList"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    private string CombinFallGoodsInfo(string fallInfo, List<GoodsData> goodsDataList, MsgWithGoodsType type)
    {
        // Only the first goods item is described, and the list must not be empty because index 0
        // is read directly. A null first entry yields an empty string.
        GoodsData gd = goodsDataList[0];
        if (gd == null)
        {
            return string.Empty;
        }

        string returnStr = string.Empty;

        int mapCode = 0;
        int killerRoleID = 0;
        int killerMapCode = -1;
        string killerName = string.Empty;
        int killerType = 0;

        // fallInfo must be exactly five ':' parts: death map, killer ID, killer name, killer map
        // and killer type. Any other count yields an empty string. Numeric parts go through
        // Convert.ToInt32 and throw if malformed.
        string[] kindArr = fallInfo.Split(':');
        if (kindArr == null || kindArr.Length != 5)
        {
            return string.Empty;
        }

        mapCode = Convert.ToInt32(kindArr[0]);              // 死亡地图ID
        killerRoleID = Convert.ToInt32(kindArr[1]);        // 杀人者ID
        killerName = kindArr[2];                            // 杀人者角色名
        killerMapCode = Convert.ToInt32(kindArr[3]);       // 杀人者地图ID
        killerType = Convert.ToInt32(kindArr[4]);       // 杀人者类型

        string mapName = SettingMapVOLogic.GetMapNameByCode(mapCode);

        // The template depends on three things: the message type (killed or just died), whether
        // the item was insured, and for uninsured items whether it is bound (Binding 0 or not).
        if (type == MsgWithGoodsType.FallRoleGoodsKill)
        {
            if (gd.InsureCount <= 0)
            {
                if (gd.Binding == 0)
                {
                    // In the killer link's third slot, the killer's map code fills the parameter
                    // named killerType.
                    returnStr = string.Format(TMLocalization.Get("STR_NINZAIJIBAIDIAOLUO227"),
                    mapName, GextTextByRoleIdHTML(killerRoleID, killerName, killerMapCode), GetFallWay(killerType), ChatUILogic.GetTextColoeByGoodsIDHTML(gd));
                }
                else
                {
                    returnStr = string.Format(TMLocalization.Get("STR_NINZAIJIBAIDIAOLUO228"),
                    mapName, GextTextByRoleIdHTML(killerRoleID, killerName, killerMapCode), GetFallWay(killerType), ChatUILogic.GetTextColoeByGoodsIDHTML(gd));
                }
            }
            else
            {
                returnStr = string.Format(TMLocalization.Get("STR_NINZAIJIBAIDIAOLUO229"),
                    mapName, GextTextByRoleIdHTML(killerRoleID, killerName, killerMapCode), GetFallWay(killerType), ChatUILogic.GetTextColoeByGoodsIDHTML(gd));
            }
        }
        else
        {
            if (gd.InsureCount <= 0)
            {
                if (gd.Binding == 0)
                {
                    returnStr = string.Format(TMLocalization.Get("STR_NINZAIBEIJIBAIDIAO230"),
                         mapName, GextTextByRoleIdHTML(killerRoleID, killerName, killerMapCode), GetFallWay(killerType), ChatUILogic.GetTextColoeByGoodsIDHTML(gd));
                }
                else
                {
                    returnStr = string.Format(TMLocalization.Get("STR_NINZAIBEIJIBAIDIAO231"),
                                        mapName, GextTextByRoleIdHTML(killerRoleID, killerName, killerMapCode), GetFallWay(killerType), ChatUILogic.GetTextColoeByGoodsIDHTML(gd));
                }
            }
            else
            {
                // Only this variant passes a fifth argument, the insured count minus one; for
                // example InsureCount 3 shows 2.
                returnStr = string.Format(TMLocalization.Get("STR_NINZAIBEIJIBAIDIAO232"),
                                        mapName, GextTextByRoleIdHTML(killerRoleID, killerName, killerMapCode), GetFallWay(killerType), ChatUILogic.GetTextColoeByGoodsIDHTML(gd), (gd.InsureCount - 1));
            }

        }

        return returnStr;
    }

    /// <summary>
    /// Builds a clickable HTML anchor. Its href and id both encode the ID, name and third value
    /// separated by underscores, with a double underscore after KillerID in the id. The visible
    /// text is the colored name followed by a non-breaking space.
    /// </summary>
    private string GextTextByRoleIdHTML(int roleId, string roleName, int killerType = 0)
    {
        string str = string.Format("<a href='KillerID_{0}_{1}_{2}' id='KillerID__{3}_{4}_{5}'><font  color=#ff08ff>{6}\u00A0</font></a>",
            roleId, roleName, killerType, roleId, roleName, killerType, roleName);

        return str;
    }

    /// <summary>
    /// Maps 1 and 2 to their localized strings; every other value gives an empty string, which
    /// leaves that slot blank in the drop text.
    /// </summary>
    private string GetFallWay(int num)
    {
        string str = string.Empty;
        if (num == 1)
        {
            str = TMLocalization.Get("STR_Tips_PeiDai");
        }
        else if (num == 2)
        {
            str = TMLocalization.Get("STR_BEIBAO849");
        }
        return str;
    }
}
