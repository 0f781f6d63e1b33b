using UnityEngine;

public class ChuanSongMapLogic
{
}
