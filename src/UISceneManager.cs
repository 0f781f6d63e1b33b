using UnityEngine;

public class UISceneManager
{
}
