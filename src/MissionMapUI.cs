/*
 * Drives the scrolling mission map. On Awake it becomes the static Instance, finds the highest
 * unlocked mission among the level icons and places the content and title character there. Each
 * frame it rechecks that level when ScoreTable's key count changes, stops content scrolling below
 * it, turns content y into camera z, eases the character toward its spot with a run blend, and
 * picks the area name and active tiles from the camera z.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionMapUI : MonoBehaviour 
{
	public static MissionMapUI Instance {get; private set;}

	public void Initialize ()
	{
		Instance = this;
		MissionMapInitialize();
	}
	void Awake ()
	{
		Initialize();
	}

    public ScrollRect scrollRect;

	public static bool disableMapTouch = false;
	public RectTransform content;
	public GameObject scrollCamera;
	public TitleScreenCharacter titleScreenCharacter;
	public Transform titleScreenCharacterSpot;

	public Transform[] mapChecks;
	public GameObject[] mapTiles;

	public GameObject[] missionObjects;
	public MissionLevelIcon[] levelIcons;

	public Text mapName;

	public float minZ = -26;
	public float maxZ = 1250;

	/// <summary>
	/// Content scroll distance matching maxZ of world z; convertToScroll and Update convert between
	/// the two with this ratio.
	/// </summary>
	float scrollMax = 33300;

	Vector3 newPosition;

	float startY = -450;

	float minY;
	float maxY;

	int lastStars = -1;
	float lastSpeed;
	int newestLevel = -1;
	MissionLevelIcon newestIcon = null;
	public float newestLevelY = -1;
	public float spotOffset = 357;

	public void MissionMapInitialize ()
	{
		RunnerHero.WentToGameplayOrMenu = true;

		for(int i = 0; i<levelIcons.Length; i++)
		{
			levelIcons[i].Initialize();
		}
		
		startY = content.localPosition.y;

		minY = 0;
		maxY = -(content.sizeDelta.y/2);

		newPosition = scrollCamera.transform.localPosition;
		
		//Determine Newest Level and Send Hero there

		if (newestLevel < 0) 
		{
			// Runs only while newestLevel is still -1, so a repeated MissionMapInitialize keeps
			// the current map position.
			LookForNewestLevel();

			GotoNewestLevel();

			//  To prevent the "Getting the earlier color" bug
			Update();
			Snap();
		}

		lastStars = ScoreTable.GetKeys();
	}

	public void EnableDisableMapPoints(bool toggle)
	{
		foreach(GameObject missionObject in missionObjects)
		{
			if(missionObject != null)
			{
				missionObject.SetActive(toggle);
			}
		}
	}

	float convertToScroll (float positionZ)
	{
		// Linear mapping: with the defaults, z 625, half of maxZ 1250, gives 16650.
		float fraction = positionZ/maxZ;

		return scrollMax*fraction;
	}

	public MissionLevelIcon GetNewestIcon ()
	{
		LookForNewestLevel();

		return newestIcon;
	}

	void LookForNewestLevel()
	{
		for(int i = 0; i<levelIcons.Length; i++)
		{
			if(levelIcons[i].unlocked == false)
			{
				continue;
			}

			// newestLevel is never reset here, so it only rises to the highest unlocked id seen.
			if(newestLevel < levelIcons[i].missionSettings.missionId)
			{
				newestIcon = levelIcons[i];
				newestLevel = levelIcons[i].missionSettings.missionId;
			}
		}

		for(int i = 0; i<levelIcons.Length; i++)
		{
			if(newestLevel == levelIcons[i].missionSettings.missionId)
			{
				// Negated so missions further along z give lower content y.
				newestLevelY = -convertToScroll(levelIcons[i].transform.position.z);
				break;
			}
		}
	}

	public void GotoNewestLevel ()
	{
		content.localPosition = new Vector3(0, (newestLevelY+spotOffset), 0);

		Vector3 characterPosition = titleScreenCharacterSpot.position;
		characterPosition.z -=10;


		titleScreenCharacter.transform.position = characterPosition;
	}

	// Update is called once per frame
	void Update () 
	{
		if(lastStars != ScoreTable.GetKeys())
		{
			LookForNewestLevel();

			lastStars = ScoreTable.GetKeys();
		}

		// Content y never stays below the newest level's position plus spotOffset.
		if(content.localPosition.y < (newestLevelY + spotOffset))
		{
			Vector3 temp = content.localPosition;
			temp.y = (newestLevelY + spotOffset);
			content.localPosition = temp;
		}
			
		float scroll = -content.localPosition.y + startY;
		scroll /= scrollMax;

		newPosition = scrollCamera.transform.localPosition;
		newPosition.z = maxZ*scroll;
		newPosition.z -= 12;

		Vector3 cachedPosition = titleScreenCharacter.transform.position;
		titleScreenCharacter.transform.position = Vector3.Lerp(titleScreenCharacter.transform.position, titleScreenCharacterSpot.position, Time.deltaTime * 10f);

		// A positive value means the character moved back along z, which sets Look(true); its
		// absolute size drives the Run parameter.
		float velocity = (cachedPosition - titleScreenCharacter.transform.position).z;

		if(velocity >= 0.001f)
		{
			titleScreenCharacter.Look(true);
		}
		else
		{
			titleScreenCharacter.Look(false);
		}

		velocity = Mathf.Abs(velocity);
		titleScreenCharacter.animator[titleScreenCharacter.currentCharacter].SetFloat("Run", velocity);

		lastSpeed = velocity;

		scrollCamera.transform.localPosition = newPosition;

		ChangeMapText(newPosition);
	}

	public void UnlockAll ()
	{
		foreach(MissionLevelIcon missionIcon in levelIcons)
		{
			missionIcon.ForceUnlock();
		}
	}

	public void Snap ()
	{
		titleScreenCharacter.transform.position = titleScreenCharacterSpot.position;
		scrollRect.StopMovement();
		lastSpeed = 0;
		titleScreenCharacter.animator[titleScreenCharacter.currentCharacter].SetFloat("Run", 0);
	}

	void ChangeMapText (Vector3 newPosition)
	{
		int mapIndex = 0;

		for(int i = 0; i<mapChecks.Length; i++)
		{
			// Keeps the last check in array order whose z is at or below the camera; if none pass,
			// index 0 stays.
			if(newPosition.z >= mapChecks[i].localPosition.z)
			{
				mapIndex = i;
			}
		}

		if(mapName.text != mapChecks[mapIndex].name)
		{
			mapName.text = mapChecks[mapIndex].name;

			for(int i = 0; i<mapChecks.Length; i++)
			{
				// Runs only when the name changes; the current tile and its two neighbours stay
				// active, so mapTiles needs as many entries as mapChecks.
				mapTiles[i].SetActive (mapIndex == i || mapIndex-1 == i || mapIndex+1 == i);
			}
		}
	}
	void OnDisable ()
	{
		if(titleScreenCharacter == null)
		{
			return;
		}

		titleScreenCharacter.ResetTurn();

		titleScreenCharacter.animator[titleScreenCharacter.currentCharacter].SetFloat("Run", 0);
	}
}
