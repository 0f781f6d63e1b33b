// 游戏服务器的替身(stand-in for the game's servers): 安全SDK(TSS)的数据和敏感操作的验证.
// 角色上线时发3002: 交给客户端安全SDK的数据(这里没有安全服务, 内容只是一段不透明的字节);
// 接着发17206 MsgSensitiveSafeModeInfo: 不需要验证; 账号标为要验证(NeedSensitiveCheck: 测试设, 或替身的选项 --sms
// 让新账号都要验证)时要验证, 账号还没有绑定手机(Phone)时要绑定手机. 30073 发验证码 -> 17209 MsgSensitiveSmsRsp(0成功), 验证码记在账号上(SmsCode,
// 替身不发短信; 有 --sms 时打印在控制台上); 30074 绑定手机 -> 17207 MsgSensitiveBindPhoneNumResult(成功, 号码记下);
// 30075 验证 -> 17208 MsgSensitiveSMSResult: 与发出的验证码相同时成功(之后不再要验证), 否则验证码错误.
using System;
using AldaRix.GameEngine.Network;
using Server.Data;

namespace GameServer
{
    public partial class Account
    {
        public bool NeedSensitiveCheck;
        public string SmsCode = string.Empty;
        public string Phone = string.Empty;
    }

    public partial class World
    {
        public const string TssAntiData = "tss-anti-data";

        /// <summary>
        /// 新账号的敏感操作都要短信验证(替身的选项 --sms)
        /// </summary>
        public bool SensitiveCheck;

        private void RegisterSecurity()
        {
            On(TCPGameServerCmds.CMD_SENSITIVE_REQ_SEND_SMS, SendSms);
            On(TCPGameServerCmds.CMD_SENSITIVE_REQ_BIND_PHONE_NUM, BindPhone);
            On(TCPGameServerCmds.CMD_SENSITIVE_REQ_VERIFY_SMS, VerifySms);
        }

        /// <summary>
        /// 上线时: 安全SDK的数据, 敏感操作是否要验证
        /// </summary>
        private void SendSecurity(RoleState role)
        {
            role.Conn.Send(3002, TssAntiData);
            MsgSensitiveSafeModeInfo info = new MsgSensitiveSafeModeInfo();
            info.security_result_ = FindAccount(role.UserID).NeedSensitiveCheck ? TssSdkSecurityResultType.TSS_SDK_SECURITY_RESULT_NEED_TO_CHECK : TssSdkSecurityResultType.TSS_SDK_SECURITY_RESULT_NO_NEED_TO_CHECK;
            info.bind_phone_num_flag_ = FindAccount(role.UserID).Phone == string.Empty ? TssSdkSensitiveBindPhoneType.TSS_SDK_SENSITIVE_NEED_TO_BIND : TssSdkSensitiveBindPhoneType.TSS_SDK_SENSITIVE_NO_NEED_TO_BIND;
            role.Conn.SendProto(17206, info);
        }

        private void SendSms(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            FindAccount(role.UserID).SmsCode = _Random.Next(100000, 1000000).ToString();
            if (SensitiveCheck)
            {
                Console.WriteLine("GameServer: SMS code for {0}: {1}", role.UserID, FindAccount(role.UserID).SmsCode);
            }
            MsgSensitiveSmsRsp rsp = new MsgSensitiveSmsRsp();
            rsp.result = 0;
            conn.SendProto(17209, rsp);
        }

        private void BindPhone(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            FindAccount(role.UserID).Phone = req.Proto<MsgSensitiveBindPhoneNumInfo>().mobile_phone_number_;
            MsgSensitiveBindPhoneNumResult result = new MsgSensitiveBindPhoneNumResult();
            result.bind_result_ = TssSdkSensitiveBindPhoneResultType.TSS_SDK_SENSITIVE_BIND_PHONE_NUM_SUCCESS;
            conn.SendProto(17207, result);
        }

        private void VerifySms(ClientConnection conn, Request req)
        {
            RoleState role = Self(conn, req);
            if (null == role)
            {
                return;
            }
            Account account = FindAccount(role.UserID);
            string code = req.Proto<MsgSensitiveSMSVerifyInfo>().sms_serial_;
            MsgSensitiveSMSResult result = new MsgSensitiveSMSResult();
            if (!string.IsNullOrEmpty(account.SmsCode) && code == account.SmsCode)
            {
                account.NeedSensitiveCheck = false;
                account.SmsCode = string.Empty;
                result.sms_result_ = TssSdkSensitiveSMSResultType.TSS_SDK_SENSITIVE_VERIFY_SMS_SUCCESS;
            }
            else
            {
                result.sms_result_ = TssSdkSensitiveSMSResultType.TSS_SDK_SENSITIVE_SMS_VERIFY_CODE_ERROR;
            }
            conn.SendProto(17208, result);
        }
    }
}
