/*
 * Declares a MonoBehaviour with an OnEnable hook and no other behavior.
 */
using UnityEngine;

public class EnemySlash : MonoBehaviour
{
    void OnEnable()
    {
    }
}
