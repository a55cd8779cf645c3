/*
 * Each frame shows MissionLevel plus one as the mission label, or a completion message once
 * MissionMax is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionLevelText : MonoBehaviour
{
	// Update is called once per frame
	void Update () 
	{
		if(MissionDetail.MissionMax() == true)
		{
			textMesh.text = "Missions Complete";
		}
		else
		{
			textMesh.text = "Mission " + (MissionDetail.MissionLevel+1) + "";
		}
	}
	public Text textMesh;
}
