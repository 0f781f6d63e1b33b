using UnityEngine;

public class JoiningDataManager
{
}
