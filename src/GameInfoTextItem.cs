using AldaRix.GameEngine.Logic;

/// <summary>
/// 一条游戏提示信息 (GGameInfocs.AddGameInfoMessage 填写, PlayZone 显示)
/// </summary>
public class GameInfoTextItem
{
    public int Index;

    public GameInfoTypeIndexes GameInfoTypeIndex;

    public ShowGameInfoTypes ShowGameInfoType;

    public string TextMsg;

    public int ErrCode;

    public int ToX;

    public int ToY;

    public int ToBuyGoodsID;

    public int ShowTicks;

    public GameInfoTextItem()
    {
    }
}
