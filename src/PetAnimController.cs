using UnityEngine;

public class PetAnimController : MonoBehaviour
{
}
