/*
 * Holds an inspector array of MissionMaterialData icons.
 */
using UnityEngine;

public class MissionMaterialSet : MonoBehaviour 
{
	public MissionMaterialData[] icons;
}
