using UnityEngine;

public class HeartOfElementsDataManager
{
}
