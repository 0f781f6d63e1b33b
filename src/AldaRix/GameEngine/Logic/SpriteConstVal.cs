/*
 * Two sprite constants, ZHONG_ZI_NPC_TYPE at 0 and BOSS_ZHONGZI_SHENG_YI_OGRE at 1.
 */
namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 精灵相关的常量
    /// </summary>
    public enum SpriteConstVal
    {
        ZHONG_ZI_NPC_TYPE,
        BOSS_ZHONGZI_SHENG_YI_OGRE,
    }
}
