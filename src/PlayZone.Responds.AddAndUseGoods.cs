/*
 * Handles server replies about the role's goods: new goods, used goods, merged stacks, the pet
 * equipment list and the disguise refresh. Each responder decodes its payload from one of three
 * sources: bytes through DataHelperEx, objectData, or string fields. It then updates the store
 * that matches the item's site, which is GoodsManager for the bag and Global or PetDataController
 * for the other containers. After that it refreshes the backpack window if one exists and
 * recomputes the red-dot tips through ActivityTipManager and related managers. For bag items,
 * ADD_GOODSRespond also runs ProcessFirstGoods, ChackYaoPin and SetMainUIShunHuiYaoPing, and the
 * use reply calls SetMainUIShunHuiYaoPing again. Every handler updates the data store before the
 * UI refresh, because the refresh reads that shared state.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using System;
using System.Collections.Generic;
using System.Runtime;
using UnityEngine;
using static AldaRix.GameEngine.Logic.ActivityTipManager;

/// <summary>
/// 玩法区，这里处理的协议都是与玩法相关的
/// </summary>
public partial class PlayZone : BasePlayZone, ISystemHelpPart
{    
    /// <summary>
    /// Picks one sound per call. Sound plays only while the item is worn (Using == 1); in every
    /// other case XieXiaSound plays if it is set. For example, a worn item with an empty Sound but
    /// a set XieXiaSound plays XieXiaSound.
    /// </summary>
    public void PlaySoundForChuanXieGood(GoodsData goodsData)
    {
        // An unknown GoodsID gives no config row, and then no sound plays.
        GoodVO goodInfo = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
        if (goodInfo == null)
        {
            return;
        }
        if (!string.IsNullOrEmpty(goodInfo.Sound) && goodsData.Using == 1)
        {
            TMTools.PlaySoundAudio(goodInfo.Sound);
        }
        else if (!string.IsNullOrEmpty(goodInfo.XieXiaSound))
        {
            TMTools.PlaySoundAudio(goodInfo.XieXiaSound);
        }
    }

    /// <summary>
    /// Decodes the whole byte buffer as ChangeEquipData and hands it to the scene; a payload that
    /// fails to decode to an object is ignored.
    /// </summary>
    private void CHGCODERespond(MUSocketConnectEventArgs e)//伪装刷新动作
    {
        ChangeEquipData showData = DataHelperEx.BytesToObject<ChangeEquipData>(e.bytesData, 0, e.bytesData.Length);
        if(showData != null)
        {
            scene.ServerChangeCode(showData);
        }
    }

    /// <summary>
    /// Replaces Global.Data.equipPet with the server list and never leaves it null. It then
    /// refreshes the pet tip and registers the first worn entry in RoleUsingGoodsDataList. Network
    /// waiting is hidden at the end.
    /// </summary>
    private void GETDAMONGOODSLISTRespond(MUSocketConnectEventArgs e)
    {
        List<GoodsData> passive_skill = DataHelperEx.BytesToObject<List<GoodsData>>(e.bytesData, 0, e.bytesData.Length);
        // On first receipt the decoded list is adopted directly, or an empty list is used when
        // decoding gave null.
        if (Global.Data.equipPet == null)
        {
            if(passive_skill != null)
            {
                Global.Data.equipPet = passive_skill;
            }
            else
            {
                Global.Data.equipPet = new List<GoodsData>();
            }
            
        }
        else
        {
            // Clear empties the old list object itself, so anything else still holding that object
            // also sees it empty before the reference is swapped.
            Global.Data.equipPet.Clear();
            Global.Data.equipPet = passive_skill ?? new List<GoodsData>();
        }
            

        ActivityTipManager.PetTip();
        // Only the first entry with Using == 1 is registered, because of the break; later worn
        // entries are not looked at.
        for (int i = 0; i < Global.Data.equipPet.Count; i++)
        {
            if(Global.Data.equipPet[i].Using == 1)
            {
                // Keyed by the database Id, so a repeat of the same pet overwrites its earlier
                // entry instead of adding a duplicate.
                Super.GData.RoleUsingGoodsDataList[Global.Data.equipPet[i].Id] = Global.Data.equipPet[i];
                // The scene change call runs only when this goods ID has a non-empty 3D resource
                // name.
                if (!string.IsNullOrEmpty(GoodVOLogic.GetGoods3DResNameByID(Global.Data.equipPet[i].GoodsID)))
                { 
                     scene.ServerChangeCode(null);
                }
                break;
            }
        }
        // Runs on every path, including an empty list, so the waiting indicator never stays up
        // after this reply.
        Super.HideNetWaiting();//隐藏网络等待
    }

    /// <summary>
    /// Clears the potion hints when the added goods ID appears in the AutoAddLifeVGoodsIDs system
    /// parameter. For example, with the list [A, B] and goodsID B, both YaoPinTip and
    /// YaoPinTipMaigc are removed. A null data, a missing parameter or no match leaves both hints
    /// in place.
    /// </summary>
    public void ChackYaoPin(AddGoodsData data)
    {
        if (data == null)
        {
            return;
        }
        int[] GoodsIDs;
        int idx;
        HintQueueUILogic inst;
        // A missing parameter gives null, and then this loop is skipped.
        GoodsIDs = ConfigSystemParam.GetSystemParamIntArrayByName("AutoAddLifeVGoodsIDs");
        if (GoodsIDs != null)
        {
            for (idx = 0; idx < GoodsIDs.Length; ++idx)
            {
                if (data.goodsID == GoodsIDs[idx])
                {
                    // The hint queue logic may not exist yet, so removal is guarded.
                    inst = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
                    if (inst != null)
                        inst.RemoveHint(HintQueueUILogic.HintTypes.YaoPinTip);
                    break;
                }
            }
        }
        // Reads the same parameter name a second time and, on a match, removes the other hint
        // type.
        int[] idArray = ConfigSystemParam.GetSystemParamIntArrayByName("AutoAddLifeVGoodsIDs");
        if (idArray != null)
        {
            for (int idx2 = 0; idx2 < idArray.Length; ++idx2)
            {
                if (data.goodsID == idArray[idx2])
                {
                    HintQueueUILogic inst2 = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
                    if (inst2 != null)
                        inst2.RemoveHint(HintQueueUILogic.HintTypes.YaoPinTipMaigc);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Builds a client GoodsData from an AddGoodsData packet and stores it by site. It then runs
    /// the site-specific UI work and the tip refreshes shared by all sites.
    /// </summary>
    private void ADD_GOODSRespond(MUSocketConnectEventArgs e)
    {
        // Undecodable payloads are dropped before any field is read.
        AddGoodsData data = DataHelperEx.BytesToObject<AddGoodsData>(e.bytesData, 0, e.bytesData.Length);
        if(data == null)
        {
            return;
        }

            long dbID = data.id;
            // Packets addressed to a different role are ignored.
            if (Global.Data.roleData.RoleID != data.roleID)
                return;

            int goodsNum = data.goodsNum;
            // A negative database id is treated as invalid and the packet is ignored.
            if (dbID < 0)
                return;
            string endTime = data.newEndTime;
            // The end time arrives with "$" in place of ":", so "12$00$00" becomes "12:00:00"
            // before it is stored.
            endTime = Global.StringReplaceAll(endTime, "$", ":");
            // New goods always start unworn (Using = 0), with the fixed start time shown below and
            // empty Props; the other fields are copied from the packet.
            GoodsData goodsData = new GoodsData();
            goodsData.Id = dbID;
            goodsData.GoodsID = data.goodsID;
            goodsData.Using = 0;
            goodsData.Forge_level = data.forgeLevel;
            goodsData.Starttime = "1900-01-01 12:00:00";
            goodsData.Endtime = endTime;
            goodsData.Site = data.site;
            goodsData.Quality = data.quality;
            goodsData.Props = string.Empty;
            goodsData.GCount = data.goodsNum;
            goodsData.Binding = data.binding;
            goodsData.Jewellist = data.jewellist;

            goodsData.AddPropIndex = data.addPropIndex;
            goodsData.BornIndex = data.bornIndex;
            goodsData.Lucky = data.lucky;
            goodsData.Strong = data.strong;
            goodsData.ExcellenceInfo = data.ExcellenceProperty;
            goodsData.AppendPropLev = data.nAppendPropLev;
            goodsData.ChangeLifeLevForEquip = data.ChangeLifeLevForEquip;
            goodsData.BagIndex = data.bagIndex;
            goodsData.WashProps = data.washProps;
            goodsData.ExcellenceDic = data.ExcellenceDic;
            goodsData.InsureCount = data.InsureCount;
            goodsData.nIdentified = data.nIdentified;
            goodsData.nIsPick = data.nIsPick;
            goodsData.GainTime = data.GainTime;
            goodsData.LuckyHit = data.LuckyHit;
            goodsData.EquipAwakeLevel = data.EquipAwakeLevel;
            // The optional collections are copied only when the packet carries them; otherwise
            // goodsData keeps what its constructor set.
            if (data != null && data.ZhuiJiaDic != null)
            {
                goodsData.ZhuiJiaDic = data.ZhuiJiaDic;
            }
            goodsData.Epigraph_SuitId = data.Epigraph_SuitID;
            if (data != null && data.Epigraph_BaseProps != null)
            {
                goodsData.Epigraph_BaseProps = data.Epigraph_BaseProps;
            }
            if (data != null && data.Epigraph_RandomProps != null)
            {
                goodsData.Epigraph_RandomProps = data.Epigraph_RandomProps;
            }
            if (data != null && data.Refining_Props != null)
            {
                goodsData.Refining_Props = data.Refining_Props;
            }
            goodsData.Forge_Star = data.forge_star;
            if (data != null && data.fulingPorps != null)
            {
                goodsData.SurfaceFuLing = data.fulingPorps;
            }
            if (data != null && data.Epigraph_JinJieProps != null)
            {
                goodsData.Epigraph_JinJieProps = data.Epigraph_JinJieProps;
            }

            // The site selects the container. Site 0 is the bag, and the other listed sites go to
            // their own stores. An unlisted site stores nothing but still reaches the config check
            // and the tips below.
            if (data.site == 0)
            {
                // Checked by template goodsID before AddGoodsData, because after the add the
                // lookup would always find the new item. For example, a first potion of its kind
                // yields true, and a second stack yields false.
                bool isFirstGoods = false;
                if (GoodsManager.GetGoodsDataByID(data.goodsID) == null)
                    isFirstGoods = true;
                // The item must be in GoodsManager before ProcessFirstGoods, which looks it up
                // again by dbID.
                GoodsManager.AddGoodsData(goodsData, true);
                PetDataController.OnGetPet(goodsData.GoodsID);
                PetDataController.HandlerPet(goodsData, true);
                SetMainUIShunHuiYaoPing();
                // Only packets with newHint > 0 show the floating text and the new-goods
                // animation.
                if (data.newHint > 0)
                {
                    int count = data.goodsNum;
                    //新物品红色提示
                    Super.HintNewGoodsText(goodsData, count);
                    ProcessNewGoodsAnimation(data.goodsID);
                }

                // The backpack view is updated only if its window instance exists; the data store
                // is already updated either way.
                CommonBackPackUILogic backpackLogic = null;
                backpackLogic = CommonBackPackUILogic.CommonBackInstance;
                if (backpackLogic != null)
                {
                    backpackLogic.AddBackpackGoods(goodsData);
                }

                RefreshChildWindowsGoodsCount();
                // Passes dbID so ProcessFirstGoods can fetch the stored object that was just
                // added.
                ProcessFirstGoods(dbID, data.goodsID, isFirstGoods);

                //宠物升星的红点
                ActivityTipManager.PetStarTip();
                //宠物图鉴的红点
                ActivityTipManager.PetTuJianTip();
                //宠物草尾蛋
                ActivityTipManager.PetCaoWeiTip();
                //翅膀进阶红点
                ActivityTipManager.ChiBangUpTip();
                //灵玉红点检测
                LingYuManager.DetectionLingYuRedPoint();
                //龙神友情提示（判断是否有珍玩都没有可合成的，有就会提示）
                ZhuLingUILogic.SetAvtivityTips();

                //神格觉醒红点
                ShenGeJueXingManager.RefreshShenGeJueXingRedPoint();
                //外观进阶红点
                ActivityTipManager.WaiGuanUpTip();
                //外观幻化红点
                ActivityTipManager.WaiGuanClothesTip();
                //外观进阶界面收到刷新
                WaiGuanQiangHuaUILogic waiGuanQiangHuaUILogic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Fashion_QiangHua) as WaiGuanQiangHuaUILogic;
                // The fashion upgrade window refreshes its red points only while it is open.
                if (waiGuanQiangHuaUILogic != null && waiGuanQiangHuaUILogic.isOpen())
                {
                    waiGuanQiangHuaUILogic.OnAddGoodsRefreshRedPoint();
                }

                // Clears the potion hints if the new item is one of the configured potion IDs.
                ChackYaoPin(data);

                //宝石Add
                ActivityTipManager.SetActivityTipItemActive(ActivityTipType.BaoShiEquipTip,BaoShiEquipUILogic.CanEquipBaoShi(BaoShiEquipType.None));

                ActivityTipManager.ZhuiJia();
                ActivityTipManager.CheckJingLianHongDian();

                //检测值更新，满了就变醒目,没满就不醒目
                ActivityTipManager.SetActivityTipItemActive(ActivityTipType.BagTip, GoodsManager.IsBagFull());
            }
            else if (data.site == -1000)
            {
                // Portable-bag items get the red hint text but not the animation or the backpack
                // refresh.
                Global.AddPortableGoodsData(goodsData);//添加便携包数据
                if (data.newHint > 0)
                {
                    int count = data.goodsNum;
                    //新物品红色提示
                    Super.HintNewGoodsText(goodsData, count);
                }
            }
            else if (data.site == 2000) //金
            {
                // Gold-bag items are only stored; no hint text is shown.
                Global.AddJinDanGoodsData(goodsData);//添加金袋数据
                if (data.newHint > 0)
                {
                    int count = data.goodsNum;
                }
            }
            else if (data.site == 3000) //元素
            {
                // Element items are stored and also pushed onto the temporary queue noted below.
                Global.AddYuansuGoodsData(goodsData);//添加元素数据
                if (data.newHint > 0)
                {
                    int count = data.goodsNum;
                }
                Global.PushGoodsDataToTempQueue(goodsData);//装备数据队列
            }
            else if(data.site == 4000) //宠物
            {
                // Pet items are stored and may be auto-equipped at once through PetDataController.
                Global.AddJingLingGoodsData(goodsData);//添加精灵数据
                PetDataController.AutoEquipPet(goodsData);
                if (data.newHint > 0)
                {
                    int count = data.goodsNum;
                }

                PetHeChengSuccessUI petHeChengSuccessUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindow_JingLin_HeCheng) as PetHeChengSuccessUI;
                // The success window opens only if it exists, is not already open, and
                // NewDragonUILogic is not open. It opens at depth 50013.
                if (petHeChengSuccessUI != null && !petHeChengSuccessUI.isOpen() && !NewDragonUILogic.IsOpen())
                {
                    petHeChengSuccessUI.petInfo = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
                    petHeChengSuccessUI.WindowDepth = 50013;
                    petHeChengSuccessUI.Open();

                    GFyingImageExUILogic fyingUI = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GFyingImage) as GFyingImageExUILogic;
                    // The panel object is hidden while the GFyingImage window is open and not
                    // hidden; otherwise it is shown.
                    if (fyingUI != null && fyingUI.isOpen() && !fyingUI.isHide)
                        petHeChengSuccessUI.aTmUIPanel.gameObject.SetActive(false);
                    else
                        petHeChengSuccessUI.aTmUIPanel.gameObject.SetActive(true);
                }

                //捡到宠物后宠物红点
                ActivityTipManager.PetTip();
            }
            else if (data.site == 6000) // 获取时装
            {
                // Fashion items play the goods sound and show localized floating text only when
                // newHint > 0; the buff below is added in all cases.
                if (data.newHint > 0)
                {
                    //播声音
                    Super.PlayGoodsSound(goodsData.GoodsID);
                    //飘字
                    string goodsName = UIHelper.FormatGoodsName(goodsData);
                    string str = string.Format(TMLocalization.Get("STR_JIHUOCHENGHAO149"), goodsName);
                    Super.HintMainText(str);
                }

                // Runs whether or not newHint is set.
                UIGlobal.AddFashionBuff(goodsData);
            }
            else if (data.site == 8000)  //获取宝石
            {
                // Gem items follow the same hint pattern as fashion items before being stored in
                // the gem bag.
                if (data.newHint > 0)
                {
                    //播声音
                    Super.PlayGoodsSound(goodsData.GoodsID);
                    //飘字 
                    string goodsName = UIHelper.FormatGoodsName(goodsData);
                    string str = String.Format(TMLocalization.Get("STR_HUODEBAOSHI4194"), goodsName);
                    Super.HintMainText(str);
                }

                Global.AddBaoShiBaoGuoData(goodsData);
            }
 
            // Only bag items whose category lies in 263–271 or 275–280 collect tips for tabs 13,
            // 16 and 17. For example, category 270 refreshes them and category 273 does not.
            GoodVO goodsVO = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
            if (goodsVO != null)
            {
                Dictionary<Int32, bool> list = null;
                if (data.site == 0)
                {
                    if ((goodsVO.Categoriy >= 263 && goodsVO.Categoriy <= 271) ||
                        (goodsVO.Categoriy >= 275 && goodsVO.Categoriy <= 280))
                    { 
                        ActivityTabData.GetListTips(ref list, 13);
                        ActivityTabData.GetListTips(ref list, 16);
                        ActivityTabData.GetListTips(ref list, 17);
                    }
                }

                // The list stays null when no category matched, so RefreshTips is not called.
                if (list != null)
                {
                    ActivityTabData.RefreshTips(list);
                    list = null;
                }
            }


             // Runs for every site that passed the early role and id checks.
             ActivityTipManager.SetActivityTipItemActive(ActivityTipType.BaoGuoTip,GoodsManager.haveFruit());
             ActivityTipManager.QiangHuaTip();
      
    }

    /// <summary>
    /// Reacts to a newly added goods item in three steps. It first handles the Blood Castle token
    /// task. It then records the goods ID and shows the obtain-goods help. Last, it opens the
    /// achieve hint window when the item improves the equipped stat value or is an
    /// occupation-listed item.
    /// </summary>
    protected void ProcessFirstGoods(long dbID, int goodsID, bool firstGoods)
    {
        int ticks0 = U3DUtils.GetTimer();

        // In the Blood Castle scene, goods IDs 10000–10002 count toward task type 6 with value 1.
        if ((Global.GetMapSceneUIClass(-1) == SceneUIClasses.BloodCastle)
            && ((goodsID == 10000) || (goodsID == 10001) || (goodsID == 10002)))
        {
            // The save data is created on demand so the following assignments always have a
            // target.
            if (YongZheTaskLogic.saveData == null)
                YongZheTaskLogic.saveData = new YongZheTaskSaveData();
            YongZheTaskLogic.saveData.value = 1;
            YongZheTaskLogic.saveData.type = 6; //收集血色令牌计数
            YongZheTaskLogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_YongZheTask) as YongZheTaskLogic;
            // The task window is told about the change only while it is open; otherwise only
            // saveData keeps the value.
            if ((logic != null) && logic.isOpen())
                logic.HandleSceneTaskStatus(6, 1, 0, string.Empty);
        }
        // Appended on every call.
        Global.Data.FirstNewGoodsIDList.Add(goodsID);
        ShowSystemHelpWindow(SystemHelpType.ObtainGoods);

        // Looked up by database id, so this relies on the caller having already stored the item.
        GoodsData goodsdata = GoodsManager.GetGoodsDataByDbID(dbID);

        int nCategoriy = GoodVOLogic.GetCategoriyByGoodsID(goodsdata.GoodsID);
        // Categories 0–33 that the role can use go through the stat comparison; all other goods
        // fall to the occupation list below.
        if (nCategoriy >= 0 && nCategoriy <= 33 && GoodsManager.CanUseGoods(goodsdata.GoodsID))
        {
            int iZhanLiAddValue = (int)GoodsManager.SetEquipGoodsZhanLiStat(null, goodsdata, true);
            // Only a positive gain leads to a hint; zero or negative gains do nothing.
            if (iZhanLiAddValue > 0)
            {
                GoodsAchieveHintLogic hintWindow = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GoodsAchieveHint) as GoodsAchieveHintLogic;
                bool bCanUse = GoodsManager.CanUseGoods(goodsdata.GoodsID);
                if (hintWindow != null && (bCanUse))
                {
                    //判断鉴定状态时已经鉴定过的
                    if (goodsdata.nIdentified == 1)
                    {
                         // The window is requested only while the public top UI is not open.
                         if (!hintWindow.isOpen())
                         {
                             PublicTopUILogic publicTopLogic = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
                             if (publicTopLogic != null && publicTopLogic.isOpen())
                             {

                             }
                             else
                             {
                                 DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GoodsAchieveHint);
                             }
                         }

                         // InitData runs only if isOpen reports true at this point, whether the
                         // window was already open or was just requested.
                         if (hintWindow.isOpen())
                         {
                             hintWindow.InitData(goodsdata, GoodsAchieveHintLogic.HintType.EquipForUse, iZhanLiAddValue);
                         }
                    }
                }
            }
        }
        else
        {
            string strEquipGoods = string.Empty;
            // Occupations 0–3 each read their own system parameter. Any other value leaves the
            // string empty and skips the check.
            if (Global.Data.roleData.Occupation == 0)
            {
                // 是剑师
                strEquipGoods = ConfigSystemParam.GetSystemParamByName("JianShiGoodsID");
            }
            else if (Global.Data.roleData.Occupation == 2)
            {
                // 是弓箭手
                strEquipGoods = ConfigSystemParam.GetSystemParamByName("GongJianShouGoodsID");
            }
            else if (Global.Data.roleData.Occupation == 1)
            {
                // 是法师
                strEquipGoods = ConfigSystemParam.GetSystemParamByName("FaShiGoodsID");
            }
            else if (Global.Data.roleData.Occupation == 3)
            {
                // 是圣导师
                strEquipGoods = ConfigSystemParam.GetSystemParamByName("ShengDaoShiGoodsID");
            }

            if (!string.IsNullOrEmpty(strEquipGoods))
            {
                strEquipGoods = strEquipGoods.Trim();
                // Wrapping the list in commas turns the search into a whole-ID match. For example,
                // "101,1015" becomes ",101,1015,", so goods 101 matches ",101," and goods 10 does
                // not match ",10,". Entries must be separated by bare commas for this to work,
                // since Trim only strips the ends.
                strEquipGoods = "," + strEquipGoods + ",";
                // 比较
                if (strEquipGoods.IndexOf(string.Format(",{0},", goodsID)) != -1)
                {
                    GoodsAchieveHintLogic achieveHintWindow = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GoodsAchieveHint) as GoodsAchieveHintLogic;
                    bool bCanUse = GoodsManager.CanUseGoods(goodsID);
                    if (achieveHintWindow != null)
                    {
                        if ((bCanUse))
                        {
                             // Same request-then-check order as the equipment hint above.
                             if (!achieveHintWindow.isOpen())
                             {
                                 PublicTopUILogic publicTopLogic = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
                                 if (publicTopLogic != null && publicTopLogic.isOpen())
                                 {

                                 }
                                 else
                                 {
                                     DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GoodsAchieveHint);
                                 }

                             }

                             if (achieveHintWindow.isOpen())
                             {
                                 // This branch uses the GoodForUse hint with a stat gain of 0.
                                 achieveHintWindow.InitData(goodsdata, GoodsAchieveHintLogic.HintType.GoodForUse, 0);
                             }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies a use result to whichever container holds the database id. The containers are tried
    /// in order: bag, gold bag, pet list, then hatching storage, and the first hit wins. A positive
    /// count sets the new stack size; zero or less removes the item.
    /// </summary>
    private void USEGOODSRespond(MUSocketConnectEventArgs e)
    {
        SC_SprUseGoods data = e.objectData as SC_SprUseGoods;
        // A payload of the wrong type is reported and the reply is dropped.
        if (!AssertNetworkException(data != null, e.CmdID))
            return;
        GoodsData goods_in_bag = null;
        int error = data.Error;
        long db_id = data.DbId;
        int count = data.Cnt;
        // A negative error means the use failed, and nothing is changed.
        if (error >= 0)
        {
            goods_in_bag = GoodsManager.GetGoodsDataByDbID(db_id);
            if(goods_in_bag != null)
            {
                GameSecRoundEndFlowLogHpMp.SafeLogUseGood(goods_in_bag.GoodsID);
                //处理道具包内的物品
                if (count > 0)
                {
                    goods_in_bag.GCount = count;
                }
                else
                {
                    // A worn item is marked unworn before its removal.
                    if (goods_in_bag.Using > 0)
                        goods_in_bag.Using = 0;
                    goods_in_bag.GCount = 0;
                    GoodsManager.RemoveGoodsData(goods_in_bag);
                }

                // The cooldown starts even when the last unit was consumed.
                GoodsManager.AddGoodsCoolDown(goods_in_bag.GoodsID);

                CommonBackPackUILogic backpackLogic = null;
                backpackLogic = CommonBackPackUILogic.CommonBackInstance;
                if (backpackLogic != null)
                {
                    // The view keeps the item only if units remain and it still sits in the bag;
                    // otherwise it is removed from the view.
                    if (goods_in_bag.GCount > 0 && goods_in_bag.Site == 0)
                        backpackLogic.UpdataBackpackGoods(goods_in_bag);
                    else
                        backpackLogic.RemoveBackpackGoods(goods_in_bag);
                }

                GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(goods_in_bag.GoodsID);
                // The success text shows only while the backpack is open, and not for IDs 6610,
                // 6611 or 6100.
                if (backpackLogic != null && backpackLogic.isOpen() && goodVO != null && (goodVO.ID != 6610) && (goodVO.ID != 6611) && (goodVO.ID != 6100))
                {
                    Super.HintMainText(string.Format(TMLocalization.Get("STR_SHIYONGCHENGGONG4195"), goodVO.Title));
                }


                // Goods 1015 always shows the success text. If the main UI is open, it also resets
                // the mask to full and starts its refresh timer from real time since startup.
                if (goods_in_bag.GoodsID == 1015)
                {
                    Super.HintMainText(string.Format(TMLocalization.Get("STR_SHIYONGCHENGGONG4195"), goodVO.Title));//瞬秒使用成功
                    MainUILogic mainuilogic = GameUIFrameLogic.GetInstance().m_MainUILogic;
                    if (mainuilogic != null && mainuilogic.isOpen())
                    {
                        mainuilogic.m_MaskImage.fillAmount = 1;
                        mainuilogic.CanRefresh = true;
                        mainuilogic.StartRefreshShunHui = Time.realtimeSinceStartup;
                    }
                }

                // A missing config row or an empty sound plays nothing.
                string str1 = (goodVO == null) ? string.Empty : goodVO.Sound;
                if (!string.IsNullOrEmpty(str1))
                    TMTools.PlaySoundAudio(str1);

                //检测值更新，满了就变醒目,没满就不醒目
                ActivityTipManager.SetActivityTipItemActive(ActivityTipType.BagTip, GoodsManager.IsBagFull());

                ActivityTipManager.SetActivityTipItemActive(ActivityTipType.BaoGuoTip,GoodsManager.haveFruit());//有道具且可用（可吃），就会红点

                //翅膀进阶红点
                ActivityTipManager.ChiBangUpTip();
                //灵玉红点检测
                LingYuManager.DetectionLingYuRedPoint();
                //龙神友情提示（判断是否有珍玩都没有可合成的，有就会提示）
                ZhuLingUILogic.SetAvtivityTips();

                //神格觉醒红点
                ShenGeJueXingManager.RefreshShenGeJueXingRedPoint();
                //外观进阶红点
                ActivityTipManager.WaiGuanUpTip();
                //外观幻化红点
                ActivityTipManager.WaiGuanClothesTip();
                //强化面板刷新
                ActivityTipManager.QiangHuaTip();
                //宝石红点刷新
                ActivityTipManager.SetActivityTipItemActive(ActivityTipType.BaoShiEquipTip,BaoShiEquipUILogic.CanEquipBaoShi(BaoShiEquipType.None));
                //装备打造精炼红点刷新
                ActivityTipManager.CheckJingLianHongDian();
                //装备打造追加红点刷新
                ActivityTipManager.ZhuiJia();
                ActivityTipManager.PetStarTip();
                ActivityTipManager.PetTuJianTip();


                #region 更新道具包检测提示
                {
                    MainUILogic.CheckBackpackHint();
                }
                #endregion

                // 刷新选择效果
                TouXianUILogic.OnBackPackDataChange();

                // 刷新食品小红点
                ShiPinManager.CheckAndShowRedPoint();

                // The role window refreshes only while it is open, passing the used goods ID.
                RoleUILogic logic = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_RoleUI) as RoleUILogic;
                if (logic != null && logic.isOpen())
                {
                    logic.RefreshUI(RefreshUIBecause.UseGood, goods_in_bag.GoodsID);
                }

                // Re-evaluated here because using the last 1015 may remove the only copy.
                SetMainUIShunHuiYaoPing();//刷新瞬间回血药按钮
            }
            else
            {
                // Gold-bag items update their count or are removed from both the store and the
                // BaoZang view.
                goods_in_bag = Global.GetJinDanGoodsDataByDbID(db_id);
                if (goods_in_bag != null)//金袋内的物品
                {
                    if (count > 0)
                    {
                        goods_in_bag.GCount = count;

                        BaoZangLogic.RefreshBaoZangGoods();
                    }
                    else
                    {
                        goods_in_bag.GCount = 0;
                        Global.RemoveJinDanGoodsData(goods_in_bag);
                        BaoZangLogic.RemoveGoods(goods_in_bag);
                    }
                }
                else
                {
                    // Pets are searched in Global.Data.allPet; a zero count removes the pet
                    // through PetDataController.
                    goods_in_bag = PetDataController.GetPetDataByListAndDBID(Global.Data.allPet, db_id);
                    if (goods_in_bag != null)//宠物
                    {
                        if (count > 0)
                            goods_in_bag.GCount = count;
                        else
                        {
                            goods_in_bag.GCount = 0;
                            PetDataController.RemovePet(goods_in_bag);
                        }
                    }
                    else
                    {
                        // Hatching-storage items follow the same update-or-remove pattern with the
                        // ZhongShenCangKu view.
                        goods_in_bag = Global.GetZhongShenCangKuByDbID(db_id);
                        if (goods_in_bag != null)//孵化仓库
                        {
                            if (count > 0)
                            {
                                goods_in_bag.GCount = count;

                                ZhongShenCangKuLogic.RefreshBaoZangGoods();
                            }
                            else
                            {
                                goods_in_bag.GCount = 0;
                                Global.RemoveZhongShenGoodsData(goods_in_bag);
                                ZhongShenCangKuLogic.RemoveGoods(goods_in_bag);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 设置瞬间回血按钮是否可见
    /// </summary>
    public void SetMainUIShunHuiYaoPing()
    {
        // Hides the icon first and shows it only when the main UI is open and
        // roleData.GoodsDataList holds goods 1015. A missing main UI leaves it untouched, and a
        // missing role data or list leaves it hidden.
        MainUILogic logic = GameUIFrameLogic.GetInstance().m_MainUILogic;
        if (logic == null)
        {
            return;
        }
        logic.SetShunHuiYaoPingIcon(false);
        if (logic.isOpen() && Global.Data != null && Global.Data.roleData != null && Global.Data.roleData.GoodsDataList != null)
        {
            // Stops at the first 1015 found, since a single copy is enough to show the icon.
            for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
            {
                if (Global.Data.roleData.GoodsDataList[i] != null && Global.Data.roleData.GoodsDataList[i].GoodsID == 1015)
                {
                    logic.SetShunHuiYaoPingIcon(true);
                    break;
                }
            }
        }
    }
    private void HUIZHANGEXCHANGERespond(MUSocketConnectEventArgs e)
    {
        // Requires exactly four fields, or the reply is reported and dropped; each field must
        // parse as an integer, or Convert.ToInt32 throws.
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;
        int roleID = Convert.ToInt32(e.fields[0]);
        int old_huizhang = Convert.ToInt32(e.fields[1]);
        int new_huizhang = Convert.ToInt32(e.fields[2]);
        int danli_count = Convert.ToInt32(e.fields[3]);
    }
    /// <summary>
    /// Applies a merge result to two stacks, the database ids in fields 2 and 6 with new counts in
    /// fields 4 and 8. A negative err or a site other than 0 or -1000 changes nothing.
    /// </summary>
    private void MERGE_GOODSRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length == 9, e.fields.Length, (TCPGameServerCmds)e.CmdID))
            return;
        int err = Convert.ToInt32(e.fields[0]);
        int client = Convert.ToInt32(e.fields[1]);
        long db_c = Convert.ToInt64(e.fields[2]);
        int Site = Convert.ToInt32(e.fields[3]);
        int c_Cnt = Convert.ToInt32(e.fields[4]);
        int Goodid = Convert.ToInt32(e.fields[5]);
        long db_s = Convert.ToInt64(e.fields[6]);
        int s_Site = Convert.ToInt32(e.fields[7]);
        int s_Cnt = Convert.ToInt32(e.fields[8]);

        GoodsData goodsData = null;

        if (err >= 0)
        {
            // In the bag, each stack takes its new count or is removed at zero or less, and the
            // backpack view follows.
            if (Site == 0)                           // 背包
            {
                goodsData = GoodsManager.GetGoodsDataByDbID(db_c);
                if (goodsData != null)
                {
                    if (c_Cnt > 0)
                        goodsData.GCount = c_Cnt;
                    else
                    {
                        goodsData.GCount = 0;
                        GoodsManager.RemoveGoodsData(goodsData);
                    }
                    if (CommonBackPackUILogic.CommonBackInstance != null)
                    {
                        if (goodsData.GCount > 0)
                            CommonBackPackUILogic.CommonBackInstance.UpdataBackpackGoods(goodsData);
                        else
                            CommonBackPackUILogic.CommonBackInstance.RemoveBackpackGoods(goodsData);
                    }
                }
                // The second stack is handled after the first, with the same rules.
                goodsData = GoodsManager.GetGoodsDataByDbID(db_s);
                if (goodsData != null)
                {
                    if (s_Cnt > 0)
                        goodsData.GCount = s_Cnt;
                    else
                    {
                        goodsData.GCount = 0;
                        GoodsManager.RemoveGoodsData(goodsData);
                    }
                    if (CommonBackPackUILogic.CommonBackInstance != null)
                    {
                        if (goodsData.GCount > 0)
                            CommonBackPackUILogic.CommonBackInstance.UpdataBackpackGoods(goodsData);
                        else
                            CommonBackPackUILogic.CommonBackInstance.RemoveBackpackGoods(goodsData);
                    }
                }
            }
            else if (Site == -1000)                           // 随身包裹
            {
                // In the portable bag, a zero count removes the item from the store and from
                // CangKuUILogic; positive counts update only the data.
                goodsData = Global.GetPortableGoodsDataByDbID(db_c);
                if (goodsData != null)
                {
                    if (c_Cnt > 0)
                        goodsData.GCount = c_Cnt;
                    else
                    {
                        goodsData.GCount = 0;
                        Global.RemovePortableGoodsData(goodsData);
                        CangKuUILogic.RemoveGoods(goodsData);
                    }
                }
                // The second portable stack follows the same rules as the first.
                goodsData = Global.GetPortableGoodsDataByDbID(db_s);
                if (goodsData != null)
                {
                    if (s_Cnt > 0)
                        goodsData.GCount = s_Cnt;
                    else
                    {
                        goodsData.GCount = 0;
                        Global.RemovePortableGoodsData(goodsData);
                        CangKuUILogic.RemoveGoods(goodsData);
                    }
                }
            }
        }
    }
}
