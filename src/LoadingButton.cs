using UnityEngine;
using UnityEngine.UI;

public class LoadingButton : MonoBehaviour {
    public Image sprite;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Cutoff runs from 0 at the left screen edge to 1 at the right.
        sprite.material.SetFloat( "_Cutoff", Mathf.InverseLerp( 0, Screen.width, Input.mousePosition.x ) );
    }
}
