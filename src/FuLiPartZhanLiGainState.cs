/*
 * Claim state of a combat-power tier: unclaimed (CanNotGain) or claimed (Gained).
 */
using System;
using System.Collections.Generic;

public enum FuLiPartZhanLiGainState
{
    CanNotGain,
    Gained
}
