using UnityEngine;

public class FontSizeMgr
{
}
