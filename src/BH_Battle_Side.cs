/*
 * The two battle sides; Side_Count is 2, their number.
 */
using System;
using System.Collections.Generic;

public enum BH_Battle_Side
{
    Side_Ice,
    Side_Fire,
    Side_Count
}
