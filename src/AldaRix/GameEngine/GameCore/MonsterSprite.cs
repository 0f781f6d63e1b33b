/*
 * Monster sprite built from MonsterData. The constructor copies identity, type, buff state, camps,
 * position and facing. It looks up the MonsterVO config by ExtensionID for the localized name,
 * then syncs life through OnMonsterLifeChange. That method is called again whenever MData's life
 * values change, and it decides whether the life bar shows.
 */
using System;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameEngine.GameCore
{
    /// <summary>
    /// 怪物(包括宠物怪, 采集物, BOSS)
    /// </summary>
    public class MonsterSprite : GSprite
    {
        public MonsterData MData;

        /// <summary>
        /// 怪物表中的配置
        /// </summary>
        public MonsterVO monsterVo;

        public int BuffStatus = 0;

        public MonsterSprite(MonsterData data)
            : base("Monster" + (null != data ? data.RoleID : 0), null != data ? data.RoleID : 0, GSpriteTypes.Monster)
        {
            MData = data;
            if (null == data)
            {
                return;
            }
            ExtensionID = data.ExtensionID;
            MonsterType = (MonsterTypes)data.MonsterType;
            BuffStatus = data.BuffStatus;
            // Null when the ID is not configured, and VSName then stays empty.
            monsterVo = ConfigVO<MonsterVO>.Instance.GetData(data.ExtensionID);
            if (null != monsterVo)
            {
                VSName = TMLocalization.Get(monsterVo.SName);
            }
            TargetCharacter.Camp = data.Camp;
            TargetCharacter.TempCamp = data.TempCamp;
            // Map coordinates, turned into world position by the Coordinate setter.
            Coordinate = new AldaRix.Drawing.Point(data.PosX, data.PosY);
            Direction = data.RoleDirection;
            OnMonsterLifeChange();
        }

        /// <summary>
        /// 怪物数据中的生命变了: 更新生命, 受伤后显示血条, 死了隐藏
        /// </summary>
        public void OnMonsterLifeChange()
        {
            if (null == MData)
            {
                return;
            }
            VLife = MData.LifeV;
            VLifeMax = MData.MaxLifeV;
            // Life 0 hides the bar and 50 of 100 shows it; at full life the bar is left as it was
            // rather than hidden.
            if (VLife <= 0)
            {
                HideLifeBar();
            }
            else if (VLife < VLifeMax)
            {
                ShowLifeBar();
            }
        }
    }
}
