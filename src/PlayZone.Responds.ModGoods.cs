/*
 * Applies a server reply about one changed item to the client's item stores and refreshes the UI
 * that shows them. If the reply payload is not an SCModGoods, the handler returns at once.
 * Non-negative states other than 8 and 10 first look the item up in the main bag by database ID.
 * If it is not there, a chain of other stores is searched in a fixed order, and the first store
 * holding the ID takes the new Site, count and slot, moving the item into or out of the main bag.
 * A shared block of tip and red-dot checks then runs. Every other state shows a hint, and some
 * also patch the bag item's fields.
 */
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.Scene;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server;
using Server.Data;
using Server.Protocol;
using Server.Tools;
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
  /// <summary>
  /// Runs once per reply. It works on global stores (GoodsManager, Global.Data lists, UIGlobal,
  /// Super.GData) and on whichever windows are open at that moment, so the order of the steps below
  /// decides what each window sees when it refreshes.
  /// </summary>
  private void MOD_GOODSRespond(MUSocketConnectEventArgs e)
  {
    // A failed cast leaves objectData null, which the check below turns into an early return.
    SCModGoods objectData = e.objectData as SCModGoods;
    // The callback passed here shows one localized error box for command IDs 54, 836, 994 and 1122
    // and a different one for 1220. Any other command ID gets no message from it. The handler
    // returns when the assertion reports failure.
    if (!this.AssertNetworkException(objectData != null, e.CmdID, () =>
    {
        switch (e.CmdID)
        {
            case 54:
            case 836:
            case 994:
            case 1122:
                AldaRix.GameEngine.Logic.GGameInfocs.AddGameInfoMessage(AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, TMLocalization.Get("STR_BEIBAONOSPACE"), 1, -1, -1, 0, 10000);
                break;
            case 1220:
                AldaRix.GameEngine.Logic.GGameInfocs.AddGoodsChanageGameInfoMessage(AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, TMLocalization.Get("STR_BAOGUOYIMANQINGXIAN4176"), 1, -1);
                break;
        }
    }))
      return;
    int state = objectData.State;
    // A State of 0 or more, other than 8 and 10, drives every local move below. Negative values,
    // 8 and 10 are only handled in the chain at the end.
    if (state >= 0 && state != 8 && state != 10)
    {
      // The main bag is tried first. A miss here falls through to the else chain, which tries the
      // ornament bag, portable, JinDan, JingLing, JingLing prepare, XiuXing, BaoShi, equipPet and
      // ZhongShen stores in that order.
      Server.Data.GoodsData dataByDbId1 = GoodsManager.GetGoodsDataByDbID(objectData.ID);
      if (dataByDbId1 != null)
      {
        // NewHint and the old GCount are captured before the server values overwrite the item. The
        // new-goods hint under modType 0/3/4/5 needs the old count to work out how many were
        // gained: with an old count of 3 and a new count of 5, HintNewGoodsText gets 2.
        int newHint = objectData.NewHint;
        int gcount = dataByDbId1.GCount;
        // A positive count means the item still exists, so the server's use flag, Site, count,
        // slot and binding are copied in. A count of zero or less takes the removal path further
        // down.
        if (objectData.Count > 0)
        {
          dataByDbId1.Using = objectData.IsUsing;
          dataByDbId1.Site = objectData.Site;
          dataByDbId1.GCount = objectData.Count;
          dataByDbId1.BagIndex = objectData.BagIndex;
          dataByDbId1.Binding = objectData.nBinding;
          // EndTicks are DateTime ticks (100 ns units). They are stored as a "yyyy-MM-dd HH:mm:ss"
          // string. When EndTicks is 0 or negative, the previous Endtime string is kept.
          long endTicks = objectData.EndTicks;
          if (endTicks > 0L)
            dataByDbId1.Endtime = new DateTime(endTicks).ToString("yyyy-MM-dd HH:mm:ss");
          // The Site value now on the item picks where it goes. Each matched branch moves the item
          // out of the main bag into another store, except 6000, which leaves the item in the bag
          // and only rebuilds buffer 104. A Site matching none of these leaves the item where it
          // is.
          if (dataByDbId1.Site == -1000)
          {
            // The portable list gets a clone, while the warehouse UI receives the original object
            // that was just removed from the bag.
            Server.Data.GoodsData goodsData1 = dataByDbId1.Clone();
            AldaRix.GameEngine.Logic.Global.AddPortableGoodsData(goodsData1);
            GoodsManager.RemoveGoodsData(dataByDbId1);
            CangKuUILogic.AddGoods(dataByDbId1);
          }
          else if (dataByDbId1.Site == 8000)
          {
            // Builds a new GoodsData holding the fields listed below. Any field not listed keeps
            // the default of a freshly constructed GoodsData.
            Server.Data.GoodsData goodsData1 = new Server.Data.GoodsData();
            goodsData1.Id = dataByDbId1.Id;
            goodsData1.GoodsID = dataByDbId1.GoodsID;
            goodsData1.Using = dataByDbId1.Using;
            goodsData1.Forge_level = dataByDbId1.Forge_level;
            goodsData1.Starttime = dataByDbId1.Starttime;
            goodsData1.Endtime = dataByDbId1.Endtime;
            goodsData1.Site = dataByDbId1.Site;
            goodsData1.Quality = dataByDbId1.Quality;
            goodsData1.Props = dataByDbId1.Props;
            goodsData1.GCount = dataByDbId1.GCount;
            goodsData1.Binding = dataByDbId1.Binding;
            goodsData1.Jewellist = dataByDbId1.Jewellist;
            goodsData1.BagIndex = dataByDbId1.BagIndex;
            goodsData1.AddPropIndex = dataByDbId1.AddPropIndex;
            goodsData1.BornIndex = dataByDbId1.BornIndex;
            goodsData1.Lucky = dataByDbId1.Lucky;
            goodsData1.Strong = dataByDbId1.Strong;
            goodsData1.ExcellenceInfo = dataByDbId1.ExcellenceInfo;
            goodsData1.ExcellenceDic = dataByDbId1.ExcellenceDic;
            goodsData1.AppendPropLev = dataByDbId1.AppendPropLev;
            goodsData1.ChangeLifeLevForEquip = dataByDbId1.ChangeLifeLevForEquip;
            goodsData1.InsureCount = dataByDbId1.InsureCount;
            // The copy goes to the BaoShiBaoGuo store and the original leaves the main bag.
            AldaRix.GameEngine.Logic.Global.AddBaoShiBaoGuoData(goodsData1);
            GoodsManager.RemoveGoodsData(dataByDbId1);
          }
          else if (dataByDbId1.Site == 5000)
          {
            // Same field copy as above, plus nIdentified. The copy is added to equipPet only when
            // that list already exists.
            Server.Data.GoodsData goodsData1 = new Server.Data.GoodsData();
            goodsData1.Id = dataByDbId1.Id;
            goodsData1.GoodsID = dataByDbId1.GoodsID;
            goodsData1.Using = dataByDbId1.Using;
            goodsData1.Forge_level = dataByDbId1.Forge_level;
            goodsData1.Starttime = dataByDbId1.Starttime;
            goodsData1.Endtime = dataByDbId1.Endtime;
            goodsData1.Site = dataByDbId1.Site;
            goodsData1.Quality = dataByDbId1.Quality;
            goodsData1.Props = dataByDbId1.Props;
            goodsData1.GCount = dataByDbId1.GCount;
            goodsData1.Binding = dataByDbId1.Binding;
            goodsData1.Jewellist = dataByDbId1.Jewellist;
            goodsData1.BagIndex = dataByDbId1.BagIndex;
            goodsData1.AddPropIndex = dataByDbId1.AddPropIndex;
            goodsData1.BornIndex = dataByDbId1.BornIndex;
            goodsData1.Lucky = dataByDbId1.Lucky;
            goodsData1.Strong = dataByDbId1.Strong;
            goodsData1.ExcellenceInfo = dataByDbId1.ExcellenceInfo;
            goodsData1.ExcellenceDic = dataByDbId1.ExcellenceDic;
            goodsData1.AppendPropLev = dataByDbId1.AppendPropLev;
            goodsData1.ChangeLifeLevForEquip = dataByDbId1.ChangeLifeLevForEquip;
            goodsData1.InsureCount = dataByDbId1.InsureCount;
            goodsData1.nIdentified = dataByDbId1.nIdentified;
            if (AldaRix.GameEngine.Logic.Global.Data.equipPet != null)
              AldaRix.GameEngine.Logic.Global.Data.equipPet.Add(goodsData1);
            // The count is set to zero before removal. Later code that still holds this reference,
            // such as the new-goods check, therefore sees 0, which never exceeds the old count.
            dataByDbId1.GCount = 0;
            GoodsManager.RemoveGoodsData(dataByDbId1);
          }
          else if (dataByDbId1.Site == 6000)
          {
            // This Site does not remove the item from the bag. It rebuilds the buffer with ID 104
            // from UIGlobal.ChengHaoData after removing the fashion buff for this GoodsID.
            UIGlobal.RemoveFashionBuff(dataByDbId1.GoodsID);
            // index1 ends as the position of the last buffer with ID 104, or -1 when none exists.
            // The loop does not stop at the first match.
            int index1 = -1;
            for (int index2 = 0; index2 < AldaRix.GameEngine.Logic.Global.Data.roleData.BufferDataList.Count; ++index2)
            {
              if (AldaRix.GameEngine.Logic.Global.Data.roleData.BufferDataList[index2].BufferID == 104)
                index1 = index2;
            }
            // When ChengHaoData holds entries, buffer 104 is created or updated from them. When it
            // is empty, any existing buffer 104 is removed from the role's buffer list.
            if (UIGlobal.ChengHaoData.Count > 0)
            {
              BufferData bufferData = null;
              if (index1 < 0)
                bufferData = new BufferData();
              else
                bufferData = AldaRix.GameEngine.Logic.Global.Data.roleData.BufferDataList[index1];
              if (bufferData != null)
              {
                // The ID is reset even on an existing buffer, so a newly created BufferData also
                // carries 104.
                bufferData.BufferID = 104;
                Server.Data.GoodsData goodsData1 = null;
                long num1 = -1;
                // Chooses the entry that sets the buffer's time. The first entry with an empty
                // Endtime, "1900-01-01 12:00:00" or "-1" wins at once and sets BufferType 1.
                // Otherwise the entry with the latest Endtime wins, with ties going to the later
                // entry because of the >= test.
                for (int index2 = 0; index2 < UIGlobal.ChengHaoData.Count; ++index2)
                {
                  Server.Data.GoodsData goodsData2 = UIGlobal.ChengHaoData[index2];
                  if (string.IsNullOrEmpty(goodsData2.Endtime) || goodsData2.Endtime.Equals("1900-01-01 12:00:00") || goodsData2.Endtime.Equals("-1"))
                  {
                    bufferData.BufferType = 1;
                    goodsData1 = goodsData2;
                    break;
                  }
                  // DateTime.Parse uses the current culture and throws FormatException on a string
                  // it cannot read. Strings produced by the EndTicks format above are "yyyy-MM-dd
                  // HH:mm:ss".
                  long num2 = DateTime.Parse(goodsData2.Endtime).Ticks;
                  // num1 holds the latest end time seen so far. It starts at -1 and is not changed
                  // by the permanent-entry break.
                  if (num2 >= num1)
                  {
                    num1 = num2;
                    goodsData1 = goodsData2;
                  }
                }
                // Ticks divided by 10000 gives milliseconds, so StartTime is stored in
                // milliseconds.
                bufferData.StartTime = DateTime.Parse(goodsData1.Starttime).Ticks / 10000L;
                // The end is converted to milliseconds, the start is subtracted and the result is
                // divided by 1000 to get seconds. For example, with a start at 10:00:00 and an end
                // at 11:00:00 on the same day, the gap is 36,000,000,000 ticks, which is 3,600,000
                // ms, which is 3600 seconds.
                bufferData.BufferSecs = (int) ((num1 / 10000L - bufferData.StartTime) / 1000L);
                // A new buffer is appended. An existing one is written back at its found index.
                if (index1 < 0)
                  AldaRix.GameEngine.Logic.Global.Data.roleData.BufferDataList.Add(bufferData);
                else
                  AldaRix.GameEngine.Logic.Global.Data.roleData.BufferDataList[index1] = bufferData;
              }
            }
            else if (index1 >= 0)
              AldaRix.GameEngine.Logic.Global.Data.roleData.BufferDataList.RemoveAt(index1);
          }
          else if (dataByDbId1.Site == 4000)
          {
            // Field copy into the JingLing list. The list is created first if it is null. The
            // original then leaves the bag and is passed on to AutoEquipPet.
            Server.Data.GoodsData goodsData1 = new Server.Data.GoodsData();
            goodsData1.Id = dataByDbId1.Id;
            goodsData1.GoodsID = dataByDbId1.GoodsID;
            goodsData1.Using = dataByDbId1.Using;
            goodsData1.Forge_level = dataByDbId1.Forge_level;
            goodsData1.Starttime = dataByDbId1.Starttime;
            goodsData1.Endtime = dataByDbId1.Endtime;
            goodsData1.Site = dataByDbId1.Site;
            goodsData1.Quality = dataByDbId1.Quality;
            goodsData1.Props = dataByDbId1.Props;
            goodsData1.GCount = dataByDbId1.GCount;
            goodsData1.Binding = dataByDbId1.Binding;
            goodsData1.Jewellist = dataByDbId1.Jewellist;
            goodsData1.BagIndex = dataByDbId1.BagIndex;
            goodsData1.AddPropIndex = dataByDbId1.AddPropIndex;
            goodsData1.BornIndex = dataByDbId1.BornIndex;
            goodsData1.Lucky = dataByDbId1.Lucky;
            goodsData1.Strong = dataByDbId1.Strong;
            goodsData1.ExcellenceInfo = dataByDbId1.ExcellenceInfo;
            goodsData1.ExcellenceDic = dataByDbId1.ExcellenceDic;
            goodsData1.AppendPropLev = dataByDbId1.AppendPropLev;
            goodsData1.ChangeLifeLevForEquip = dataByDbId1.ChangeLifeLevForEquip;
            goodsData1.InsureCount = dataByDbId1.InsureCount;
            goodsData1.BagIndex = dataByDbId1.BagIndex;
            goodsData1.nIdentified = dataByDbId1.nIdentified;
            if (AldaRix.GameEngine.Logic.Global.Data.JingLingGoodsDataList == null)
              AldaRix.GameEngine.Logic.Global.Data.JingLingGoodsDataList = new List<Server.Data.GoodsData>();
            if (AldaRix.GameEngine.Logic.Global.Data.JingLingGoodsDataList != null)
              AldaRix.GameEngine.Logic.Global.Data.JingLingGoodsDataList.Add(goodsData1);
            GoodsManager.RemoveGoodsData(dataByDbId1);
            // AutoEquipPet receives the removed original object, not the copy stored in
            // JingLingGoodsDataList.
            PetDataController.AutoEquipPet(dataByDbId1);
            ActivityTipManager.PetCaoWeiTip();
          }
          else if (dataByDbId1.Site == 10000)
          {
            // The same object is added to the ornament list before it leaves the main bag. The
            // ornament lookup in the else chain below finds items stored here.
            ShiPinManager.AddToOrnamentBagList(dataByDbId1);
            GoodsManager.RemoveGoodsData(dataByDbId1);
          }
          // Runs for every positive-count reply whatever the Site. The pet window drops the item
          // from its backpack view only while it is open.
          PetFightUILogic instanceByType1 = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingLin_Main) as PetFightUILogic;
          if (instanceByType1 != null && instanceByType1.isOpen())
          {
            instanceByType1.RemoveBackpackGoods(dataByDbId1);
            instanceByType1.RefreshUI(false);
          }
        }
        else
        {
          // A count of zero or less removes the item from the main bag. The hint, tip and modType
          // steps below still run on this reference, now with GCount 0.
          dataByDbId1.GCount = 0;
          GoodsManager.RemoveGoodsData(dataByDbId1);
        }
        // modType comes from the server and selects the UI follow-up in the switch below. Values
        // not listed there get no follow-up.
        int modType = objectData.ModType;
        // Without a config entry for this GoodsID, the activity-tip refresh is skipped. The steps
        // after it run regardless.
        GoodVO goodVO1 = ConfigVO<GoodVO>.Instance.GetData(dataByDbId1.GoodsID);
        if (goodVO1 != null)
        {
          Dictionary<int, bool> dictionary = null;
          // Site 5000 with category 9 collects tips 6 and 7. Otherwise, modType 1 with a category
          // from 0 to 32 that is not 7, 8, 9 or 10, on an item with a Forge_level above 0,
          // collects tips 18 and 19.
          if (dataByDbId1.Site == 5000 && goodVO1.Categoriy == 9)
          {
            ActivityTabData.GetListTips(ref dictionary, 6, true);
            ActivityTabData.GetListTips(ref dictionary, 7, true);
          }
          else if (modType == 1 && goodVO1.Categoriy >= 0 && goodVO1.Categoriy < 33 && goodVO1.Categoriy != 9 && goodVO1.Categoriy != 8 && goodVO1.Categoriy != 10 && goodVO1.Categoriy != 7 && dataByDbId1.Forge_level > 0)
          {
            ActivityTabData.GetListTips(ref dictionary, 18, true);
            ActivityTabData.GetListTips(ref dictionary, 19, true);
          }
          // RefreshTips runs only if a GetListTips call left the dictionary non-null.
          if (dictionary != null)
            ActivityTabData.RefreshTips(dictionary);
        }
        // Called here before the modType switch and again in the shared tip block at the end.
        this.SetMainUIShunHuiYaoPing();
        // Case 1 records the item in RoleUsingGoodsDataList. Case 2 removes it from that list.
        // Cases 0, 3, 4 and 5 update the backpack view and may show a new-goods hint.
        switch (modType)
        {
          case 0:
          case 3:
          case 4:
          case 5:
            // The hint fires only when the server asked for one and the count grew. A removed item
            // has GCount 0 and never passes.
            if (newHint > 0 && dataByDbId1.GCount > gcount)
            {
              AldaRix.GameFramework.Logic.Super.HintNewGoodsText(dataByDbId1, dataByDbId1.GCount - gcount, 0);
              this.ProcessNewGoodsAnimation(dataByDbId1.GoodsID);
            }
            // The backpack view updates the item in place if it is still in the role's goods list.
            // If it is not there, for example because a Site branch above removed it, the item is
            // dropped from the view.
            CommonBackPackUILogic commonBackInstance1 = CommonBackPackUILogic.CommonBackInstance;
            if (commonBackInstance1 != null)
            {
              bool flag1 = true;
              // The search compares database IDs and stops at the first match.
              for (int index = 0; index < AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList.Count; ++index)
              {
                if (dataByDbId1.Id == AldaRix.GameEngine.Logic.Global.Data.roleData.GoodsDataList[index].Id)
                {
                  flag1 = false;
                  commonBackInstance1.UpdataBackpackGoods(dataByDbId1);
                  break;
                }
              }
              if (flag1)
                commonBackInstance1.RemoveBackpackGoods(dataByDbId1);
            }
            // The out and awaken effect checks are re-run after every change of this kind.
            GoodsManager.EquipIsOutEffect();
            GoodsManager.EquipIsAwakenEffect();
            GoodVO goodVO2 = ConfigVO<GoodVO>.Instance.GetData(dataByDbId1.GoodsID);
            // A used item whose category is between 0 and 33 and is not 7, 8, 9 or 10 is
            // registered as used, and both bag windows reload. An unused item under modType 4 that
            // GoodsManager counts as fashion is passed to the fashion window, if one exists.
            if (dataByDbId1.Using == 1)
            {
              if (goodVO2 != null && goodVO2.Categoriy >= 0 && goodVO2.Categoriy <= 33 && goodVO2.Categoriy != 10 && goodVO2.Categoriy != 7 && goodVO2.Categoriy != 8 && goodVO2.Categoriy != 9)
              {
                AldaRix.GameFramework.Logic.Super.GData.RoleUsingGoodsDataList[dataByDbId1.Id] = dataByDbId1;
                NewBackpackUILogic instance1 = NewBackpackUILogic.Instance;
                if (instance1 != null && instance1.isOpen())
                  instance1.LoadRoleEquip(true);
                CommonBackPackUILogic commonBackInstance2 = CommonBackPackUILogic.CommonBackInstance;
                if (commonBackInstance2 != null)
                {
                  commonBackInstance2.RefreshGoodsUsing();
                  commonBackInstance2.RemoveBackpackGoods(dataByDbId1);
                }
              }
            }
            else if (modType == 4 && GoodsManager.IsFashion(goodVO2) && FashionBaseUILogic.FashionBaseInstance != null)
              FashionBaseUILogic.FashionBaseInstance.SURFACE_OVERTIME_Respond(dataByDbId1.Id, false);
            break;
          // Goods that have a 3D resource name make the scene call ServerChangeCode(null) before
          // the item is recorded as used.
          case 1:
            if (!string.IsNullOrEmpty(GoodVOLogic.GetGoods3DResNameByID(dataByDbId1.GoodsID)))
              this.scene.ServerChangeCode(null);
            // Indexing by Id adds the entry or replaces the one already there.
            AldaRix.GameFramework.Logic.Super.GData.RoleUsingGoodsDataList[dataByDbId1.Id] = dataByDbId1;
            NewBackpackUILogic instance2 = NewBackpackUILogic.Instance;
            if (instance2 != null && instance2.isOpen())
              instance2.LoadRoleEquip(true);
            CommonBackPackUILogic commonBackInstance3 = CommonBackPackUILogic.CommonBackInstance;
            if (commonBackInstance3 != null)
            {
              commonBackInstance3.RefreshGoodsUsing();
              commonBackInstance3.RemoveBackpackGoods(dataByDbId1);
            }
            GoodsManager.EquipIsOutEffect();
            GoodsManager.EquipIsAwakenEffect();
            this.PlaySoundForChuanXieGood(dataByDbId1);
            break;
          // The un-use path mirrors case 1. The item leaves RoleUsingGoodsDataList if present and
          // goes to AutoEat, and the open backpack gets it back before the equipment panel
          // reloads.
          case 2:
            if (!string.IsNullOrEmpty(GoodVOLogic.GetGoods3DResNameByID(dataByDbId1.GoodsID)))
              this.scene.ServerChangeCode(null);
            if (AldaRix.GameFramework.Logic.Super.GData.RoleUsingGoodsDataList.ContainsKey(dataByDbId1.Id))
              AldaRix.GameFramework.Logic.Super.GData.RoleUsingGoodsDataList.Remove(dataByDbId1.Id);
            GoodsManager.AutoEat(dataByDbId1);
            NewBackpackUILogic instance3 = NewBackpackUILogic.Instance;
            if (instance3 != null && instance3.isOpen())
            {
              instance3.AddBackpackGoods(dataByDbId1);
              instance3.LoadRoleEquip(true);
            }
            this.PlaySoundForChuanXieGood(dataByDbId1);
            GoodsManager.EquipIsOutEffect();
            GoodsManager.EquipIsAwakenEffect();
            // The result of this call sets the main UI awaken timer: 0 when the check returns
            // false, -1 when it returns true.
            bool flag2 = GoodsManager.EquipIsAwakenEffect();
            if (!flag2)
              MainUILogic.curShowAwakenEquipTime = 0.0f;
            else
              MainUILogic.curShowAwakenEquipTime = -1f;
            break;
        }
      }
      else
      {
        // Reached only when the ID is not in the main bag. The ornament list is tried first, and
        // an ornament with Site 0 is moved back into the main bag.
        Server.Data.GoodsData data1 = ShiPinManager.GetOrnamentFromBagList(objectData.ID);
        if (data1 != null)
        {
          data1.Using = objectData.IsUsing;
          data1.Site = objectData.Site;
          data1.GCount = objectData.Count;
          data1.BagIndex = objectData.BagIndex;
          data1.Binding = objectData.nBinding;
          // The Site test uses the server's value, which was just written to the item.
          if (objectData.Site == 0)
          {
            ShiPinManager.RemoveFromOrnamentBagList(data1);
            GoodsManager.AddGoodsData(data1);
          }
          // Clearing data1 skips the portable step and continues the search at the JinDan store.
          // When no ornament is found, data1 takes the portable lookup result instead.
          data1 = null;
        }
        else
          data1 = AldaRix.GameEngine.Logic.Global.GetPortableGoodsDataByDbID(objectData.ID);
        // The portable store. With a positive count the server fields are applied, and Site 0
        // moves the item into the main bag and out of the warehouse UI. A count of zero or less
        // removes it from the portable store and the warehouse UI.
        if (data1 != null)
        {
          // flag1 marks that the item came back into the main bag. Only then can modType 3 add it
          // to the backpack view.
          bool flag1 = false;
          bool binding = false;
          if (objectData.Count > 0)
          {
            data1.Using = objectData.IsUsing;
            data1.Site = objectData.Site;
            data1.GCount = objectData.Count;
            data1.BagIndex = objectData.BagIndex;
            if (data1.Site == 0)
            {
              flag1 = true;
              GoodsManager.AddGoodsData(data1, binding);
              AldaRix.GameEngine.Logic.Global.RemovePortableGoodsData(data1);
              CangKuUILogic.RemoveGoods(data1);
            }
          }
          else
          {
            AldaRix.GameEngine.Logic.Global.RemovePortableGoodsData(data1);
            CangKuUILogic.RemoveGoods(data1);
          }
          if (flag1)
          {
            int modType = objectData.ModType;
            if (modType == 3)
            {
              if (binding)
                GoodsManager.AutoEat(data1);
              CommonBackPackUILogic commonBackInstance = CommonBackPackUILogic.CommonBackInstance;
              if (commonBackInstance != null)
                commonBackInstance.AddBackpackGoods(data1);
              this.RefreshChildWindowsGoodsCount();
            }
          }
        }
        else
        {
          // The JinDan store follows the same Site 0 or zero-count rules. After any match,
          // BaoZangLogic.RemoveGoods is called on the item.
          data1 = AldaRix.GameEngine.Logic.Global.GetJinDanGoodsDataByDbID(objectData.ID);
          if (data1 != null)
          {
            bool flag1 = false;
            if (objectData.Count > 0)
            {
              data1.Using = objectData.IsUsing;
              data1.Site = objectData.Site;
              data1.GCount = objectData.Count;
              data1.BagIndex = objectData.BagIndex;
              if (data1.Site == 0)
              {
                flag1 = true;
                GoodsManager.AddGoodsData(data1);
                AldaRix.GameEngine.Logic.Global.RemoveJinDanGoodsData(data1);
              }
            }
            else
              AldaRix.GameEngine.Logic.Global.RemoveJinDanGoodsData(data1);
            if (flag1)
            {
              int modType = objectData.ModType;
              if (modType == 3)
              {
                GoodsManager.AutoEat(data1);
                CommonBackPackUILogic commonBackInstance = CommonBackPackUILogic.CommonBackInstance;
                if (commonBackInstance != null)
                  commonBackInstance.AddBackpackGoods(data1);
                // Only categories from 0 to 33 are checked for a combat-power gain.
                int categoriyByGoodsId = GoodVOLogic.GetCategoriyByGoodsID(data1.GoodsID);
                if (categoriyByGoodsId >= 0 && categoriyByGoodsId <= 33)
                {
                  // A positive value from SetEquipGoodsZhanLiStat opens the goods-achieve hint.
                  // The item must also pass CanUseGoods and have nIdentified equal to 1.
                  int zhanLiStat = (int) GoodsManager.SetEquipGoodsZhanLiStat(null, data1, true);
                  if (zhanLiStat > 0)
                  {
                    GoodsAchieveHintLogic instanceByType = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GoodsAchieveHint) as GoodsAchieveHintLogic;
                    bool flag2 = GoodsManager.CanUseGoods(data1.GoodsID, false, true, true, null);
                    if (instanceByType != null && flag2 && data1.nIdentified == 1)
                    {
                      // The hint window is opened only when it is closed and no public top window
                      // is showing. InitData is then called only if the window ended up open, so a
                      // blocked open skips it.
                      if (!instanceByType.isOpen() && (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_iPublicTopUILogic == null || !AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_iPublicTopUILogic.isOpen()))
                        DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GoodsAchieveHint, true, false, true, true, null);
                      if (instanceByType.isOpen())
                        instanceByType.InitData(data1, GoodsAchieveHintLogic.HintType.EquipForUse, zhanLiStat);
                    }
                  }
                }
                this.RefreshChildWindowsGoodsCount();
              }
            }
            BaoZangLogic.RemoveGoods(data1);
          }
          else
          {
            // The JingLing store. Beyond the Site 0 move, the Site written from the server can
            // also move the item into equipPet.
            data1 = AldaRix.GameEngine.Logic.Global.GetJingLingGoodsDataByDbID(objectData.ID);
            if (data1 != null)
            {
              bool flag1 = false;
              if (objectData.Count > 0)
              {
                data1.Using = objectData.IsUsing;
                data1.Site = objectData.Site;
                data1.GCount = objectData.Count;
                data1.BagIndex = objectData.BagIndex;
                if (data1.Site == 0)
                {
                  flag1 = true;
                  GoodsManager.AddGoodsData(data1);
                  AldaRix.GameEngine.Logic.Global.RemoveJingLingGoodsData(data1);
                }
              }
              else
                AldaRix.GameEngine.Logic.Global.RemoveJingLingGoodsData(data1);
              // Site 5000 moves the item from JingLingGoodsDataList into equipPet, creating
              // equipPet if it is null. BagIndex 0 also recomputes GetJueJi and reloads the
              // leader's body.
              if (data1.Site == 5000)
              {
                AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_ZHUANGBEIJINGLINGCHENGGONG4183"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                AldaRix.GameEngine.Logic.Global.Data.JingLingGoodsDataList.Remove(data1);
                if (AldaRix.GameEngine.Logic.Global.Data.equipPet == null)
                  AldaRix.GameEngine.Logic.Global.Data.equipPet = new List<Server.Data.GoodsData>();
                AldaRix.GameEngine.Logic.Global.Data.equipPet.Add(data1);
                if (objectData.BagIndex == 0)
                {
                  PetStarVO.GetJueJi(true);
                  PlayZone.GetInstance().scene.Leader.LoadRoleBody();
                }
              }
              // Runs for every JingLing match, so a Site 5000 reply with BagIndex 0 calls GetJueJi
              // twice.
              PetStarVO.GetJueJi(true);
              if (flag1)
              {
                int modType = objectData.ModType;
                // Only modType 3 has a follow-up here. In this branch CanUseGoods is checked
                // before the combat-power value is computed.
                switch (modType)
                {
                  case 3:
                    GoodsManager.AutoEat(data1);
                    CommonBackPackUILogic commonBackInstance1 = CommonBackPackUILogic.CommonBackInstance;
                    if (commonBackInstance1 != null)
                      commonBackInstance1.AddBackpackGoods(data1);
                    int categoriyByGoodsId = GoodVOLogic.GetCategoriyByGoodsID(data1.GoodsID);
                    if (categoriyByGoodsId >= 0 && categoriyByGoodsId <= 33 && GoodsManager.CanUseGoods(data1.GoodsID, false, true, true, null))
                    {
                      int zhanLiStat = (int) GoodsManager.SetEquipGoodsZhanLiStat(null, data1, true);
                      if (zhanLiStat > 0)
                      {
                        GoodsAchieveHintLogic instanceByType = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GoodsAchieveHint) as GoodsAchieveHintLogic;
                        if (instanceByType != null && data1.nIdentified == 1)
                        {
                          if (!instanceByType.isOpen() && (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_iPublicTopUILogic == null || !AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_iPublicTopUILogic.isOpen()))
                            DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GoodsAchieveHint, true, false, true, true, null);
                          if (instanceByType.isOpen())
                            instanceByType.InitData(data1, GoodsAchieveHintLogic.HintType.EquipForUse, zhanLiStat);
                        }
                      }
                    }
                    this.RefreshChildWindowsGoodsCount();
                    break;
                }
              }
              // Every JingLing match refreshes the pet windows that are open, the collection and
              // detail views, pet group activation and the pet tip, whatever the count.
              PetFightUILogic instanceByType1 = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingLin_Main) as PetFightUILogic;
              if (instanceByType1 != null && instanceByType1.isOpen())
                instanceByType1.RefreshUI(false);
              PetBuZhenUI instanceByType2 = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_PetBuZhen) as PetBuZhenUI;
              if (instanceByType2 != null && instanceByType2.isOpen())
                instanceByType2.RefreshUI();
              PetTuJianUI.Refresh(false);
              PetDetailUILogic.RefreshUI();
              PetDataController.ActivatePetGroup();
              ActivityTipManager.PetTip();
            }
            else
            {
              // The JingLing prepare store. "binding" here is true when the reply puts the item at
              // Site 0, which also moves it into the main bag, or at Site 5000.
              data1 = AldaRix.GameEngine.Logic.Global.GetJingLingPrepareGoodsDataByDbID(objectData.ID);
              if (data1 != null)
              {
                bool binding = false;
                if (objectData.Count > 0)
                {
                  data1.Using = objectData.IsUsing;
                  data1.Site = objectData.Site;
                  data1.GCount = objectData.Count;
                  data1.BagIndex = objectData.BagIndex;
                  data1.Binding = objectData.nBinding;
                  if (data1.Site == 0)
                  {
                    binding = true;
                    GoodsManager.AddGoodsData(data1);
                    AldaRix.GameEngine.Logic.Global.RemoveJingLingPrepareGoodsData(data1);
                  }
                  else if (data1.Site == 5000)
                    binding = true;
                }
                else
                {
                  // A zero count removes the item from the prepare, JinDan, BaoZang and ZhongShen
                  // stores and from the ZhongShen warehouse UI, not just from the prepare store.
                  AldaRix.GameEngine.Logic.Global.RemoveJingLingPrepareGoodsData(data1);
                  AldaRix.GameEngine.Logic.Global.RemoveJinDanGoodsData(data1);
                  BaoZangLogic.RemoveGoods(data1);
                  AldaRix.GameEngine.Logic.Global.RemoveZhongShenGoodsData(data1);
                  ZhongShenCangKuLogic.RemoveGoods(data1);
                }
                // Tested on the server's Site even when the count is zero. The item moves from
                // equipPet to JingLingGoodsDataList, and the leader's body is reloaded if this ID
                // sat in equipPet at BagIndex 0.
                if (objectData.Site == 4000)
                {
                  AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_XIEXIAJINGLINGCHENGGONG4184"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                  if (AldaRix.GameEngine.Logic.Global.Data.equipPet != null && AldaRix.GameEngine.Logic.Global.Data.equipPet.Count > 0)
                  {
                    // Removal from equipPet happens after this loop. Changing a List<T> while a
                    // foreach enumerates it throws InvalidOperationException.
                    foreach (Server.Data.GoodsData goodsData in AldaRix.GameEngine.Logic.Global.Data.equipPet)
                    {
                      if (goodsData.Id == objectData.ID && goodsData.BagIndex == 0)
                        PlayZone.GetInstance().scene.Leader.LoadRoleBody();
                    }
                  }
                  if (AldaRix.GameEngine.Logic.Global.Data.equipPet != null)
                    AldaRix.GameEngine.Logic.Global.Data.equipPet.Remove(data1);
                  PetStarVO.GetJueJi(true);
                  if (AldaRix.GameEngine.Logic.Global.Data.JingLingGoodsDataList == null)
                    AldaRix.GameEngine.Logic.Global.Data.JingLingGoodsDataList = new List<Server.Data.GoodsData>();
                  AldaRix.GameEngine.Logic.Global.Data.JingLingGoodsDataList.Add(data1);
                }
                PetStarVO.GetJueJi(true);
                if (binding)
                {
                  int modType = objectData.ModType;
                  // Case 1 records the item as used and updates the backpack. Case 2 drops the
                  // used record. Case 3 sends the item through AutoEat and into the backpack view.
                  switch (modType)
                  {
                    case 1:
                      if (!string.IsNullOrEmpty(GoodVOLogic.GetGoods3DResNameByID(data1.GoodsID)))
                        this.scene.ServerChangeCode(null);
                      AldaRix.GameFramework.Logic.Super.GData.RoleUsingGoodsDataList[data1.Id] = data1;
                      CommonBackPackUILogic commonBackInstance2 = CommonBackPackUILogic.CommonBackInstance;
                      if (commonBackInstance2 != null)
                      {
                        commonBackInstance2.RemoveBackpackGoods(data1);
                        commonBackInstance2.RefreshGoodsUsing();
                        break;
                      }
                      break;
                    case 2:
                      if (!string.IsNullOrEmpty(GoodVOLogic.GetGoods3DResNameByID(data1.GoodsID)))
                        this.scene.ServerChangeCode(null);
                      if (AldaRix.GameFramework.Logic.Super.GData.RoleUsingGoodsDataList.ContainsKey(data1.Id))
                      {
                        AldaRix.GameFramework.Logic.Super.GData.RoleUsingGoodsDataList.Remove(data1.Id);
                        break;
                      }
                      break;
                    case 3:
                      GoodsManager.AutoEat(data1);
                      CommonBackPackUILogic commonBackInstance3 = CommonBackPackUILogic.CommonBackInstance;
                      if (commonBackInstance3 != null)
                        commonBackInstance3.AddBackpackGoods(data1);
                      this.RefreshChildWindowsGoodsCount();
                      break;
                  }
                }
                // Unlike the JingLing branch, the pet fight window refreshes with true here.
                PetFightUILogic instanceByType1 = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingLin_Main) as PetFightUILogic;
                if (instanceByType1 != null && instanceByType1.isOpen())
                  instanceByType1.RefreshUI(true);
                PetBuZhenUI instanceByType2 = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_PetBuZhen) as PetBuZhenUI;
                if (instanceByType2 != null && instanceByType2.isOpen())
                  instanceByType2.RefreshUI();
                PetTuJianUI.Refresh(false);
                PetDetailUILogic.RefreshUI();
                PetDataController.ActivatePetGroup();
                ActivityTipManager.PetTip();
              }
              else
              {
                // The XiuXing store, found by ID. RemoveXiuXingGoodsData returns a goods-type
                // value, which the open XiuXing window uses to clear the matching icon.
                data1 = AldaRix.GameEngine.Logic.Global.GetXiuXingGoodsDataByID(objectData.ID);
                if (data1 != null)
                {
                  bool flag1 = false;
                  if (objectData.Count > 0)
                  {
                    data1.Using = objectData.IsUsing;
                    data1.Site = objectData.Site;
                    data1.GCount = objectData.Count;
                    data1.BagIndex = objectData.BagIndex;
                    if (data1.Site == 0)
                    {
                      flag1 = true;
                      GoodsManager.AddGoodsData(data1);
                      int oldGoodsType = AldaRix.GameEngine.Logic.Global.RemoveXiuXingGoodsData(data1);
                      XiuXingLogic instanceByType = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MinXiangUI) as XiuXingLogic;
                      if (instanceByType != null && instanceByType.isOpen())
                        instanceByType.RemoveGoodIcon(oldGoodsType);
                    }
                  }
                  else
                  {
                    int oldGoodsType = AldaRix.GameEngine.Logic.Global.RemoveXiuXingGoodsData(data1);
                    XiuXingLogic instanceByType = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_MinXiangUI) as XiuXingLogic;
                    if (instanceByType != null && instanceByType.isOpen())
                      instanceByType.RemoveGoodIcon(oldGoodsType);
                  }
                  if (flag1)
                  {
                    int modType = objectData.ModType;
                    if (modType == 3)
                    {
                      GoodsManager.AutoEat(data1);
                      // The hint reports the full current count, because the item was not in the
                      // main bag before.
                      if (data1.GCount > 0)
                        AldaRix.GameFramework.Logic.Super.HintNewGoodsText(data1, data1.GCount, 0);
                      CommonBackPackUILogic commonBackInstance = CommonBackPackUILogic.CommonBackInstance;
                      if (commonBackInstance != null)
                        commonBackInstance.AddBackpackGoods(data1);
                    }
                  }
                }
                else
                {
                  // The BaoShi store follows the same pattern. The value returned by
                  // RemoveBaoShiGoodsData is not used by this method.
                  data1 = AldaRix.GameEngine.Logic.Global.GetBaoShiGoodsDataByDbID(objectData.ID);
                  if (data1 != null)
                  {
                    bool flag1 = false;
                    if (objectData.Count > 0)
                    {
                      data1.Using = objectData.IsUsing;
                      data1.Site = objectData.Site;
                      data1.GCount = objectData.Count;
                      data1.BagIndex = objectData.BagIndex;
                      if (data1.Site == 0)
                      {
                        flag1 = true;
                        GoodsManager.AddGoodsData(data1);
                        int num = AldaRix.GameEngine.Logic.Global.RemoveBaoShiGoodsData(data1);
                      }
                    }
                    else
                    {
                      int num = AldaRix.GameEngine.Logic.Global.RemoveBaoShiGoodsData(data1);
                    }
                    if (flag1)
                    {
                      int modType = objectData.ModType;
                      if (modType == 3)
                      {
                        GoodsManager.AutoEat(data1);
                        if (data1.GCount > 0)
                          AldaRix.GameFramework.Logic.Super.HintNewGoodsText(data1, data1.GCount, 0);
                        CommonBackPackUILogic commonBackInstance = CommonBackPackUILogic.CommonBackInstance;
                        if (commonBackInstance != null)
                          commonBackInstance.AddBackpackGoods(data1);
                      }
                    }
                  }
                  else
                  {
                    // Pets in equipPet are found through PetDataController. A Site 0 reply moves
                    // the pet into the main bag.
                    data1 = PetDataController.GetPetDataByListAndDBID(AldaRix.GameEngine.Logic.Global.Data.equipPet, objectData.ID);
                    if (data1 != null)
                    {
                      bool flag1 = false;
                      if (objectData.Count > 0)
                      {
                        data1.Using = objectData.IsUsing;
                        data1.Site = objectData.Site;
                        data1.GCount = objectData.Count;
                        data1.BagIndex = objectData.BagIndex;
                        if (data1.Site == 0)
                        {
                          flag1 = true;
                          GoodsManager.AddGoodsData(data1);
                          PetDataController.RemoveEquipPet(data1);
                        }
                      }
                      else
                        PetDataController.RemoveEquipPet(data1);
                      // Site is refreshed only when the count is positive, so on a zero count this
                      // tests the Site the pet already had. The success hint inserts the config
                      // Title into the localized text.
                      if (data1.Site == 0)
                      {
                        GoodVO data2 = ConfigVO<GoodVO>.Instance.GetData(data1.GoodsID);
                        if (data2 != null)
                          AldaRix.GameFramework.Logic.Super.HintMainText(string.Format(TMLocalization.Get("STR_CHENGGONGFENGYIN4185"), data2.Title), 0, MainHintLogic.HintIconType.Goods, -1, -1);
                      }
                      if (flag1)
                      {
                        int modType = objectData.ModType;
                        if (modType == 3)
                        {
                          CommonBackPackUILogic commonBackInstance = CommonBackPackUILogic.CommonBackInstance;
                          if (commonBackInstance != null)
                            commonBackInstance.AddBackpackGoods(data1);
                        }
                      }
                      PetFightUILogic instanceByType1 = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_JingLin_Main) as PetFightUILogic;
                      if (instanceByType1 != null && instanceByType1.isOpen())
                        instanceByType1.RefreshUI(false);
                      PetBuZhenUI instanceByType2 = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_PetBuZhen) as PetBuZhenUI;
                      if (instanceByType2 != null && instanceByType2.isOpen())
                        instanceByType2.RefreshUI();
                      PetTuJianUI.Refresh(false);
                      PetDetailUILogic.RefreshUI();
                      PetDataController.ActivatePetGroup();
                      ActivityTipManager.PetTip();
                    }
                    else
                    {
                      // The ZhongShen warehouse, the last store tried. If no store holds the ID,
                      // nothing is changed before the shared tip block runs.
                      data1 = AldaRix.GameEngine.Logic.Global.GetZhongShenCangKuByDbID(objectData.ID);
                      if (data1 != null)
                      {
                        bool binding = false;
                        if (objectData.Count > 0)
                        {
                          data1.Using = objectData.IsUsing;
                          data1.Site = objectData.Site;
                          data1.GCount = objectData.Count;
                          data1.BagIndex = objectData.BagIndex;
                          if (data1.Site == 0)
                          {
                            binding = true;
                            GoodsManager.AddGoodsData(data1);
                            AldaRix.GameEngine.Logic.Global.RemoveZhongShenGoodsData(data1);
                          }
                        }
                        else
                          AldaRix.GameEngine.Logic.Global.RemoveZhongShenGoodsData(data1);
                        if (binding)
                        {
                          int modType = objectData.ModType;
                          if (modType == 3)
                          {
                            GoodsManager.AutoEat(data1);
                            CommonBackPackUILogic commonBackInstance = CommonBackPackUILogic.CommonBackInstance;
                            if (commonBackInstance != null)
                              commonBackInstance.AddBackpackGoods(data1);
                            int categoriyByGoodsId = GoodVOLogic.GetCategoriyByGoodsID(data1.GoodsID);
                            if (categoriyByGoodsId >= 0 && categoriyByGoodsId <= 33)
                            {
                              int zhanLiStat = (int) GoodsManager.SetEquipGoodsZhanLiStat(null, data1, true);
                              if (zhanLiStat > 0)
                              {
                                GoodsAchieveHintLogic instanceByType = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_GoodsAchieveHint) as GoodsAchieveHintLogic;
                                bool flag2 = GoodsManager.CanUseGoods(data1.GoodsID, false, true, true, null);
                                if (instanceByType != null && flag2 && data1.nIdentified == 1)
                                {
                                  if (!instanceByType.isOpen() && (AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_iPublicTopUILogic == null || !AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_iPublicTopUILogic.isOpen()))
                                    DalbeNo.UI(E_UIWindows_Type.E_UIWindows_GoodsAchieveHint, true, false, true, true, null);
                                  if (instanceByType.isOpen())
                                    instanceByType.InitData(data1, GoodsAchieveHintLogic.HintType.EquipForUse, zhanLiStat);
                                }
                              }
                            }
                            this.RefreshChildWindowsGoodsCount();
                          }
                        }
                        // Every ZhongShen match is removed from the ZhongShen warehouse UI,
                        // including items that stayed outside the main bag.
                        ZhongShenCangKuLogic.RemoveGoods(data1);
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      // This runs after every State >= 0 reply other than 8 and 10, whether or not the ID was found, so tips and red
      // dots follow the new bag state.
      HintQueueUILogic hintQueueUiLogic = AldaRix.GameEngine.GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
      if (hintQueueUiLogic != null)
        hintQueueUiLogic.CheckBagItemChange();
      // Tip 1601 follows IsBagFull, tip 20016 follows haveFruit, and tip 20038 follows
      // CanEquipBaoShi with BaoShiEquipType.None. The remaining calls each recheck their own red
      // dot.
      ActivityTipManager.SetActivityTipItemActive(1601, GoodsManager.IsBagFull());
      ActivityTipManager.SetActivityTipItemActive(20016, GoodsManager.haveFruit());
      ActivityTipManager.ChiBangUpTip();
      LingYuManager.DetectionLingYuRedPoint();
      ZhuLingUILogic.SetAvtivityTips();
      ActivityTipManager.WaiGuanUpTip();
      ActivityTipManager.WaiGuanClothesTip();
      ShenGeJueXingManager.RefreshShenGeJueXingRedPoint();
      MainUILogic.CheckBackpackHint();
      TouXianUILogic.OnBackPackDataChange();
      ShiPinManager.CheckAndShowRedPoint();
      ActivityTipManager.QiangHuaTip();
      ActivityTipManager.SetActivityTipItemActive(20038, BaoShiEquipUILogic.CanEquipBaoShi(BaoShiEquipType.None));
      this.SetMainUIShunHuiYaoPing();
      ActivityTipManager.ZhuiJia();
      ActivityTipManager.PetStarTip();
      ActivityTipManager.PetTuJianTip();
      ActivityTipManager.CheckJingLianHongDian();
      ActivityTipManager.CheckSkillIconRedPoint();
    }
    else if (state == -1000)
    {
      // State -1000 shows an error box and then copies the server's fields onto the bag item if it
      // exists. None of the store moves or the shared tip block run for this state.
      AldaRix.GameEngine.Logic.GGameInfocs.AddGameInfoMessage(AldaRix.GameEngine.Logic.GameInfoTypeIndexes.Error, ShowGameInfoTypes.ErrAndBox, Server.Tools.StringUtil.substitute(TMLocalization.Get("STR_BEIBAOYIMANQINGXIAN78")), 1, -1, -1, 0, 10000);
      // An ID not in the main bag ends the handler after the message.
      Server.Data.GoodsData dataByDbId1 = GoodsManager.GetGoodsDataByDbID(objectData.ID);
      if (dataByDbId1 == null)
        return;
      dataByDbId1.Using = objectData.IsUsing;
      dataByDbId1.Site = objectData.Site;
      dataByDbId1.GCount = objectData.Count;
      dataByDbId1.BagIndex = objectData.BagIndex;
      dataByDbId1.Binding = objectData.nBinding;
    }
    else if (state == -2000)
    {
      // State -2000 only shows a hint. No item data changes.
      AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_CANYUBINGHUOZHANGE4186"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
    }
    else
    {
      if (state == -2001)
      {
        // State -2001 shows a hint and flips the bag item's use flag: 0 becomes 1 and any other
        // value becomes 0.
        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_CANYUTIEXUELUJING4187"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        Server.Data.GoodsData dataByDbId1 = GoodsManager.GetGoodsDataByDbID(objectData.ID);
        if (dataByDbId1 == null)
          return;
        dataByDbId1.Using = dataByDbId1.Using != 0 ? 0 : 1;
        return;
      }
      if (state == -3)
      {
        // This is the one branch in this method that calls HideNetWaiting, before the hint is
        // shown.
        AldaRix.GameFramework.Logic.Super.HideNetWaiting();
        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMAN4175"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        return;
      }
      if (state == -7000)
      {
        // State -7000 shows a hint and writes the server's Site, count, slot and binding onto the
        // bag item.
        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_WEIJIANDING4188"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        Server.Data.GoodsData dataByDbId1 = GoodsManager.GetGoodsDataByDbID(objectData.ID);
        if (dataByDbId1 == null)
          return;
        // The use flag is forced to 0 here rather than taken from IsUsing.
        dataByDbId1.Using = 0;
        dataByDbId1.Site = objectData.Site;
        dataByDbId1.GCount = objectData.Count;
        dataByDbId1.BagIndex = objectData.BagIndex;
        dataByDbId1.Binding = objectData.nBinding;
        return;
      }
      if (state == 10)
      {
        // States 10 and 8 reach this point because the first test excluded them. Each only shows
        // its hint.
        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_YIBEIZHANYONG4189"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        return;
      }
      if (state == 8)
      {
        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_YIJINGCHAOCHULIAOSHANG4190"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
        return;
      }
      // State -5 shows a hint. Any other negative state not tested above changes nothing and shows
      // nothing.
      if (state == -5)
        AldaRix.GameFramework.Logic.Super.HintMainText(TMLocalization.Get("STR_CANGKUYIMANQINGXIAN4192"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
    }
  }
}
