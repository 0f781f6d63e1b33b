using System;
using System.Collections.Generic;

public enum BH_Battle_Side
{
}
