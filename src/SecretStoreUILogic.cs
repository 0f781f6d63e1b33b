using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.Network;
using AldaRix.UIEngine;
using Server.Data;

/// <summary>
/// 神秘商人(旧的, 直购项 type 0): what the merchant sells this time (SecreStoreInfo.currStage → ZhiGouVO),
/// bought as a direct purchase and claimed once paid; the screen is the new merchant's, with the old one's data
/// </summary>
public class SecretStoreUILogic : NewSecretStoreUILogic
{
    // 领取买下的物品(SECRESTORE_AWARD), 回复 SecreStoreInfo
    private const int CMD_SPR_SECRESTORE_AWARD = 1302;

    public SecretStoreUILogic()
    {
    }

    public override E_UIWindows_Type UIWinowsType()
    {
        return E_UIWindows_Type.E_UIWindows_SecretStore;
    }

    protected override string UIPath()
    {
        return UIConst.UI_SECRETSTORE_PATH;
    }

    protected override SecreStoreInfo StoreInfo()
    {
        return Global.Data.secreStoreInfo;
    }

    protected override void RequestAward()
    {
        GameInstance.Game.SendData(Global.Data.RoleID.ToString(), CMD_SPR_SECRESTORE_AWARD);
    }
}
