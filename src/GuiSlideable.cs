/*
 * Lets a drag scroll a GUI transform along one axis. OnMouseDown starts a hold and records the
 * world point the pointer ray hits. Each Update while the button stays down moves interfaceGui by
 * the pointer's movement times scrollSpeed, clamps its local y between 0 and the start-to-end
 * distance worked out in Awake, and plays a particle effect. When the ray misses, the last hit
 * point is returned, so that frame's delta is zero.
 */
using UnityEngine;

public class GuiSlideable : MonoBehaviour
{
    public bool verticalScroll = true;

    public Transform interfaceGui;
    public Transform guiStart;
    public Transform guiEnd;
    public ParticleSystem slideParticle;

    public float scrollSpeed = 0.5f;

    Vector3 originalPosition = Vector3.zero;
    Vector3 lengthLimit = Vector3.zero;
    Vector3 lastPosition = Vector3.zero;
    bool touchHeld;

    float pauseTime;

    void Awake()
    {
        // Scaled by the parent's y scale; only the y component is used later, as the upper clamp.
        lengthLimit = (guiStart.localPosition - guiEnd.localPosition) * guiStart.transform.parent.localScale.y;
        if (RunnerHero.DebugMode)
        {
            Debug.Log("zcxvxcv" + lengthLimit);
        }
        originalPosition = interfaceGui.localPosition;
    }

    Vector3 GetPointerPosition()
    {
        Ray ray = Camera.allCameras[0].ScreenPointToRay(Input.mousePosition);
        RaycastHit rayHit;

        if (Physics.Raycast(ray, out rayHit, 100f))
        {
            return rayHit.point;
        }
        else
        {
            return lastPosition;
        }
    }

    void OnEnable()
    {
        interfaceGui.localPosition = originalPosition;
    }

    void OnMouseDown()
    {
        touchHeld = true;
        lastPosition = GetPointerPosition();
    }

    void Update()
    {
        if (!touchHeld)
        {
            slideParticle.Stop();
            return;
        }

        if (!Input.GetMouseButton(0))
        {
            slideParticle.Stop();
            // Stop followed by Play restarts the particle once as the drag ends.
            slideParticle.Play();
            touchHeld = false;
            return;
        }

        Vector3 currentPosition = GetPointerPosition();
        Vector3 inputSlider = (lastPosition - currentPosition) * -scrollSpeed;

            if (verticalScroll)
        {
            // Vertical scroll keeps only y; horizontal keeps only z, which the y clamps below do
            // not bound.
            inputSlider.x = inputSlider.z = 0f;
        }
        else
        {
            inputSlider.x = inputSlider.y = 0f;
        }


        if (inputSlider == Vector3.zero)
        {
            pauseTime += Time.deltaTime;
        }
        else
        {
            pauseTime = 0f;
        }


        if (inputSlider != Vector3.zero)
        {
            slideParticle.Play();
        }

        Vector3 currenGui = interfaceGui.localPosition;

        currenGui += inputSlider;

        if (currenGui.y <= 0f)
        {
            currenGui.y = 0f;
        }

        if (currenGui.y > lengthLimit.y)
        {
            currenGui.y = lengthLimit.y;
        }

        interfaceGui.localPosition = currenGui;

        lastPosition = currentPosition;
    }
}
