namespace AldaRix.GameEngine.Logic
{
    /// <summary>
    /// 特效的挂点 (DecorationVO.HangPos): 0 模型位置, 1 模型根, 2 "buff" 节点, 3 受击点 "HitPoint",
    /// 其他为模型上名为 "HangPos编号" 的节点.
    /// </summary>
    public static class EffectControl
    {
        public static string GetHangPosObjNameByID(int hangPos)
        {
            switch (hangPos)
            {
                case 2:
                    return "buff";
                case 3:
                    return "HitPoint";
            }
            return "HangPos" + hangPos;
        }
    }
}
