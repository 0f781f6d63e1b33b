using UnityEngine;

public class TeamUIManager
{
}
