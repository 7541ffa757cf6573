/*
 * Declares an empty MonoBehaviour with no fields or behaviour.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
}
