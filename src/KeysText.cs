/*
 * Loads saved scores on Awake and shows the key count in a UI Text or TextMesh, rewriting the text
 * only when the count differs from the cached value.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeysText : MonoBehaviour {
    public TextMesh textMesh;
    public Text textUI;
    private int score;
    public bool ingame;

    // Use this for initialization
    void Awake() {
        ScoreTable.LoadData();
    }

    // Update is called once per frame
    void Update() {
        // The cached score starts at 0, so a count of 0 is never written.
        if (textUI != null && score != ScoreTable.GetKeys()) {
            score = ScoreTable.GetKeys();
            textUI.text = score.ToString();
        }

        if (textMesh != null && score != ScoreTable.GetKeys()) {
            score = ScoreTable.GetKeys();
            textMesh.text = score.ToString();
        }
    }
}
