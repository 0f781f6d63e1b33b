using UnityEngine;

public class ITopListUI
{
}
