/*
 * On Awake, clones the template icon once per unlocked mission, walking MissionFullList from last
 * to first, gives each clone its mission settings and parents it beside the template, so clones
 * appear in reverse list order.
 */
using UnityEngine;

public class MissionPanelList : MonoBehaviour 
{
	public MissionLevelIcon missionIconSet;
	public MissionLevelIcon[] missionIcons;

	public bool autoStart;
	public bool showAll;

	void Awake ()
	{
		showAll = false;

		for(int i = MissionFullList.Instance.mission.Length-1; i >= 0; i--)
		{
			MissionMapSettings mission = MissionFullList.Instance.mission[i];

			if(MissionChecker.IsMissionUnlocked(mission.missionId) == true)
			{
				GameObject iconCopy = GameObject.Instantiate(missionIconSet.gameObject);

				iconCopy.GetComponent<MissionLevelIcon>().missionSettings = mission;

				iconCopy.transform.SetParent (missionIconSet.transform.parent);
				iconCopy.transform.localScale = Vector3.one;

				iconCopy.SetActive(true);
			}
		}
	}
}
