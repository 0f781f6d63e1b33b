using UnityEngine;

/// <summary>
/// 装备与挂件在角色身上的特效
/// </summary>
public class ShowEquipEffectLogic
{
    /// <summary>
    /// 特效种类；值为挂在角色身上的特效(DecorationVO)ID
    /// </summary>
    public enum E_Equip_EffectType
    {
        None = 0,

        /// <summary>
        /// 圣天塔(幻影寺院)的圣贝吊坠跟随玩家
        /// </summary>
        ShengTianTaShengBei = 8001,
    }
}
