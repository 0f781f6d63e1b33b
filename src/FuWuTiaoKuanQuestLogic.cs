using UnityEngine;

public class FuWuTiaoKuanQuestLogic
{
}
