/*
 * Plays a brief scale pulse on this object. It ignores new requests while a pulse is running or
 * after shaking has been turned off. Awake records the starting local position, which the
 * position-jitter coroutine puts the object back to when it ends. Shake and Quake both start the
 * scale pulse, and both coroutines set and clear the shared isShaking flag.
 */
using UnityEngine;
using System.Collections;

public class MeshProgressBarParent : MonoBehaviour
{

    /// <summary>
    /// Set for the whole run of either coroutine; Quake returns early while it is true.
    /// </summary>
    private bool isShaking = false;
    private Vector3 origLocalPos = Vector3.zero;
    /// <summary>
    /// Once NoShake clears this, every later Quake call returns without doing anything.
    /// </summary>
    private bool allowShake = true;

    public void Awake()
    {
        origLocalPos = transform.localPosition;
    }

    public void NoShake()
    {
        allowShake = false;
    }

    public void Shake()
    {
        Quake(0.1f);
    }

    public void Quake(float strength)
    {
        if (isShaking || !allowShake)
            return;
        StopCoroutine("CoroutineSize");
        StartCoroutine(CoroutineSize(strength));
    }

    IEnumerator CoroutineSize(float strength)
    {
        var sizeOffset = 0.005f;
        isShaking = true;
        // The offset starts at 0.005 and falls by 0.1 per second, so the loop lasts about 0.06 s
        // while the scale shrinks from 0.205 to just under 0.2.
        while (sizeOffset > -0.001f)
        {
            sizeOffset -= Time.deltaTime * 0.1f;
            transform.localScale = new Vector3(0.2f + sizeOffset, 0.2f + sizeOffset, 0.2f + sizeOffset);
            yield return null;
        }
        // The last frame can overshoot below 0.2, so the scale is set to exactly 0.2 here.
        transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        isShaking = false;
        yield return null;
    }

    IEnumerator CoroutineQuake(float strength)
    {
        float timeToStop = Time.realtimeSinceStartup + 0.1f;
        timeToStop = Time.realtimeSinceStartup + 10.0f;
        var shakeStrength = strength*0.5f;
        bool firstQuake = true;
        isShaking = true;
        var offset = new Vector3(shakeStrength, shakeStrength, 0);
        var shakeStop = 0.05f;
        var shakes = 2;
        while (shakes > 0)
        {
            shakes--;
            if (firstQuake)
            {
                firstQuake = false;
            }
            offset.x = Random.Range(-shakeStrength, shakeStrength);
            offset.y = Random.Range(-shakeStrength, shakeStrength);
            // The range shrinks to 30% and flips sign on each step, so strength 0.1 gives ±0.05
            // and then ±0.015 over two frames.
            shakeStrength *= -0.3f;
            
            transform.localPosition = origLocalPos + offset;
            yield return null;
        }
        transform.localPosition = origLocalPos;
        isShaking = false;
        yield return null;
    }
}
