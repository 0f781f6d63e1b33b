using UnityEngine;

public class PetShowItem : MonoBehaviour
{
}
