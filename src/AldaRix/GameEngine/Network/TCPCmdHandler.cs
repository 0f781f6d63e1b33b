/*
 * Maps protobuf command IDs to decoders, so incoming frames can be turned into objects. The static
 * constructor fills ProtoUnmarshalFuncs with Unmarshal<T>, closed over one message type per
 * command. A caller looks up the frame's command ID and, if an entry exists, passes it the data
 * slice. Commands without an entry are not decoded here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using Server.Data;

namespace AldaRix.GameEngine.Network
{
    /// <summary>
    /// 以protobuf发来的指令, 收到时先在接收线程解析成对象(MUSocketConnectEventArgs.objectData)
    /// </summary>
    public static class TCPCmdHandler
    {
        /// <summary>
        /// Keyed by the command ID from the frame header. Assigning the same key twice replaces the
        /// earlier decoder.
        /// </summary>
        public static Dictionary<int, UnmarshalFun> ProtoUnmarshalFuncs = new Dictionary<int, UnmarshalFun>();

        static TCPCmdHandler()
        {
            ProtoUnmarshalFuncs[92] = Unmarshal<SpriteNotifyOtherMoveData>;     //MOVE
            ProtoUnmarshalFuncs[93] = Unmarshal<SCMoveEnd>;                     //MOVEEND
            ProtoUnmarshalFuncs[102] = Unmarshal<SpriteAttackResultData>;       //ATTACK
            ProtoUnmarshalFuncs[103] = Unmarshal<SpriteInjuredData>;            //INJURE
            ProtoUnmarshalFuncs[105] = Unmarshal<SpriteRelifeData>;             //RELIFE
            ProtoUnmarshalFuncs[120] = Unmarshal<SpriteActionData>;             //ACTTION
            ProtoUnmarshalFuncs[122] = Unmarshal<SpriteMagicCodeData>;          //MAGICCODE
            ProtoUnmarshalFuncs[126] = Unmarshal<SCModGoods>;                   //MOD_GOODS
            ProtoUnmarshalFuncs[145] = Unmarshal<NewGoodsPackData>;             //NEWGOODSPACK
            ProtoUnmarshalFuncs[155] = Unmarshal<SpriteHitedData>;              //HITED
            ProtoUnmarshalFuncs[156] = Unmarshal<SpriteHitedDataEx>;            //HITEDEX
            ProtoUnmarshalFuncs[159] = Unmarshal<SC_SprUseGoods>;               //USEGOODS
            ProtoUnmarshalFuncs[210] = Unmarshal<LoadAlreadyData>;              //LOADALREADY
        }

        /// <summary>
        /// 解析失败返回null, 由指令处理函数判断
        /// </summary>
        public static object Unmarshal<T>(byte[] data, int offset, int count) where T : class
        {
            try
            {
                // The MemoryStream reads the given slice of data in place, without copying it.
                using (MemoryStream ms = new MemoryStream(data, offset, count))
                {
                    return Serializer.Deserialize<T>(ms);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the message type's name and turned into null, so a bad
                // frame never throws out of the decoder.
                MUDebug.LogError(string.Format("TCPCmdHandler: {0} {1}", typeof(T).Name, ex.Message));
                return null;
            }
        }
    }
}
