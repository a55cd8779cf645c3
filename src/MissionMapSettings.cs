/*
 * Maps a mission id to a map area in blocks of fifteen and scales its goals by area. Areas 0 to 2
 * keep the base goals from MissionMapDetails; higher areas multiply them by a per-area factor that
 * is softened for survive, bash, evade and some kill or skill missions and tripled for score.
 * LevelSettings is a serializable set of toggles and a movement speed factor.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelSettings
{
	public bool genericEnemies = true;
	public bool doodads = true;
	public bool collectables = true;
	public bool buffs = true;
	public float movementSpeed = 1;
}

public class MissionMapSettings : MonoBehaviour 
{
	public int missionId;
	public int levelStart;

    public MissionMapDetails missionMapDetails;
	public int starsNeeded = 1;
	
	public int GetAreaNumber ()
	{
		if(missionId <= 15)
		{
			return 0;
		}
		else if(missionId <= 30)
		{
			return 1;
		}
		else if(missionId <= 45)
		{
			return 2;
		}
		else if(missionId <= 60)
		{
			return 3;
		}
		else if(missionId <= 75)
		{
			return 4;
		}
		else if(missionId <= 90)
		{
			return 5;
		}
		else if(missionId <= 105)
		{
			return 6;
		}
		else if(missionId <= 120)
		{
			return 7;
		}
        else if (missionId <= 135)
        {
            return 8;
        }

		// Ids above 135 fall back to area 0, so their goals stay unscaled.
		return 0;
	}
	
	public MissionType GetMissionType ()
	{
		return missionMapDetails.missionType;
	}

	public MissionType_Secondary GetMissionTypeSecondary ()
	{
		return missionMapDetails.missionTypeSecondary;
	}
	
	float GetAreaMissionMultiplier ()
	{
		if(GetAreaNumber() <= 2)
		{
			return 1.0f;
		}

		float areaMultiplier = 1;
		if(GetAreaNumber() == 3) areaMultiplier = 2;
		if(GetAreaNumber() == 4) areaMultiplier = 3.5f;
		if(GetAreaNumber() == 5) areaMultiplier = 5;
		if(GetAreaNumber() == 6) areaMultiplier = 6.5f;
		if(GetAreaNumber() == 7) areaMultiplier = 8f;
        if (GetAreaNumber() == 8) areaMultiplier = 9f;
        if (GetAreaNumber() == 9) areaMultiplier = 10f;

		

		// Keeps a tenth of the excess over 1: area 5's factor of 5 becomes (5-1)*0.1+1 = 1.4.
		if(missionMapDetails.missionType == MissionType.SurviveTime || missionMapDetails.missionType == MissionType.Bash) // survive reduce to compensate for comfortability
		{
			areaMultiplier -=1;
			areaMultiplier *=0.1f;
			areaMultiplier +=1;
		}

		if(missionMapDetails.missionType == MissionType.EvadeEnemies || 
			(missionMapDetails.missionType == MissionType.Kill && missionMapDetails.missionTypeSecondary == MissionType_Secondary.Berserker) ||
			(missionMapDetails.missionType == MissionType.Kill && missionMapDetails.missionTypeSecondary == MissionType_Secondary.SuddenMook) ||
			(missionMapDetails.missionType == MissionType.Kill && missionMapDetails.missionTypeSecondary == MissionType_Secondary.Jumper) ||
			missionMapDetails.missionType == MissionType.UseSkill) // HOTFIX, Reduce evade missions because the missions can be trivialized, reduced by 60% since these are taught mechanics
		{
			// Keeps 40% of the excess over 1: area 4's 3.5 becomes (3.5-1)*0.4+1 = 2.0.
			areaMultiplier -=1;
			areaMultiplier *=0.4f;
			areaMultiplier +=1;
		}

		// Applied after the reductions, which never match Score, so a Score mission in area 3 gets
		// 2*3 = 6.
		if(missionMapDetails.missionType == MissionType.Score)
		{
			areaMultiplier *= 3;
		}

		return areaMultiplier;
	}

	public int[] GetMissionGoal ()
	{
		if(GetAreaNumber() > 2)
		{
			switch(missionMapDetails.missionType)
			{
				case MissionType.Boss:
				case MissionType.PowerUp:
				break;

				default:
				// Each scaled goal is truncated toward zero, so base 150 in area 3 gives 300;
				// missionGoal needs at least three entries.
				return new int[]{  (int) ( missionMapDetails.missionGoal[0] * GetAreaMissionMultiplier() ),  (int) ( missionMapDetails.missionGoal[1] * GetAreaMissionMultiplier() ),  (int) ( missionMapDetails.missionGoal[2] * GetAreaMissionMultiplier() )};
			}
		}

		// Areas 0 to 2, and Boss or PowerUp missions in any area, return the stored array itself
		// rather than a new one.
		return missionMapDetails.missionGoal;
	}

	public int GetStarsNeeded ()
	{
		if(starsNeeded == 0)
		{
			if(missionId <= 1)
			{
				return 0;
			}

			// With starsNeeded at 0, ids above 1 need round((id-1)*1.75) stars; id 5 needs 7.
			return (Mathf.RoundToInt((missionId-1) * 1.75f));
		}

		Debug.LogError("STARS NEEDED"+starsNeeded);
		return starsNeeded;
	}
}
