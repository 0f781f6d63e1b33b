using System;
using System.Collections.Generic;

namespace Share.Protocol
{
    public enum FriendTranslateResult
    {
    }
}
