/*
 * Drives a two-renderer progress bar by shifting texture offsets. ChangeValue and ChangeValueLerp
 * clamp input to 0–1 and latch complete at 1, and Update redraws only when progress has changed.
 */
using UnityEngine;

public class MeshProgressBar : MonoBehaviour {

    public float progress;
    public MeshProgressBarParent parent;
    public MeshRenderer meshRenderer;
    public MeshRenderer meshRenderer2;
    public bool complete;
    float lastProgress;

    public void ChangeValueLerp(float newProgress, float speed)
    {
        float np = newProgress;

        if (np < 0) { np = 0; }
        if (np >= 1f) { complete = true; np = 1f; }

        // Moves only the fraction speed of the way from the current progress toward the clamped
        // target, so complete can be true before progress reaches 1.
        np = Mathf.Lerp(progress, np, speed);
        progress = np;
    }

    public void ChangeValue(float newProgress)
    {
        float np = newProgress;

        if (np < 0) { np = 0; }
        if (np >= 1f) { complete = true; np = 1f; }
        progress = np;
    }

    void Update()
    {
        if (lastProgress == progress) { return; }
        lastProgress = progress;

        // Maps progress 0–1 onto an offset from 0 to -0.5; for example, 0.4 gives -0.2.
        float value = (progress) * -0.5f;
        if (value <= -0.5f) { value = -0.5f; }
        if (value >= 0f) { value = 0f; }
        meshRenderer.material.SetTextureOffset("_MainTex", new Vector2(value, 0f));

        if (progress >= 1f)
        {
            meshRenderer2.material.SetTextureOffset("_MainTex", new Vector2(-0.5f, 0f));
        }
        else
        {
            meshRenderer2.material.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
        }
    }

}
