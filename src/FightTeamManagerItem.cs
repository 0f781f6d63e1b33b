using UnityEngine;

public class FightTeamManagerItem : MonoBehaviour
{
}
