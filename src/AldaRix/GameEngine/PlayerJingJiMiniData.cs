/*
 * Protobuf message with a short summary of one arena player: role id, name, sex, occupation and
 * ranking, each under a fixed field number on the wire.
 */
using ProtoBuf;

namespace AldaRix.GameEngine
{
    /// <summary>
    /// 竞技场上一方玩家的简要信息: 可挑战的对手(JingJiDetailData), 结算面板上的双方
    /// </summary>
    [ProtoContract]
    public class PlayerJingJiMiniData
    {
        [ProtoMember(1)]
        public int roleId;

        [ProtoMember(2)]
        public string roleName;

        [ProtoMember(3)]
        public int sex;

        [ProtoMember(4)]
        public int occupationId;

        [ProtoMember(5)]
        public int ranking;
    }
}
