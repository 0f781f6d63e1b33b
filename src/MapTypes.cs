/*
 * Lists the map kinds: normal maps and four copy variants.
 */
using System;
using System.Collections.Generic;

public enum MapTypes
{
    Normal,
    DianJiangCopy,
    NormalCopy,
    CaiShenMiaoCopy,
    TaskCopy
}
