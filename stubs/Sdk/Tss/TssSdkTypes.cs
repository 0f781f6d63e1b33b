// Stand-in for the Tencent TSS security SDK: the result codes of its sensitive-operation check, phone
// binding and SMS verification, which the game server passes on. No line gives their numbers, so they are
// numbered in the order the game lists them.
public enum TssSdkSecurityResultType
{
    TSS_SDK_SECURITY_RESULT_NO_NEED_TO_CHECK,
    TSS_SDK_SECURITY_RESULT_NEED_TO_CHECK,
    TSS_SDK_SECURITY_RESULT_IN_SENSITIVE_PROTECT_PERIOD
}

// The game names only NEED_TO_BIND; the servers' stand-in sends NO_NEED_TO_BIND for an account with a phone bound.
public enum TssSdkSensitiveBindPhoneType
{
    TSS_SDK_SENSITIVE_NEED_TO_BIND,
    TSS_SDK_SENSITIVE_NO_NEED_TO_BIND
}

public enum TssSdkSensitiveBindPhoneResultType
{
    TSS_SDK_SENSITIVE_BIND_PHONE_NUM_SUCCESS,
    TSS_SDK_SENSITIVE_BIND_PHONE_NUM_A_OR_BINDED,
    TSS_SDK_SENSITIVE_BIND_PHONE_NUM_B
}

public enum TssSdkSensitiveSMSResultType
{
    TSS_SDK_SENSITIVE_VERIFY_SMS_SUCCESS,
    TSS_SDK_SENSITIVE_SMS_VERIFY_CODE_ERROR,
    TSS_SDK_SENSITIVE_SMS_VERIFY_ERROR,
    TSS_SDK_SENSITIVE_SMS_LATER_VERIFY
}
