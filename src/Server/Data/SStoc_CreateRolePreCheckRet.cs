/*
 * Returns an int result code and a message string; a null message is not written.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    [ProtoContract]
    public class SStoc_CreateRolePreCheckRet
    {
        [ProtoMember(1)]
        public int nMsgRet;

        [ProtoMember(2)]
        public string strMsg;
    }
}
