/*
 * OnEnable records the LayoutElement's preferred size and a zero-height copy of it, and each
 * Update then moves that copy toward the recorded size.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollPreferredHeight : MonoBehaviour {
	
	public LayoutElement scroll;
	private Vector2 original;
	private Vector2 newHeight;
	
	public ScrollPreferredHeight () {
		
	}
	
	void OnEnable()
	{
		original = new Vector2(scroll.preferredWidth,scroll.preferredHeight);
		newHeight = new Vector2(scroll.preferredWidth,0);
	}
	
	void AnimateScroll()
	{
		if(newHeight != original)
		{
			// With a t of 1, Lerp returns original directly, so the two values match after one
			// frame.
			newHeight = Vector2.Lerp(newHeight,original,1f);
		}
	}
	
	void Update()
	{
		AnimateScroll();
	}
}
