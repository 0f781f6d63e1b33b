namespace AldaRix.UIEngine
{
    /// <summary>
    /// 按钮音效: the sound a TMButton plays when clicked.
    /// </summary>
    public enum UIAudioName
    {
        NormalAudio = 0,    //普通按钮
        SpecailAudio,       //特殊按钮, the screen plays its own sound
        CloseWin,           //关闭按钮
    }
}
