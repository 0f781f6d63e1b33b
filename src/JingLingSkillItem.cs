using UnityEngine;

public class JingLingSkillItem : MonoBehaviour
{
}
