/*
 * Each frame, hides the renderer while the linked enemy is dying, shows it otherwise, and copies
 * the first camera's rotation.
 */
using UnityEngine;

public class EnemyEyeGlow : MonoBehaviour
{
    public RunnerEnemy enemy;
    void Update()
    {
        if (enemy.isDying)
        {
            GetComponent<Renderer>().enabled = false;
        }
        else
        {
            GetComponent<Renderer>().enabled = true;
        }
        transform.rotation = Camera.allCameras[0].transform.rotation;
    }
}
