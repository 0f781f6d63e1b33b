/*
 * Declares AngelTempleRankMini as a class with no members.
 */
using System;
using System.Collections.Generic;

public class AngelTempleRankMini
{
}
