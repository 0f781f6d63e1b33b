using UnityEngine;

public class HttpSyncChatVoiceMgr
{
}
