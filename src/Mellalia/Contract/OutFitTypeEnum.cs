/*
 * Declares an enum with no named members, so only its default, zero, arises without a cast.
 */
using System;
using System.Collections.Generic;

namespace Mellalia.Contract
{
    public enum OutFitTypeEnum
    {
    }
}
