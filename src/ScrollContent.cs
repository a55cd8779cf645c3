/*
 * Shows one GameObject of contentList at a time, points the ScrollRect at that object's
 * RectTransform, and swaps between the scroll and noScroll objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollContent : MonoBehaviour 
{
	public GameObject[] contentList;
	public GameObject noScroll;
	public GameObject scroll;
	public ScrollRect scrollRect;
	private int current;
	
	public ScrollContent()
	{
	}
	
	private void Awake()
	{
		ChangeContent(0);
	}
	
	public void ChangeContent(int index){
		// Because deactivation comes before activation, ChangeContent(current) leaves that item
		// active; an index outside contentList throws.
		contentList[current].gameObject.SetActive(false);
		contentList[index].gameObject.SetActive(true);
		scrollRect.content = contentList[index].GetComponent<RectTransform>();
		current = index;
	}
	
	public void ScrollEnable(bool enableScroll)
	{
		if(enableScroll)
		{
			scroll.SetActive (true);
			noScroll.SetActive (false);
		}
		else
		{
			noScroll.SetActive (true);
			scroll.SetActive (false);
		}
	}
}
