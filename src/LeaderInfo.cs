/*
 * Gives the leader's world position. It returns Vector3.zero whenever the game data, the scene,
 * the leader or its 3D object is missing, so callers cannot tell a missing leader from one
 * standing at the origin.
 */
using AldaRix.GameEngine.Logic;
using UnityEngine;

/// <summary>
/// 主角的信息: 主角在场景中的位置 (没有主角时为原点)
/// </summary>
public static class LeaderInfo
{
    public static Vector3 LeaderPos
    {
        get
        {
            if (null == Global.Data || null == Global.Data.GameScene)
            {
                return Vector3.zero;
            }
            var leader = Global.Data.GameScene.GetLeader();
            if (null == leader || null == leader.The3DGameObject)
            {
                return Vector3.zero;
            }
            return leader.The3DGameObject.transform.position;
        }
    }
}
