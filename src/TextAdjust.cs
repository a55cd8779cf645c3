/*
 * Each frame eases the panel's width toward 32 per character of the text by a deltaTime*10 share
 * of the gap; e.g. 10 characters give a target of 320.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextAdjust : MonoBehaviour {
	
	public Text text;
	public RectTransform panel;
	private RectTransform newRect;
	private Vector2 newVector;

	public TextAdjust () {
		
	}
	
	void Update()
	{
		newRect = panel;
		newVector = panel.sizeDelta;
		newVector.x = Mathf.Lerp(panel.sizeDelta.x,
		                         text.text.Length * 32,
		                         Time.deltaTime*10f);
		newRect.sizeDelta = newVector;
		panel = newRect;
	}
}
