using UnityEngine;

public class ChengHaoDataManager
{
}
