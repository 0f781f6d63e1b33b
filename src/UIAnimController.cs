using UnityEngine;

public class UIAnimController
{
}
