/*
 * Wedding party kinds with implicit values 0 to 3; None is 0 and therefore the default value.
 */
using System;
using System.Collections.Generic;

public enum WeddingPartyType
{
    None,
    NORMAL,
    RICH,
    LUXURY
}
