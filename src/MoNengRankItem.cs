using UnityEngine;

public class MoNengRankItem : MonoBehaviour
{
}
