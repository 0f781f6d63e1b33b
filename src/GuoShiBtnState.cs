/*
 * Three button states: use, get and disabled.
 */
using System;
using System.Collections.Generic;

public enum GuoShiBtnState
{
    Use,
    Get,
    Disable
}
