/*
 * Guild banner sprite built from JunQiData. Its name and RoleID come from JunQiID, or 0 when data
 * is null, and its name and life are copied once at construction.
 */
using System;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameEngine.GameCore
{
    /// <summary>
    /// 战盟的军旗
    /// </summary>
    public class JunQiSprite : GSprite
    {
        public JunQiData mData;

        public JunQiSprite(JunQiData data)
            : base("JunQi" + (null != data ? data.JunQiID : 0), null != data ? data.JunQiID : 0, GSpriteTypes.JunQi)
        {
            mData = data;
            if (null == data)
            {
                return;
            }
            VSName = data.QiName;
            VLife = data.CurrentLifeV;
            VLifeMax = data.LifeV;
        }
    }
}
