using System;
using System.Collections.Generic;
using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.GameFramework.Logic;
using AldaRix.UIEngine;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// 界面共用数据: what several windows share (the titles / fashions the role owns, the currency
    /// bars, the last YiBoYunTian reply, the red-dot flags), and the refreshes that go with them.
    /// </summary>
    public static class UIGlobal
    {
        /// <summary>
        /// 时装特效buff的编号
        /// </summary>
        public const int FASHION_BUFFER_ID = 104;

        /// <summary>
        /// 称号/时装列表 (site 6000), as the server sent it (FASHION_Respond) or as got since.
        /// </summary>
        public static List<GoodsData> ChengHaoData = new List<GoodsData>();

        /// <summary>
        /// 打开着的通用货币条 (HuoBiTongYong adds itself in Start).
        /// </summary>
        public static List<GameObject> TongYongHuoBi = new List<GameObject>();

        /// <summary>
        /// 聊天中展示的装备的部位数据, for the tip of an item shown in chat.
        /// </summary>
        public static RoleEquipData ChatEquipData = null;

        /// <summary>
        /// 最近一次一波云天的数据
        /// </summary>
        public static YiBoYunTianData YiBoYunTianData = null;

        /// <summary>
        /// 邮件红点提示
        /// </summary>
        public static bool EmailTiShi = true;

        /// <summary>
        /// 是否在家族Boss场景 (OpenBHFuBenBoss opened its info window)
        /// </summary>
        public static bool FamilyBoss = false;

        #region 货币
        /// <summary>
        /// 刷新所有通用货币条和标题栏的货币; type is the currency to light up (-1 none).
        /// </summary>
        public static void RefreshHuoBi(int type = -1)
        {
            for (int i = TongYongHuoBi.Count - 1; i >= 0; i--)
            {
                GameObject go = TongYongHuoBi[i];
                if (go == null)
                {
                    TongYongHuoBi.RemoveAt(i);
                    continue;
                }
                HuoBiTongYong huoBi = go.GetComponent<HuoBiTongYong>();
                if (huoBi == null)
                {
                    TongYongHuoBi.RemoveAt(i);
                    continue;
                }
                huoBi.setHuoBi();
                huoBi.ShowEffect(type);
            }
            // 打开着的窗口标题栏上的货币
            PublicTopUILogic top = GameUIFrameLogic.GetInstance().m_iPublicTopUILogic;
            if (top != null && top.isOpen())
            {
                top.setHuoBi(0);
            }
        }
        #endregion

        #region 时装buff
        /// <summary>
        /// 获得一件时装/称号: it replaces the entry of the same GoodsID; the fashion buff is
        /// rebuilt unless updateBuff is false (the caller rebuilds it after several adds).
        /// </summary>
        public static void AddFashionBuff(GoodsData goodsData, bool updateBuff = true)
        {
            if (goodsData == null)
            {
                return;
            }
            if (ChengHaoData == null)
            {
                ChengHaoData = new List<GoodsData>();
            }
            for (int i = ChengHaoData.Count - 1; i >= 0; i--)
            {
                if (ChengHaoData[i] != null && ChengHaoData[i].GoodsID == goodsData.GoodsID)
                {
                    ChengHaoData.RemoveAt(i);
                }
            }
            ChengHaoData.Add(goodsData);
            if (updateBuff)
            {
                UpdateFashionEffectBuff();
            }
        }

        /// <summary>
        /// 去掉一件时装/称号 (all entries of this GoodsID).
        /// </summary>
        public static void RemoveFashionBuff(int goodsID)
        {
            if (ChengHaoData == null)
            {
                return;
            }
            for (int i = ChengHaoData.Count - 1; i >= 0; i--)
            {
                if (ChengHaoData[i] == null || ChengHaoData[i].GoodsID == goodsID)
                {
                    ChengHaoData.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// 按称号列表重建时装buff (104): an entry without an end time makes it permanent
        /// (BufferType 1), else it lasts to the latest end time; with no entry the buff goes.
        /// </summary>
        public static void UpdateFashionEffectBuff()
        {
            if (Global.Data == null || Global.Data.roleData == null)
            {
                return;
            }
            if (Global.Data.roleData.BufferDataList == null)
            {
                Global.Data.roleData.BufferDataList = new List<BufferData>();
            }
            List<BufferData> buffList = Global.Data.roleData.BufferDataList;
            int index = -1;
            for (int i = 0; i < buffList.Count; i++)
            {
                if (buffList[i].BufferID == FASHION_BUFFER_ID)
                {
                    index = i;
                }
            }

            if (ChengHaoData == null || ChengHaoData.Count <= 0)
            {
                if (index >= 0)
                {
                    buffList.RemoveAt(index);
                }
                return;
            }

            BufferData bufferData = index >= 0 ? buffList[index] : new BufferData();
            bufferData.BufferID = FASHION_BUFFER_ID;
            bufferData.BufferType = 0;
            GoodsData chosen = null;
            long endTicks = -1;
            for (int i = 0; i < ChengHaoData.Count; i++)
            {
                GoodsData gd = ChengHaoData[i];
                if (gd == null)
                {
                    continue;
                }
                if (string.IsNullOrEmpty(gd.Endtime) || gd.Endtime.Equals("1900-01-01 12:00:00") || gd.Endtime.Equals("-1"))
                {
                    bufferData.BufferType = 1;
                    chosen = gd;
                    break;
                }
                DateTime end;
                if (DateTime.TryParse(gd.Endtime, out end) && end.Ticks >= endTicks)
                {
                    endTicks = end.Ticks;
                    chosen = gd;
                }
            }
            if (chosen == null)
            {
                return;
            }

            DateTime start;
            bufferData.StartTime = DateTime.TryParse(chosen.Starttime, out start) ? start.Ticks / 10000L : 0;
            bufferData.BufferSecs = bufferData.BufferType == 1 ? 0 : (int)((endTicks / 10000L - bufferData.StartTime) / 1000L);
            if (index < 0)
            {
                buffList.Add(bufferData);
            }
        }
        #endregion

        #region 装备
        /// <summary>
        /// 装备所在部位的强化/追加数据 of the role: the slot is the item's own (GetEquipPositionMySelf)
        /// unless equipPos gives one; bagIndex (ring hand) replaces the item's when not -1. Null
        /// for another role (roleID not -1 nor the role's own) or an empty slot.
        /// </summary>
        public static RoleEquipData GetRoleEquipDataByEquipType(GoodsData gd, int equipPos = -1, int bagIndex = -1, int roleID = -1)
        {
            if (Global.Data == null || Global.Data.roleData == null || Global.Data.roleData.RoleEquipPartDataDic == null)
            {
                return null;
            }
            if (roleID >= 0 && roleID != Global.Data.roleData.RoleID)
            {
                return null;
            }
            int pos = equipPos;
            if (pos < 0)
            {
                if (gd == null)
                {
                    return null;
                }
                GoodsData posData = gd;
                if (bagIndex >= 0 && bagIndex != gd.BagIndex)
                {
                    posData = new GoodsData();
                    posData.GoodsID = gd.GoodsID;
                    posData.BagIndex = bagIndex;
                }
                EquipGridIndex index = GoodsManager.GetEquipPositionMySelf(posData);
                if (index == EquipGridIndex.NotEquipGridIndex)
                {
                    return null;
                }
                pos = (int)index;
            }
            RoleEquipData data = null;
            Global.Data.roleData.RoleEquipPartDataDic.TryGetValue(pos, out data);
            return data;
        }
        #endregion

        #region 提示
        /// <summary>
        /// 技能红点: whether a skill can be upgraded, shown on the skill entry.
        /// </summary>
        public static bool IsSkillTiShi()
        {
            bool show = SkillUILogic.CheckSkillMenuHongDian();
            ActivityTipManager.SetActivityTipItemActive(ActivityTipManager.E_ActivityType_SkillActivityTip, show);
            return show;
        }

        /// <summary>
        /// 清除所有组队邀请/申请: the queued asks and their hints; with refuse the senders are told
        /// that they were refused (the team was formed, left or joined).
        /// </summary>
        public static void ClearAllTeamAsk(bool refuse = false)
        {
            if (Global.Data != null && Global.Data.TeamUIItemQueue != null)
            {
                if (refuse && GameInstance.Game != null)
                {
                    for (int i = 0; i < Global.Data.TeamUIItemQueue.Count; i++)
                    {
                        TeamUIItem item = Global.Data.TeamUIItemQueue[i];
                        if (item != null)
                        {
                            GameInstance.Game.SpriteTeam((int)TeamCmds.RefuseInvite, item.OtherRoleID, 0, 1);
                        }
                    }
                }
                Global.Data.TeamUIItemQueue.Clear();
            }

            HintQueueUILogic hintQueueUILogic = GameUIFrameLogic.GetInstance().m_HintQueueUILogic;
            if (hintQueueUILogic != null)
            {
                hintQueueUILogic.RemoveHint(HintQueueUILogic.HintTypes.TeamInvite, true);
                hintQueueUILogic.RemoveHint(HintQueueUILogic.HintTypes.TeamRequest, true);
            }
        }
        #endregion

        #region 场景
        /// <summary>
        /// 家族Boss场景: entering it shows the boss info window; leaving it closes the window.
        /// </summary>
        public static void OpenBHFuBenBoss()
        {
            TMUIBase info = GameUIFrameLogic.GetInstance().GetUIInstanceByType(E_UIWindows_Type.E_UIWindows_BossJiTanInfo);
            if (Global.GetMapSceneUIClass(-1) == SceneUIClasses.BossFamily)
            {
                FamilyBoss = true;
                if (info != null && !info.isOpen())
                {
                    info.Open();
                }
            }
            else if (FamilyBoss)
            {
                FamilyBoss = false;
                if (info != null && info.isOpen())
                {
                    info.Close();
                }
            }
        }
        #endregion
    }
}
