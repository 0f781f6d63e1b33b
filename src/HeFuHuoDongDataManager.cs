using UnityEngine;

public class HeFuHuoDongDataManager
{
}
