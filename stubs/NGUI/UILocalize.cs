// Stand-in for the NGUI UILocalize: marks a label whose text the prefab takes from the localization
// dictionary; the game switches it off where it sets the text itself.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
}
