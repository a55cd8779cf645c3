/*
 * Map section marker components carrying states, camera angles, timings and rail settings,
 * together with the per-scene tile set. MapSectionOnDisable applies its camera and state to the
 * hero when it is disabled. PivotTileSets applies fog and ambient light on Awake, appends a
 * tutorial intro tile unless the tutorial is skipped, and deactivates every tile. GameTile pairs a
 * tile with a type.
 */
using System;
using UnityEngine;

	public class MapSection : MonoBehaviour
	{
		public MapSectionState newState;

		public CameraState newCamera = CameraState.Default;
	}

	public class MapSectionAfterSpawn : MonoBehaviour
	{
		public MapSectionState newState;

		public CameraState newCamera = CameraState.Default;
	}

	public class MapSectionEnableObject : MonoBehaviour
	{
		public Transform enableObject;

		public float actionDelay;

		public bool setActive = true;
	}

	public class MapSectionLockX : MonoBehaviour
	{
		public float onRailLockToTime;

		/// <summary>
		/// Defaults to 1.
		/// </summary>
		public int onRailLockToArray = 1;
	}

	public class MapSectionOnDisable : MonoBehaviour
	{
		private void OnDisable()
		{
			// The camera is changed before the state.
			RunnerHero.current.ChangeCamera(this.newCamera);
			RunnerHero.current.ChangeState(this.newState);
		}

		public MapSectionState newState;

		public CameraState newCamera = CameraState.Default;
	}

	public class MapSectionTimed : MonoBehaviour
	{
		public MapSectionState newState;

		public CameraState newCamera = CameraState.Default;

		public float timeToActivate = 1f;
	}

	public class SpecialPivot : MonoBehaviour
	{
		public bool onRailNoGravity;

		public bool onRailWithY;

		public bool onRailRotate = true;

		public float onRailTurnSpeed = 3f;

		public Animation startAnimationBefore;
	}

public class PivotTileSets : MonoBehaviour
{
	public bool IsLoop()
	{
		// A set is a loop only when a loop start marker is assigned.
		return this.mapSectionLoopStart != null;
	}

	public void RemoveTutorialIntroHackFix()
	{
		// Drops the last entry, whatever it is, matching where AddTutorialIntro appends; an empty
		// array makes the new size -1, which throws.
		GameTile[] array = new GameTile[this.gameTile.Length - 1];
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = this.gameTile[i];
		}
		this.gameTile = array;
	}

	private void AddTutorialIntro()
	{
		// When the tutorial is skipped, the array is left unchanged.
		if (TutorialObject.tutorialSkip)
		{
			return;
		}
		GameTile[] array = new GameTile[this.gameTile.Length + 1];
		for (int i = 0; i < this.gameTile.Length; i++)
		{
			array[i] = this.gameTile[i];
		}
		// The intro goes last, using the scene's current intro tile.
		array[array.Length - 1] = new GameTile();
		array[array.Length - 1].tile = TileLoopIntro.current;
		array[array.Length - 1].tileType = GameTile.TileType.TutorialIntro;
		this.gameTile = array;
	}

	public static void UpdateCameras()
	{
		// Copies the stored fog color into the background of every enabled camera; it relies on
		// Awake having set currentFogColor.
		for (int i = 0; i < Camera.allCameras.Length; i++)
		{
			Camera.allCameras[i].backgroundColor = PivotTileSets.currentFogColor;
		}
	}

	private void Awake()
	{
		// The fog color is stored in a static field so UpdateCameras can reuse it later.
		PivotTileSets.currentFogColor = (RenderSettings.fogColor = this.fogColor);
		RenderSettings.ambientLight = this.ambientLight;
		// Fog starts at 60 units and is full at 90.
		RenderSettings.fogEndDistance = 90f;
		RenderSettings.fogStartDistance = 60f;
		// The intro is appended before the loop, so it is deactivated along with the other tiles.
		this.AddTutorialIntro();
		foreach (GameTile gameTile in this.gameTile)
		{
			try
			{
				// A null entry or tile throws here; the exception is caught, logged only in debug
				// mode, and the loop moves on.
				gameTile.tile.gameObject.SetActive(false);
			}
			catch (NullReferenceException ex)
			{
				if (RunnerHero.DebugMode)
				{
					Debug.LogError(ex.ToString());
				}
			}
		}
	}

	public int sceneId = -1;

	public string tileName = "Unknown";

	public GameTile[] gameTile;

	public TileAmbience tileAmbience;

	public Color fogColor = new Color(0.031f, 0.027f, 0.063f);

	public Color ambientLight = new Color(0.223f, 0.292f, 0.404f);

	public static Color currentFogColor;

	public MapSectionLoopStart mapSectionLoopStart;
}

[Serializable]
public class GameTile
{
	public enum TileType
	{
		Default,
		AlwaysFirst,
		NeverZero,
		Transition,
		TutorialIntro,
		/// <summary>
		/// The other types number 0 to 4; this one is set to 100.
		/// </summary>
		DebugNever = 100
	}

	public TileLoop tile;

	public GameTile.TileType tileType;
}
