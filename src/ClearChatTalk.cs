/// <summary>
/// 清除某个角色的聊天记录: 角色ID
/// </summary>
public class ClearChatTalk
{
    public int nRoleId;
}
