/*
 * Each button stands for one category id. Every frame it shows its pivot object only while the
 * camera pivot's currentId equals its id. It eases toward full scale and opacity while it is the
 * slider system's current slider, and toward 0.8 scale and 0.1 alpha otherwise. A click goes to
 * MenuCategorySliderSystem.SetPosition, which calls back into ChangeToPivot.
 */
using UnityEngine;

public class MenuCategorySliderButton : MonoBehaviour {

    public TitleScreenPivot pivotTransform;
    public int currentId;

    public bool isShop;

    SpriteRenderer spriteRenderer;
    public void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // Pivot visibility is left untouched until the camera pivot has a current pivot.
        if (TitleScreenMainCameraPivot.current.currentPivot != null)
        {
            if (TitleScreenMainCameraPivot.current.currentId == currentId)
            {
                pivotTransform.gameObject.SetActive(true);
            }
            else
            {
                pivotTransform.gameObject.SetActive(false);
            }
        }

        if(MenuCategorySliderSystem.current.currentSlider == currentId)
        {
            // A lerp factor of Time.deltaTime * 10 closes about a sixth of the remaining gap per
            // frame at 60 fps, so the change eases out instead of snapping.
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1f, 1f, 1f), Time.deltaTime * 10f);
            spriteRenderer.color = Color.Lerp(spriteRenderer.color, new Color(255, 255, 255, 1f), Time.deltaTime * 10f);
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0.8f, 0.8f, 0.8f), Time.deltaTime * 10f);
            spriteRenderer.color = Color.Lerp(spriteRenderer.color, new Color(255, 255, 255, 0.1f), Time.deltaTime * 10f);
        }
    }

    void OnMouseDown()
    {
        MenuCategorySliderSystem.current.SetPosition(currentId);
    }
    public void ChangeToPivot()
    {
        TitleScreen.current.TurnStoreMode(isShop);
        TitleScreenMainCameraPivot.current.ChangePivot(currentId, pivotTransform);
    }
}
