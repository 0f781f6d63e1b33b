using System;
using System.Collections.Generic;

public enum Battle_BroadCast_Type
{
}
