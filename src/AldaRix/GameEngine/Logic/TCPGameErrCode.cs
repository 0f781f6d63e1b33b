/*
 * TCP game error codes, valued implicitly from 0 in declaration order, so ERR_SERVER_TOKEN_1 is 6.
 */
using System;
using System.Collections.Generic;

namespace AldaRix.GameEngine.Logic
{
    public enum TCPGameErrCode
    {
        ERR_UNLAWFUL_CHAR,
        ERR_UNLAWFUL_CHAR2,
        ERR_SERVER_NEED_PASSWORD,
        ERR_SERVER_PASSWORD_ERROR,
        ERR_SERVER_UNUSERVICE,
        ERR_SERVER_NO_USERNAME,
        ERR_SERVER_TOKEN_1
    }
}
