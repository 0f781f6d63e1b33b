using UnityEngine;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// 系统帮助(精灵引导)可以操作的部件
    /// SystemHelpMgr.RegisterPart 登记的对象, PlayZone 实现
    /// </summary>
    public interface ISystemHelpPart
    {
        /// <summary>
        /// 获取边界
        /// </summary>
        Bounds GetBounds(int id);

        /// <summary>
        /// 执行精灵动作前的准备
        /// </summary>
        void PreWizardExec();

        /// <summary>
        /// 调用对象自身的方法
        /// </summary>
        object DoAction(int id, int param);

        int GetPartID();
    }
}
