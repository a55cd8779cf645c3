/*
 * Inspector data for one mission: primary and secondary type, goal values, tip text and optional
 * special settings.
 */
using UnityEngine;

public class MissionMapDetails : MonoBehaviour 
{
	public MissionType missionType;
	public MissionType_Secondary missionTypeSecondary = MissionType_Secondary.Mooks;
	public int[] missionGoal;
	public string missionTip = string.Empty;
	public MissionMapSpecialDetails special;
}
