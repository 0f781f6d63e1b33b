/*
 * Handles a group of server responses for the play zone and turns result codes into on-screen
 * hints. The server data arrives in one of two forms: a binary body in bytesData that DataHelperEx
 * turns into an object, or a short field array checked by AssertNetworkException and read with
 * Convert.ToInt32. Each handler writes shared state first: the role's goods list or forbid list in
 * Global.Data, or static fields on BaoZhuLotteryLogic. It then refreshes a window from
 * GameUIFrameLogic only when that window exists and is open, so a closed window gets its data
 * elsewhere. IsDefeated and IsSuccess turn negative result codes into localized hint text.
 */
#define TRACE_NETWORK

using UnityEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.GameCore;
using AldaRix.GameEngine.Logic;
using Server.Data;
using System;
using System.Collections.Generic;
using AldaRix.Common;
using AldaRix.GameEngine;
using AldaRix.UIEngine;

using AldaRix.GameFramework.Logic;
    public partial class PlayZone : BasePlayZone, ISystemHelpPart 
    {
       /// <summary>
       /// Handles the upgrade reply for one epigraph item. On success it swaps the server's copy of
       /// the item into the role's goods list and builds old and new property maps. It then hands
       /// both levels and both maps to the epigraph window.
       /// </summary>
       private void CMD_SPR_MingWenQiangHua_Reapond(MUSocketConnectEventArgs e)
       {
           // The whole byte buffer is deserialized, and a null result returns at once without any
           // hint.
           EpigraphLevelUpData levelUpData = DataHelperEx.BytesToObject<EpigraphLevelUpData>(e.bytesData, 0, e.bytesData.Length);
           if (levelUpData == null)
           {
               return;
           }
           // Zero means success; any other value goes to IsDefeated, which shows a hint only for
           // the codes it lists.
           if (levelUpData.result == 0)
           {
               // The window is looked up once here and used in two places: inside the loop to
               // repoint the selected icon, and at the end to redraw the panel.
               MingWenLogic mingwenlogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;
               // Both levels stay -1 when no goods entry matches the returned item's Id, and the
               // window then receives -1 for each.
               Int32 oldLevel = -1;
               Int32 newLevel = -1;
               // These defaults stand when the goods list is missing or empty. In that case every
               // property map stays null and the loops below add nothing.
               GoodsData oldData = new GoodsData() ;
               GoodsData newData = new GoodsData();
               GoodVO goodvo = new GoodVO();
               Dictionary<Int64, Double> oldBasedic = null;
               Dictionary<Int64, Double> newBasedic = null;
               Dictionary<Int64, Double> oldRandomdic = null;
               Dictionary<Int64, Double> newRandomdic = null;
               if (Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.GoodsDataList != null)
               {
                   for (Int32 i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
                   {
                       // oldData and goodvo are reassigned for every scanned entry, so after the
                       // break they hold the matched item and its config row. Without a match they
                       // hold the last entry, but the property maps stay null and those values are
                       // then never read.
                       oldData = Global.Data.roleData.GoodsDataList[i] ;
                       goodvo = ConfigVO<GoodVO>.Instance.GetData(oldData.GoodsID);
                       // Items are matched by instance Id, not by GoodsID, so two stacks of the
                       // same goods type are told apart.
                       if (oldData.Id == levelUpData.goodsData.Id)
                       {
                           oldLevel = oldData.Forge_level;
                           newLevel = levelUpData.goodsData.Forge_level;
                           oldBasedic = oldData.Epigraph_BaseProps;
                           newBasedic = levelUpData.goodsData.Epigraph_BaseProps;
                           oldRandomdic = oldData.Epigraph_RandomProps;
                           newRandomdic = levelUpData.goodsData.Epigraph_RandomProps;
                           // The entry at the same index is replaced by the server object, so
                           // later readers of GoodsDataList see the new level and props.
                           Global.Data.roleData.GoodsDataList[i] = levelUpData.goodsData;
                           newData = levelUpData.goodsData;
                           if (mingwenlogic != null && mingwenlogic.isOpen())
                           {
                               // The selected icon is repointed to the new data before
                               // setMingWenData reads it further down. Without this step the panel
                               // would redraw from the old object.
                               mingwenlogic.nowQiangHuaItem.GetComponent<GoodsIcon>().goodsData = levelUpData.goodsData;
                           }
                           break;
                       }
                   }
               }
               // Old base and random properties are merged into one map keyed by property id, with
               // values copied unchanged. Dictionary.Add throws ArgumentException if a random key
               // repeats a base key.
               Dictionary<Int64, Double> oldtempdic = new Dictionary<Int64, Double>();
               if (oldBasedic != null) foreach(var item in oldBasedic)
               {
                   Double qhvalue = MingWenLogic.GetQHValue(item.Key, goodvo.GoodsQuality) * oldData.Forge_level;
                   oldtempdic.Add((item.Key), item.Value);
               }
               // The random property map may be null, and then only base properties are shown.
               // Base properties are checked the same way.
               if (oldRandomdic!=null)
               {
                   foreach(var item in oldRandomdic)
                   {                    
                       oldtempdic.Add((item.Key), item.Value);
                   }
               }
               
               
               // The new map is built the same way from the server copy, so both maps describe the
               // item in the same shape for a side-by-side view.
               Dictionary<Int64, Double> newtempdic = new Dictionary<Int64, Double>();
               if (newBasedic != null) foreach (var item in newBasedic)
               {
                   Double qhvalue = MingWenLogic.GetQHValue(item.Key, goodvo.GoodsQuality) * newData.Forge_level;
                   newtempdic.Add((item.Key), item.Value);
               }
               if (newRandomdic!=null)
               {
                   foreach (var item in newRandomdic)
                   {                    
                       newtempdic.Add((item.Key), item.Value);
                   }
               }
               
               // Nothing is redrawn while the window is closed, but the goods list has already
               // been updated above.
               if (mingwenlogic != null && mingwenlogic.isOpen())
               {
                   // setMingWenData runs before ClearQiangHuaRight, so the panel is refreshed from
                   // the selected icon's new data before the old-versus-new comparison is drawn.
                   mingwenlogic.setMingWenData(mingwenlogic.nowQiangHuaItem);
                   mingwenlogic.ClearQiangHuaRight(oldLevel, newLevel, oldtempdic, newtempdic);
               }
               
           }
           else
           {
               IsDefeated(levelUpData.result);
           }
       }

       /// <summary>
       /// Maps each failure code to a localized hint with the goods icon. Codes -1 through -42 and
       /// -45 have a case. Any other value, for example -43, -44, 0 or a positive number, shows
       /// nothing, and -3 and -4 show the same text.
       /// </summary>
       public void IsDefeated(Int32 value)
       {
           switch (value)
           {
               case -1:
                   Super.HintMainText(TMLocalization.Get("STR_WEIZHAODAOMINGWENDAO4695"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -2:
                   Super.HintMainText(TMLocalization.Get("STR_DAOJULEIXINGBUDUI4696"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -3:
                   Super.HintMainText(TMLocalization.Get("STR_WEIZHAODAOMINGWENSHU4697"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -4:
                   Super.HintMainText(TMLocalization.Get("STR_WEIZHAODAOMINGWENSHU4697"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -5:
                   Super.HintMainText(TMLocalization.Get("STR_MINGWENLEIXINGCUOWU4698"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -6:
                   Super.HintMainText(TMLocalization.Get("STR_XIEZAIDEMINGWENYU249"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -7:
                   Super.HintMainText(TMLocalization.Get("STR_TONGYIGEWEIZHISHANG4700"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -8:
                   Super.HintMainText(TMLocalization.Get("STR_MEIYOUKEHUISHOUDE4701"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -9:
                   Super.HintMainText(TMLocalization.Get("STR_TAOZHUANGYICHANGWUFA4702"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -10:
                   Super.HintMainText(TMLocalization.Get("STR_DANCIHUISHOUSHUJU250"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -11:
                   Super.HintMainText(TMLocalization.Get("STR_XIEYICANSHUCUOWU4704"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -12:
                   Super.HintMainText(TMLocalization.Get("STR_MEIYOUKEXILIANDE251"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -13:
                   Super.HintMainText(TMLocalization.Get("STR_XILIANSHUXINGYICHANG4706"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -14:
                   Super.HintMainText(TMLocalization.Get("STR_XILIANSUOYINWEIZHI4707"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -15:
                   Super.HintMainText(TMLocalization.Get("STR_HUOBIBUZU4708"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -16:
                   Super.HintMainText(TMLocalization.Get("STR_DAOJUBUZU4483"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -17:
                   Super.HintMainText(TMLocalization.Get("STR_XILIANSHIWEIZHAODAO4709"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -18:
                   Super.HintMainText(TMLocalization.Get("STR_WEIZHAODAOKEBAOCUN4710"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -19:
                   Super.HintMainText(TMLocalization.Get("STR_BAOCUNXILIANSHUXING4711"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -20:
                   Super.HintMainText(TMLocalization.Get("STR_BAOCUNXILIANSHUXING4712"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -21:
                   Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMANQINGQING4713"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -22:
                   Super.HintMainText(TMLocalization.Get("STR_ZHIYEBUFUWUFA4714"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -23:
                   Super.HintMainText(TMLocalization.Get("STR_XINGBIEBUFUWUFA4715"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -24:
                   Super.HintMainText(TMLocalization.Get("STR_ZHUANSHENGDENGJIBUZU4716"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -25:
                   Super.HintMainText(TMLocalization.Get("STR_DENGJIBUZUWUFA4717"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -26:
                   Super.HintMainText(TMLocalization.Get("STR_LILIANGBUZUWUFA4718"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -27:
                   Super.HintMainText(TMLocalization.Get("STR_ZHILIBUZUWUFA4719"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -28:
                   Super.HintMainText(TMLocalization.Get("STR_MINJIEBUZUWUFA4720"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -29:
                   Super.HintMainText(TMLocalization.Get("STR_TILIBUZUWUFA4721"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -30:
                   Super.HintMainText(TMLocalization.Get("STR_MINGWENXITONGWEIKAI4722"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -31:
                   Super.HintMainText(TMLocalization.Get("STR_JIFEIXITONGFANMANG4723"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -32:
                   Super.HintMainText(TMLocalization.Get("STR_MINGWENWEISHIYONGZHUANG4724"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -33:
                   Super.HintMainText(TMLocalization.Get("STR_GAITAOZHUANGSHUXINGMEI252"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -34:
                   Super.HintMainText(TMLocalization.Get("STR_GAITAOZHUANGSHUXINGMEI253"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -35:
                   Super.HintMainText(TMLocalization.Get("STR_GAISHUXINGBUKEYI4727"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -36:
                   Super.HintMainText(TMLocalization.Get("STR_SHUJUKUFANMANGXIU4728"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -37:
                   Super.HintMainText(TMLocalization.Get("STR_JIHUOSUOYOUSHUXING254"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -38:
                   Super.HintMainText(TMLocalization.Get("STR_MINGWENZHUANGBEIHOUCAI196"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -39:
                   Super.HintMainText(TMLocalization.Get("STR_QINGXUANZEQIANGHUADE197"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -40:
                   Super.HintMainText(TMLocalization.Get("STR_DANCIXUANZEDECAI198"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -41:
                   Super.HintMainText(TMLocalization.Get("STR_DENGJIYIMANWUFA199"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -42:
                   Super.HintMainText(TMLocalization.Get("STR_SHUJUKUFANMANGBAO200"), 0, MainHintLogic.HintIconType.Goods);
                   break;
               case -45:
                   Super.HintMainText(TMLocalization.Get("STR_FUZHUANGBEIWEISHANGBU285"), 0, MainHintLogic.HintIconType.Goods);
                   break;
            }

       }
     

        /// <summary>
        ///禁用功能列表返回
        /// </summary>
        /// <param name="e"></param>
        private void CMD_SPR_ForbidFunList(MUSocketConnectEventArgs e)
        {
            // These five flags are read before the stored list is replaced, so each can be
            // compared with the value read again after the swap.
            Boolean isForbidHP = Global.IsForbidFun(2300, false);//是否禁用小队血量
            Boolean isForbidBiaoShi = Global.IsForbidFun(330, false);
            Boolean isForbidYouLi3DJSF = Global.IsForbidFun(2915, false);
            Boolean isZhanJiFaYuan = Global.IsForbidFun(7900, false);
            Boolean isForbidHuFu = Global.IsForbidFun(2918, false);
            // The body is deserialized from the whole buffer and stored below without a null
            // check.
            ForbidFunInfoList functionList = DataHelperEx.BytesToObject<ForbidFunInfoList>(e.bytesData, 0, e.bytesData.Length);

            // Both team permissions are also captured before the swap, so a change in either can
            // trigger a redraw of other players' sprites.
            Boolean oldcandeclare = FightTeamListUILogic.CanDeclareWar;
            Boolean oldcanleague = FightTeamListUILogic.CanBeLeague;

            // The cache is cleared in the same step as the list is replaced, so no entry built
            // from the old list is left in it.
            Global.Data.CacherFunInfoItems.Clear();
            Global.Data.forbidFunInfoList = functionList;

            // Read again after the swap. A difference from the earlier snapshot means the new list
            // changed that ID's state.
            Boolean newcisForbidhp = Global.IsForbidFun(2300, false);
            Boolean newcisforbidbiaoshi = Global.IsForbidFun(330, false);
            Boolean newcisForbidyoulisanjsf = Global.IsForbidFun(2915, false);
            Boolean newcishisForbidZhanJiFaYuan = Global.IsForbidFun(7900, false);
            Boolean newcisForbidHuFu = Global.IsForbidFun(2918, false);
            // Other sprites are refreshed only when CanShowBaoHuiEmemyFlag is true and at least
            // one of the two team permissions changed.
            if (Global.Data.CanShowBaoHuiEmemyFlag())
            {
                if (oldcandeclare != FightTeamListUILogic.CanDeclareWar || oldcanleague != FightTeamListUILogic.CanBeLeague)
                {
                    DictionaryView<Int32, GSprite>.Enumerator enumerator = ObjectsManager.GetSpriteEnumerator();
                    while (enumerator.MoveNext())
                    {
                        // Only sprites of type Other are touched. For each one, the update flags
                        // are set, the name colour is reset to white, and role sprites also
                        // restyle their life bar.
                        if (enumerator.Current.Value.SpriteType == GSpriteTypes.Other)
                        {
                            enumerator.Current.Value.RoleInfoUpdated = true;
                            enumerator.Current.Value.RoleInfoBasicUpdated = true;
                            enumerator.Current.Value.NameColor = Color.white;
                            OtherRoleSprite otherRole = enumerator.Current.Value as OtherRoleSprite;
                            if (otherRole != null)
                            {
                                otherRole.UpdateLifeBarStyle(true);
                            }

                        }
                    }
                }
            }

            MainUILogic mainUILogic = GameUIFrameLogic.GetInstance().m_MainUILogic;
            // The four main-UI switches are applied only while the main UI is open. Each receives
            // the negation of its forbid flag, so a forbidden ID is passed false.
            if (mainUILogic != null && mainUILogic.isOpen())
            {
                if (isForbidHP != newcisForbidhp)  //血量禁用状态改变
                {
                    mainUILogic.SetIDIPControl(2300, !newcisForbidhp);
                }
                if (isForbidBiaoShi != newcisforbidbiaoshi)  //eo通用标识禁用状态改变
                {
                    mainUILogic.SetIDIPControl(330, !newcisforbidbiaoshi);
                }
                if (isForbidYouLi3DJSF != newcisForbidyoulisanjsf)  //有礼3D结算飞禁用状态改变
                {
                    mainUILogic.SetIDIPControl(2915, !newcisForbidyoulisanjsf);
                }
                if (isForbidHuFu != newcisForbidHuFu)
                {
                    mainUILogic.SetIDIPControl(2918, !newcisForbidHuFu);
                }
            }

            // This ID is handled apart from the main UI and runs even when that UI is closed. The
            // leader's holy shield and each non-null entry in OtherRoles are refreshed through
            // RoleInfoManager.
            if (isZhanJiFaYuan != newcishisForbidZhanJiFaYuan)
            {
                RoleInfoManager.Instance.UpdateRoleHolyShield(GetInstance().scene.Leader, false);
                foreach (RoleData otherRoleData in Global.Data.OtherRoles.Values)
                {
                    if (otherRoleData != null)
                    {
                        RoleInfoManager.Instance.UpdateRoleHolyShield(ObjectsManager.FindSprite(otherRoleData.RoleID), false);
                    }
                }
            }
        }
        /// <summary>
        /// Returns true only for 0, and every nonzero code returns false. Codes -1 through -23 also
        /// show a hint; others fail silently.
        /// </summary>
        public Boolean IsSuccess(Int32 ret)
        {
            Boolean result = false;

            switch (ret)
            {
                // 成功
                case 0:
                    result = true;
                    break;
                // 您的功能未开启
                case -1:
                    Super.HintMainText(TMLocalization.Get("STR_NINDEGONGNENGWEIKAI4730"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                // 对方的功能未开启
                case -2:
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGDEGONGNENGWEI4731"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                // 对方不在线
                case -3:
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGBUZAIXIAN4440"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                // 对方处于重伤
                case -4:
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGCHUYUZHONGSHANG241"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                // 对方处于战斗
                case -5:
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGCHUYUZHANDOU4733"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                // 对方处于交易
                case -6:
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGCHUYUJIAOYI4734"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                // 对方玩家掉线
                case -7:
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGWANJIADIAOXIAN4735"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                // 地图无效                 
                case -8:
                    Super.HintMainText(TMLocalization.Get("STR_DITUWUXIAO4736"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                // 操作过于频繁               
                case -9:
                    Super.HintMainText(TMLocalization.Get("STR_CAOZUOGUOYUPINFAN4737"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                // 等级相差太大
                case -10:
                    Super.HintMainText(TMLocalization.Get("STR_DENGJIXIANGCHATAIDA4738"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                // 对方拒绝了您
                case -11:
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGJUJUELIAONIN4739"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                // 对方同意了您
                case -12:
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGTONGYILIAONIN4740"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                // 初始化场景数据失败
                case -13:
                    Super.HintMainText(TMLocalization.Get("STR_CHUSHIHUACHANGJINGSHU4741"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                //链接失败，请稍后再试
                case -14:
                    Super.HintMainText(TMLocalization.Get("STR_LIANJIESHIBAIQINGSHAO4742"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                // 参数错误
                case -15:
                    Super.HintMainText(TMLocalization.Get("STR_CANSHUCUOWU4133"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                //您在副本中，无法执行该操作
                case -16:
                    Super.HintMainText(TMLocalization.Get("STR_NINZAIFUBENZHONGWU4743"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                //对方在副本中，无法执行该操作
                case -17:
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGZAIFUBENZHONG4744"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                //您已处于重伤，无法执行该操作
                case -18:
                    Super.HintMainText(TMLocalization.Get("STR_NINYICHUYUZHONGSHANG242"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                //您正处于战斗，无法执行该操作
                case -19:
                    Super.HintMainText(TMLocalization.Get("STR_NINZHENGCHUYUZHANDOU4746"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                //您正处于交易，无法执行该操作
                case -20:
                    Super.HintMainText(TMLocalization.Get("STR_NINZHENGCHUYUJIAOYI4747"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                //当前处于非安全区，无法进入副本
                case -21:
                    Super.HintMainText(TMLocalization.Get("STR_DANGQIANCHUYUFEIAN4748"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                //对方不在安全区内
                case -22:
                    Super.HintMainText(TMLocalization.Get("STR_DUIFANGBUZAIANQUAN4749"), 0, MainHintLogic.HintIconType.Goods);
                    break;
                //要请状态异常
                case -23:
                    Super.HintMainText(TMLocalization.Get("STR_YAOQINGZHUANGTAIYICHANG4750"), 0, MainHintLogic.HintIconType.Goods);
                    break;
            }

            return result;
        }

        /// <summary>
        /// 烟花抽奖返回
        /// </summary>
        /// <param name="e"></param>
        private void CMD_SPR_GET_FIRECRACKER_AWARD_Reapond(MUSocketConnectEventArgs e)
        {
            // The body runs only when AssertNetworkException accepts a count of exactly two
            // fields.
            if (AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            {
                Int32 ret = System.Convert.ToInt32(e.fields[0]);
                // Here 1 is success and 0 is a failure code, unlike IsSuccess, where 0 means
                // success.
                if (ret == 1)
                {
                    // The draw id is passed on only while the lottery window is open, and is
                    // dropped otherwise.
                    Int32 destChouJiangId = System.Convert.ToInt32(e.fields[1]);
                    BaoZhuLotteryLogic awardGoodDialog = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaoZhuLottery) as BaoZhuLotteryLogic;
                    if (awardGoodDialog != null && awardGoodDialog.isOpen())
                    {
                        awardGoodDialog.setDestChouJiangId(destChouJiangId);
                    }
                }
                else
                {
                    // Only 0, -1, -2 and -3 show a hint; any other non-success value is ignored.
                    switch (ret)
                    {
                        case 0:
                            Super.HintMainText(TMLocalization.Get("STR_SHIBAI4751"), 0, MainHintLogic.HintIconType.Goods);
                            break;
                        case -1:
                            //活动未开启
                            Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIFANG3503"), 0, MainHintLogic.HintIconType.Goods);
                            break;
                        case -2:
                            //材料不足
                            Super.HintMainText(TMLocalization.Get("STR_CAILIAOBUZU241"), 0, MainHintLogic.HintIconType.Goods);
                            break;
                        case -3:
                            //扣除材料抽奖次数不足
                            Super.HintMainText(TMLocalization.Get("STR_CHOUJIANGCISHUBUZU4752"), 0, MainHintLogic.HintIconType.Goods);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 烟花抽奖真正获得奖品次数时服务器返回
        /// </summary>
        /// <param name="e"></param>
        private void CMD_SPR_GET_FIRECRACKER_GET_AWARD_Reapond(MUSocketConnectEventArgs e)
        {
            // This reply must carry three fields: a result, an award id and a third value used
            // only by the open window.
            if (AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            {
                Int32 ret = System.Convert.ToInt32(e.fields[0]);
                // The result code is written to the debug log before any branching, so failures
                // are recorded too.
                DebugOutLogFile.OutLog(TMLocalization.Get("STR_FUWUQIHUIFUDAN4753") + ret);
                if (ret == 1)
                {
                    Int32 awardId = System.Convert.ToInt32(e.fields[1]);
                    BaoZhuLotteryLogic instanceBaoZhu = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaoZhuLottery) as BaoZhuLotteryLogic;
                    // If the window instance does not exist, nothing is shown. If it exists but is
                    // closed, the static overload shows the award from its id alone and ignores
                    // the third field.
                    if(instanceBaoZhu != null)
                    {
                        if(instanceBaoZhu.isOpen())
                        {
                            instanceBaoZhu.showAwardGoodDialog(awardId, System.Convert.ToInt32(e.fields[2]));
                        }
                        else
                        {
                            BaoZhuLotteryLogic.showAwardGoodDialog(awardId);
                        }
                    }                  
                }
                else
                {
                    // These failure codes share the hint texts used by the draw reply above.
                    switch (ret)
                    {
                        case 0:
                            Super.HintMainText(TMLocalization.Get("STR_SHIBAI4751"), 0, MainHintLogic.HintIconType.Goods);
                            break;
                        case -1:
                            //活动未开启
                            Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIFANG3503"), 0, MainHintLogic.HintIconType.Goods);
                            break;
                        case -2:
                            //材料不足
                            Super.HintMainText(TMLocalization.Get("STR_CAILIAOBUZU241"), 0, MainHintLogic.HintIconType.Goods);
                            break;
                        case -3:
                            //扣除材料抽奖次数不足
                            Super.HintMainText(TMLocalization.Get("STR_CHOUJIANGCISHUBUZU4752"), 0, MainHintLogic.HintIconType.Goods);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 获取今日抽奖次数
        /// </summary>
        /// <param name="e"></param>
        private void CMD_SPR_GET_TODAY_LOTTERY_SIZE_Reapond(MUSocketConnectEventArgs e)
        {
            // The day's count is applied only to an open window; when the window is closed, the
            // value is discarded here.
            if (AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            {
                Int32 todaySize = System.Convert.ToInt32(e.fields[0]);
                BaoZhuLotteryLogic instanceBaoZhu = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaoZhuLottery) as BaoZhuLotteryLogic;
                if (instanceBaoZhu != null && instanceBaoZhu.isOpen())
                {
                    instanceBaoZhu.SetDayLotterySize(todaySize);
                }
            }
        }

        /// <summary>
        /// 宝筑开光系统是否开启
        /// </summary>
        /// <param name="e"></param>
        private void CMD_SPR_CMD_SPR_GET_FIRECRACKER_GET_CONFIG_INFOR_Reapond(MUSocketConnectEventArgs e)
        {
            // Two fields are expected: the total lottery count and an active flag.
            if (AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            {
                // The total is stored in a static field whether or not the window is open, so it
                // is available when the window opens later.
                BaoZhuLotteryLogic.totalLotterySize = System.Convert.ToInt32(e.fields[0]);
                Boolean oldIsActiveing = BaoZhuLotteryLogic.isActiveing;
                // Any value above zero counts as active. For example, a field of 3 gives true,
                // while 0 or -1 gives false.
                Boolean newIsActiveing = System.Convert.ToInt32(e.fields[1]) > 0 ? true : false;
                Boolean hasChange = oldIsActiveing != newIsActiveing;
                BaoZhuLotteryLogic.isActiveing = newIsActiveing;
                // The open window rebuilds its goods only when the active state flips. A repeated
                // reply with the same flag changes nothing visible.
                if (hasChange)
                {

                    BaoZhuLotteryLogic instanceBaoZhu = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BaoZhuLottery) as BaoZhuLotteryLogic;
                    if(instanceBaoZhu != null && instanceBaoZhu.isOpen())
                    {
                        instanceBaoZhu.UpdateAllGood();
                    }
                }
            }
        }
		/// <summary>
        /// 获取公会拍卖数据回应
        /// </summary>
        /// <param name="e"></param>
        private void CMD_SPR_BANGHUI_PAIMAI_QUERY_PAIMAI_INFO_Respond(MUSocketConnectEventArgs e)
        {
            // The body is deserialized even when the auction window is closed, but it is used only
            // while the window is open.
            BangHuiPaiMaiAllItemInfo itInfo = DataHelperEx.BytesToObject<BangHuiPaiMaiAllItemInfo>(e.bytesData, 0, e.bytesData.Length);           
            //以下为面板

            FightTeamAuctionLogic dialog = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_FightTeamAuctionUI) as FightTeamAuctionLogic;
            //数据接收回来之后更新面板
            if (dialog != null && dialog.isOpen())
            {
                // A null reply is tolerated: the list becomes null and the amounts and indexes
                // fall back to 0.
                List<BangHuiPaiMaiItemUIInfo> gridlist = itInfo == null ? null : itInfo.listItemUIInfo;
                Int32 fenHongMoney = itInfo == null ? 0 : itInfo.fenHongMoney;
                Int32 index = itInfo == null ? 0 : itInfo.Index;
                Int32 indexCount = itInfo == null ? 0 : itInfo.IndexCount;
                // An empty or missing list forces both index values to 0. For example, Index 2
                // with IndexCount 5 and no rows is sent to the window as 0 and 0.
                if (gridlist == null || gridlist.Count == 0)
                {
                    index = 0;
                    indexCount = 0;
                }
                dialog.setAllData(gridlist, fenHongMoney, index, indexCount);

                // The activity tip for this id is switched on only when the dividend amount is
                // above zero, and it is updated only on this open-window path.
                ActivityTipManager.SetActivityTipItemActive(22029, fenHongMoney > 0);
            }
        }
    }
