/*
 * Handles server replies about the role's bags, storage, currencies and lucky-draw features, as
 * part of the PlayZone class. Each handler either decodes a serialized object from e.bytesData
 * with DataHelperEx.BytesToObject, or reads text fields from e.fields after checking how many
 * there are with AssertNetworkException. When that count check fails, the handler returns without
 * changing any state. Decoded results are written into shared state on Global.Data and roleData
 * before any window is looked up through GameUIFrameLogic. Only windows that exist and are open
 * are refreshed. Several handlers also hide the network waiting indicator and refresh activity
 * tips.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Server.Data;
using Server.Protocol;
using Server.Tools;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server;
using System.Net.Sockets;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;
using AldaRix.GameFramework.Logic;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{

    /// <summary>
    /// Replaces the whole storage goods list with the decoded list without sorting it. It then
    /// redraws the storage window only if one is registered and open.
    /// </summary>
    private void GETGOODSLISTBYSITERespond(MUSocketConnectEventArgs e)
    {
        // The payload is decoded from offset 0 to its full length and stored as-is, so a null
        // decode stores null in the list.
        List<GoodsData> objectdata = DataHelperEx.BytesToObject<List<GoodsData>>(e.bytesData, 0, e.bytesData.Length);
        Global.Data.PortableGoodsDataList = objectdata;

        // The body runs only when the registered storage window is a CangKuUILogic. The inner
        // check keeps a closed window from being redrawn.
        if( (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_CangKu) as CangKuUILogic) is CangKuUILogic )
        {                 
            CangKuUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_CangKu) as CangKuUILogic;
            if (logic != null && logic.isOpen())
            {          
                logic.RefreshStaticUI();
            }
        }
    }

    #region GET_MERGENEWGOODS;           //玩家合成，增旧存新[53299]
    /// <summary>
    /// Applies a synthesis result for the local role. It plays a sound chosen by the result. On
    /// result -300 it writes the new hole value into the item's Forge_level. It then passes the
    /// result to each of four synthesis windows that is open.
    /// </summary>
    private void GET_MERGENEWGOODSRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        // Replies for other roles are ignored. Nothing below runs unless field 0 equals the local
        // RoleID.
        if (Convert.ToInt32(e.fields[0]) == Global.Data.roleData.RoleID)
        {
            int result = Convert.ToInt32(e.fields[1]);
            long newDbGoodsId = Convert.ToInt64(e.fields[2]);
            int hole = Convert.ToInt32(e.fields[3]);

            // Result -300 picks sound 48; every other result picks 47.
            TMTools.PlaySoundAudio(result == -300 ? 48 : 47); // 合成失败音效
            // 累计镶嵌
            if (result == -300)
            {
                // The item is found by the database id in field 2. If it is not held locally, the
                // Forge_level update is skipped but the windows below are still refreshed.
                GoodsData goods = GoodsManager.GetGoodsDataByDbID(newDbGoodsId);
                if (goods != null)
                {
                    int oldHole = goods.Forge_level;
                    goods.Forge_level = hole;
                    // Called only after Forge_level has been set, so GoodsManager receives the
                    // item with the new value.
                    GoodsManager.UpdateRoleUsingGoodsDataList(goods);
                }
            }
            //  合成道具界面
            HeChengLogic hc1 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeCheng_DaoJu) as HeChengLogic;
            // Each window gets the same result code. Windows that are closed or were never created
            // are skipped independently, so any subset of the four may refresh.
            if (hc1 != null && hc1.isOpen())
            {
                hc1.RefreshData(result);
            }

            //  合成果实界面
            HeChengGuoShiLogic hc2 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeCheng_GuoShi) as HeChengGuoShiLogic;
            if (hc2 != null && hc2.isOpen())
            {
                hc2.RefreshData(result);
            }

            //  合成宝石界面
            HeChengBaoShiLogic hc3 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeCheng_BaoShi) as HeChengBaoShiLogic;
            if (hc3 != null && hc3.isOpen())
            {
                hc3.RefreshData(result);
            }

            //  合成精灵界面
            HeChengJingZhuoLogic hc4 = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_HeCheng_JingZhuoBaoShi) as HeChengJingZhuoLogic;
            if (hc4 != null && hc4.isOpen())
            {
                hc4.RefreshData(result);
            }
        }
    }
    #endregion

    #region RESETBAG;              //重置背包坐标[53144]
    /// <summary>
    /// 重置背包坐标[53144]-响应处理
    /// </summary>
    private void RESETBAGRespond(MUSocketConnectEventArgs e)
    {
        // A non-null list replaces the role's main bag goods and triggers every bag-dependent
        // refresh below. A null decode leaves the old list in place and only calls ZhengLiBack on
        // the backpack window.
        List<GoodsData> objectdata = DataHelperEx.BytesToObject<List<GoodsData>>(e.bytesData, 0, e.bytesData.Length);

        if (null != objectdata)
        {
            // Stored before the refresh calls that follow, none of which is handed objectdata.
            Global.Data.roleData.GoodsDataList = objectdata;

            CommonBackPackUILogic cbpLogic = CommonBackPackUILogic.CommonBackInstance;
            if (cbpLogic != null)
            {
                cbpLogic.RefreshGoods( cbpLogic.CurrentTab, true );
            }
            
            ActivityTipManager.RefreshHunQiTip();

            MainUILogic.CheckBackpackHint();
            TouXianUILogic.OnBackPackDataChange();

            SetMainUIShunHuiYaoPing();
            ShiPinManager.CheckAndShowRedPoint( );

            MingWenLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MingWenUI) as MingWenLogic;
            // ServerClearUp runs only while that window is open on child page 0.
            if (logic != null && logic.isOpen() && logic.NowChildUI==0)
            {
                logic.ServerClearUp();
            }
        }
        else
        {
            // When decoding yields null, the bag contents are not touched.
            CommonBackPackUILogic cbpLogic = CommonBackPackUILogic.CommonBackInstance;
            if (cbpLogic != null)
            {
                cbpLogic.ZhengLiBack();
            }
        }
    }
    #endregion

    #region EXTBAGNUMBYYUANBAO;          //使用元宝扩展临时背包[53150] 
    /// <summary>
    /// 使用元宝扩展背包[53150] -响应处理
    /// </summary>
    private void EXTBAGNUMBYYUANBAORespond(MUSocketConnectEventArgs e)
    {
        // 向客户端发送的格式为：
        // result ： 1 为成功扩展背包，  -1 为元宝不足， -2 为已达测试服可扩展到的背包上限 -4为扩展失败

        Super.HideNetWaiting();
        // Exactly three fields are expected: role id, new bag size and result.
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        int roleId = Convert.ToInt32(e.fields[0]);
        int bagNum = Convert.ToInt32(e.fields[1]);
        int result = Convert.ToInt32(e.fields[2]);

        // Any negative result opens the NeedYuanBao guide. This covers every failure code, and it
        // happens even when field 0 names another role.
        if (result < 0)
        {
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
        }
        else if (roleId == Global.Data.roleData.RoleID)
        {
            // Computed before BagNum is overwritten. With a BagNum of 50 and a reply of 60, grids
            // is 10. That value is shown in the hint and passed to ExpandGrid. Storing bagNum
            // first would make grids 0.
            int grids = bagNum - Global.Data.roleData.BagNum;
            Super.HintMainText(Global.GetLang(TMLocalization.Get("STR_KUOBAOCHENGGONGBEIBAO4240") + grids.ToString()),
                 0, MainHintLogic.HintIconType.Goods);
            Global.Data.roleData.BagNum = bagNum;
            // OpenGridTime is zeroed before RecordBagGridStartTime runs.
            Global.Data.roleData.OpenGridTime = 0;
            RecordBagGridStartTime();

            CommonBackPackUILogic cbpLogic = CommonBackPackUILogic.CommonBackInstance;
            if (cbpLogic != null)
            {
                cbpLogic.ExpandGrid(grids);
            }

            if (GameUIFrameLogic.GetInstance().m_HintQueueUILogic != null)
            {
                // Clears a queued bag-full hint after the expansion, if the hint queue exists.
                GameUIFrameLogic.GetInstance().m_HintQueueUILogic.RemoveHint(HintQueueUILogic.HintTypes.BagFull);
            }
        }
    }
    #endregion

    #region FETCHMALLDATA;            //查询商城数据[53164]
    /// <summary>
    /// 查询商城数据[53164]-响应处理
    /// </summary>
    private void FETCHMALLDATARespond(MUSocketConnectEventArgs e)
    {
        MallSaleData mallSaleData = DataHelperEx.BytesToObject<MallSaleData>(e.bytesData, 0, e.bytesData.Length);
        // A failed decode leaves the existing mall data unchanged.
        if (null != mallSaleData)
        {
            Global.UpdataMallData(mallSaleData);
        }
    }
    #endregion

    #region NOTIFYGOODSINFO;            //物品信息变更通知 [53176]
    /// <summary>
    ///  物品信息变更通知 [53176]
    /// </summary>
    private void NOTIFYGOODSINFORespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        // Only fields 1 and 2 are read: the item's database id and its new Lucky value.
        long dbid = Convert.ToInt64(e.fields[1]);
        int luck = Convert.ToInt32(e.fields[2]);
        GoodsData goods = GoodsManager.GetGoodsDataByDbID(dbid);
        // An id that is not found locally is ignored without any message.
        if (goods != null)
        {
            goods.Lucky = luck;
        }
    }
    #endregion

    #region QUERYOPENGRIDTICK;         //查询背包扩展结束时间[53181]
    /// <summary>
    /// 查询背包扩展结束时间[53181]-响应处理
    /// </summary>
    private void QUERYOPENGRIDTICKRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;
        // The single field is the remaining time for bag grids. It is stored first, then
        // RecordBagGridStartTime and AutoExpandBagGridTime run in that order. The backpack window
        // then shows the same value.
        int leftTime = Convert.ToInt32(e.fields[0]);
        Global.Data.roleData.OpenGridTime = leftTime;

        RecordBagGridStartTime();

        AutoExpandBagGridTime();

        CommonBackPackUILogic cbpLogic = CommonBackPackUILogic.CommonBackInstance;
        if (cbpLogic != null)
        {
            cbpLogic.ShowExtWindow(leftTime);
        }
    }
    #endregion


    #region QUERYOPENPORTABLEGRIDTICK; //查询背包扩展结束时间[53193]
    /// <summary>
    /// 查询背包扩展结束时间[53193]-响应处理
    /// </summary>
    private void QUERYOPENPORTABLEGRIDTICKRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;
        // Same flow as the bag handler above, but for storage. It uses OpenPortableGridTime and
        // RecordPortableGridStartTime, while still calling the shared AutoExpandBagGridTime.
        int leftTime = Convert.ToInt32(e.fields[0]);

        Global.Data.roleData.OpenPortableGridTime = leftTime;

        RecordPortableGridStartTime();

        AutoExpandBagGridTime();
        
        if (null != BeiBaoLogic.Instance)
        {
            BeiBaoLogic.Instance.ShowExtWindow(leftTime);
        }
    }
    #endregion

    #region PORTABLEBAGDATA;         //查询玩家指定仓库数据 [53199]
    /// <summary>
    /// 查询玩家仓库数据[53199]-响应处理
    /// </summary>
    private void PORTABLEBAGDATARespond(MUSocketConnectEventArgs e)
    {
        // Hidden before decoding, so the waiting indicator clears even when the payload decodes to
        // null.
        Super.HideNetWaiting();
        PortableBagData portableBagData = DataHelperEx.BytesToObject<PortableBagData>(e.bytesData, 0, e.bytesData.Length);
        if (null != portableBagData)
        {
            //检查是否需要重新刷新背包UI的预留格子
            Global.Data.roleData.OpenPortableGridTime = 0; //清掉0缓存时间
            // The storage grid timer is zeroed and its start time recorded whenever a storage
            // object is received.
            RecordPortableGridStartTime();

            // Must read the old ExtGridNum before the next line replaces the object. With an old
            // value of 20 and a new one of 30, grids is 10. Assigning first would always give 0.
            int grids = portableBagData.ExtGridNum - Global.Data.roleData.MyPortableBagData.ExtGridNum;  //取得刷新格子值
            Global.Data.roleData.MyPortableBagData = portableBagData;                  //刷新格子数据

            BeiBaoLogic beiBaoLogic = BeiBaoLogic.Instance;
            if (null != beiBaoLogic)
            {
                beiBaoLogic.ExpandGrid(grids);
            }

            // The hint is shown for every successful decode, even when grids is 0 or negative.
            Super.HintMainText(Global.GetLang(TMLocalization.Get("STR_KUOBAOCHENGGONGCANGKU4241") + grids.ToString()),
                  0, MainHintLogic.HintIconType.Goods);
        }
    }
    #endregion

    #region RESETPORTABLEBAG;        //查询玩家仓库数据[53208]
    
    /// <summary>
    /// 查询玩家仓库数据[53208]-响应处理
    /// </summary>
    private void RESETPORTABLEBAGRespond(MUSocketConnectEventArgs e)
    {
        List<GoodsData> goodsDatas = DataHelperEx.BytesToObject<List<GoodsData>>(e.bytesData, 0, e.bytesData.Length);

        // Unlike the handler at the top, this one sorts the stored list in place with
        // SortPortableGoodsData. It skips sorting when the decode returned null.
        Global.Data.PortableGoodsDataList = goodsDatas;

        if (null != Global.Data.PortableGoodsDataList)
        {
            Global.Data.PortableGoodsDataList.Sort(SortPortableGoodsData);
        }

        if( (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_CangKu) as CangKuUILogic) is CangKuUILogic )
        {                 
            CangKuUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_CangKu) as CangKuUILogic;
            if (logic != null && logic.isOpen())
            {          
                logic.RefreshStaticUI();
                // After redrawing, the storage window is scrolled back to its first row.
                logic.RefreshToTop(); //刷新到最上面
            }
        }
    }

    /// <summary>
    /// 排序道具包
    /// </summary>
    private int SortPortableGoodsData(GoodsData data1, GoodsData data2)
    {
        // Comparator for List.Sort. It orders by GoodsID descending, then Binding descending, then
        // GCount descending, then GoodsQuality ascending, and finally Id ascending.
        GoodVO goodVo1 = ConfigVO<GoodVO>.Instance.GetData(data1.GoodsID);
        GoodVO goodVo2 = ConfigVO<GoodVO>.Instance.GetData(data2.GoodsID);

        // If either goods id has no config entry, the pair is reported as equal. Such items then
        // get no defined position relative to the other item.
        if (goodVo1 == null || goodVo2 == null)
            return 0;

        //  相同物品放在一起
        if (data1.GoodsID != data2.GoodsID)
        {
            // The operands are swapped to sort descending. With data1 at id 100 and data2 at id
            // 200 the result is 1, so data1 goes after data2 and higher ids come first.
            return data2.GoodsID.CompareTo(data1.GoodsID);
        }
        else if (data1.Binding != data2.Binding)
        {
            return data2.Binding.CompareTo(data1.Binding);
        }
        else if (data1.GCount != data2.GCount)
        {
            return data2.GCount.CompareTo(data1.GCount);
        }
        else
        {
            int quality1 = goodVo1.GoodsQuality;
            int quality2 = goodVo2.GoodsQuality;

            // Equal quality falls back to Id, so items with the same goods id, binding, count and
            // quality still get a definite order.
            if (quality1 - quality2 == 0)
            {
                return data1.Id.CompareTo(data2.Id);    // 其余按ID排
            }
            else
            {
                return quality1.CompareTo(quality2);  //  品质从低到高
            }
        }
    }
    #endregion

    #region RESETJINDANBAG;         //重置金蛋背包坐标[53237]

    /// <summary>
    /// 重置金蛋背包坐标[53237]-响应处理
    /// </summary>
    private void RESETJINDANBAGRespond(MUSocketConnectEventArgs e)
    {
        // The decoded list is stored only when the treasure window and its backpack are both open
        // and FindNewGoodsFormHouse finds no new item against the current list. In every other
        // case Global.Data.JinDanGoodsDataList keeps its old value.
        List<GoodsData> objectdata = DataHelperEx.BytesToObject<List<GoodsData>>(e.bytesData, 0, e.bytesData.Length);

        BaoZangLogic logic = (GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DragonCangku) as BaoZangLogic);
        if (null != logic)
        {
            if (logic.isOpen())
            {
                CommonBackPackUILogic backpack = logic.backpack;
                if (backpack != null && backpack.isOpen())
                {
                    //查检，如果全是以前的，则此消息要缓存
                    GoodsData goods = logic.FindNewGoodsFormHouse(Global.Data.JinDanGoodsDataList, objectdata);
                    if (goods == null)
                    {
                        Global.Data.JinDanGoodsDataList = objectdata;
                        backpack.RefreshBaoZangGoods();
                    }
                }
            }
        }
        // The dragon bag tip is refreshed in all cases, including when the list was not stored.
        ActivityTipManager.RefreshDragonBackTip();
    }
    #endregion

    #region RESET_PETBAG;        //重置宠物背包坐标[53340]
    /// <summary>
    /// 重置宠物背包坐标[53340]-响应处理
    /// </summary>
    private void RESET_PETBAGRespond(MUSocketConnectEventArgs e)
    {
        List<GoodsData> objectdata = DataHelperEx.BytesToObject<List<GoodsData>>(e.bytesData, 0, e.bytesData.Length);
    }
    #endregion

    #region SUBMONEY;       //扣除玩家绑定元宝或者元宝 ,[53103]
    /// <summary>
    /// 扣除玩家绑定元宝或者元宝[53103]-响应处理
    /// </summary>
    private void SUBMONEYRespond(MUSocketConnectEventArgs e)
    {
        //向客户端发送格式 "opRoleID, type, needmoney, result"
        //  result ： -1 为错误， 扣除失败,  >= 0 为扣除成功后剩余的同类钱数

        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        int roleId = Convert.ToInt32(e.fields[0]);
        int type = Convert.ToInt32(e.fields[1]);
        int needMoney = Convert.ToInt32(e.fields[2]);
        int result = Convert.ToInt32(e.fields[3]);

        // A negative result marks a failed deduction and ends the handler with no message.
        if (result < 0)
            return;

        // Only a successful type 1 deduction reaches ShowPortableBagWindow. It passes false and
        // whether the bag is currently full.
        if (type == 1)      // 1是表示绑定元宝
        {
            ShowPortableBagWindow(false, GoodsManager.IsBagFull());
        }
    }
    #endregion

    #region STORE_YINLIANG_CHANGE;           //存储纹银套现相关[53928]
    /// <summary>
    /// 存储纹银变更[53928]-响应处理
    /// </summary>
    private void STORE_YINLIANG_CHANGERespond(MUSocketConnectEventArgs e)
    {
        // At least two fields are required. Only field 1, the new stored total, is read.
        if (!AssertNetworkException((e.fields.Length >= 2), e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        long result = Convert.ToInt64(e.fields[1]);
        // The sign of the change picks the message. Old 300 and new 500 shows the deposit text
        // with 200. Old 500 and new 300 shows the withdrawal text with 200. An unchanged total
        // falls into the withdrawal branch with 0.
        if (result - Global.Data.roleData.StoreYinLiang > 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CHENGGONGCUNRUJINBI151") + (result - Global.Data.roleData.StoreYinLiang),
                 0, MainHintLogic.HintIconType.Goods);
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_CHENGGONGQUCHUJINBI152") + (Global.Data.roleData.StoreYinLiang - result), 0, MainHintLogic.HintIconType.Goods);
        }
        // Assigned last, because both messages take the difference from the old StoreYinLiang.
        Global.Data.roleData.StoreYinLiang = result;
    }
    #endregion

    #region STORE_MONEY_CHANGE;       //存储变更[53242]
    /// <summary>
    /// 存储变更[53242]-响应处理
    /// </summary>
    private void STORE_MONEY_CHANGERespond(MUSocketConnectEventArgs e)
    {
        // Same flow as the StoreYinLiang handler above, applied to StoreMoney.
        if (!AssertNetworkException((e.fields.Length >= 2), e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        long result = Convert.ToInt64(e.fields[1]);
        if (result - Global.Data.roleData.StoreMoney > 0)
        {
            Super.HintMainText(TMLocalization.Get("STR_CHENGGONGCUNRUJINBI151") + (result - Global.Data.roleData.StoreMoney),
                 0, MainHintLogic.HintIconType.Goods);
        }
        else
        {
            Super.HintMainText(TMLocalization.Get("STR_CHENGGONGQUCHUJINBI152") + (Global.Data.roleData.StoreMoney - result), 0, MainHintLogic.HintIconType.Goods);
        }
        // Must stay after the hint, which needs the old StoreMoney to compute the shown amount.
        Global.Data.roleData.StoreMoney = result;
    }
    #endregion

    #region FangChenMiSever;      //防沉迷信息
    /// <summary>
    /// 防沉迷信息-响应处理：未绑定或未成年时打开防沉迷界面
    /// </summary>
    private void CMD_SPR_FangChenMiSever(MUSocketConnectEventArgs e)
    {
        // Opens the FangChenMi window when the account is not bound, or when it is bound but
        // IsAdult is false. A bound adult or a null decode opens nothing.
        FangChenMiSeverData data = DataHelperEx.BytesToObject<FangChenMiSeverData>(e.bytesData, 0, e.bytesData.Length);

        if (data != null)
        {
            if (!data.IsBangDing)
            {
                DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FangChenMi, true, false);
            }
            else
            {
                if (data.IsAdult == false)
                {
                    DalbeNo.UI(E_UIWindows_Type.E_UIWindow_FangChenMi, true, false);
                }
            }
        }
    }
    #endregion

    #region ZAJINDAN;               //砸金蛋[53257]
    /// <summary>
    /// 砸金蛋[53257]-响应处理
    /// </summary>
    private void ZAJINDANRespond(MUSocketConnectEventArgs e)
    {
        //向客户端发送格式
        //result ： -1为元宝不足  < 0 为错误 其他为连砸次数
        //type ： 1为单砸， 2为10连砸
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        int result = Convert.ToInt32(e.fields[0]);
        int type = Convert.ToInt32(e.fields[1]);
        int combo = Convert.ToInt32(e.fields[2]);

        // The busy flag is cleared for every reply that passes the field check, before the result
        // is examined, so a failed draw does not leave it set.
        Global.Data.IsDoingZaJinDan = false;

        // Only -1, -100 and -110 show anything here. Every other result, including a positive
        // combo count, produces no UI from this handler.
        if (result == -1)
        {
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao, null, "", "");
        }
        else if (result == -100)
        {
            Super.HintMainText(TMLocalization.Get("STR_BAOCANGCANGKUYIMAN4244"), 0, MainHintLogic.HintIconType.Goods);
        }
        else if (result == -110)
        {
            Super.HintMainText(TMLocalization.Get("STR_HUODEBAOCANGSHIBAI4245"), 0, MainHintLogic.HintIconType.Goods);
        }
    }
    #endregion

    #region QUERYZAJINDANHISTORY;           //查询金蛋世界纪录[53261]
    /// <summary>
    /// 查询金蛋世界纪录[53261]-响应处理
    /// </summary>
    private void QUERYZAJINDANHISTORYRespond(MUSocketConnectEventArgs e)
    {
        List<ZaJinDanHistory> lstHistory = DataHelperEx.BytesToObject<List<ZaJinDanHistory>>(e.bytesData, 0, e.bytesData.Length);
    }
    #endregion

    #region QUERYSELFZAJINDANHISTORY;    //查询个人金蛋纪录[53265]
    /// <summary>
    /// 查询个人金蛋纪录[53265]-响应处理
    /// </summary>
    private void QUERYSELFZAJINDANHISTORYRespond(MUSocketConnectEventArgs e)
    {
        List<ZaJinDanHistory> lstHistory = DataHelperEx.BytesToObject<List<ZaJinDanHistory>>(e.bytesData, 0, e.bytesData.Length);
    }
    #endregion

    #region GETJINDANGOODSLIST;     //获取金蛋背包物品列表[53267]
    /// <summary>
    /// 获取金蛋背包物品列表[53267]-响应处理
    /// </summary>
    private void GETJINDANGOODSLISTRespond(MUSocketConnectEventArgs e)
    {
        List<GoodsData> objectdata = DataHelperEx.BytesToObject<List<GoodsData>>(e.bytesData, 0, e.bytesData.Length);
        // Stores the list unconditionally, a null decode included. It then redraws the treasure
        // window if open and refreshes the dragon bag tip.
        Global.Data.JinDanGoodsDataList = objectdata;
        
        BaoZangLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_DragonCangku) as BaoZangLogic;
        if (logic != null && logic.isOpen())
        {
            logic.RefreshStaticUI();
        }

        ActivityTipManager.RefreshDragonBackTip();
    }
    #endregion

    #region GETZHONGSHEN_GOODSLIST;   //获取众神仓库物品列表[53273]
    /// <summary>
    /// 获取众神仓库物品列表[53273]-响应处理
    /// </summary>
    private void GETZHONGSHEN_GOODSLISTRespond(MUSocketConnectEventArgs e)
    {
        List<GoodsData> objectdata = DataHelperEx.BytesToObject<List<GoodsData>>(e.bytesData,0,e.bytesData.Length);
        // Stored unconditionally, a null decode included, before the warehouse window is redrawn
        // if it is open.
        Global.Data.ZhongShenGoodsDataList = objectdata;
       
        ZhongShenCangKuLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ZhongShenCangku) as ZhongShenCangKuLogic;
        if (logic != null && logic.isOpen())
        {
            logic.RefreshStaticUI();
        }
    }
    #endregion

    #region GODTREASURE_EXCHANGE_TIMES; // 神装置换次数[53306]
    /// <summary>
    /// 神装置换次数[53306]响应处理
    /// </summary>
    private void GODTREASURE_EXCHANGE_TIMES(MUSocketConnectEventArgs e)
    {
    }
    #endregion

    #region GODTREASURE_SHOP_INFO;  //发送神装商店数据[53308]
    /// <summary>
    /// 发送神装商店数据[53308]-响应处理
    /// </summary>
    private void GODTREASURE_SHOP_INFO(MUSocketConnectEventArgs e)
    {
        // Hidden first, so the waiting indicator clears even when the shop window is closed.
        Super.HideNetWaiting();
        MsgGodTreasureShopRsp package = DataHelperEx.BytesToObject<MsgGodTreasureShopRsp>(e.bytesData, 0, e.bytesData.Length);

        ShenDianUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShenDian) as ShenDianUILogic;
        if (logic != null && logic.isOpen())
        {
            logic.InitData(package);
        }
    }
    #endregion

    #region GODTREASURE_EXCHANGE_ITEM; //神装置兑换[53309]
    /// <summary>
    /// 神装置兑换[53309]-响应处理
    /// </summary>
    private void GODTREASURE_EXCHANGE_ITEM(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();
        MsgGodTreasureExchangeItemRsp package = DataHelperEx.BytesToObject<MsgGodTreasureExchangeItemRsp>(e.bytesData, 0, e.bytesData.Length);
        // A failed decode returns after the waiting indicator has already been hidden.
        if (package == null)
            return;

        // The numeric error code is cast to the enum. Each listed error shows its own message. The
        // score error instead opens the guide window whose id comes from the ZhongShenJinDuIcon
        // system parameter.
        switch ((MsgGodTreasureExchangeItemError)package.m_errCode)
        {
            case MsgGodTreasureExchangeItemError.MSGGODTREASUREEXCHANGEITEMERROR_SYSTEM:
                Super.HintMainText(TMLocalization.Get("STR_SHUJUKUCUOWU4381"), 
                        0, MainHintLogic.HintIconType.Goods);
                break;
            case MsgGodTreasureExchangeItemError.MSGGODTREASUREEXCHANGEITEMERROR_MAXNUM:
                Super.HintMainText(TMLocalization.Get("STR_GOUMAICISHUYIYONG156"), 
                        0, MainHintLogic.HintIconType.Goods);
                break;
            case MsgGodTreasureExchangeItemError.MSGGODTREASUREEXCHANGEITEMERROR_SCORE:
                int iconTypeId = ConfigThearchyParam.GetSystemParamIntNumByName("ZhongShenJinDuIcon");
                Super.ShowGuideWindow(iconTypeId);
                break;
            case MsgGodTreasureExchangeItemError.MSGGODTREASUREEXCHANGEITEMERROR_BAG:
                Super.HintMainText(TMLocalization.Get("STR_BEIBAOBUZUDUIHUAN155"), 
                        0, MainHintLogic.HintIconType.Goods);
                break;
            case MsgGodTreasureExchangeItemError.MSGGODTREASUREEXCHANGEITEMERROR_ENOUGH:
                Super.HintMainText(TMLocalization.Get("STR_SUOGOUMAISHANGPINBU154"),
                        0, MainHintLogic.HintIconType.Goods);
                break;
            case MsgGodTreasureExchangeItemError.MSGGODTREASUREEXCHANGEITEMERROR_LACK:
                Super.HintMainText(TMLocalization.Get("STR_GONGNENGZANWEIKAIQI153"),
                        0, MainHintLogic.HintIconType.Goods);
                break;
            // Any code not listed above reaches this branch. If the shop window is open, it
            // updates that entry's buy counts using the package's id, times, maximum and goods id.
            default:
                ShenDianUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShenDian) as ShenDianUILogic;
                if (logic != null && logic.isOpen())
                {
                    logic.AddItemBuyTimes(package.m_id, package.m_buyTimes, package.m_maxBuyTimes, package.m_goodsId);
                }
                break;
        }
    }
    #endregion

    #region ZJDJIFEN               // 侠士大礼转变为积分(53333)
    /// <summary>
    /// 转变为积分(53333)
    /// </summary>
    private void ZJDJIFENRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        int roleId = Convert.ToInt32(e.fields[0]);
        int result = Convert.ToInt32(e.fields[1]);
    }
    #endregion

    #region QUERYIMPETRATEINFO;     //查询侠士大礼免费时间[53441]
    /// <summary>
    /// 查询侠士大礼免费时间[53441]-响应处理
    /// </summary>
    private void QUERYIMPETRATEINFORespond(MUSocketConnectEventArgs e)
    {
        //:string: (fields[0]=time：离下次免费抽取剩余秒数（仅outType置为0起作用 ）,-1尚未抽取 （fields[1]=申请的抽取券数量）

        if (!AssertNetworkException((e.fields.Length >= 1), e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        // Field 0 is the seconds until the next free draw, with -1 for none drawn yet. Field 1, if
        // present, is the draw-ticket count.
        int sec = Convert.ToInt32(e.fields[0]);

        NewDragonUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_NewDragonUI) as NewDragonUILogic;
        if (logic != null && logic.isOpen())
        {
            // -1 is passed as free with 0 seconds. Any other value counts as free only when it is
            // not positive, so 0 gives (true, 0) and 45 gives (false, 45).
            if (sec == -1)
            {
                logic.RefreshByServerData(true, 0);
            }
            else
            {
                logic.RefreshByServerData(sec > 0 ? false : true, sec);
            }

            // count拿到设置政策抽奖次数
            int count = 0;
            // The second field is optional. With a single field, count stays 0 and
            // RefreshDragonData still runs.
            if (e.fields.Length > 1)
            {
                count = Convert.ToInt32(e.fields[1]);
            }
            // 策略
            logic.RefreshDragonData(count);
        }

        // The tip is refreshed even when the window is closed. It is flagged only for -1 or 0.
        ActivityTipManager.RefreshDragonTip(sec == -1 || sec == 0);
    }
    #endregion

    #region EXECUTEIMPETRATE;       //执行侠士大礼[53445]
    /// <summary>
    /// 执行侠士大礼[53445]-响应处理
    /// </summary>
    private void EXECUTEIMPETRATERespond(MUSocketConnectEventArgs e)
    {
        Super.HideNetWaiting();

        DigDataInfo digInfo = DataHelperEx.BytesToObject<DigDataInfo>(e.bytesData, 0, e.bytesData.Length);

        // A failed decode returns before the busy flag is cleared and before ContinueClick.
        if (null == digInfo)
            return;

        int result = digInfo.mRetCode;
        int timesType = digInfo.mTimesType;

        // Cleared before branching, as in the golden egg handler, so no result leaves the flag
        // set.
        Global.Data.IsDoingZaJinDan = false;

        NewDragonUILogic dragonUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(
                    E_UIWindows_Type.E_UIWindow_NewDragonUI) as NewDragonUILogic;

        // Only positive results hand the goods, counts, span type and multiple flag to the open
        // window.
        if (result > 0)
        {
            int goldType = digInfo.mSpanType;
            if (null != dragonUILogic && dragonUILogic.isOpen())
            {
                dragonUILogic.HandleChouBack(timesType, digInfo.mGoodsList, goldType, digInfo.mGoodsNumList, digInfo.mIsMultiple);
            }
        }
        else if (result == -5)
        {
            Super.ShowGuideWindow(BaodianUILogic.GuideType.NeedYuanBao);
        }
        else if (result == -1)
        {
            Super.HintMainText(TMLocalization.Get("STR_HUODEBAOCANGSHIBAI4245"), 0, MainHintLogic.HintIconType.Goods);
        }
        else if (result == -2)
        {
            // For -2, the draw type is turned into a count for the message. timesType 2 gives 10;
            // 1 or any other value gives 1.
            int type = 1;
            switch (timesType)
            {
                case 1:
                    type = 1;
                    break;
                case 2:
                    type = 10;
                    break;
                default:
                    type = 1;
                    break;
            }
            Super.HintMainText(StringUtil.substitute(TMLocalization.Get("STR_BAOCANGCANGKUYIMAN4246"), type),
                    0, MainHintLogic.HintIconType.Goods);
         }
         else
         {
            // Zero and any negative code other than -1, -2 and -5 show the same failure text as
            // -1.
            Super.HintMainText(TMLocalization.Get("STR_HUODEBAOCANGSHIBAI4245"), 0, MainHintLogic.HintIconType.Goods);
         }

         // Runs after every decoded reply, success or failure, as long as the window is open.
         if (null != dragonUILogic && dragonUILogic.isOpen())
         {
             dragonUILogic.ContinueClick();
         }
    }
    #endregion

    #region XUNBAOALLTOBAG;         //将元神背包物品全部放到玩家背包[53556]
    /// <summary>
    /// 将元神背包物品全部放到玩家背包[53556]-响应处理
    /// </summary>
    private void XUNBAOALLTOBAGRespond(MUSocketConnectEventArgs e)
    {
        // Only the dragon bag tip is refreshed; the reply itself is not read.
        ActivityTipManager.RefreshDragonBackTip();
    }
    #endregion

    #region NOTIFYEQUIPSTRONG;     //通知装备状态变更[53657]
    /// <summary>
    /// 通知装备状态变更[53657]-响应处理
    /// </summary>
    private void NOTIFYEQUIPSTRONGRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;

        int roleId = Convert.ToInt32(e.fields[0]);
        long dbId = Convert.ToInt64(e.fields[1]);
        int strogLv = Convert.ToInt32(e.fields[2]);
        // Sets Strong from field 2 on the item found by the database id in field 1. Items not held
        // locally are skipped.
        GoodsData goodsData = GoodsManager.GetGoodsDataByDbID(dbId);
        if (goodsData != null)
        {
            goodsData.Strong = strogLv;
        }
        // CheckEquipBroken runs whenever the hint queue is open, even if the item was not found.
        HintQueueUILogic scriptHint = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
        if (scriptHint != null && scriptHint.isOpen())
        {
            scriptHint.CheckEquipBroken();
        }
    }
    #endregion
}
