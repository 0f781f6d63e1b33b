using UnityEngine;

public class GameInfoTextItem
{
}
