using UnityEngine;

/// <summary>
/// 聊天框里选好友的列表(放在子窗口里)；窗口关闭后由主人销毁
/// </summary>
public class ChatBoxFriendPart : MonoBehaviour
{
    /// <summary>
    /// 销毁这个列表
    /// </summary>
    public void Destroy()
    {
        Object.Destroy(gameObject);
    }
}
