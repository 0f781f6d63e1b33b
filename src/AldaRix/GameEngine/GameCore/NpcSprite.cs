/*
 * Turns a server NPC record into a scene sprite and looks up its config entry by ExtensionID; that
 * entry supplies the localized display name and decides whether the NPC turns on click.
 */
using System;
using AldaRix.GameEngine.Logic;
using Server.Data;
using UnityEngine;

namespace AldaRix.GameEngine.GameCore
{
    /// <summary>
    /// NPC(ID为配置ID加0x7F000000)
    /// </summary>
    public class NpcSprite : GSprite
    {
        public NPCData NData;

        public NPCInfoVO npcVo;

        /// <summary>
        /// With null data the base still gets the name "NPC0" and ID 0, and ExtensionID, npcVo and
        /// VSName are left unset.
        /// </summary>
        public NpcSprite(NPCData data)
            : base("NPC" + (null != data ? data.NPCID : 0), null != data ? data.NPCID : 0, GSpriteTypes.NPC)
        {
            NData = data;
            if (null == data)
            {
                return;
            }
            ExtensionID = data.ExtensionID;
            npcVo = ConfigVO<NPCInfoVO>.Instance.GetData(data.ExtensionID);
            if (null != npcVo)
            {
                VSName = TMLocalization.Get(npcVo.SName);
            }
        }

        /// <summary>
        /// 点击时是否转身面向主角(采集类NPC不转)
        /// </summary>
        public bool CanTurn()
        {
            // When no config entry was found, npcVo is null and the NPC may turn.
            return null == npcVo || !npcVo.IsGatherNPC;
        }
    }
}
