using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shrinks a full slider to zero width, then bumps the multiplier and starts the next expand step.
/// </summary>
public class MissionSliderAnimation : MonoBehaviour 
{
    public Slider slider;

    public RectTransform sliderFill;

    public LayoutElement layoutSize;

    public MissionSliderAnimationExpand script;
    void Update()
    {
        if(script.resize == false)
        {
            if(slider.value == slider.maxValue)
            {
                layoutSize.preferredWidth = Mathf.Lerp(layoutSize.preferredWidth, 0, Time.deltaTime * 15);
            }
        }
        else
        {
            Vector2 newAnchoredPosition = sliderFill.sizeDelta;

            newAnchoredPosition.x += script.toAdd;

            // Aims for one toAdd past the current width every frame, so the exact-equality check
            // below is unlikely to pass.
            float newWidth = layoutSize.preferredWidth + script.toAdd;

            layoutSize.preferredWidth = Mathf.Lerp(layoutSize.preferredWidth, newWidth, Time.deltaTime * 25);

            sliderFill.sizeDelta = newAnchoredPosition;

            if (layoutSize.preferredWidth == newWidth)
            {
                script.resize = false;
            }
        }
        
        // Once the width falls to 1 or below, this moves to the next step and then turns itself
        // off.
        if(layoutSize.preferredWidth <= 1)
        {
            script.multiplier++;    
            script.Checker();

            this.gameObject.SetActive(false);  
        }
    }
}
