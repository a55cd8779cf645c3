/*
 * Holds the left and right weapon objects together with a fighting stance value.
 */
using UnityEngine;

public class WeaponSet : MonoBehaviour {
	
	public GameObject weaponLeft;
	public GameObject weaponRight;
	public FightingStance fightingStance;
		
}
