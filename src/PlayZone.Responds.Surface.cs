/*
 * Processes server replies about appearance items, referred to here as "surface" data, for the
 * local player and for other roles in view, and maps the surface error codes to localized hint
 * text. Text replies arrive as string fields in e.fields and structured replies as bytes in
 * e.bytesData, which are deserialized with DataHelperEx. Each handler first updates the cached
 * role data in Global.Data (roleData for the local player, OtherRoles for others). It then
 * refreshes whichever UI windows exist or are open and rebuilds the affected sprites in scene.
 * Several handlers treat a reply with exactly one field as an error code and pass it through
 * GetSurfaceErrorStr, which returns an empty string when no message applies.
 */
using System;
using System.Collections.Generic;
using AldaRix.GameFramework.Logic;
using Server.Data;
using UnityEngine;
using AldaRix.GameEngine.Network;
using AldaRix.GameEngine.GameCore;
using AldaRix.UIEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{ 
	/// <summary>
	/// Handles the reply to an unload request. The reply carries no role id, so the change always
	/// applies to the local player: fields[1] is the item id used as the cache key and fields[2] is
	/// the item category.
	/// </summary>
	private void CMD_SURFACE_UNLOAD_Respond(MUSocketConnectEventArgs e)
    {
        // A one-field reply holds only an error code. The handler returns after the optional hint,
        // so the cache and UI stay untouched.
        if (e.fields.Length == 1)
        {
            string str = GetSurfaceErrorStr(int.Parse(e.fields[0]));
            // GetSurfaceErrorStr returns string.Empty for codes it does not map, so such failures
            // end silently.
            if (!string.IsNullOrEmpty(str))
            {
                Super.HintMainText(str, 0, MainHintLogic.HintIconType.Goods
                              , -1, -1);
            }

            return;
        }
        int roleid = Global.Data.roleData.RoleID;
        long goodsDbId = int.Parse(e.fields[0]);
        long goodId = long.Parse(e.fields[1]);
        int categoriy = int.Parse(e.fields[2]);
        
        // The cached entry is removed before any window is notified below.
        Global.Data.RemoveSurfaceData(roleid, goodId);


        ItemCategories ca = (ItemCategories) categoriy;
        // Each UI hook is guarded by a null check, so the cache change still happens when the
        // window does not exist.
        if (FashionBaseUILogic.FashionBaseInstance != null)
        {
            FashionBaseUILogic.FashionBaseInstance
                .SURFACE_UNLOAD_Respond(roleid, goodId, ca);
        }
        
        // The backpack equipment view is reloaded only for fashion cloth, or for weapon categories
        // that IsFashionWeapon4Me accepts.
        if (GoodsManager.IsFashionCloth(ca) || GoodsManager.IsFashionWeapon4Me(ca))
        {
            if (NewBackpackUILogic.Instance != null)
            {
                NewBackpackUILogic.Instance.LoadRoleEquip(true);
            }
        }
        
        ActivityTipManager.WaiGuanUpTip();
    }

    /// <summary>
    /// Handles the reply to toggling an appearance item on or off. Fields match the unload reply,
    /// plus fields[3] for the new state.
    /// </summary>
    private void CMD_SURFACE_SETTING_Respond(MUSocketConnectEventArgs e)
    {
        if (e.fields.Length == 1)
        {
            string str = GetSurfaceErrorStr(int.Parse(e.fields[0]));
            if (!string.IsNullOrEmpty(str))
            {
                Super.HintMainText(str, 0, MainHintLogic.HintIconType.Goods
                              , -1, -1);
            }
            // Unlike the unload path, a failed setting also makes the fashion window re-show its
            // position data, so it does not keep displaying a toggle the server rejected.
            if (FashionBaseUILogic.FashionBaseInstance != null)
            {
                FashionBaseUILogic.FashionBaseInstance.ShowPosData();
            }
            return;
        }
        int roleid = Global.Data.roleData.RoleID;
        long goodsDbId = int.Parse(e.fields[0]);
        long goodId = long.Parse(e.fields[1]);
        int categoriy = int.Parse(e.fields[2]);
        // Any positive value counts as on: "2" gives true, while "0" or "-1" gives false.
        bool state = int.Parse(e.fields[3]) > 0;
        
        // The local cache is updated before the window and backpack are refreshed.
        Global.Data.SetSurfaceDataState(roleid, goodId, state);

        ItemCategories ca = (ItemCategories) categoriy;

        if (FashionBaseUILogic.FashionBaseInstance != null)
        {
            FashionBaseUILogic.FashionBaseInstance
                .SURFACE_SETTING_Respond(roleid, goodId, ca, state);
        }

        if (GoodsManager.IsFashionCloth(ca) || GoodsManager.IsFashionWeapon4Me(ca))
        {
            if (NewBackpackUILogic.Instance != null)
            {
                NewBackpackUILogic.Instance.LoadRoleEquip(true);
            }
        }
    }

    /// <summary>
    /// Applies a broadcast about one role's appearance slot. The fields are role id, item db id,
    /// item id, the value stored as bagIndex, category, state and forge star. The local player's
    /// cache goes through UpdateSurfaceData; another role's cached entry is patched in place.
    /// Afterwards the role's visuals are rebuilt according to the category.
    /// </summary>
    private void CMD_SURFACE_NORIFY_ARROUND_Respond(MUSocketConnectEventArgs e)
    {
        int roleid = int.Parse(e.fields[0]);
        long goodsDbId = long.Parse(e.fields[1]);
        int goodId = int.Parse(e.fields[2]);
        int categoriy_nouse = int.Parse(e.fields[3]);
        int categoriy = int.Parse(e.fields[4]);
        bool state = int.Parse(e.fields[5]) > 0;
        int forgeStar = int.Parse(e.fields[6]);

        GoodsData EquipGoodsData = null;

        ItemCategories ca = (ItemCategories) categoriy;

        // Inside this branch the sixth argument, RoleID != roleid, evaluates to false.
        if (Global.Data.roleData.RoleID == roleid)
        {
            Global.Data.UpdateSurfaceData(roleid, goodsDbId, categoriy, state
                                          , goodId, Global.Data.roleData.RoleID != roleid,categoriy_nouse, forgeStar);
        }
        else
        {
            RoleData roleData = null;
            // A role missing from OtherRoles gets no cache update and no EquipGoodsData. The forge
            // star check below still runs for it.
            if (Global.Data.OtherRoles.TryGetValue(roleid, out roleData))
            {
                List<SurfaceData> surfaceData = roleData.surfaceList;
                // The surface list is created on demand, so the first broadcast for a role starts
                // a fresh list.
                if (surfaceData == null)
                {
                    surfaceData = new List<SurfaceData>();
                    roleData.surfaceList = surfaceData;
                }

                SurfaceData data = null;
                // A slot is identified by the pair of category and bagIndex. For example, category
                // 5 with bagIndex 2 does not match an entry with category 5 and bagIndex 1.
                for (int index = 0; index < surfaceData.Count; index++)
                {
                    if (surfaceData[index].categoriy == categoriy && surfaceData[index].bagIndex == categoriy_nouse)
                    {
                        data = surfaceData[index];
                        break;
                    }
                }

                // A newly created slot always takes the ids from the message, even when goodsDbId
                // is 0 or negative.
                if (data == null)
                {
                    data = new SurfaceData();
                    surfaceData.Add(data);
                    data.goods_dbid = goodsDbId;
                    data.goodId = goodId;
                    data.rid = roleid;
                }

                // An existing slot keeps its previous ids when goodsDbId is 0 or less. Only the
                // category, bagIndex, state and forge star are overwritten.
                if (goodsDbId > 0)
                {
                    data.goods_dbid = goodsDbId;
                    data.goodId = goodId;
                    data.rid = roleid;
                }

                data.categoriy = categoriy;
                data.bagIndex = categoriy_nouse;
                data.state = state ? 1 : 0;
                data.forgeStar = forgeStar;
                
                // The GoodsData is built from the slot rather than from the raw fields. When
                // goodsDbId was not positive, it therefore carries the ids already stored.
                EquipGoodsData = new GoodsData();
                EquipGoodsData.GoodsID = data.goodId;
                EquipGoodsData.Id = data.goods_dbid;
                EquipGoodsData.BagIndex = data.bagIndex;
                EquipGoodsData.Using = state ? 1 : 0;

                ProcessOtherFashionGoodsData(roleData, EquipGoodsData);
            }

            // For other roles only, a forge star of exactly 5 reloads the effect sprite keyed by
            // role id and goodsDbId. This runs even when the role is not cached.
            if (forgeStar == 5)
            {
                scene.ReloadFxSprite(roleid, goodsDbId);
            }
        }

        // The wing is hidden and then shown so the sprite rebuilds it from the updated data.
        if (ca == ItemCategories.Fashion_Wing)
        {
            RoleSpriteBase RoleSprite = null;
            if(roleid == Global.Data.roleData.RoleID)
            {
                RoleSprite = scene.Leader;
            }else{
                // The `as` cast yields null when the found sprite is not an OtherRoleSprite, and
                // the rebuild is then skipped.
                OtherRoleSprite RoleSpriteEx = ObjectsManager.FindSprite(roleid) as OtherRoleSprite;
                RoleSprite = RoleSpriteEx;
            }

            if (RoleSprite != null)
            {
                RoleSprite.HideWing();
                RoleSprite.ShowWing();
            }
        }
        else if (ca == ItemCategories.Fashion_HunQi)
        {
            // The HunQi rebuild is skipped entirely while the static flag
            // RoleSpriteBase.isOpenHunQi is false.
            if(RoleSpriteBase.isOpenHunQi)
            {
                RoleSpriteBase RoleSprite = null;
                if(roleid == Global.Data.roleData.RoleID)
                {
                    RoleSprite = scene.Leader;
                }else{
                    OtherRoleSprite RoleSpriteEx = ObjectsManager.FindSprite(roleid) as OtherRoleSprite;
                    RoleSprite = RoleSpriteEx;
                }
                
                if (RoleSprite != null)
                {
                    RoleSprite.HideHunQi();
                    RoleSprite.ShowHunQi();
                }
            }
        }
        else if (GoodsManager.IsFashionCloth(ca) || GoodsManager.IsFashionWeapon(ca))
        {
            if (roleid == Global.Data.roleData.RoleID)
                scene.ServerChangeCode(null);
            else
            {
                if (EquipGoodsData != null && Global.Data.OtherRoles.ContainsKey(roleid))
                {
                    ChangeEquipData changeEquipData = new ChangeEquipData();
                    changeEquipData.RoleID = roleid;
                    changeEquipData.EquipGoodsData = EquipGoodsData;
                    scene.ServerChangeCode(changeEquipData);
                }
            }
        }
    }

    /// <summary>
    /// Keeps another role's GoodsDataList in step with one appearance slot, matched by db id. If no
    /// item has that id, the data is appended whatever its Using value. If a match exists, it is
    /// removed when Using is 0 and otherwise replaced at the same index, so list order is
    /// preserved.
    /// </summary>
    private void ProcessOtherFashionGoodsData(RoleData roleData, GoodsData EquipGoodsData)
    {
        // The role's list is passed as is; when it is null, the lookup result decides whether the
        // list is created below.
        GoodsData OldGoodsData = GoodsManager.GetGoodsDataByDbID(EquipGoodsData.Id, roleData.GoodsDataList);
        if (OldGoodsData == null)
        {
            // The list is created here only on the append path. The remove and replace paths rely
            // on OldGoodsData having been found in an existing list.
            if (roleData.GoodsDataList == null)
                roleData.GoodsDataList = new List<GoodsData>();
            roleData.GoodsDataList.Add(EquipGoodsData);
            return;
        }

        if (EquipGoodsData.Using == 0)
        {
            int index = roleData.GoodsDataList.IndexOf(OldGoodsData);
            roleData.GoodsDataList.RemoveAt(index);
        }
        else
        {
            int index = roleData.GoodsDataList.IndexOf(OldGoodsData);
            roleData.GoodsDataList[index] = EquipGoodsData;
        }
    }

    /// <summary>
    /// Handles an expiry notice: fields[0] is the item id and fields[1] is the expiry type.
    /// </summary>
    private void CMD_SURFACE_OVERTIME_Respond(MUSocketConnectEventArgs e)
    {
        long goodId = long.Parse(e.fields[0]);
        int type = int.Parse(e.fields[1]); //0. 时装过期 1. 箱子过期
        if (type == 0)
        {
            // 时装过期
            bool surface_overtime = false;
            int categoriy = -1;
            // Scans the local surface list for the first active entry (state > 0) with this item
            // id. A wing counts as a visible expiry only while MyWingData.Using is positive; any
            // other active category counts directly.
            if (Global.Data.roleData.surfaceList != null)
            {
                for (int i = 0; i < Global.Data.roleData.surfaceList.Count; i++)
                {
                    if (Global.Data.roleData.surfaceList[i].goodId == goodId &&
                        Global.Data.roleData.surfaceList[i].state > 0)
                    {
                        categoriy = Global.Data.roleData.surfaceList[i].categoriy;

                        if (categoriy == (int) ItemCategories.Fashion_Wing)
                        {
                            if (Global.Data.roleData.MyWingData.Using > 0)
                                surface_overtime = true;
                        }
                        else
                        {
                            surface_overtime = true;
                        }

                        break;
                    }
                }
            }

            // The entry is removed from the cache whether or not an active match was found.
            Global.Data.RemoveSurfaceData(Global.Data.roleData.RoleID, goodId);
            if (FashionBaseUILogic.FashionBaseInstance != null)
            {
                // The window receives the flag, so it can tell an active item expiring from an
                // inactive one.
                FashionBaseUILogic.FashionBaseInstance.SURFACE_OVERTIME_Respond(goodId, surface_overtime);
            }

            // When nothing active matched, categoriy stays -1 and none of the sprite or backpack
            // refreshes below run.
            if (surface_overtime)
            {
                if (categoriy == (int) ItemCategories.Fashion_Wing)
                {
                    RoleSpriteBase RoleSprite = scene.Leader;
                    if (RoleSprite != null)
                    {
                        RoleSprite.HideWing();
                        RoleSprite.ShowWing();
                    }
                }
                else if (categoriy == (int) ItemCategories.Fashion_HunQi)
                {
                    RoleSpriteBase RoleSprite = scene.Leader;
                    if (RoleSprite != null)
                    {
                        RoleSprite.HideHunQi();
                        RoleSprite.ShowHunQi();
                    }
                }
                else if (categoriy >= 260 && categoriy <= 271)
                {
                    scene.ServerChangeCode(null);
                }
                
                // This check is separate from the chain above, so a category in the 260 to 271
                // range can also reload the backpack equipment view.
                if (GoodsManager.IsFashionCloth((ItemCategories)categoriy) || GoodsManager.IsFashionWeapon4Me((ItemCategories)categoriy))
                {
                    if (NewBackpackUILogic.Instance != null)
                    {
                        NewBackpackUILogic.Instance.LoadRoleEquip(true);
                    }
                }
            }

            if (CommonBackPackUILogic.CommonBackInstance != null)
            {
                // The expired item id is used as the db id for the lookup, with a null list
                // argument.
                GoodsData gd = GoodsManager.GetGoodsDataByDbID(goodId, null);
                if (gd != null)
                {
                    CommonBackPackUILogic.CommonBackInstance.RemoveBackpackGoods(gd);
                }
            }
            
        }
        else if (type == 1)
        {
            // 箱子过期
            Super.HintMainText(TMLocalization.Get("STR_YICHUNEIYOUWAIGUAN215"), 0, MainHintLogic.HintIconType.Goods
                , -1, -1);
            if (FashionBaseUILogic.FashionBaseInstance != null)
            {
                FashionBaseUILogic.FashionBaseInstance.ChestOverTimeResond(goodId);
            }
        }
    }

    /// <summary>
    /// Applies one state value, fields[1], to every fashion cloth and weapon slot of the role in
    /// fields[0], which may be the local player or another cached role. Unknown roles are ignored.
    /// </summary>
    private void CMD_SURFACE_NORIFY_ARROUND_EQUIP_Respond(MUSocketConnectEventArgs e)
    {
        int roleid = int.Parse(e.fields[0]);
        int state = int.Parse(e.fields[1]);
        RoleData roleData = null;
        
        if (roleid == Global.Data.RoleID)
        {
            // 自己的信息
            roleData = Global.Data.roleData;
        }
        else
        {
            Global.Data.OtherRoles.TryGetValue(roleid, out roleData);
        }

        if (roleData != null)
        {
            // 设置外观的状态
            bool uiWaiGuan = false;
            List<SurfaceData> listSurfaceData = roleData.surfaceList;
            // A missing surfaceList means there are no slots to update here.
            for (int i = 0; listSurfaceData != null && i < listSurfaceData.Count; i++)
            {
                SurfaceData data = listSurfaceData[i];
                ItemCategories ca = (ItemCategories)data.categoriy;

                if (GoodsManager.IsFashionCloth(ca) || GoodsManager.IsFashionWeapon(ca))
                {
                    // The flag latches true at the first slot whose state differs, yet every
                    // matching slot is still overwritten. For example, with slot states [1, 0] and
                    // incoming 1, the second slot triggers one sprite reload.
                    if (!uiWaiGuan)
                    {
                        uiWaiGuan = data.state != state;
                    }

                    data.state = state;
                }
            }

            if (uiWaiGuan)
            {
                scene.ReloadSprite(roleid);
            }
            // The backpack equipment view reloads whenever the role was found, even for another
            // role and even when no state changed.
            if (NewBackpackUILogic.Instance != null)
            {
                NewBackpackUILogic.Instance.LoadRoleEquip(true);
            }
        }
    }

    /// <summary>
    /// Only the one-field error reply is handled. A reply with more fields causes no action in this
    /// handler.
    /// </summary>
    private void CMD_SURFACE_SETTING_EQUIP_Respond(MUSocketConnectEventArgs e)
    {
        if (e.fields.Length == 1)
        {
            string str = GetSurfaceErrorStr(int.Parse(e.fields[0]));
            if (!string.IsNullOrEmpty(str))
            {
                // The backpack re-processes its fashion state only while it is open, before the
                // hint is shown.
                if (NewBackpackUILogic.Instance != null)
                {
                    if (NewBackpackUILogic.Instance.isOpen())
                    {
                        NewBackpackUILogic.Instance.ProcessFashionState();
                    }
                }
                Super.HintMainText(str, 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }

            return;
        }
    }

    /// <summary>
    /// Handles a level-up result deserialized from bytes. On success the cached goods found by db
    /// id get their Forge_level set, the upgrade window receives the data if open, and the
    /// appearance tips are refreshed. If the goods are not found, the handler returns before any UI
    /// refresh.
    /// </summary>
    private void CMD_S2C_SurfaceLevelUpRespond(MUSocketConnectEventArgs e)
    {
        // Any transport error message ends the handler before the bytes are deserialized.
        if (e.ErrorMsg != null)
        {
            return;
        }

        SurfaceLevelUp data = DataHelperEx.BytesToObject<SurfaceLevelUp>(e.bytesData, 0, e.bytesData.Length);
        string errorStr = GetSurfaceErrorStr(data.errorCode);
        if (data.errorCode == (int)Surface_Error.NONE)
        {
            GoodsData goodData = GoodsManager.GetGoodsDataByDbID(data.dbid, null);
            if(goodData == null)
            {
                return;
            }

            goodData.Forge_level = data.level;

            WaiGuanQiangHuaUILogic WaiGuan =
                GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Fashion_QiangHua) as WaiGuanQiangHuaUILogic;

            if (WaiGuan != null && WaiGuan.isOpen())
            {
                WaiGuan.ReceiveLvUpData(data);
            }
            ActivityTipManager.WaiGuanClothesTip();
            ActivityTipManager.WaiGuanUpTip();
            
            // The same dictionary variable is passed by ref to both GetListTips calls, and the
            // result is handed to RefreshTips once.
            Dictionary<int, bool> dict = null;
            ActivityTabData.GetListTips(ref dict, ActivityType.Type_WaiGuanQiangHua, true);
            ActivityTabData.GetListTips(ref dict, ActivityType.Type_WaiGuanUpTip, true);
            ActivityTabData.RefreshTips(dict);
            dict = null;
        }
        else
        {
            // The hint is shown with whatever string the lookup returned, without the emptiness
            // check the other handlers use.
            Super.HintMainText(errorStr, 0, MainHintLogic.HintIconType.Goods,-1,-1);
            return;
        }
    }

    /// <summary>
    /// Handles a star-up result. On success the new star is written both to the cached goods
    /// (Forge_Star) and to the local surface cache entry, then the upgrade window and tips are
    /// refreshed.
    /// </summary>
    private void CMD_S2C_SurfaceStarUpRespond(MUSocketConnectEventArgs e)
    {
        SurfaceStarUp data = DataHelperEx.BytesToObject<SurfaceStarUp>(e.bytesData, 0, e.bytesData.Length);
        if (data == null)
        {
            return;
        }

        string errorStr = GetSurfaceErrorStr(data.errorCode);
        if (data.errorCode == (int)Surface_Error.NONE)
        {
            // 刷新外观界面数据
            WaiGuanQiangHuaUILogic WaiGuan =
                GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Fashion_QiangHua) as WaiGuanQiangHuaUILogic;
            
            // Both lookups use the reply's db id. Either may find nothing, and each update below
            // is skipped on its own.
            SurfaceData surfaceData = Global.Data.GetSurfaceData(Global.Data.RoleID, data.dbid);

            GoodsData goodData = GoodsManager.GetGoodsDataByDbID(data.dbid, null);
            if (goodData != null)
            {
                goodData.Forge_Star = data.star;
            }
            
            if (surfaceData != null)
            {
                // The existing category, item id and bagIndex are passed back unchanged, so only
                // the forge star changes. Here only a state of exactly 1 is passed as active.
                Global.Data.UpdateSurfaceData(Global.Data.RoleID, data.dbid, surfaceData.categoriy,
                    surfaceData.state == 1, surfaceData.goodId, false, surfaceData.bagIndex, data.star);
            }

            if (WaiGuan != null && WaiGuan.isOpen())
            {
                WaiGuan.UpStarS2CRespond(data);
            }
            
            
            ActivityTipManager.WaiGuanClothesTip();
            ActivityTipManager.WaiGuanUpTip();
            
            Dictionary<int, bool> dict = null;
            ActivityTabData.GetListTips(ref dict, ActivityType.Type_WaiGuanQiangHua, true);
            ActivityTabData.GetListTips(ref dict, ActivityType.Type_WaiGuanUpTip, true);
            ActivityTabData.RefreshTips(dict);
            dict = null;
        }
        else if (!string.IsNullOrEmpty(errorStr))
        {
            Super.HintMainText(errorStr, 0, MainHintLogic.HintIconType.Goods,-1,-1);
        }
    }

    /// <summary>
    /// Handles a recycle result. At least one field is required, and fields[0] is converted with
    /// SafeConvertToInt32 rather than int.Parse.
    /// </summary>
    private void CMD_S2C_SurfaceRecycleRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 1, e.fields.Length, e.CmdID))
        {
            return;
        }

        int ret = Global.SafeConvertToInt32(e.fields[0]);
        if (ret == (int)Surface_Error.NONE)
        {
            // 刷新外观界面数据
            WaiGuanHuiShouUILogic WaiGuan =
                GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_Fashion_HuiShou) as WaiGuanHuiShouUILogic;

            // Success refreshes the recycle window only while it is open, while the tip refreshes
            // below always run.
            if (WaiGuan != null && WaiGuan.isOpen() && e.fields != null)
            {
                WaiGuan.WaiGuanHuiShouS2C();
            }
            ActivityTipManager.WaiGuanClothesTip();
            ActivityTipManager.WaiGuanUpTip();
        }
        else
        {
            string errorStr = GetSurfaceErrorStr(ret);
            if (!string.IsNullOrEmpty(errorStr))
            {
                Super.HintMainText(errorStr, 0, MainHintLogic.HintIconType.Goods,-1,-1);
            }
        }
    }

    /// <summary>
    /// Handles a change in the appearance currency. At least three fields are required: fields[1]
    /// is the new total, and fields[2] decides whether a gain is announced.
    /// </summary>
    private void CMD_S2C_SurfaceMoneyChangeRespond(MUSocketConnectEventArgs e)
    {
        if (!AssertNetworkException(e.fields.Length >= 3, e.fields.Length, e.CmdID))
        {
            return;
        }

        if (e.fields != null)
        {
            // The delta is computed before the total is overwritten. For example, an old value of
            // 100 and a new value of 150 give a delta of 50.
            int delta = Global.SafeConvertToInt32(e.fields[1]) - Global.Data.roleData.SurfaceMoney;
            Global.Data.roleData.SurfaceMoney = Global.SafeConvertToInt32(e.fields[1]);
            if (GameUIFrameLogic.GetInstance().m_iPublicTopUILogic.isOpen())
            {
                GameUIFrameLogic.GetInstance().m_iPublicTopUILogic.setHuoBi(0);
            }
            // The gain hint shows "+delta" only when fields[2] is positive and the total rose.
            // Decreases and zero changes still update the total without a hint.
            if (int.Parse(e.fields[2]) > 0 && delta > 0)
            {
                Super.HintMainText(Global.GetLang(TMLocalization.Get("STR_HUODEJINGDUAN269")+ "+" + delta), 0, MainHintLogic.HintIconType.Goods,-1,-1);
            }
            
            ActivityTipManager.WaiGuanClothesTip();
            ActivityTipManager.WaiGuanUpTip();
        }
    }

    /// <summary>
    /// Replaces the wardrobe and appearance data with the deserialized list, then refreshes the
    /// appearance tips. Being static, it touches no instance state.
    /// </summary>
    private static void CMD_S2C_SurfaceAllListRespond(MUSocketConnectEventArgs e)
    {
        SurfaceChestList data = DataHelperEx.BytesToObject<SurfaceChestList>(e.bytesData, 0, e.bytesData.Length);
        Global.Data.SetWardRobeAndFacadeData(data.list);
        ActivityTipManager.WaiGuanClothesTip();
        ActivityTipManager.WaiGuanUpTip();
    }
    /// <summary>
    /// 开启预言返回
    /// </summary>
    void CMD_S2C_MOHEOPEN_Result(MUSocketConnectEventArgs e)
    {
        // Nothing happens unless the window is found and open. A ret of 1 passes the result on.
        // Each handled code from 0 down to -9 first calls OpenMoHeSuccess(null) and then shows its
        // own message; -7 uses a yes-only message box instead of a hint. Any other ret produces no
        // action.
        OpenMoHeResult result = DataHelperEx.BytesToObject<OpenMoHeResult>(e.bytesData, 0, e.bytesData.Length);
        ShenShengMoHe shenMo = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ShenShengMoHe) as ShenShengMoHe;
        if(shenMo != null && shenMo.isOpen())
        {
            if(result.ret == 1)
                shenMo.OpenMoHeSuccess(result);
            else if(result.ret == -9)
            {
                shenMo.OpenMoHeSuccess(null);
                Super.HintMainText(TMLocalization.Get("STR_CHUANLAIDECANSHUCUO270") , 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }    
            else if(result.ret == -8)
            {
                shenMo.OpenMoHeSuccess(null);
                Super.HintMainText(TMLocalization.Get("STR_DAOJULEIXINGCUOWU271"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if(result.ret == -7)
            {
                shenMo.OpenMoHeSuccess(null);
                MsgBoxUILogic.MsgBoxStyle style = new MsgBoxUILogic.MsgBoxStyle();
                style.BtnType = MsgBoxUILogic.MsgBoxBtnType.YesOnly;
                DalbeNo.MessageBox(TMLocalization.Get("STR_ERROR_TOKEN_LOSE"), null, null, style, string.Empty, string.Empty);
            }
            else if(result.ret == -6)
            {
                shenMo.OpenMoHeSuccess(null);
                Super.HintMainText(TMLocalization.Get("STR_ZUANSHIBUGOU4551"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if(result.ret == -5)
            {
                shenMo.OpenMoHeSuccess(null);
                Super.HintMainText(TMLocalization.Get("STR_PEIZHISHUJUBUCUN272"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if(result.ret == -4)
            {
                shenMo.OpenMoHeSuccess(null);
                Super.HintMainText(TMLocalization.Get("STR_BEIBAOYIMAN4175"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if(result.ret == -3)
            {
                shenMo.OpenMoHeSuccess(null);
                Super.HintMainText(TMLocalization.Get("STR_KOUCHUCAILIAOSHIBAI273"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if(result.ret == -2)
            {
                shenMo.OpenMoHeSuccess(null);
                Super.HintMainText(TMLocalization.Get("STR_CAILIAOBUZU241"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if(result.ret == -1)
            {
                shenMo.OpenMoHeSuccess(null);
                Super.HintMainText(TMLocalization.Get("STR_GONGNENGWEIKAIFANG3503"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
            else if (result.ret == 0)
            {
                shenMo.OpenMoHeSuccess(null);
                Super.HintMainText(TMLocalization.Get("STR_SHIBAI4751"), 0, MainHintLogic.HintIconType.Goods, -1, -1);
            }
        }   
    }
    /// <summary>
    /// Casts the code to Surface_Error and looks up a localized message. Codes with no case,
    /// including Surface_Error.NONE, return string.Empty, as do the recycle cases that only break.
    /// Callers use that emptiness to skip the hint. Three cases read text through
    /// TMLocalization.Get; the rest go through DalbeNo.GetStringByLocalization.
    /// </summary>
    public static string GetSurfaceErrorStr(int code)
    {
        Surface_Error ret = (Surface_Error) code;
        string errorStr = string.Empty;
        switch (ret)
        {
            case Surface_Error.NONE_FASHION_NOFINDFASHION:
                errorStr = TMLocalization.Get("STR_MEIYOUPEIZHIXIAOHAO275");
                break;
            case Surface_Error.NONE_FASHION_NO_ENCHANT:
                errorStr = DalbeNo.GetStringByLocalization("STR_FuLing_RandomProp_Error");
                break;
            case Surface_Error.NONE_FASHION_NO_ENCHANT_COST:
                errorStr = DalbeNo.GetStringByLocalization("STR_FuLing_Cost_Config_Error");
                break;
            case Surface_Error.BAG_ERROR_REPEAT:
                errorStr = DalbeNo.GetStringByLocalization("STR_Repeat");
                break;
            case Surface_Error.BAG_ERROR_IN_USING:
                errorStr = DalbeNo.GetStringByLocalization("STR_Using");
                break;
            case Surface_Error.DBIDS_ERROR:
                errorStr = DalbeNo.GetStringByLocalization("STR_Dbids_Error");
                break;
            case Surface_Error.HORSE_SEX_LIMIT:
                errorStr = DalbeNo.GetStringByLocalization("STR_HourseLimit");
                break;
            case Surface_Error.SURFACE_CLOTHES_LVUP_PEIZHI:
                errorStr = DalbeNo.GetStringByLocalization("STR_WaiGuanQiangHuaDengJiBuZu");
                break;
            case Surface_Error.SURFACE_CLOTHES_STARUP_SHENGXING:
                errorStr = DalbeNo.GetStringByLocalization("STR_WaiGuanQiangHuaShengXinCuoWu");
                break;
            case Surface_Error.SURFACE_CLOTHES_STARUP_DENGJI_PEIZHI:
                errorStr = DalbeNo.GetStringByLocalization("STR_WaiGuanQiangHuaDengJiPeizhiCuoWu");
                break;
            case Surface_Error.SURFACE_CLOTHES_STARUP_DAOJU:
                errorStr = DalbeNo.GetStringByLocalization("STR_WaiGuanQiangHuaDaoJuBuZu");
                break;
            // These six recycle codes leave errorStr empty, so callers that check for emptiness
            // show no hint for them.
            case Surface_Error.SURFACE_CLOTHES_RECYCLE_Type:
                break;
            case Surface_Error.SURFACE_CLOTHES_RECYCLE_RECYCLEGOODS:
                break;
            case Surface_Error.SURFACE_CLOTHES_RECYCLE_OWNERGOODS_REPEAT:
                break;
            case Surface_Error.SURFACE_CLOTHES_RECYCLE_OWNERGOODS:
                break;
            case Surface_Error.SURFACE_CLOTHES_RECYCLE_MONEY_TYPE:
                break;
            case Surface_Error.SURFACE_CLOTHES_RECYCLE_MONEY0:
                break;
            case Surface_Error.SURFACE_CLOTHES_RECYCLE_MONEYPEIZHI:
                errorStr = TMLocalization.Get("STR_PEIDAIHOUCAINENGJIN274");
                break;
            case Surface_Error.SURFACE_CLOTHES_RECYCLE_EMPTY:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_Money_Config_Error");
                break;
            case Surface_Error.CAN_NOT_FIND_EQUIP_PART:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDEQUIP");
                break;
            // This case shares its localization key with CAN_NOT_FIND_EQUIP_PART, so the two codes
            // show the same text.
            case Surface_Error.SURFACE_EQUIP_POS_ERROR:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDEQUIP");
                break;
            case Surface_Error.CAN_NOT_FIND_OWNER_GOODS:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_GOODERROR");
                break;
            case Surface_Error.CAN_NOT_REPEAT_POS_SETTING:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_POSREPEAT");
                break;
            case Surface_Error.CAN_NOT_FIND_UNLOAD_SETTING:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDUNLOADINFO");
                break;
            case Surface_Error.SURFACE_TOKEN_ERROR:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_TOKEN_LOSE");
                break;
            case Surface_Error.SURFACE_MONEY_UNENOUGH:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOENOUGHCURRENCY");
                break;
            case Surface_Error.SURFACE_EQUIP_ERROR:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDEQUIPINFO");
                break;
            case Surface_Error.CAN_NOT_FIND_IN_SET:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDPOS");
                break;
            case Surface_Error.CAN_NOT_SET_POS_OVERFLOW:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_POSLIMIT");
                break;
            case Surface_Error.CAN_NOT_FIND_CHARACTER_INFO:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDINFO");
                break;
            case Surface_Error.CAN_NOT_FIND_POS_ERROR:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_POSERROR");
                break;
            case Surface_Error.CAN_NOT_INIT:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_INITERROR");
                break;
            case Surface_Error.CAN_NOT_FIND_STATE:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_STATEERROR");
                break;
            case Surface_Error.CAN_NOT_FIND_UNLOAD_STATE:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_UNLOADSTATEERROR");
                break;
            case Surface_Error.CAN_NOT_CHANGE_STATE_IN_LOAD:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOCHANGESTATE");
                break;
            case Surface_Error.CAN_NOT_BUSY:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_WORKBUSY");
                break;
            case Surface_Error.CAN_NOT_REPEAT_LOAD:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_REPEATLOAD");
                break;
            case Surface_Error.CAN_NOT_HUNQI_OPEN:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_HUNQINOOPEN");
                break;
            case Surface_Error.CAN_NOT_CHIBANG_OPEN:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_CHIBANGNOOPEN");
                break;
            case Surface_Error.PLAYER_STATE_ERROR:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_PLATERROR");
                break;
            case Surface_Error.CAN_NOT_UNLOAD_IN_BAGFULL:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_BAGFULL");
                break;
            case Surface_Error.CAN_NOT_ALREADY_UNLOAD:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_UNLOAD");
                break;
            case Surface_Error.CAN_NOT_ALREADY_LOAD:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_REPEAT");
                break;
            case Surface_Error.CAN_NOT_LEVEL_ENOUGH:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_LEVELNOENOUGH");
                break;
            case Surface_Error.CAN_NOT_OVERTIME:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_OVERTIME");
                break;
            case Surface_Error.CAN_NOT_DBBUSY:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_DBBUSY");
                break;
            case Surface_Error.CAN_NOT_IN_USING:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_USING");
                break;
            case Surface_Error.CAN_NOT_IN_NOOPEN:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOOPEN");
                break;
            case Surface_Error.PARAMETER_NOFINDCONSTITUTION:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDCONSTITUTION");
                break;
            case Surface_Error.PARAMETER_NOFINDDEXTERITY:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDDEXTERITY");
                break;
            case Surface_Error.PARAMETER_NOFINDINTELLIGENCE:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDINTELLIGENCE");
                break;
            case Surface_Error.PARAMETER_NOFINDSTRENGTH:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDSTRENGTH");
                break;
            case Surface_Error.PARAMETER_NOFINDLEVEL:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDLEVEL");
                break;
            case Surface_Error.PARAMETER_NOFINDCLASS:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDCLASS");
                break;
            case Surface_Error.PARAMETER_NOFINDSEX:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDSEX");
                break;
            case Surface_Error.PARAMETER_NOFINDOCC:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDOCC");
                break;
            case Surface_Error.PARAMETER_NOFINDPARAM:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDPARAM");
                break;
            case Surface_Error.PARAMETER_NOFINDDATA:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDDATA");
                break;
            case Surface_Error.PARAMETER_NOFINDCATEGORIY:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDCATEGORIY");
                break;
            case Surface_Error.PARAMETER_NOFINDGOOD:
                errorStr = DalbeNo.GetStringByLocalization("STR_ERROR_SURFACE_NOFINDGOOD");
                break;
        }

        // An empty string here means no message applies to the code, not an error in the lookup.
        return errorStr;
    }
}
