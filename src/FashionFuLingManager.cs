using UnityEngine;

public class FashionFuLingManager
{
}
