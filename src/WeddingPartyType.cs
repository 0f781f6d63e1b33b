using System;
using System.Collections.Generic;

public enum WeddingPartyType
{
    NORMAL,
    RICH,
    LUXURY,
    None
}
