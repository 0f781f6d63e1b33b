/*
 * Kinds of announcement content; GongGaoLogic renders only Character lines.
 */
using System;
using System.Collections.Generic;

public enum GongGaoContentType
{
    Character,
    Picture,
    None
}
