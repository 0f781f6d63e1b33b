using UnityEngine;

public class ItemInfoManager
{
}
