using System;
using Server.Data;

namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// 选中项事件参数: what a list, a tip or a keyboard reports to its owner.
    /// </summary>
    public class DPSelectedItemEventArgs : EventArgs
    {
        public int ID = 0;
        public int IDType = 0;
        public long MyID = 0;
        public int Flag = 0;
        public object Data = null;
        public object Tag = null;
        public string Title = string.Empty;
        public int FilterType = 0;
        /// <summary>
        /// 主装备/副装备 of an equipment pair (inherit, forge).
        /// </summary>
        public GoodsData ZhuZhuangBei = null;
        public GoodsData FuZhuangBei = null;
        // 购买: the money type paid with, the count taken and the diamonds needed
        public int buyFrom = 0;
        public int GetThingOpt = 0;
        public int NeedYuanBao = 0;
    }

    public delegate void DPSelectedItemEventHandler(object sender, DPSelectedItemEventArgs e);
}
