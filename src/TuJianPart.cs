/*
 * Empty MonoBehaviour that adds no behaviour of its own when attached to a GameObject.
 */
using UnityEngine;

public class TuJianPart : MonoBehaviour
{
}
