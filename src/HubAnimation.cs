/*
 * Animates a hub panel opening and closing. On enable it fades the background in and grows the
 * scroll area to its stored height, and Close runs the same animation in reverse. Timing uses
 * unscaled time, so the animation plays even when timeScale is zero. Input stays disabled while it
 * plays, and once a reverse run ends Update hands off to the menu controller's Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class HubAnimation : MonoBehaviour {
    public CanvasGroup canvasGroup;
    public Image background;
    public LayoutElement scrollDimension;

    public OverlayMenuController menuController;

    private bool animating;

    private Color preColor;
    private Color defaultColor;
    private float duration = 0.8f;

    private float defaultHeight;

    public bool reverse;

    /// <summary>
    /// Captures the inspector colour and height before any animation changes them. preColor is that
    /// same colour made fully transparent.
    /// </summary>
    void Awake() {
        preColor = background.color;
        preColor.a = 0;
        defaultColor = background.color;
        defaultHeight = scrollDimension.preferredHeight;
    }

    public void Close() {
        UISoundLibrary.PlayClose();
        reverse = true;
        Reset();
    }

    void OnEnable() {
        reverse = false;
        Reset();
    }

    void OnDisable() {
        reverse = false;
    }
    private float elapsedTime;

    public AnimationCurve animationCurve;

    // Update is called once per frame
    void Update() {
        if (animating) {
            if (reverse) {
                canvasGroup.interactable = false;
                if (elapsedTime <= duration) {
                    background.color = Color.Lerp(defaultColor, preColor, animationCurve.Evaluate(elapsedTime / duration));

                    float _height = 0;
                    if (elapsedTime <= 0.3f) {
                        _height += 25;
                    }

                    // Lerps from the current height rather than a fixed start, so each frame
                    // closes part of the remaining gap. For the first 0.3 s the target is 25 above
                    // the end value, which is 0 here.
                    scrollDimension.preferredHeight = Mathf.Lerp(scrollDimension.preferredHeight, _height, animationCurve.Evaluate(elapsedTime / duration));

                    elapsedTime += Time.unscaledDeltaTime;
                }
                else {
                    canvasGroup.interactable = false;
                    animating = false;
                }
            }
            else {
                canvasGroup.interactable = false;

                if (elapsedTime <= duration) {
                    background.color = Color.Lerp(preColor, defaultColor, animationCurve.Evaluate(elapsedTime / duration));

                    float _height = defaultHeight;
                    if (elapsedTime <= 0.3f) {
                        _height += 25;
                    }

                    scrollDimension.preferredHeight = Mathf.Lerp(scrollDimension.preferredHeight, _height, animationCurve.Evaluate(elapsedTime / duration));

                    elapsedTime += Time.unscaledDeltaTime;
                }
                else {
                    canvasGroup.interactable = true;
                    animating = false;
                }
            }
        }
        else if (!animating && reverse) {
            menuController.Close();
        }
    }

    private void Reset() {
        elapsedTime = 0;
        animating = true;
    }
}
