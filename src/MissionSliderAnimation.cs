/*
 * Animates a star slider's layout slot with MissionSliderAnimationExpand. While its resize flag is
 * set, one toAdd step widens the fill and preferred width; otherwise a full slider shrinks the
 * width toward zero. At width 1 or less it raises the shared multiplier, calls Checker for a
 * smaller step and deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;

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
            Vector2 newFillSize = sliderFill.sizeDelta;

            newFillSize.x += script.toAdd;

            // The width takes the whole step at once, as the fill does, so the check below ends the
            // expand phase on this frame.
            float newWidth = layoutSize.preferredWidth + script.toAdd;

            layoutSize.preferredWidth = newWidth;

            sliderFill.sizeDelta = newFillSize;

            if (layoutSize.preferredWidth == newWidth)
            {
                script.resize = false;
            }
        }
        
        if(layoutSize.preferredWidth <= 1)
        {
            script.multiplier++;    
            script.Checker();

            this.gameObject.SetActive(false);  
        }
    }
}
