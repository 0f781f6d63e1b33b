// 游戏服务器的替身(stand-in for the game's servers): 语音.
// 进入游戏(INIT_GAME 86)时先发 14990 GVoiceSceneData{SDKGameID, SDKKey}: 语音引擎(GVoice 替身)的编号和密钥,
// 角色管理界面收下后才能录音(MUVoiceManager.VoiceAPP_ID). 语音消息本身走聊天(158, 类型 Voice, 文件在语音服务里).
// 30070 "1/0" 进入/离开抢麦聊天频道的名单: 客户端不读回复, 替身没有主播要通知, 收下不回复.
// 30071 抢麦房间ID -> 3110 "错误码:房间ID": 替身没有人上麦(3109 回复没有主播), 回复主播房间未开始(-6)和房间 0.
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class World
    {
        /// <summary>
        /// 语音服务给游戏的编号和密钥
        /// </summary>
        public const int VoiceSDKGameID = 1001;
        public const int VoiceSDKKey = 20001;

        /// <summary>
        /// 抢麦: 主播房间未开始(QiangMai_Error.Error_QiangMai_WebCastNotStart)
        /// </summary>
        private const int QiangMaiWebCastNotStart = -6;

        private void RegisterVoice()
        {
            Notice((int)TCPGameServerCmds.CMD_SPR_QiangMai_WebCastRoomRole);
            On(TCPGameServerCmds.CMD_SPR_QiangMai_WebCastRoomID, (conn, req) => conn.SendFields(3110, QiangMaiWebCastNotStart, 0));
        }

        /// <summary>
        /// 进入游戏前的语音初始化数据(14990)
        /// </summary>
        private void SendVoiceSceneData(ClientConnection conn)
        {
            GVoiceSceneData data = new GVoiceSceneData();
            data.SDKGameID = VoiceSDKGameID;
            data.SDKKey = VoiceSDKKey;
            conn.SendProto(14990, data);
        }
    }
}
