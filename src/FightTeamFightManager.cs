using UnityEngine;

public class FightTeamFightManager
{
}
