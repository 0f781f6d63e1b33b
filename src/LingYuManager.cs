using UnityEngine;

public class LingYuManager
{
}
