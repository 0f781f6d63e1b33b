/*
 * Kinds of scene sprites; each value is its declaration position, with Leader as 0.
 */
using System;

namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 场景中精灵的种类
    /// </summary>
    public enum GSpriteTypes
    {
        Leader,
        Other,
        Monster,
        NPC,
        BOSS,
        BiaoChe,
        JunQi,
        FakeRole,
        Statue,
        LocalPlayer,
    }
}
