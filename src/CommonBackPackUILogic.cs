using UnityEngine;

public class CommonBackPackUILogic
{
}
