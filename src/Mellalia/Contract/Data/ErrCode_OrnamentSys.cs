using System;
using System.Collections.Generic;

namespace Mellalia.Contract.Data
{
    public static class ErrCode_OrnamentSys
    {
    }
}
