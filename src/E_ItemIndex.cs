/*
 * Item index enum with a single member, ChengZhu, valued 0.
 */
using System;
using System.Collections.Generic;

public enum E_ItemIndex
{
    ChengZhu
}
