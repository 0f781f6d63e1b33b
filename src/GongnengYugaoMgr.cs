using UnityEngine;

public class GongnengYugaoMgr
{
}
