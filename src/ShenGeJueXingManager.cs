using UnityEngine;

public class ShenGeJueXingManager
{
}
