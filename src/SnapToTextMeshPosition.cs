/*
 * Whenever textMesh's text changes, sets local x to -5.83 minus 0.7 per character after the first;
 * e.g. three characters give -7.23.
 */
using UnityEngine;

public class SnapToTextMeshPosition : MonoBehaviour {

	public TextMesh textMesh;
	private string lastText = string.Empty;

	public SnapToTextMeshPosition () {

	}

	void Update()
	{
		if(lastText!= textMesh.text)
		{
			lastText = textMesh.text;

			Vector3 adjust = transform.localPosition;
			adjust.x = -5.83f;
			adjust.x -= (lastText.Length - 1) * 0.7f;
			transform.localPosition = adjust;
		}
	}
}
