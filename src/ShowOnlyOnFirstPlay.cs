/*
 * Keeps obj active only while RunnerHero.FirstPlay is true; Start calls Update so this holds from
 * the first frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowOnlyOnFirstPlay : MonoBehaviour {
	
	public GameObject obj;
	
	public ShowOnlyOnFirstPlay () {
		
	}
	
	void Start()
	{
		Update();
	}
	
	void Update()
	{
		if(RunnerHero.FirstPlay)
		{
			obj.SetActive(true);
		}
		else
		{
			obj.SetActive(false);
		}
	}
}
