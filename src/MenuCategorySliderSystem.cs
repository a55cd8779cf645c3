/*
 * Holds the category buttons and which one is selected, and the constructor publishes the instance
 * through the static current that the buttons call. Awake caches each button's local position.
 * Update then slides this object toward the negated position of the selected button, so that
 * button moves to the origin.
 */
using UnityEngine;

public class MenuCategorySliderSystem : MonoBehaviour {

    public MenuCategorySliderButton[] sliderButton;
    public int currentSlider; 
    Vector3[] sliderPosition;
    bool allowSwipe = true;

    public static MenuCategorySliderSystem current;

    Vector3 lastMousePosition = Vector2.zero;

    public MenuCategorySliderSystem()
    {
        current = this;
    }
    void Awake()
    {
        sliderPosition = new Vector3[sliderButton.Length];

        for(int i = 0; i < sliderPosition.Length; i++)
        {
            sliderPosition[i] = sliderButton[i].transform.localPosition;
        }
    }
  
    public void SetPosition(int id)
    {
        currentSlider = id;
        sliderButton[id].ChangeToPivot();
    }

    public void ChangePosition(int step)
    {
        // Steps that would leave the button range are ignored: with four buttons at slider 3, a
        // step of +1 does nothing.
        if (currentSlider + step >= sliderButton.Length) { return; }
        if (currentSlider + step < 0) { return; }

        currentSlider += step;
        current.SetPosition(currentSlider);
    }

    public void DisableSwipe()
    {
    }

    public void EnableSwipe()
    {
    }

    void Update()
    {
        if (!TitleScreen.current.allowSkip)
            return;

        transform.localPosition = Vector3.Lerp(transform.localPosition, sliderPosition[currentSlider] * -1f, Time.deltaTime * 10f);
    }

    void UpdateSwipe()
    {
    }
}
