using UnityEngine;

public class FashionClothItem
{
}
