namespace AldaRix.GameEngine
{
    /// <summary>
    /// 结算界面按钮的回调 (the argument is the reward multiple the button stands for, 1 for the plain
    /// button)
    /// </summary>
    public delegate void JieSuanCallBack(int param);
}
