/*
 * Handles a set of server replies for the play zone, each one a method that takes
 * MUSocketConnectEventArgs. Text replies carry e.fields: a handler first checks the field count
 * with AssertNetworkException, then parses the fields with the SafeConvert helpers. Structured
 * replies are read from e.bytesData with DataHelperEx.BytesToObject. Results go into shared state
 * such as Global.Data, an item's GoodsData or a scene sprite, and then into UI windows found
 * through GameUIFrameLogic, which are refreshed only when they exist and are open.
 * ShowTouBaoWizardList is the one field kept between calls, and Toubao_UpdateTimes appends to it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.GameCore;
using Server.Data;
using Server.Protocol;
using Server.Tools;
using System.Data;
using System.Net.Sockets;
using AldaRix.GameFramework.Logic;
using AldaRix.GameFramework;








using Server;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Common;

    public partial class PlayZone : BasePlayZone ,ISystemHelpPart
    {
        /// <summary>
        /// 需要查看头保详情的装备的DBID列表
        /// </summary>
        public List<long> ShowTouBaoWizardList = new List<long>();

        /// <summary>
        /// Routes a kill-target update to the panel for the current scene kind. Fields are task ID,
        /// monster ID, target count, current count. Scene kinds not listed are ignored.
        /// </summary>
        private void CopyTargetUpdate(MUSocketConnectEventArgs e)
        {
            // AssertNetworkException gets the check, the actual field count and the command ID.
            // When it returns false the handler returns before reading any field, and the handlers
            // below use the same guard.
            if (!AssertNetworkException(e.fields.Length >= 4, e.fields.Length, e.CmdID))
                return;
            int taskId = Global.SafeConvertToInt32(e.fields[0]);
            int monsterID = Global.SafeConvertToInt32(e.fields[1]);
            int num = Global.SafeConvertToInt32(e.fields[2]);
            int nowNum = Global.SafeConvertToInt32(e.fields[3]);

            // The scene UI class is read when the reply arrives, so the same command reaches a
            // different panel depending on the map the player is on at that moment.
            var nClass = Global.GetMapSceneUIClass();
            if (nClass == SceneUIClasses.VIPFuBen)
            {
                // If no VIPFuBenTaskLogic instance is found, the counts are not kept anywhere and
                // this update is lost.
                VIPFuBenTaskLogic vipFuBenTask = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_VIPFuBenTaskLogic) as VIPFuBenTaskLogic;
                if (vipFuBenTask != null)
                {
                    // If the panel exists but is hidden, it is opened first and then looked up
                    // again before refreshing. The lookup after opening is not null-checked.
                    if (vipFuBenTask.isOpen())
                    {
                        // The refresh takes the current count first, then task ID, monster ID and
                        // target count, which is not the order the fields arrived in.
                        vipFuBenTask.RefreshFuBenMapMonsterNum(nowNum, taskId, monsterID, num);
                    }
                    else
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_VIPFuBenTaskLogic, true, false, true, true);
                        vipFuBenTask = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_VIPFuBenTaskLogic) as VIPFuBenTaskLogic;
                        vipFuBenTask.RefreshFuBenMapMonsterNum(nowNum, taskId, monsterID, num);
                    }
                }
            }
            else if (nClass == SceneUIClasses.NormalCopy || nClass == SceneUIClasses.TaskCopy || nClass == SceneUIClasses.KaLiMaTemple || nClass == SceneUIClasses.ZuDuiBoss || nClass == SceneUIClasses.ZuDuiFuBenBoss)
            {
                // Five copy scene kinds share one task panel type. The variable keeps the VIP
                // branch's name but holds a JuQingFuBenTaskLogic, and it follows the same
                // open-then-refresh steps.
                JuQingFuBenTaskLogic vipFuBenTask = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JuQingFuBenTaskLogic) as JuQingFuBenTaskLogic;
                if (vipFuBenTask != null)
                {
                    if (vipFuBenTask.isOpen())
                    {
                        vipFuBenTask.RefreshFuBenMapMonsterNum(nowNum, taskId, monsterID, num);
                    }
                    else
                    {
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_JuQingFuBenTaskLogic, true, false, true, true);
                        vipFuBenTask = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JuQingFuBenTaskLogic) as JuQingFuBenTaskLogic;
                        vipFuBenTask.RefreshFuBenMapMonsterNum(nowNum, taskId, monsterID, num);
                    }
                }
            }
            else if (nClass == SceneUIClasses.PaTa)
            {
                ShiLuoZhiTaInfoLogic vipFuBenTask = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShiLuoZhiTaInfo) as ShiLuoZhiTaInfoLogic;
                // The tower panel takes only the current count, and only while it is open.
                if (vipFuBenTask != null && vipFuBenTask.isOpen())
                {
                    vipFuBenTask.SetInfoParam(nowNum);
                }
            }
            else if (nClass == SceneUIClasses.ShengTianTaTower)
            {
            }
        }

        /// <summary>
        /// 目标数据初始化
        /// </summary>
        /// <param name="e"></param>
        [Obsolete("圣物废弃")]
        private void ShengWuData_Init(MUSocketConnectEventArgs e)
        {
        }

        #region Function QUERYGEMSTONEUPGRADE

        /// <summary>
        /// 收取头保返回
        /// </summary>
        /// <param name="e"></param>
        private void Toubao_UpdateTimes(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, e.CmdID))
                return;
            //关闭等待窗口
            Super.HideNetWaiting();
            // The wait indicator closes before the item lookup, so it also closes when the DB ID
            // matches no local item.
            long dbID = Global.SafeConvertToInt64(e.fields[0]);
            int insureCount = Global.SafeConvertToInt32(e.fields[1]);

            // For an unknown DB ID there is nothing to update: no notice, no backpack reload and
            // no entry in the queue.
            GoodsData goodsDetailInfo = GoodsManager.GetGoodsDataByDbID(dbID);
            if (goodsDetailInfo != null)
            {
                // The notice shows only when the count goes up. An equal or lower count, as when
                // insurance is used up, updates the data silently.
                if (goodsDetailInfo.InsureCount < insureCount)
                {
                    GoodVO goodsPropertyPrototype = ConfigVO<GoodVO>.Instance.GetData(goodsDetailInfo.GoodsID);

                    //更改装备数据
                    int excellenceCount = EquipManager.GetZhuoyueAttributeCount(goodsDetailInfo.ExcellenceDic);
                    string goodsColor = "FFFFFF";
                    string title = string.Empty;

                    // Colour and title prefix depend on the number of excellence attributes: 1–2
                    // green, 3–4 blue, 5–6 purple. Zero, or more than 6, keeps white with no
                    // prefix. For example, 4 attributes gives "0099FF" and the second prefix name.
                    if (excellenceCount > 0 && excellenceCount <= 2)
                    {
                        goodsColor = "00FF00";
                        // Prefix indices 0, 1 and 2 are used, so UIHelper.ZuoyueTitleNames must
                        // hold at least three names for the top band to work.
                        title += UIHelper.ZuoyueTitleNames[0];
                    }
                    else if (excellenceCount >= 3 && excellenceCount <= 4)
                    {
                        goodsColor = "0099FF";
                        title += UIHelper.ZuoyueTitleNames[1];
                    }
                    else if (excellenceCount >= 5 && excellenceCount <= 6)
                    {
                        goodsColor = "FF08FF";
                        title += UIHelper.ZuoyueTitleNames[2];
                    }

                    // goodsPropertyPrototype is used without a null check, so a goods ID missing
                    // from the GoodVO config throws here.
                    title += goodsPropertyPrototype.Title;

                    // Categories 9 and 10 ignore the excellence result and take colour and plain
                    // title from the config.
                    if (goodsPropertyPrototype.Categoriy == 9 ||//宝石
                        goodsPropertyPrototype.Categoriy == 10)//符石
                    {
                        goodsColor = goodsPropertyPrototype.GoodsColor;
                        title = goodsPropertyPrototype.Title;
                    }

                    // The chosen colour wraps the whole title, prefix included, in NGUI colour
                    // markup before the title goes into the notice.
                    title = Global.GetColorStringForNGUIText(goodsColor, title);
                    // The localized format takes the coloured title as its first argument and the
                    // new insurance count as its second.
                    Super.HintMainText(string.Format(TMLocalization.Get("STR_YICHENGGONGTOUBAOBEI4157"), title, insureCount), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                }
                // The new count is stored even when no notice is shown, so the local item always
                // mirrors the server value.
                goodsDetailInfo.InsureCount = insureCount;

                //刷新界面
                NewBackpackUILogic backpackUIInstance = NewBackpackUILogic.Instance;
                // The equipment view reloads whenever the backpack is open, whether or not a
                // notice was shown.
                if (backpackUIInstance != null && backpackUIInstance.isOpen())
                    backpackUIInstance.LoadRoleEquip(true);
                // An item whose count has dropped to 0 is queued for the insurance detail view.
                // The list takes duplicates and must be created before this handler runs.
                if (insureCount == 0)
                    ShowTouBaoWizardList.Add(goodsDetailInfo.Id);
            }
        }

        #endregion Function QUERYGEMSTONEUPGRADE

        #region Function PICK_UP_TIMETIPS

        private void PickUp_TimeTips(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, e.CmdID))
                return;

            // The value is formatted into the hint exactly as received, in milliseconds, with no
            // unit conversion.
            long millSecond = e.fields[0].SafeConvertToInt64();
            Super.HintMainText(string.Format(TMLocalization.Get("STR_WUPINBAOHUSHIJIAN4158"), millSecond), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        }

        #endregion Function PICK_UP_TIMETIPS

        #region Function EQUIPLEVELCHANGE

        private void EquipLevel_Change(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length >= 4, e.fields.Length, e.CmdID))
                return;

            // Field 0 selects the role. Finding that role's sprite is left to ReloadForgeSprite.
            int roleId = e.fields[0].SafeConvertToInt32();
            // Field 1 is not read. The effect shown is chosen from the level and the class
            // category.
            int equipLevel = e.fields[2].SafeConvertToInt32();
            int category = e.fields[3].SafeConvertToInt32();//所特化的职业

            //装备进阶后，人物身上换一个效果，效果id*1000+category即表现ID
            scene.ReloadForgeSprite(roleId, equipLevel, category);
        }

        #endregion Function EQUIPLEVELCHANGE

        #region Function CHIBANGLEVELCHANGE

        private void ChiBang_Change(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length >= 3, e.fields.Length, e.CmdID))
                return;

            // Field 0 selects the role. Finding its sprite is left to the scene's reload method.
            int nRoleID = e.fields[0].SafeConvertToInt32();
            // Only the value 1 means raised; any other value, including unparsable input, is
            // false.
            bool IsWingUp = Global.SafeConvertToInt32(e.fields[1]) == 1 ? true : false;
            int category = e.fields[2].SafeConvertToInt32();//所特化的职业

            // All three parsed values go to the scene unchanged. ShenQi_Change repeats this field
            // layout and parsing but calls ReloadShenQiSprite instead.
            scene.ReloadChiBangSprite(nRoleID, IsWingUp, category);
        }

        #endregion Function CHIBANGLEVELCHANGE

        #region Function CHIBANGLEVELCHANGE

        private void ShenQi_Change(MUSocketConnectEventArgs e)
        {
            // Three fields are needed, and a shorter reply leaves the sprite as it was.
            if (!AssertNetworkException(e.fields.Length >= 3, e.fields.Length, e.CmdID))
                return;

            int nRoleID = e.fields[0].SafeConvertToInt32();
            // Parsed with the same rule as ChiBang_Change, where only 1 means true; the variable
            // name is carried over from that handler.
            bool IsWingUp = Global.SafeConvertToInt32(e.fields[1]) == 1 ? true : false;
            int category = e.fields[2].SafeConvertToInt32();//所特化的职业

            scene.ReloadShenQiSprite(nRoleID, IsWingUp, category);
        }

        #endregion Function CHIBANGLEVELCHANGE

        #region Function CHENGHAO

        private void ChengHao_Change(MUSocketConnectEventArgs e)
        {
        }

        #endregion Function CHENGHAO

        #region  Function QUERYFUBENINFO

        /// <summary>
        /// 查询关卡副本信息命令
        /// </summary>
        /// <param name="e"></param>
        private void QUERYFUBENINFO(MUSocketConnectEventArgs e)
        {
            // The stored fuben data is replaced before the null check, so a null payload clears
            // the role's data. The gold and experience panels are refreshed even then; the panels
            // after the check are not.
            FuBenSystemData fuBenSystemData = DataHelperEx.BytesToObject<FuBenSystemData>(e.bytesData, 0, e.bytesData.Length);

            // The value is stored before any refresh below. Any window that reads
            // Global.Data.roleData.FuBenDatas while refreshing therefore sees the new value.
            Global.Data.roleData.FuBenDatas = fuBenSystemData;

            // Each window is fetched by type and cast with as. A missing window, or one of another
            // type, gives null and is skipped.
            JinBiFuBenLogic jinBiFuBenLogicInstance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JinBiFuBen) as JinBiFuBenLogic;
            if (jinBiFuBenLogicInstance != null && jinBiFuBenLogicInstance.isOpen())
            {
                jinBiFuBenLogicInstance.UpdateFubenTabTimes();
            }

            JingYanFuBenLogic jingYanFuBenLogicInstance = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingYanFuBen) as JingYanFuBenLogic;
            if (jingYanFuBenLogicInstance != null && jingYanFuBenLogicInstance.isOpen())
            {
                jingYanFuBenLogicInstance.UpdateFubenTabTimes();
            }

            if (null == fuBenSystemData)
            {
                return;
            }

            ActivityWolfSoulUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindwos_WolfSoulUILogic) as ActivityWolfSoulUILogic;
            if (logic != null && logic.isOpen())
            {
                logic.RefreshTimes();
            }

            ActivityKaLiMaTempleUILogic kalilogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_KaLiMaUILogic) as ActivityKaLiMaTempleUILogic;
            if (kalilogic != null && kalilogic.isOpen())
            {
                kalilogic.RefreshData();
            }

            FuBenBaseUILogic normallogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaseFuBenUIlogic) as FuBenBaseUILogic;
            if (normallogic != null && normallogic.isOpen())
            {
                normallogic.RefreshFubenInfo();
            }
        }

        #endregion  Function QUERYFUBENINFO

        #region Function CheckBoss

        private void CheckBoss_Response(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, e.CmdID))
                return;
            //活动祭坛
            int index = Global.SafeConvertToInt32(e.fields[0]);
            int mapCode = 0;
            // The map code is optional; it stays 0 when the server sends a single field.
            if (e.fields.Length >= 2)
            {
                mapCode = Global.SafeConvertToInt32(e.fields[1]);
            }

            // The altar window and the VIP activity window both receive the same index and map
            // code. Each one is updated only if it is open, so either, both or neither may change.
            ActivityBossAltarUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BossJiTan) as ActivityBossAltarUILogic;
            if (logic != null && logic.isOpen())
            {
                // A one-field reply with index 2, for example, leads to SetBossNum(2, 0).
                logic.SetBossNum(index, mapCode);
            }

            //MVip特权
            ActivityVipUILogic logic2 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_VipActivityUIlogic) as ActivityVipUILogic;
            if (logic2 != null && logic2.isOpen())
            {
                logic2.SetBossNumber(index, mapCode);
            }
        }

        #endregion Function CheckBoss

        public void ChengHao_Respose(MUSocketConnectEventArgs e)
        {
            // Needs exactly three fields, unlike the other handlers, which accept extra fields.
            // Titles apply only to a sprite currently loaded in the scene.
            if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, e.CmdID))
                return;
            // Field 0 is the role ID, and fields 1 and 2 fill the two title slots in that order.
            int roleId = Global.SafeConvertToInt32(e.fields[0]);
            int titleId1 = Global.SafeConvertToInt32(e.fields[1]);
            int titleId2 = Global.SafeConvertToInt32(e.fields[2]);
            // The lookup uses ObjectsManager's role ID map. A sprite that is not a RoleSpriteBase
            // casts to null, and the titles are then dropped.
            RoleSpriteBase roleSpriteBase = ObjectsManager.FindSprite(roleId) as RoleSpriteBase;
            if (roleSpriteBase != null)
            {
                // Every reply overwrites both slots, so the pair is always set as a whole.
                roleSpriteBase.TitleID1 = titleId1;
                roleSpriteBase.TitleID2 = titleId2;
            }
        }

        public void WarnInfo_Response(MUSocketConnectEventArgs e)
        {
            // The body is read from e.bytesData as a WarnInfo, and a null result ends the handler
            // with nothing shown. ZHANGHAOWARNINGRespond does the same work.
            WarnInfo info = DataHelperEx.BytesToObject<WarnInfo>(e.bytesData, 0, e.bytesData.Length);
            if (info == null)
                return;
            // The reply's Operate value is what PlatWeiGuiJingGao matches against the config row
            // IDs; there is no separate ID field.
            PlatWeiGuiJingGao(info.Operate);
        }

        #region MonthCard

        private void GET_YUEKA_AWARDRespond(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, e.CmdID))
                return;
            MUDebug.Log("RECV YUEKA GET");
            //关闭等待窗口
            Super.HideNetWaiting();

            // int.Parse throws on a non-numeric result, unlike the SafeConvert helpers used
            // elsewhere. Field 0 is not read.
            int result = int.Parse(e.fields[1]);

            // Result 0 means success. It only refreshes the button state of the month card panel
            // when that panel is open, and no success message is shown.
            if (0 == result)
            {//成功
                FuLiPartYueKaLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiPartYueKa) as FuLiPartYueKaLogic;
                if (logic != null && logic.isOpen())
                {
                    logic.SetButtonState();
                }
            }
            else
            {
                // A result code with no case here shows nothing. Config and database errors share
                // one server-error text.
                switch ((YueKaError)result)
                {
                    case YueKaError.YK_CannotAward_AlreadyAward:
                        {
                            // Every error case calls AddGameInfoMessage with the same arguments
                            // and changes only the localization key. A new case is added by
                            // copying this call with a different key.
                            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_JINRIYILINGQUBU4159")), 0, -1, -1, 0, 10000);

                        }
                        break;
                    case YueKaError.YK_CannotAward_BagNotEnough:
                        {
                            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_BEIBAOWEIZHIBUZU4160")), 0, -1, -1, 0, 10000);
                        }
                        break;
                    case YueKaError.YK_CannotAward_ConfigError:
                        {
                            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_FUWUQIYICHANG3200")), 0, -1, -1, 0, 10000);

                        }
                        break;
                    case YueKaError.YK_CannotAward_DayHasPassed:
                        {
                            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_LINGJIANGRIQIYIJING4161")), 0, -1, -1, 0, 10000);
                        }
                        break;
                    case YueKaError.YK_CannotAward_DBError:
                        {
                            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_FUWUQIYICHANG3200")), 0, -1, -1, 0, 10000);
                        }
                        break;
                    case YueKaError.YK_CannotAward_HasNotYueKa:
                        {
                            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_BUSHIYUEKAYONGHU4162")), 0, -1, -1, 0, 10000);
                        }
                        break;
                    case YueKaError.YK_CannotAward_ParamInvalid:
                        {
                            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_CANSHUCUOWU4133")), 0, -1, -1, 0, 10000);
                        }
                        break;
                    case YueKaError.YK_CannotAward_TimeNotReach:
                        {
                            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_LINGJIANGRIQIHUANWEI4163")), 0, -1, -1, 0, 10000);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// 终身卡领取奖励返回
        /// </summary>
        /// <param name="e"></param>
        private void GET_ZHONGSHENKA_AWARDRespond(MUSocketConnectEventArgs e)
        {
            //关闭等待窗口
            Super.HideNetWaiting();

            // There is no length check here, so a reply with fewer than two fields throws. Errors
            // show as main hints rather than error boxes, and the not-a-holder text differs from
            // the month card's.
            int result = int.Parse(e.fields[1]);

            // Success refreshes the same FuLiPartYueKa panel that month card replies refresh, so
            // one panel shows the state of both cards.
            if (0 == result)
            {//成功
                FuLiPartYueKaLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_FuLiPartYueKa) as FuLiPartYueKaLogic;
                if (logic != null && logic.isOpen())
                {
                    logic.SetButtonState();
                }
            }
            else
            {
                switch ((YueKaError)result)
                {
                    case YueKaError.YK_CannotAward_AlreadyAward:
                        {
                            // Each case passes the plain localized text to HintMainText with the
                            // goods icon type. StringUtil.substitute is not applied here, unlike
                            // in the month card handler.
                            Super.HintMainText(TMLocalization.Get("STR_JINRIYILINGQUBU4159"), 0, MainHintLogic.HintIconType.Goods, -1, -1);

                        }
                        break;
                    case YueKaError.YK_CannotAward_BagNotEnough:
                        {
                            Super.HintMainText(TMLocalization.Get("STR_BEIBAOWEIZHIBUZU4160"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                        }
                        break;
                    case YueKaError.YK_CannotAward_ConfigError:
                        {
                            Super.HintMainText(TMLocalization.Get("STR_FUWUQIYICHANG3200"), 0, MainHintLogic.HintIconType.Goods, -1, -1);

                        }
                        break;
                    case YueKaError.YK_CannotAward_DayHasPassed:
                        {
                            Super.HintMainText(TMLocalization.Get("STR_LINGJIANGRIQIYIJING4161"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                        }
                        break;
                    case YueKaError.YK_CannotAward_DBError:
                        {
                            Super.HintMainText(TMLocalization.Get("STR_FUWUQIYICHANG3200"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                        }
                        break;
                    case YueKaError.YK_CannotAward_HasNotYueKa:
                        {
                            Super.HintMainText(TMLocalization.Get("STR_BUSHIZHONGSHENKAYONG4164"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                        }
                        break;
                    case YueKaError.YK_CannotAward_ParamInvalid:
                        {
                            Super.HintMainText(TMLocalization.Get("STR_CANSHUCUOWU4133"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                        }
                        break;
                    case YueKaError.YK_CannotAward_TimeNotReach:
                        {
                            Super.HintMainText(TMLocalization.Get("STR_LINGJIANGRIQIHUANWEI4163"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                        }
                        break;
                }
            }
        }

        #endregion MonthCard

        #region Function QINGXIPK

        private void CleanUp_Point(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, e.CmdID))
                return;
            // The wait indicator closes before the result is checked, so it closes on failure as
            // well.
            Super.HideNetWaiting();

            int result = Global.SafeConvertToInt32(e.fields[0]);
            int pkValue = Global.SafeConvertToInt32(e.fields[1]);

            // Every result not matched above counts as success, including codes added later.
            if (result == (int)ClientCleanNameResults.OpResult_NoZuanShi)            //钻石不足
            {
                // Each failure code shows one main hint and nothing else. The role window is
                // refreshed only on the success path.
                Super.HintMainText(TMLocalization.Get("STR_ZUANSHIBUZU4111"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if (result == (int)ClientCleanNameResults.OpResult_ArgsError)      //配置错误
            {
                Super.HintMainText(TMLocalization.Get("STR_PEIZHICUOWU4165"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if (result == (int)ClientCleanNameResults.OpResult_NoComsumCount)   //无剩余次数
            {
                Super.HintMainText(TMLocalization.Get("STR_WUSHENGYUCISHU4166"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if (result == (int)ClientCleanNameResults.OpResult_ConsumGoodsNotFound)     //消耗物品不足
            {
                Super.HintMainText(TMLocalization.Get("STR_XIAOHAOWUPINBUZU4167"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if (result == (int)ClientCleanNameResults.OpResult_Failed)              //清除失败
            {
                Super.HintMainText(TMLocalization.Get("STR_QINGCHUSHIBAI4168"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else//消除暴力PK值成功
            {
                // The success hint appears before the role window's clear-PK panel is refreshed.
                // If that window is closed, only the hint appears.
                Super.HintMainText(TMLocalization.Get("STR_QINGCHUBAOLIZHICHENG151"), 0, MainHintLogic.HintIconType.Goods, -1, -1);

                //更改界面
                RoleUILogic ui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RoleUI) as RoleUILogic;

                if (ui != null && ui.isOpen())
                {
                    ui.UpdateClearPKPanel();
                }
            }
        }

        private void GetCleanUp_Count(MUSocketConnectEventArgs e)
        {
            if (!AssertNetworkException(e.fields.Length >= 2, e.fields.Length, e.CmdID))
                return;

            Super.HideNetWaiting();

            // Only field 1 is kept as the clear count; field 0 is ignored.
            int result = Global.SafeConvertToInt32(e.fields[1]);
            // No window is refreshed here. The count is only stored in
            // Global.Data.ClearPKPointCount.
            Global.Data.ClearPKPointCount = result;
        }

        #endregion Function QINGXIPK

        private void QUERYSTARCONSTELLATIONINFORespond(MUSocketConnectEventArgs e)
        {
            Dictionary<int, int> dict = DataHelperEx.BytesToObject<Dictionary<int, int>>(e.bytesData, 0, e.bytesData.Length);
        }

        private void ZHANGHAOWARNINGRespond(MUSocketConnectEventArgs e)
        {
            // Same steps as WarnInfo_Response: read a WarnInfo from the bytes and pass its Operate
            // value on.
            WarnInfo info = DataHelperEx.BytesToObject<WarnInfo>(e.bytesData, 0, e.bytesData.Length);
            if (info == null)
                return;
            PlatWeiGuiJingGao(info.Operate);
        }

        /// <summary>
        /// Looks up the warning row whose "ID" attribute equals the received code and shows it
        /// once. Codes 1 to 4 each have their own branch; any other code shows nothing. An empty
        /// config list returns before the wait indicator is hidden, so the indicator stays up in
        /// that case.
        /// </summary>
        private void PlatWeiGuiJingGao(int strPlatUID)
        {
            // GetJingGao supplies the warning rows as a list of XML elements, which the branches
            // below search one by one.
            var xReader = ConfigMisc.GetJingGao();
            if (xReader.Count <= 0)
                return;

            //关闭等待窗口
            Super.HideNetWaiting();

            // These values are filled only from a matching row, just before the dialog is shown
            // with them.
            string strDescription = string.Empty;
            int nOper = 0;
            int nTime = 0;
            // The four branches differ only in the ID they compare. Code 3, for example, scans for
            // the row whose ID attribute is 3 and shows that row's dialog.
            if (strPlatUID == 1)
            {
                // Only the first row with a matching ID is used; the break stops at it even if the
                // config repeats the ID.
                for (int i = 0; i < xReader.Count; i++)
                {
                    var xNode = xReader[i];
                    if (XmlManager.GetXElementAttributeInt(xNode, "ID") == 1)
                    {
                        strDescription = TMLocalization.Get(XmlManager.GetXElementAttributeStr(xNode, "Description"));
                        nOper = XmlManager.GetXElementAttributeInt(xNode, "Operate");
                        nTime = XmlManager.GetXElementAttributeInt(xNode, "Time");
                        // Description is a localization key read from the row, and Operate and
                        // Time are passed through unchanged. A missing attribute is read by
                        // XmlManager, not checked here.
                        ShowWeiGuiJingGao(Global.MainStage, TMLocalization.Get("STR_WOZHIDAOLIAO3507"), strDescription, nOper, nTime, true);
                        break;
                    }
                }
            }
            else if (strPlatUID == 2)
            {
                for (int i = 0; i < xReader.Count; i++)
                {
                    var xNode = xReader[i];
                    if (XmlManager.GetXElementAttributeInt(xNode, "ID") == 2)
                    {
                        strDescription = TMLocalization.Get(XmlManager.GetXElementAttributeStr(xNode, "Description"));
                        nOper = XmlManager.GetXElementAttributeInt(xNode, "Operate");
                        nTime = XmlManager.GetXElementAttributeInt(xNode, "Time");
                        // Every branch passes Global.MainStage first, the same fixed localization
                        // key for the second text, and true last.
                        ShowWeiGuiJingGao(Global.MainStage, TMLocalization.Get("STR_WOZHIDAOLIAO3507"), strDescription, nOper, nTime, true);
                        break;
                    }
                }
            }
            else if (strPlatUID == 3)
            {
                for (int i = 0; i < xReader.Count; i++)
                {
                    var xNode = xReader[i];
                    if (XmlManager.GetXElementAttributeInt(xNode, "ID") == 3)
                    {
                        strDescription = TMLocalization.Get(XmlManager.GetXElementAttributeStr(xNode, "Description"));
                        nOper = XmlManager.GetXElementAttributeInt(xNode, "Operate");
                        nTime = XmlManager.GetXElementAttributeInt(xNode, "Time");
                        ShowWeiGuiJingGao(Global.MainStage, TMLocalization.Get("STR_WOZHIDAOLIAO3507"), strDescription, nOper, nTime, true);
                        break;
                    }
                }
            }
            else if (strPlatUID == 4)
            {
                for (int i = 0; i < xReader.Count; i++)
                {
                    var xNode = xReader[i];
                    if (XmlManager.GetXElementAttributeInt(xNode, "ID") == 4)
                    {
                        strDescription = TMLocalization.Get(XmlManager.GetXElementAttributeStr(xNode, "Description"));
                        nOper = XmlManager.GetXElementAttributeInt(xNode, "Operate");
                        nTime = XmlManager.GetXElementAttributeInt(xNode, "Time");
                        ShowWeiGuiJingGao(Global.MainStage, TMLocalization.Get("STR_WOZHIDAOLIAO3507"), strDescription, nOper, nTime, true);
                        break;
                    }
                }
            }
        }

        public void GetFireKing(MUSocketConnectEventArgs e)
        {
        }
    }
