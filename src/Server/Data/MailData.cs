/*
 * Protobuf mail record: sender and receiver IDs and names, Subject and Content, times kept as
 * strings, read and attachment states, the attached YinLiang, TongQian and YuanBao amounts, and
 * goods.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Server.Data
{
    /// <summary>
    /// 邮件（邮件列表 CMD 364 与单封邮件 CMD 365 的回复）
    /// </summary>
    [ProtoContract]
    public class MailData
    {
        [ProtoMember(1)]
        public int MailID;

        [ProtoMember(2)]
        public int SenderRID;

        [ProtoMember(3)]
        public string SenderRName;

        /// <summary>
        /// SendTime and ReadTime are strings, so their format is whatever the sender writes.
        /// </summary>
        [ProtoMember(4)]
        public string SendTime;

        [ProtoMember(5)]
        public int ReceiverRID;

        [ProtoMember(6)]
        public string ReceiverRName;

        [ProtoMember(7)]
        public string Subject;

        [ProtoMember(8)]
        public string Content;

        /// <summary>
        /// 0 未读，1 已读
        /// </summary>
        [ProtoMember(9)]
        public int IsRead;

        [ProtoMember(10)]
        public string ReadTime;

        /// <summary>
        /// 0 附件未领取，1 已领取
        /// </summary>
        [ProtoMember(11)]
        public int HasFetchAttachment;

        [ProtoMember(12)]
        public int YinLiang;

        [ProtoMember(13)]
        public int TongQian;

        [ProtoMember(14)]
        public int YuanBao;

        /// <summary>
        /// GoodsList reads back as null, not as an empty list, for a mail without goods.
        /// </summary>
        [ProtoMember(15)]
        public List<GoodsData> GoodsList;
    }
}
