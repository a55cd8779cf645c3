/*
 * On-screen lane and attack buttons for the runner hero, each registered in a shared three-slot
 * array by its index. Move buttons call MoveCheck on press and release, which maps index 0, 1 or 2
 * to a left, middle or right lane move. Attack buttons slash on a short tap, or when the pointer
 * passes over them while held during a swipe. The static holdTime, swiped and justSlashed values
 * are shared by every button, and this class only ever clears swiped.
 */
using UnityEngine;

public class NinjaGuiNewButtons : MonoBehaviour
{
	private void Start()
	{
		// buttonParameter must be 0 to 2 or this assignment throws; a later button with the same
		// index replaces the earlier one.
		NinjaGuiNewButtons.button[this.buttonParameter] = this;
		// Outside the two invisible-key schemes, buttons flagged as move buttons are hidden and
		// every other button becomes one; invisible-key schemes keep the inspector flags.
		if (RunnerHero.controlScheme != ControlScheme.InvisibleKeys && RunnerHero.controlScheme != ControlScheme.InvisibleKeysWithSwipe)
		{
			if (this.moveButton)
			{
				base.gameObject.SetActive(false);
				return;
			}
			this.moveButton = true;
		}
	}

	private void CheckForSlash()
	{
		if (!this.attackButton)
		{
			return;
		}
		if (RunnerHero.controlScheme == ControlScheme.SmartphoneAccelerometer)
		{
			return;
		}
		if (Input.GetMouseButton(0) && NinjaGuiNewButtons.swiped)
		{
			// Clearing the shared flag means one swipe fires one slash, although OnMouseOver
			// repeats this check every frame.
			NinjaGuiNewButtons.swiped = false;
			if (RunnerHero.DebugMode)
			{
				Debug.Log("xxx:" + (this.buttonParameter - 1));
			}
			RunnerHero.current.SlashButton();
		}
	}

	private void OnMouseOver()
	{
		this.CheckForSlash();
	}

	private void OnMouseEnter()
	{
		this.CheckForSlash();
	}

	private void OnMouseDown()
	{
		if (RunnerHero.controlScheme != ControlScheme.SmartphoneAccelerometer)
		{
			if (this.moveButton)
			{
				this.MoveCheck();
			}
		}
	}

	private void OnMouseUp()
	{
		if (RunnerHero.controlScheme == ControlScheme.SmartphoneAccelerometer)
		{
			if (NinjaGuiNewButtons.justSlashed)
			{
				return;
			}
			// A release within 0.2 s of holding counts as a tap; longer holds and just-finished
			// slashes do nothing.
			if (NinjaGuiNewButtons.holdTime < 0.2f)
			{
				RunnerHero.current.Slash(0);
				return;
			}
		}
		else
		{
			if (RunnerHero.controlScheme != ControlScheme.TapToWalk)
			{
				if (this.attackButton)
				{
					if (NinjaGuiNewButtons.justSlashed)
					{
						return;
					}
					if (NinjaGuiNewButtons.holdTime < 0.2f)
					{
						RunnerHero.current.SlashButton();
					}
				}
			}
			if (RunnerHero.controlScheme != ControlScheme.SmartphoneAccelerometer && this.moveButton)
			{
				this.MoveCheck();
			}
		}
	}

	private void MoveCheck()
	{
		if (!this.moveButton)
		{
			return;
		}
		if (RunnerHero.DebugMode)
		{
			Debug.Log("pressed1" + Time.time);
		}
		// Holds longer than moveTimeLimit are not lane taps; exactly 0.1 s still passes.
		if (NinjaGuiNewButtons.holdTime > NinjaGuiNewButtons.moveTimeLimit)
		{
			return;
		}
		if (RunnerHero.DebugMode)
		{
			Debug.Log("pressed1x" + Time.time);
		}
		if (!RunnerHero.current.allowButtonMove)
		{
			return;
		}
		if (RunnerHero.DebugMode)
		{
			Debug.Log("pressed2" + Time.time);
		}
		// Any index other than 0, 1 or 2 makes no move.
		switch (this.buttonParameter)
		{
		case 0:
			RunnerHero.current.MoveLeft();
			break;
		case 1:
			RunnerHero.current.MoveMiddle();
			break;
		case 2:
			RunnerHero.current.MoveRight();
			break;
		default:
			return;
		}
	}

	public static float holdTime = 0f;

	public static bool swiped = false;

	public static bool justSlashed = false;

	public bool moveButton;

	public bool attackButton;

	public int buttonParameter;

	public static NinjaGuiNewButtons[] button = new NinjaGuiNewButtons[3];

	public const float moveTimeLimit = 0.1f;
}
