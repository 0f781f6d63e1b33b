using UnityEngine;

public class MaoPaoManager
{
}
