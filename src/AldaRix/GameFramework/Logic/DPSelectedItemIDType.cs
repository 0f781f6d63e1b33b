namespace AldaRix.GameFramework.Logic
{
    /// <summary>
    /// 选中事件的类型 (DPSelectedItemEventArgs.IDType). 9: the equipment tip asks to compare with
    /// the other hand (GoodIconTip handles IDType 9 that way).
    /// </summary>
    public enum DPSelectedItemIDType
    {
        IDTYPE_TIPS_SWITCH = 9,
    }
}
