using UnityEngine;

public class CoolDownItem
{
}
