/*
 * Handles equip inheritance, equipping and unequipping, item-use buffer checks, the sale lists,
 * item cooldowns and a few display lookups for GoodsManager. HandleChuanChen reads the shared
 * static msgLogicParent and checks it with CanChuanCheng and CanGemChuanCheng. It then sends
 * SpriteDoEquipInherit and either equips at once or defers HandleEquip/HandleMountEquip to the
 * inherit callback or a confirmation box. HandleMountEquipChuanCheng works out which growths a
 * worn mount item can pass on and stores them through SetChuanCheng for that flow. Cooldowns live
 * in GoodsCoolDownDict, keyed by goods ID, with start and length on the same scale as
 * Global.GetFangZhiJiaSuTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Server;
using Server.Data;
using Server.Tools;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Common;

using AldaRix.GameFramework.Logic;
using System.Text;
using AldaRix.UIEngine;
using AldaRix.GameEngine;
public partial class GoodsManager
{
    /// <summary>
    /// Runs the inherit-then-equip step for the pending state in msgLogicParent. gd is the worn
    /// item whose growth is sent, and loadGd is the item to put on. Nothing happens unless loadGd
    /// is found by its database ID and CanChuanCheng passes.
    /// </summary>
    static void HandleChuanChen()
    {
        // Both the state and the item to wear are required; without them there is nothing to
        // equip, so the method returns silently.
        if (msgLogicParent == null || msgLogicParent.loadGd == null)
        {
            return;
        }
        // The lookup by database ID must find loadGd; a null result skips the inherit and the
        // equip alike.
        GoodsData leftGoodsData = GetGoodsDataByDbID(msgLogicParent.loadGd.Id);
        // directWear starts true so that, when no inherit is requested (type None or a null gd),
        // the equip block at the end still runs at once. Each branch below sets it false when
        // equipping must wait for a callback or the user.
        bool directWear = true;
        if (leftGoodsData != null && CanChuanCheng(msgLogicParent))
        {
            if (msgLogicParent.chuanChenType != Inherit_Type.None && msgLogicParent.gd != null && msgLogicParent.loadGd != null)
            {
                // The gem check is given the number of items about to be taken off, or zero when
                // curUnloadDataList is null.
                bool canGemChuanCheng = CanGemChuanCheng(msgLogicParent.gd, msgLogicParent.loadGd, msgLogicParent.curUnloadDataList != null? msgLogicParent.curUnloadDataList.Count:0);
                if (canGemChuanCheng)
                {
                    // When CanDirectWear allows it, the inherit is sent without a callback and the
                    // bottom block equips right away. Otherwise the equip is placed in the
                    // callback passed to SpriteDoEquipInherit, so the new item is put on only when
                    // that callback runs.
                    directWear = CanDirectWear(msgLogicParent.gd, msgLogicParent.loadGd, msgLogicParent.chuanChenType);
                    if (directWear)
                    {
						GameInstance.Game.SpriteDoEquipInherit(msgLogicParent.gd.Id, msgLogicParent.loadGd.Id, msgLogicParent.RadioIndex, (int)msgLogicParent.chuanChenType);
                    }
                    else
                    {
                        GameInstance.Game.SpriteDoEquipInherit(msgLogicParent.gd.Id, msgLogicParent.loadGd.Id, msgLogicParent.RadioIndex, (int)msgLogicParent.chuanChenType, () => 
                        {
                            if (msgLogicParent.isMountChuanCheng)
                            {
                                HandleMountEquip(msgLogicParent.loadGd, msgLogicParent.gd);
                            }
                            else
                            {
                                HandleEquip(msgLogicParent.loadGd, msgLogicParent.curUnloadDataList);
                            }
                        });
                    }
                }
                else
                {
                    // If the gem check fails, a message box is shown and nothing is equipped now.
                    // The confirm handler repeats the direct-wear decision. Its direct branch
                    // equips by itself straight after sending, because the bottom block has
                    // already been skipped by the time the user answers.
                    directWear = false;
                    DalbeNo.MessageBox(TMLocalization.Get("STR_BUFENBAOSHIYINTIAO2150"), delegate(GameObject s4)
                    {
                        directWear = CanDirectWear(msgLogicParent.gd, msgLogicParent.loadGd, msgLogicParent.chuanChenType);
                        if (directWear)
                        {
                            GameInstance.Game.SpriteDoEquipInherit(msgLogicParent.gd.Id, msgLogicParent.loadGd.Id, msgLogicParent.RadioIndex, (int)msgLogicParent.chuanChenType);
                            if (msgLogicParent.isMountChuanCheng)
                            {
                                HandleMountEquip(msgLogicParent.loadGd, msgLogicParent.gd);
                            }
                            else
                            {
                                HandleEquip(msgLogicParent.loadGd, msgLogicParent.curUnloadDataList);
                            }
                        }
                        else
                        {
                            GameInstance.Game.SpriteDoEquipInherit(msgLogicParent.gd.Id, msgLogicParent.loadGd.Id, msgLogicParent.RadioIndex, (int)msgLogicParent.chuanChenType, () => 
                            {
                                if (msgLogicParent.isMountChuanCheng)
                                {
                                    HandleMountEquip(msgLogicParent.loadGd, msgLogicParent.gd);
                                }
                                else
                                {
                                    HandleEquip(msgLogicParent.loadGd, msgLogicParent.curUnloadDataList);
                                }
                            });
                        }
                    });
                }
            }
            // Reached with directWear true only when no inherit was requested or the inherit was
            // sent without a callback. Mount items go through the mount take/put command, all
            // others through HandleEquip with the planned unload list.
            if (directWear)
            {
                if (msgLogicParent.isMountChuanCheng)
                {
                    HandleMountEquip(msgLogicParent.loadGd, msgLogicParent.gd);
                }
                else
                {
                    HandleEquip(msgLogicParent.loadGd, msgLogicParent.curUnloadDataList);
                }
            }
        }
    }
    /// <summary>
    /// 是否能直接穿戴
    /// </summary>
    /// <param name="leftGoodsData"></param>
    /// <param name="rightGoodsData"></param>
    /// <param name="chuanChengType"></param>
    /// <returns></returns>
    static bool CanDirectWear(GoodsData leftGoodsData, GoodsData rightGoodsData, Inherit_Type chuanChengType)
    {
        // A missing item on either side, or an inherit type of None, Gem or 0, never blocks
        // wearing.
        if (leftGoodsData == null || rightGoodsData == null)
        {
            return true;
        }
        if (chuanChengType == Inherit_Type.None ||
            chuanChengType == Inherit_Type.Gem ||
            chuanChengType == 0)
        {
            return true;
        }

        // For other types, the right item's GoodsQuality selects one entry of the comma-separated
        // ZhuiJiaQuality_LevelMax parameter. For example, with "10,20,30" and quality 1, the cap
        // is 20.
        GoodVO rightGoodVO = ConfigVO<GoodVO>.Instance.GetData(rightGoodsData.GoodsID);
        string zhuiJiaQuality_LevelMax = ConfigSystemParam.GetSystemParamByName("ZhuiJiaQuality_LevelMax", true);
        int zhuiJiaLevelMax = Convert.ToInt32(zhuiJiaQuality_LevelMax.Split(',')[rightGoodVO.GoodsQuality]);

        // Wearing may go straight ahead only when the left item's AppendPropLev is at or below
        // that cap and IsJingLianYiChu reports false for the pair. For example, AppendPropLev 25
        // against a cap of 20 returns false, so the caller waits for the inherit callback before
        // equipping.
        bool jingLianLeft = IsJingLianYiChu(leftGoodsData, rightGoodsData);
        return leftGoodsData.AppendPropLev <= zhuiJiaLevelMax && !jingLianLeft;
    }
    /// <summary>
    /// 能否传承
    /// </summary>
    /// <param name="msgLogic"></param>
    /// <returns></returns>
    static bool CanChuanCheng(MsgBoxUILogic msgLogic)
    {
        // A null state cannot inherit. gd must be worn: Using 0 shows a hint and returns false.
        if (msgLogic == null)
        {
            return false;
        }
        if (msgLogic.gd.Using == 0)
        {
			Super.HintMainText(TMLocalization.Get("STR_BEICHUANCHENGDEZHUANGBEI79"), 0);
            return false;
        }
        List<GoodsData> gdUsedList = null;
        // Collects what is equipped in the target slot. Mount equipment is looked up by category.
        // Categories 11 to 24 go through FindWuQi with the new item's ActionType (-1 when its
        // config is missing) and hand type. Anything else goes through FindEquip.
        GoodVO loadGoodsVO = ConfigVO<GoodVO>.Instance.GetData(msgLogic.loadGd.GoodsID);
        if (msgLogic.isMountChuanCheng)
        {
            gdUsedList = Super.FindMountEquip(msgLogic.category);
        }
        else
        {
            if (msgLogic.category >= 11 && msgLogic.category <= 24)
            {
                gdUsedList = Super.FindWuQi(msgLogic.category, loadGoodsVO == null ? -1 : loadGoodsVO.ActionType, msgLogic.handType);
            }
            else
            {
                gdUsedList = Super.FindEquip(msgLogic.category);
            }
        }
        // Only entries with Using == 1 count as worn; these are the items the new one would
        // replace.
        List<GoodsData> gdUnLoadList = new List<GoodsData>();
        for (int i = 0; i < gdUsedList.Count; i++)
        {
            if (gdUsedList[i] != null && gdUsedList[i].Using == 1)
            {
                gdUnLoadList.Add(gdUsedList[i]);
            }
        }
        // The mount or non-mount branch is chosen from msgLogicParent.isMountChuanCheng, while the
        // lists come from the msgLogic argument.
        if (!msgLogicParent.isMountChuanCheng)
        {
            // With no planned unload list the check still passes; if something is worn in the
            // slot, a hint is shown first.
            if (msgLogic.curUnloadDataList == null || msgLogic.curUnloadDataList.Count <= 0)
            {
                if (gdUnLoadList != null && gdUnLoadList.Count > 0)
                {
                    Super.HintMainText(TMLocalization.Get("STR_YAOCHUANDAIDEZHUANGBEI2154"), 0);
                }
            }
            else
            {
                // With a planned unload list, every worn item must appear in it by Id. An empty
                // worn list, or any worn item missing from the list, returns false. For example,
                // worn {A, B} against list {A} fails on B.
                if (gdUnLoadList == null || gdUnLoadList.Count <= 0)
                {
                    return false;
                }
                GoodsData gdTmp = null;
                for (int k = 0; k < gdUnLoadList.Count; k++)
                {
                    gdTmp = msgLogic.curUnloadDataList.Find(x => { return x.Id == gdUnLoadList[k].Id; });
                    if (gdTmp == null)
                    {
                        return false;
                    }
                }
            }
        }
        else
        {
            // For mounts, the first worn item of the category must be msgLogicParent.gd itself.
            // When nothing is worn, or it is a different item, the result is false.
            if (gdUnLoadList == null || gdUnLoadList.Count <= 0)
            {
                return false;
            }
            return msgLogicParent.gd != null && msgLogicParent.gd.Id == gdUnLoadList[0].Id;
        }
        return true;
    }
    /// <summary>
    /// Decides whether putting loadData on a mount can take growth from the worn curData. curData
    /// must be worn, loadData must not be, and both configs must exist with the same Categoriy. The
    /// ChuanChen function must also be opened. On success the state is stored through SetChuanCheng
    /// and true is returned; any miss returns false.
    /// </summary>
    public static bool HandleMountEquipChuanCheng(GoodsData curData, GoodsData loadData)
    {
        if (curData == null || loadData == null)
        {
            return false;
        }
        if (curData.Using == 0 || loadData.Using == 1)
        {
            return false;
        }
        GoodVO curGoodVO = ConfigVO<GoodVO>.Instance.GetData(curData.GoodsID);
        GoodVO loadGoodVO = ConfigVO<GoodVO>.Instance.GetData(loadData.GoodsID);
        if (curGoodVO == null || loadGoodVO == null || curGoodVO.Categoriy != loadGoodVO.Categoriy)
        {
            return false;
        }
        if (GongnengYugaoMgr.IsGongNengOpened(GongNengIDs.ChuanChen, false))
        {
            if (curData != null)
            {
                // Each flag marks a growth the worn item has beyond the new one: a higher forge
                // level, a higher append level, refine properties (which also need the same
                // ActionType), any gems held, or a higher awake level.
                List<GoodsData> hasBaoShi = HasGem(curData);
                bool canLevelUp = curData.Forge_level > loadData.Forge_level;
                bool canAppendPropertyLevelUp = curData.AppendPropLev > loadData.AppendPropLev;
                bool hasJingLianPro = HasJingLianProperty(curData) && curGoodVO.Categoriy == loadGoodVO.Categoriy && curGoodVO.ActionType == loadGoodVO.ActionType;
                bool hashasBaoShi = hasBaoShi != null && hasBaoShi.Count > 0;
                bool hasJueXing = curData.EquipAwakeLevel > loadData.EquipAwakeLevel;

                // EquipJueXingLimit is split on commas. The first part goes into
                // canAwakeLowMaxQuality when there are at least two parts, and the second into
                // canAwakeHighMaxSuitID only when there are three or more. A part that fails to
                // parse leaves its value at 0.
                int canAwakeLowMaxQuality = 0;
                int canAwakeHighMaxSuitID = 0;
                string curConfig = ConfigSystemParam.GetSystemParamByName("EquipJueXingLimit", true);

                if (!string.IsNullOrEmpty(curConfig) && curConfig.Contains(','))
                {
                    string[] str = curConfig.Split(',');
                    if (str != null)
                    {
                        if (str.Length > 2)
                        {
                            int.TryParse(str[1], out canAwakeHighMaxSuitID);
                        }
                        if (str.Length > 1)
                        {
                            int.TryParse(str[0], out canAwakeLowMaxQuality);
                        }
                    }
                }

                // Awake level is not carried when the new item's SuitID is below the first limit
                // value. For example, with "5,8,1" and SuitID 4, hasJueXing is cleared.
                GoodVO goodsVO = ConfigVO<GoodVO>.Instance.GetData(loadData.GoodsID);
                if (goodsVO != null && goodsVO.SuitID < canAwakeLowMaxQuality)
                {
                    hasJueXing = false;
                }

                // The hint text and the inherit type come from the same five flags; an inherit
                // type of None means nothing can be passed on, and the caller gets false.
                string chuanChengStr = ChuanChengHintStr(canLevelUp, canAppendPropertyLevelUp, hasJingLianPro, hashasBaoShi, hasJueXing);
                Inherit_Type inherit = GetInheritType(canLevelUp, canAppendPropertyLevelUp, hasJingLianPro, hashasBaoShi, hasJueXing);
                if (inherit == Inherit_Type.None)
                {
                    return false;
                }
                // SetChuanCheng receives the new item first and the worn item second, with no
                // unload list and the mount flag set to true.
                SetChuanCheng(loadData, curData, null, chuanChengStr, inherit, true);
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Sends CMD_SPR_MOUNTSV2EQUIPTAKE once per item as "Id:flag", where 1 takes off a worn item
    /// and 0 puts on an unworn one. The take-off goes first. An item already in the wanted state
    /// produces no message. For example, a worn unloadData with Id 42 sends "42:1".
    /// </summary>
    public static void HandleMountEquip(GoodsData loadData, GoodsData unloadData)
    {
        if (unloadData != null && unloadData.Using == 1)
        {
            string chuanchenArg = string.Format("{0}:{1}", unloadData.Id, 1);// 1 表示脱下
            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MOUNTSV2EQUIPTAKE, chuanchenArg);
        }
        if (loadData != null && loadData.Using == 0)
        {
            string chuanchenArg = string.Format("{0}:{1}", loadData.Id, 0);
            GameUIFrameLogic.GetInstance().SendMessage(TCPGameServerCmds.CMD_SPR_MOUNTSV2EQUIPTAKE, chuanchenArg);
        }
    }
    /// <summary>
    /// Opens the window only if CanUseGoods allows this item. After DalbeNo.UI, chat calls
    /// SpeakLoud and skills call ShowAoYi with the item ID, each only when that UI reports it is
    /// open.
    /// </summary>
    public static void UseGoodsOpenUI(E_UIWindows_Type winType, GoodVO goodVO)
    {
        if (!CanUseGoods(goodVO.ID))
        {
            return;
        }
        DalbeNo.UI(winType);
        if (winType == E_UIWindows_Type.E_UIWindows_ChatUI)
        {
            if (ChatUILogic.Instance != null && ChatUILogic.Instance.isOpen())
            {
                ChatUILogic.Instance.SpeakLoud();
            }
        }
        else if (winType == E_UIWindows_Type.E_UIWindows_SkillUI)
        {
            if (SkillUILogic.Instance != null && SkillUILogic.Instance.isOpen())
            {
                SkillUILogic.Instance.ShowAoYi(goodVO.ID);
            }
        }
    }
    /// <summary>
    /// Marks the item as not worn locally, sends SpriteModGoods with mode 2, and drops the item
    /// from RoleUsingGoodsDataList. The given bagIndex is applied except for category 6 or HandType
    /// 2 items, which keep their current BagIndex.
    /// </summary>
    static void UnloadEquip(GoodsData data, int bagIndex, int category)
    {
        data.Using = 0;
        int handType = ConfigVO<GoodVO>.Instance.GetData(data.GoodsID).HandType;
        if (category != 6 && handType != 2)
        {
            data.BagIndex = bagIndex;
        }
        GameInstance.Game.SpriteModGoods(2, data.Id, data.GoodsID, data.Using, data.Site, data.GCount, data.BagIndex);
        if (Super.GData.RoleUsingGoodsDataList.ContainsKey(data.Id))
        {
            Super.GData.RoleUsingGoodsDataList.Remove(data.Id);
        }
    }
    static void LoadEquip(GoodsData goodsData, int category, int handType)
    {
        // For category 6 or HandType 2 items, the category is normalised before the bag-index
        // lookup: any of 11 to 24 becomes 11, and 10 becomes 9.
        if (category == 6 || handType == 2)
        {
            if (category >= 11 && category <= 24)
            {
                category = 11;
            }
            if (category == 10)
            {
                category = 9;
            }
        }
        if (goodsData != null)
        {
            // Unless IsForbidFun(359) is true, the gem point total is shown as a hint when it is
            // above zero. The item is then marked worn at the index from FindEquipBagIndex and
            // sent with SpriteModGoods mode 1.
            if (!Global.IsForbidFun(359))
            {
                int res = GetRoleEquipBaoShiStoneTotalPoint(goodsData, true);
                if (res > 0)
                {
                    Super.HintMainText(string.Format(TMLocalization.Get("STR_BAOSHIDIANSHU138"), res), 0);
                }
            }
            int index = Super.FindEquipBagIndex(category, handType);
            goodsData.BagIndex = index;
            goodsData.Using = 1;
            GameInstance.Game.SpriteModGoods(1, goodsData.Id, goodsData.GoodsID, goodsData.Using, goodsData.Site, goodsData.GCount, goodsData.BagIndex);
        }
    }
    /// <summary>
    /// 使用物品
    /// </summary>
    public static void ToUseGoods(GoodsData goodsData, bool needCheck = true, bool isBatchUse = false, Action<bool> action = null)
    {
        // Categories 11 to 24 with nIdentified 0 only get a hint. ToUseGoods1 is still called for
        // every non-null item, with the same arguments.
        if (goodsData != null)
        {
            GoodVO goodVO = ConfigVO<GoodVO>.Instance.GetData(goodsData.GoodsID);
            if (goodVO != null)
            {
                int category = goodVO.Categoriy;
                if (category >= 11 && category <= 24)// 武器
                {
                    if (goodsData.nIdentified == 0)// 未鉴定
                    {
                        Super.HintMainText(TMLocalization.Get("STR_WEIJIANDINGDEZHUANGBEI2155"), 0);
                    }
                }
            }
            ToUseGoods1(goodsData, needCheck, isBatchUse, action);
        }
    }
    /// <summary>
    /// 检查是否存在互斥效果
    /// </summary>
    /// <param name="goodsData"></param>
    /// <returns></returns>
    static bool CheckBuffer(GoodsData goodsData)
    {
        // A negative bound buffer ID means the item has no buffer, and the check passes; buffers
        // 29 and 13 also pass at once.
        int bufferID = Global.GetGoodsBindBufferID(goodsData.GoodsID);
        if (bufferID < 0)
        {
            return true;
        }
        //沉睡因子
        if (bufferID == 29)
        {
            return true;
        }
        bool flag = false;
        //FANGFEIGUIZHU
        if (bufferID == 13)
        {
            return true;
        }
        //符灵之力
        if (bufferID == 48)
        {
            // For buffer 48, an active BufferVal holds two values. val1 is the low 32 bits, and
            // (BufferVal - val1) / 2^32 gives the upper part, which is compared with GoodsID; a
            // match passes. For example, 5 * 2^32 + 7 gives val1 7 and val2 5, which passes for
            // GoodsID 5. A missing or ended buffer also passes.
            Server.Data.BufferData bfData = BuffManager.GetBufferDataByID(bufferID);
            if (bfData == null)
            {
                return true;
            }
            if (BuffManager.IsBufferDataOver(bfData))
            {
                return true;
            }
            int val1 = (int)(bfData.BufferVal & 0xffffffff);
            double val2 = (bfData.BufferVal - val1) / Math.Pow(2, 32);
            if (goodsData.GoodsID == val2)
            {
                return true;
            }
            flag = true;
        }
        List<int> bufferList = new List<int>(){
			46,
			36,
			18,
			1,
		};
        // For a bound ID in this group, the check passes when a buffer from this same goods ID
        // already exists, or when no member of the group is active. Otherwise flag is set.
        int index = bufferList.IndexOf(bufferID);
        if (index >= 0)
        {
            bool flag2 = false;
            if (BuffManager.GetBufferDataByGoodsID(goodsData.GoodsID) != null)
            {
                flag2 = false;
            }
            else
            {
                for (int i = 0; i < bufferList.Count; i++)
                {
                    if (BuffManager.IsBufferExist(bufferList[i]))
                    {
                        flag2 = true;
                    }
                }
            }
            if (!flag2)
            {
                return true;
            }
            flag = true;
        }
        bufferList = new List<int>(){
			24,
			26,
			25,
		};
        // Items bound to 24, 26 or 25 are refused with an error message while buffer 39 exists.
        index = bufferList.IndexOf(bufferID);
        if (index >= 0 && BuffManager.IsBufferExist(39))
        {
            //我太虚弱了！
            GGameInfocs.AddGameInfoMessage(GameInfoTypeIndexes.Hot, ShowGameInfoTypes.ErrAndBox, StringUtil.substitute(TMLocalization.Get("STR_NINYIYONGYOUNUZHAN139")));
            return false;
        }
        return flag || BuffManager.IsBufferExist(bufferID) || true;
    }
    /// <summary>
    /// Returns false when the role already has a buffer with the same BuffID as the item's exp
    /// buffer but a different level. If isNeedShowDialog is set, it also shows a box whose confirm
    /// handler calls ToUseGoods1 with needCheck false. An empty buffer list or an item without an
    /// exp buffer returns true.
    /// </summary>
    static bool CheckExpBuffer(GoodsData goodsData, bool needCheck = true, bool isBatchUse = false, Action<bool> action = null, bool isNeedShowDialog = true)
    {
        if (goodsData == null)
        {
            return true;
        }
        List<BuffData> bufferList = Global.Data.roleData.BuffDataList;
        if (bufferList == null || bufferList.Count <= 0)
        {
            return true;
        }
        BuffInfoVO bfInfo = NewBuffManager.GetExpGoodsBindBufferID(goodsData.GoodsID);
        if (bfInfo == null)
        {
            return true;
        }
        bool flag = false;
        int nBuffUniqueTypeID = bfInfo.ID;
        for (int i = 0; i < bufferList.Count; i++)
        {
            if (bufferList[i] != null)
            {
                // Buffers are compared through BuffID * 1000 + BuffLevel against bfInfo.ID. For
                // example, BuffID 12 at level 3 gives 12003; an item whose bfInfo has ID 12005 and
                // BuffID 12 then sets flag.
                int nCurBuffUniqueTypeID = (bufferList[i].BuffID * 1000) + bufferList[i].BuffLevel;
                if (nBuffUniqueTypeID != nCurBuffUniqueTypeID && bufferList[i].BuffID == bfInfo.BuffID)
                {
                    flag = true;
                    break;
                }
            }
        }
        if (flag)
        {
            if (isNeedShowDialog)
            {
                DalbeNo.MessageBox(TMLocalization.Get("STR_SHIYONGCIDAOJUHUI2157"), sv => { ToUseGoods1(goodsData, false, isBatchUse, action); });
            }
        }
        if (flag)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 是否为装备
    /// </summary>
    /// <param name="goodsID"></param>
    /// <returns></returns>
    public static bool IsEquip(int goodsID)
    {
        // Categories 0 to 32 count as equipment except 9, 5 and 6; negative categories return
        // false. The GoodVO overload below keeps 5 and 6 as equipment, so the two overloads differ
        // for those categories.
        int categoriy = GoodVOLogic.GetCategoriyByGoodsID(goodsID);
        if (categoriy >= 0 && categoriy < 33 && categoriy != 9 && categoriy != 33 && categoriy != 5 && categoriy != 6)
        {
            return true;
        }
        return false;
    }
    public static bool IsEquip(GoodVO goodVO)
    {
        // A null config is not equipment; otherwise categories 0 to 32 except 9 qualify.
        if (goodVO == null)
        {
            return false;
        }
        int categoriy = goodVO.Categoriy;
        if (categoriy >= 0 && categoriy < 33 && categoriy != 9 && categoriy != 33)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 是否可以穿戴于身上的装备
    /// </summary>
    /// <param name="goods"></param>
    /// <returns></returns>
    public static bool IsWearEquip(GoodsData goods)
    {
        if (goods == null)
        {
            return false;
        }
        // True for categories 11 to 24 with HandType 0 or 1, for any HandType 2 item that
        // IsFashion rejects, and for categories 0 to 6 whatever their BagIndex; every other case
        // is false.
        GoodVO goodsVO = ConfigVO<GoodVO>.Instance.GetData(goods.GoodsID);
        int categoriy = goodsVO.Categoriy;
        int handType = goodsVO.HandType;
        int bagIndex = goods.BagIndex;
        if (categoriy >= 11 && categoriy <= 24 && handType == 1)
        {
            return true;
        }
        if (handType == 2 && bagIndex != 0 && !IsFashion(goods))
        {
            return true;
        }
        if (categoriy >= 11 && categoriy <= 24 && handType == 0)
        {
            return true;
        }
        if (handType == 2 && bagIndex == 0 && !IsFashion(goods))
        {
            return true;
        }
        if (categoriy == 0)
        {
            return true;
        }
        if (categoriy == 1)
        {
            return true;
        }
        if (categoriy == 5)
        {
            return true;
        }
        if (categoriy == 2)
        {
            return true;
        }
        if (categoriy == 6 && goods.BagIndex == 0)
        {
            return true;
        }
        if (categoriy == 6 && goods.BagIndex != 0)
        {
            return true;
        }
        if (categoriy == 3)
        {
            return true;
        }
        if (categoriy == 4)
        {
            return true;
        }
        return false;
    }
    public static List<string> GetPetAttribute(GoodsData goodData, int type)
    {
        // Builds tooltip lines for a pet item from its PetVO base properties, using the PetStarVO
        // at the star level given by AppendPropLev. The list is empty when either config is
        // missing.
        List<string> mStrList = new List<string>();
        GoodVO goodsVO = ConfigVO<GoodVO>.Instance.GetData(goodData.GoodsID);
        if (goodsVO == null)
        {
            return mStrList;
        }
        PetVO petVO = ConfigVO<PetVO>.Instance.GetData(goodsVO.ID);
        Dictionary<string, List<float>> valueDir = new Dictionary<string, List<float>>();
        if (petVO != null)
        {
            PetStarVO petStarVO = PetStarVO.GetVOBylevelAndId(goodsVO.ID, goodData.AppendPropLev);
            if (petStarVO != null && petVO.BasecPropertyDir != null && petVO.BasecPropertyDir.Count > 0)
            {
                foreach (KeyValuePair<string, List<float>> kv in petVO.BasecPropertyDir)
                {
                    List<float> val = new List<float>();
                    // Attack, Mattack, PhDefense and MaDefense each get a low and a high value
                    // from two CalcuateCurrentPropertyNew calls. Any other key gets one value,
                    // with its ExtProp index parsed from the key name, so every such key must name
                    // an ExtProp member.
                    if (kv.Key.Equals(ExtProp.Attack.ToString()))
                    {
                        val.Add(PetDataController.CalcuateCurrentPropertyNew(goodData, petStarVO, petVO, null, null, 7, 95, true));
                        val.Add(PetDataController.CalcuateCurrentPropertyNew(goodData, petStarVO, petVO, null, null, 8, 95, false));
                    }
                    else if (kv.Key.Equals(ExtProp.Mattack.ToString()))
                    {
                        val.Add(PetDataController.CalcuateCurrentPropertyNew(goodData, petStarVO, petVO, null, null, 9, 96, true));
                        val.Add(PetDataController.CalcuateCurrentPropertyNew(goodData, petStarVO, petVO, null, null, 10, 96, false));
                    }
                    else if (kv.Key.Equals(ExtProp.PhDefense.ToString()))
                    {
                        val.Add(PetDataController.CalcuateCurrentPropertyNew(goodData, petStarVO, petVO, null, null, 3, 98, true));
                        val.Add(PetDataController.CalcuateCurrentPropertyNew(goodData, petStarVO, petVO, null, null, 4, 98, false));
                    }
                    else if (kv.Key.Equals(ExtProp.MaDefense.ToString()))
                    {
                        val.Add(PetDataController.CalcuateCurrentPropertyNew(goodData, petStarVO, petVO, null, null, 5, 99, true));
                        val.Add(PetDataController.CalcuateCurrentPropertyNew(goodData, petStarVO, petVO, null, null, 6, 99, false));
                    }
                    else
                    {
                        val.Add(PetDataController.CalcuateCurrentPropertyNew(goodData, petStarVO, petVO, null, null, (int)Enum.Parse(typeof(ExtProp), kv.Key)));
                    }
                    valueDir.Add(kv.Key, val);
                }
            }
        }
        if (valueDir != null && valueDir.Count > 0)
        {
            // The StringBuilderTool instance is shared, so it is cleared both before and after
            // each line.
            StringBuilderTool stringBuilder = StringBuilderTool.Instance;
            var valueDirEnumerator = valueDir.GetEnumerator();
            string attrStr = string.Empty;
            while (valueDirEnumerator.MoveNext())
            {
                // Each line is the RoleTipVO name inside a colour tag, then "|", then the value.
                // Type 1 prints one value or "low - high". Type 0 prints a single value times 100
                // followed by "%", so 0.5 gives "50%". Keys without a RoleTipVO are skipped.
                RoleTipVO root = RoleTipVO.GetVoByZiDuan(valueDirEnumerator.Current.Key);
                if (root != null)
                {
                    int valueType = root.Type;
                    stringBuilder.Clear();
                    stringBuilder.Append("[8DACC8]");
                    stringBuilder.Append(root.Name);
                    stringBuilder.Append(":[-]|");
                    if (valueType == 1)
                    {
                        if (valueDirEnumerator.Current.Value.Count == 1)
                        {
                            stringBuilder.Append(valueDirEnumerator.Current.Value[0].ToString());
                        }
                        else
                        {
                            stringBuilder.Append(valueDirEnumerator.Current.Value[0].ToString());
                            stringBuilder.Append(" - ");
                            stringBuilder.Append(valueDirEnumerator.Current.Value[1].ToString());
                        }
                    }
                    else if (valueType == 0)
                    {
                        if (valueDirEnumerator.Current.Value.Count == 1)
                        {
                            stringBuilder.Append((valueDirEnumerator.Current.Value[0] * 100).ToString());
                            stringBuilder.Append("%");
                        }
                    }
                    attrStr = stringBuilder.ParseString();
                    mStrList.Add(attrStr);
                    stringBuilder.Clear();
                }
            }
        }
        return mStrList;
    }
    /// <summary>
    /// True only when both strings parse and give the same Ticks; if either fails to parse, the
    /// result is false.
    /// </summary>
    static bool DateTimeEqual(string strDateTime1, string strDateTime2)
    {
        try
        {
            DateTime date1 = new DateTime();
            if (!DateTime.TryParse(strDateTime1,out date1))
                return false;
            DateTime date2 = new DateTime();
            if (!DateTime.TryParse(strDateTime2, out date2))
                return false;

            return date1.Ticks == date2.Ticks;
        }
        catch (Exception ex)
        {
            MUDebug.LogException(ex);
        }

        return false;
    }
    /// <summary>
    /// Linear search of SaleGoodsDataList by database Id. It returns the first match, or null when
    /// the list is missing or holds no match.
    /// </summary>
    public static GoodsData GetSaleGoodsDataByDbID(long id)
    {
        if (Global.Data.SaleGoodsDataList == null)
        {
            return null;
        }
        for (int i = 0; i < Global.Data.SaleGoodsDataList.Count; i++)
        {
            if (Global.Data.SaleGoodsDataList[i].Id == id)
            {
                return Global.Data.SaleGoodsDataList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// IndexOf finds gd using GoodsData's Equals. The return value reports whether an entry was
    /// removed; a null item or missing list gives false.
    /// </summary>
    public static bool RemoveSaleGoodsData(GoodsData gd)
    {
        if (gd == null)
        {
            return false;
        }
        if (Global.Data.SaleGoodsDataList == null)
        {
            return false;
        }
        int index = Global.Data.SaleGoodsDataList.IndexOf(gd);
        if (index >= 0)
        {
            Global.Data.SaleGoodsDataList.RemoveAt(index);
        }
        return index >= 0;
    }
    /// <summary>
    /// Creates the list on first use. Duplicates are not checked, so adding the same item twice
    /// stores it twice.
    /// </summary>
    public static void AddSaleGoodsData(GoodsData gd)
    {
        if (gd == null)
        {
            return;
        }
        if (Global.Data.SaleGoodsDataList == null)
        {
            Global.Data.SaleGoodsDataList = new List<GoodsData>();
        }
        Global.Data.SaleGoodsDataList.Add(gd);
    }
    /// <summary>
    /// Same search as GetSaleGoodsDataByDbID, over OtherSaleGoodsDataList.
    /// </summary>
    public static GoodsData GetOtherSaleGoodsDataByDbID(long id)
    {
        if (Global.Data.OtherSaleGoodsDataList == null)
        {
            return null;
        }
        for (int i = 0; i < Global.Data.OtherSaleGoodsDataList.Count; i++)
        {
            if (Global.Data.OtherSaleGoodsDataList[i].Id == id)
            {
                return Global.Data.OtherSaleGoodsDataList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 物品是否在CD
    /// </summary>
    /// <param name="goodsID"></param>
    /// <returns></returns>
    public static bool GoodsCoolDown(int goodsID)
    {
        // An item is cooling while now is at or before StartTicks + CDTicks. For example, start
        // 10000 with CDTicks 5000 still counts at 15000, although GetGoodsCoolDownTicks already
        // returns 0 there. IDs without an entry are never cooling.
        CoolDownItem item = null;
        if (GoodsCoolDownDict.TryGetValue(goodsID, out item))
        {
            long curDateTime = Global.GetFangZhiJiaSuTime();
            return curDateTime <= item.StartTicks + item.CDTicks;
        }
        return false;
    }
    /// <summary>
    /// 未完毕时间
    /// </summary>
    /// <param name="goodsID"></param>
    /// <returns></returns>
    public static long GetGoodsCoolDownTicks(int goodsID)
    {
        // Remaining time is end minus now. It is 0 once now reaches the end, and also when the ID
        // has no entry.
        CoolDownItem item = null;
        if (GoodsCoolDownDict.TryGetValue(goodsID, out item))
        {
            long curDateTime = Global.GetFangZhiJiaSuTime();
            if (curDateTime < item.StartTicks + item.CDTicks)
            {
                return item.StartTicks + item.CDTicks - curDateTime;
            }
        }
        return 0;
    }
    /// <summary>
    /// 使用物品小CD   
    /// </summary>
    /// <param name="goodsID"></param>
    public static void AddGoodsCoolDown(int goodsID)
    {
        // Nothing is recorded for unknown items or for a CDTime of 0 or less, and no group
        // cooldown is applied in those cases either.
        if (Global.Data.roleData.GoodsDataList == null)
        {
            return;
        }
        GoodVO goodsVO = ConfigVO<GoodVO>.Instance.GetData(goodsID);
        if (goodsVO == null)
        {
            return;
        }
        int nCDSec = goodsVO.CDTime;
        if (nCDSec <= 0)
        {
            return;
        }
        int nGroupCDSec = goodsVO.PubCDTime;
        int nGroupID = goodsVO.ShareGroupID;
        long time = Global.GetFangZhiJiaSuTime();
        // The entry is written directly, then passed to Global.AddCoolDownItem with the same start
        // and a length of CDTime seconds times 1000, so CDTime 3 gives 3000.
        GoodsCoolDownDict[goodsID] = new CoolDownItem() { ID = goodsID, StartTicks = time, CDTicks = nCDSec * 1000 };

        Global.AddCoolDownItem(GoodsCoolDownDict, goodsID, time, nCDSec * 1000);
        if (nGroupID > 0)
        {
            //说明：共享组不是每件物品必须要有的，所以这里根据历史物品中使用到的物品组ID来筛选用，而不是所有物品配置中的物品ID
            for (int i = 0; i < Global.Data.roleData.GoodsDataList.Count; i++)
            {
                // Only items not worn (Using 0) are scanned. Each one whose config has the same
                // ShareGroupID gets PubCDTime * 1000 from the same start time.
                GoodsData goodData = Global.Data.roleData.GoodsDataList[i];
                if (goodData == null)
                {
                    continue;
                }
                if (goodData.Using > 0)
                {
                    continue;
                }
                goodsVO = ConfigVO<GoodVO>.Instance.GetData(goodData.GoodsID);
                if (goodsVO == null)
                {
                    continue;
                }
                if (nGroupID == goodsVO.ShareGroupID)
                {
                    Global.AddCoolDownItem(GoodsCoolDownDict, goodData.GoodsID, time, nGroupCDSec * 1000);
                }
            }
        }
        // Listeners are raised once, after all entries are set, with a null sender.
        if (NotifyGoodsAddCoolDown != null)
        {
            NotifyGoodsAddCoolDown(null, EventArgs.Empty);
        }
    }
    public static int GetCookieGoodsUsedNum(int goodsID)
    {
        // A per-role use count kept in LocalStorage under a key built from RoleID and goods ID,
        // converted with SafeConvertToInt32.
        string key = StringUtil.substitute("Mst_GoodsID_{0}_{1}", Global.Data.roleData.RoleID, goodsID);
        string val = LocalStorage.GetString(key);
        return Global.SafeConvertToInt32(val);
    }
    public static void AddCookieGoodsUsedNum(int goodsID)
    {
        // A negative stored value is clamped to 0 before one is added, so the first recorded use
        // stores 1.
        int count = GetCookieGoodsUsedNum(goodsID);
        count = Math.Max(0, count);
        count += 1;
        string key = StringUtil.substitute("Mst_GoodsID_{0}_{1}", Global.Data.roleData.RoleID, goodsID);
        LocalStorage.SetString(key, count.ToString());
    }
    public static string GetColorByQuality(int qualityId)
    {
        // Maps quality 0 to 5 to a colour tag of the same bracket form used in GetPetAttribute;
        // any other quality gives an empty string.
        string colorStr = string.Empty;
        switch (qualityId)
        {
            case 0:
                colorStr = "[ffffff]";
                break;
            case 1:
                colorStr = "[7bf883]";
                break;
            case 2:
                colorStr = "[40c7ff]";
                break;
            case 3:
                colorStr = "[d479ff]";
                break;
            case 4:
                colorStr = "[ffa04c]";
                break;
            case 5:
                colorStr = "[ff77ac]";
                break;
        }
        return colorStr;
    }
    public static string GetPingZhiKuangObjName(int pingZhi)
    {
        // Quality 0 gives an empty name and 1 to 4 give their own frame names. Any other value,
        // including 5 and negatives, falls to the default frame name.
        switch (pingZhi)
        {
            case 0:
                return string.Empty;
            case 1:
                return "ShangChengLv";
            case 2:
                return "ShangChengLan";
            case 3:
                return "ShangChengZi";
            case 4:
                return "ShangChengCheng";
            default:
                return "ShangChengTuBiaoKuang";
        }
    }
}
