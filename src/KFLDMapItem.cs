using UnityEngine;

public class KFLDMapItem
{
}
