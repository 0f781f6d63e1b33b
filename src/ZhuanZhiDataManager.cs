using UnityEngine;

public class ZhuanZhiDataManager
{
}
