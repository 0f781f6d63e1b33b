using UnityEngine;

public class GoodIconManager
{
}
