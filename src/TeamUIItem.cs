using UnityEngine;

public class TeamUIItem
{
}
