using UnityEngine;

public class MaiWangDataManager
{
}
