/*
 * Handles server responses for the PlayZone partial class, such as equipment enhance and forge
 * results, weight updates, temporary camp changes, enmity lists and fashion changes. Each handler
 * receives an MUSocketConnectEventArgs that carries either a string field array or a byte payload.
 * Field-based handlers first check the field count with AssertNetworkException and return early on
 * a mismatch. Byte-based handlers deserialize the whole payload with DataHelperEx.BytesToObject.
 * Only some handlers write results into shared client state: goods found through GoodsManager by
 * database ID, Global.Data role and property fields, other roles' data, and scene sprites.
 */
using Server.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using AldaRix.GameEngine;
using AldaRix.GameEngine.Logic;
using AldaRix.UIEngine;
using GameEngine = AldaRix.GameEngine;
using GameFramework = AldaRix.GameFramework;

/// <summary>
/// 逻辑响应前置判断组的类。包括非法ID过滤(错误Id在事件类,AddEvent时已经过滤了),最低参数过滤逻辑，Bytes参数截断等。。
/// 放在这，避免影响游戏逻辑代码的阅读。
/// DataHelperEx.AnalyzeProtocol给出一个基本的正确事件内容，这里则把逻辑需要的进一步做更正确的事件截断。
/// </summary>
public partial class PlayZone
{
    /// <summary>
    /// 快速进化，强化
    /// </summary>
    /// <param name="e"></param>
    private void QUICKEQUIPENHANCERespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Exactly six fields are expected; on any other count, the actual count and the command ID
        // (cast to the server command enum) go to AssertNetworkException and nothing is changed.
        if (!AssertNetworkException(e.fields.Length == 6, e.fields.Length, (GameEngine.Network.TCPGameServerCmds)e.CmdID)) return;

        // The field layout is enhance (0), role ID (1), item DbID (2), quality (3), props string
        // (4) and binding (5); Convert.ToInt32 throws if a numeric field is not a number.
        int roleId = Convert.ToInt32(e.fields[1]);

        // Results addressed to any role other than the local one are ignored.
        if (roleId == Global.Data.roleData.RoleID)
        {
            int DstEnhance = Convert.ToInt32(e.fields[0]);
            long DbID = Convert.ToInt64(e.fields[2]);
            int DstQuality = Convert.ToInt32(e.fields[3]);
            string DstProps = e.fields[4];
            int dstBinding = Convert.ToInt32(e.fields[5]);

            Server.Data.GoodsData goodsData = GoodsManager.GetGoodsDataByDbID(DbID);
            // The item must be in the local goods list and DstEnhance must be strictly positive:
            // with DstEnhance 3 the quality, props and binding are overwritten, but with 0 the
            // item stays as it was; the enhance value itself is never stored here.
            if (goodsData != null && DstEnhance > 0)
            {
                goodsData.Quality = DstQuality;
                goodsData.Props = DstProps;
                goodsData.Binding = dstBinding;
            }
        }
    }

    //锻造强化进化
    private void QUICKEQUIPFORGERespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The forge response has five fields: enhance (0), role ID (1), DbID (2), forge level (3),
        // binding (4).
        if (!AssertNetworkException(e.fields.Length == 5, e.fields.Length, (GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int roleID = Convert.ToInt32(e.fields[1]);
        if (roleID == Global.Data.roleData.RoleID)
        {
            int dstEnhance = Convert.ToInt32(e.fields[0]);
            long dbId = Convert.ToInt64(e.fields[2]);
            int dstForgeLevel = Convert.ToInt32(e.fields[3]);
            int dstBinding = Convert.ToInt32(e.fields[4]);

            Server.Data.GoodsData goodsData = GoodsManager.GetGoodsDataByDbID(dbId);
            if (goodsData != null)
            {
                int oriForgeLevel = goodsData.Forge_level;
                // Unlike the quick-enhance handler, zero passes this check, so dstEnhance 0 still
                // overwrites the forge level and binding; only negative values leave the item
                // alone.
                if (dstEnhance >= 0)
                {
                    goodsData.Forge_level = dstForgeLevel;
                    goodsData.Binding = dstBinding;
                }
            }
        }
    }

    //SPT_LINGLIGUANZHU,令力冠主数据
    private void SPT_LINGLIGUANZHURespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Three fields are expected: result, role ID and a server value, which are read into
        // locals.
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int Result = Convert.ToInt32(e.fields[0]);
        int roleID = Convert.ToInt32(e.fields[1]);
        int severValue = Convert.ToInt32(e.fields[2]);
    }

    //GETDAYCHONGZHIDALI,领取每日充值大礼
    private void GETDAYCHONGZHIDALIRespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Only the four-field count is checked; no field is read.
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }
    }

    //QUERYACTIVITYINFO,查询登录抽活动数据
    private void QUERYACTIVITYINFORespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The full byte array is deserialized from offset 0 through its entire length.
        Server.Data.JiQingHuiKuiData data = DataHelperEx.BytesToObject<Server.Data.JiQingHuiKuiData>(e.bytesData, 0, e.bytesData.Length);
    }

    //XINGYUNCHOU,执行幸运抽奖
    private void XINGYUNCHOUJIANGRespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Four fields are expected: result, role ID, free flag and today's count.
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int Result = Convert.ToInt32(e.fields[0]);
        int roleID = Convert.ToInt32(e.fields[1]);
        int isFree = Convert.ToInt32(e.fields[2]);
        int todayCount = Convert.ToInt32(e.fields[3]);
    }

    //UPDATE_WEIGHTS,更新玩家权重
    private void UPDATEWEIGHTSRespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Four fields are expected, but field 0 is not read; fields 1 to 3 hold the old weight,
        // the new weight and the body pack value.
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int oldWeight = Convert.ToInt32(e.fields[1]);
        int newWeight = Convert.ToInt32(e.fields[2]);
        int bodyPack = Convert.ToInt32(e.fields[3]);
        // No role ID is checked; when the property table exists, the new weight and the body pack
        // are written by RoleAttributes key, and the old weight is not applied.
        if (null != Global.Data.CurrentRolePropFields)
        {
            Global.Data.CurrentRolePropFields[Server.Protocol.RoleAttributes.Weight] = newWeight;
            Global.Data.CurrentRolePropFields[Server.Protocol.RoleAttributes.bodyPack] = bodyPack;
        }
    }

    //ACTIVATION_NEXT_LEVEL_ZHANHUN,激活下一级战魂
    private void ACTIVATNEXTLEVELZHANHUNRespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Four fields are expected: state, role ID, current ID and current weight.
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int state = Convert.ToInt32(e.fields[0]);
        int roleID = Convert.ToInt32(e.fields[1]);
        int cur_zhanhunID = Convert.ToInt32(e.fields[2]);
        int cur_weight = Convert.ToInt32(e.fields[3]);
    }

    //QUERY_YUEDU_CHOUJIANG_INFO,查询阅读抽奖信息
    private void QUERYYUEDUCHOUJIANGINFORespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Three fields are expected: result, role ID and remaining count.
        if (!AssertNetworkException(e.fields.Length == 3, e.fields.Length, (GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int Result = Convert.ToInt32(e.fields[0]);
        int roleID = Convert.ToInt32(e.fields[1]);
        int leftCount = Convert.ToInt32(e.fields[2]);
    }

    //EXECUTE_YUEDU_CHOUJIANG,执行阅读抽奖
    private void EXECUTEYUEDUCHOUJIANGRespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Four fields are expected: result, role ID, multiple index and today's count.
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int Result = Convert.ToInt32(e.fields[0]);
        int roleID = Convert.ToInt32(e.fields[1]);
        int cur_multiple_index = Convert.ToInt32(e.fields[2]);
        int todayCount = Convert.ToInt32(e.fields[3]);
    }

    //QUERY_YUEDU_CHOUJIANG_HISTORY,查询阅读抽奖历史
    private void QUERYYUEDUCHOUJIANGHISTORYRespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The payload is deserialized as a list of YueDuChouJiangData records.
        List<Server.Data.YueDuChouJiangData> queryData = DataHelperEx.BytesToObject<List<Server.Data.YueDuChouJiangData>>(e.bytesData, 0, e.bytesData.Length);
    }

    //QUERY_SELF_YUEDU_CHOUJIANG_HISTORY,查询阅读抽奖历史
    private void QUERYSELFQUERYYUEDUCHOUJIANGHISTORYRespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // This reads the same list type as the general history handler, again from the whole
        // payload.
        List<Server.Data.YueDuChouJiangData> queryData = DataHelperEx.BytesToObject<List<Server.Data.YueDuChouJiangData>>(e.bytesData, 0, e.bytesData.Length);
    }

    /// <summary>
    /// 改变Sprite临时阵营
    /// </summary>
    /// <param name="e"></param>
    private void CMDSPRTEMPCAMP(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The payload carries a role ID and the new camp in IntData1; a null result is ignored.
        Server.Data.Role2IntData data = DataHelperEx.BytesToObject<Server.Data.Role2IntData>(e.bytesData, 0, e.bytesData.Length);
        if (data != null)
        {
            try
            {
                int roleId = data.RoleID;
                int camp = data.IntData1;
                // For the local role, both the stored role data and the leader's in-scene
                // character get the camp, so the two stay in step.
                if (roleId == Global.Data.roleData.RoleID)
                {
                    Global.Data.roleData.TempCamp = camp;
                    Global.Data.GameScene.Leader.TargetCharacter.TempCamp = camp;//临时的数据到达这里 改变角色的TempCamp属性
                }
                else
                {
                    //改变临时阵营
                    RoleData _data;
                    // For another role, the OtherRoles entry and the scene sprite are updated
                    // independently, so a role missing from one is still updated in the other;
                    // exceptions are logged rather than rethrown.
                    if (Global.Data.OtherRoles.TryGetValue(roleId, out _data))
                    {
                        _data.TempCamp = camp;
                    }
                    //改变Sprite
                    GameEngine.GameCore.GSprite sprite = ObjectsManager.FindSprite(roleId);
                    if (sprite != null)
                    {
                        sprite.TargetCharacter.TempCamp = camp;
                    }
                }
            }
            catch (Exception ex)
            {
                MUDebug.LogException(ex);
            }
        }
    }

    /// <summary>
    /// 仇恨度列表，可以增加，有可能返回是清除和增加处理
    /// </summary>
    /// <param name="e"></param>
    private void CMDSPRENMITYIDS(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // A null deserialization result skips the update, as does a sprite that is not found in
        // the scene.
        Server.Data.EnmityData enmity = DataHelperEx.BytesToObject<Server.Data.EnmityData>(e.bytesData, 0, e.bytesData.Length);
        if (enmity == null)
            return;

        GameEngine.GameCore.GSprite sprite = ObjectsManager.FindSprite(enmity.RoleID);
        if (sprite != null)
        {
            List<int> list = sprite.EnmityList;
            // When the sprite has no list yet, a new one is created and assigned back at the end,
            // so the sprite holds a list afterwards even if it stays empty.
            if (list == null)
                list = new List<int>();
            // ClearAll takes precedence: when it is set, AddIDs and RemoveIDs are ignored for this
            // message.
            if (enmity.ClearAll)
            {
                //清除全部
                list.Clear();
            }
            else
            {
                //增加
                if (enmity.AddIDs != null && enmity.AddIDs.Count > 0)
                {
                    // Adds are applied before removals and duplicates are kept: a list [5] with
                    // AddIDs [5] and RemoveIDs [5] becomes [5,5] and then [5], because List.Remove
                    // deletes only the first match.
                    list.AddRange(enmity.AddIDs);
                }
                //删除
                if (enmity.RemoveIDs != null)
                {
                    for (int i = 0; i < enmity.RemoveIDs.Count; i++)
                    {
                        if (list.Contains(enmity.RemoveIDs[i]))
                        {
                            list.Remove(enmity.RemoveIDs[i]);
                        }
                    }
                }
            }
            // Assigning the list back stores a newly created list; for an existing list it writes
            // the same list instance.
            sprite.EnmityList = list;
        }
    }

    //VIPDAILYDATA
    private void VIPDAILYDATARespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The payload is deserialized as a list of VipDailyData.
        List<VipDailyData> data = DataHelperEx.BytesToObject<List<VipDailyData>>(e.bytesData, 0, e.bytesData.Length);
    }

    //PLAY_GAMEEFFECT,播放游戏声音或视频
    private void PLAYGAMEEFFECTRespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Four fields are expected: file name, play type, volume and a failure file name.
        if (!AssertNetworkException(e.fields.Length == 4, e.fields.Length, (GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        string playFileName = e.fields[0];
        int playType = Convert.ToInt32(e.fields[1]);
        int volume = Convert.ToInt32(e.fields[2]);
        string failureFileName = e.fields[3];
    }

    //FRESH_PLAYER_SCENE_KILL_MONSTER_A_HAS_DONE,杀死goaway副本BOSS与杀死out副本BOSS，然后离开副本，然后再杀死goaway副本BOSS，服务器会调用这个协议。
    private void FRESHPLAYERSCENEKILLMONSTERAHASDONERespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // A single field is expected, which holds the map code.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int mapCode = Convert.ToInt32(e.fields[0]);
    }

    //GETCOPYMAPAWARD,攻城站领取扫荡奖励
    private void GETCOPYMAPAWARDRespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Two fields are expected: result and role ID.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int Result = Convert.ToInt32(e.fields[0]);
        int roleID = Convert.ToInt32(e.fields[1]);
    }

    //KAIFUACTIVITYINFO,开服活动信息处理
    private void KAIFUACTIVITYINFORespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
    }

    //ACTIVATION_PICTURE_JUDGE,激活图鉴
    private void ACTIVATIONPICTUREJUDGERespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Only a count of one field is checked; the field is not read.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }
    }

    //GET_PICTUREJUDGE_INFO,获取图鉴信息
    private void GETNPICTUREJUDGEINFORespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The payload is read as a list of short values.
        List<short> data = DataHelperEx.BytesToObject<List<short>>(e.bytesData, 0, e.bytesData.Length);
    }

    //ENDBOSSANIMATION
    private void ENDBOSSANIMATIONRespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // A single field is expected, which holds an integer ID.
        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        int id = Convert.ToInt32(e.fields[0]);
    }

    //之前分享为成功状态,请求该phoneToken狀態的分享獎勵
    private void UPDATESHARESTATERespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // Two fields are required, though only field 0, the phone token, is read.
        if (!AssertNetworkException(e.fields.Length == 2, e.fields.Length, (GameEngine.Network.TCPGameServerCmds)e.CmdID))
        {
            return;
        }

        string phoneToken = e.fields[0];
    }

    /// <summary>
    /// 装备时装处理
    /// </summary>
    /// <param name="e"></param>
    private void MODIFY_FASHIONRespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
        // The network waiting indicator is hidden before the count check, so it is cleared even
        // when the response has the wrong number of fields.
        GameFramework.Logic.Super.HideNetWaiting();

        if (!AssertNetworkException(e.fields.Length == 1, e.fields.Length, (GameEngine.Network.TCPGameServerCmds)e.CmdID))
            return;

        // Field 0 holds the equipped fashion ID.
        int fashion = Global.SafeConvertToInt32(e.fields[0]);

        // The ChengHao window is updated only when it exists and is open, while the fashion effect
        // buff below is refreshed in every case that passes the count check.
        ChengHaoLogic chenghaoui = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_ChengHao) as ChengHaoLogic;
        if (chenghaoui != null && chenghaoui.isOpen())
        {
            chenghaoui.SetEquipedFashion(fashion);
        }

        // 设置自己人物的EquipedFashion
        UIGlobal.UpdateFashionEffectBuff();
    }

    //服务器配置下发地区服务器列表
    private void REGION_EVENTRespond(GameEngine.Network.MUSocketConnectEventArgs e)
    {
    }
}
