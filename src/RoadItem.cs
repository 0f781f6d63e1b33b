using UnityEngine;

public class RoadItem
{
}
