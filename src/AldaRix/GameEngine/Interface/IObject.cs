using System;
using UnityEngine;

namespace AldaRix.GameEngine.Interface
{
    /// <summary>
    /// 场景中的对象(精灵, 掉落的物品包), ObjectsManager按Name保存
    /// </summary>
    public interface IObject
    {
        /// <summary>
        /// 在ObjectsManager中的名字
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 场景中的模型(没有时为null)
        /// </summary>
        GameObject The3DGameObject { get; }
    }
}
