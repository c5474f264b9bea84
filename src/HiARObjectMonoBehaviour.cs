/*
 * Declares an empty MonoBehaviour with no fields or behaviour.
 */
using hiar;
using hiscene;
using UnityEngine;

public class HiARObjectMonoBehaviour : MonoBehaviour
{
}
