using UnityEngine;

public class PetDataController
{
}
