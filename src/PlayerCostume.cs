/*
 * Costume component on the hero model. It exposes passive skill flags and their display text,
 * writes shader floats for short blinks and the buff glow, and sets animator bools from the skill
 * flags on Awake. Its StateTo methods set both a local model state and the hero's platform state,
 * so the matching StateXToNone call ends only the move that started it. StateCancel opens a 0.2 s
 * window in which StateToNone is ignored.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerCostume : MonoBehaviour
{
	public bool CanDoubleJump()
	{
		return this.DoubleJump;
	}

	public bool CanSpinAttack()
	{
		return this.SpinAttack;
	}

	public bool CanDoubleSlide()
	{
		return this.DoubleSlide;
	}

	public bool CanInstantLane()
	{
		return this.InstantLane;
	}

	public bool CanNoShuriken()
	{
		return this.NoShuriken;
	}

	public bool CanDoubleRubies()
	{
		return this.DoubleRubies;
	}

	public bool CanMoreSakura()
	{
		return this.MoreSakura;
	}

	public bool CanMoreBuff()
	{
		return this.MoreBuff;
	}

	public bool CanEasyMode()
	{
		return this.EasyMode;
	}

	public bool CanHardMode()
	{
		return this.HardMode;
	}

	public string GetActiveSkill()
	{
		// Four skills get display names, with RunStep shown as "Dash Attack"; any other skill
		// shows its enum name.
		switch (this.activeSkill)
		{
		case BuffSkills.BulletTime:
			return "Bullet Time";
		case BuffSkills.BackStep:
			return "Back Step";
		case BuffSkills.RunStep:
			return "Dash Attack";
		case BuffSkills.SlashAll:
			return "Slash All";
		default:
			return this.activeSkill.ToString();
		}
	}

	public string GetPassiveSkill()
	{
		// Names are joined with no separator, so DoubleJump plus SpinAttack gives "Double JumpSpin
		// Attack"; no flags gives "No Special Move".
		string text = string.Empty;
		if (this.DoubleJump)
		{
			text += "Double Jump";
		}
		if (this.SpinAttack)
		{
			text += "Spin Attack";
		}
		if (this.DoubleSlide)
		{
			text += "Double Slide";
		}
		if (this.InstantLane)
		{
			text += "Instant Lane";
		}
		if (this.NoShuriken)
		{
			text += "No Shuriken";
		}
		if (this.DoubleRubies)
		{
			text += "Double Rubies";
		}
		if (this.MoreSakura)
		{
			text += "More Sakura";
		}
		if (this.MoreBuff)
		{
			text += "More Buff";
		}
		if (this.EasyMode)
		{
			text += "Easy Mode";
		}
		if (this.HardMode)
		{
			text += "Hard Mode";
		}
		if (text == string.Empty)
		{
			text = "No Special Move";
		}
		return text;
	}

	private IEnumerator CoroutineDamageBlink(string propertyName, float value, float blinkLength)
	{
		// Writes the value to every material, waits, then sets the property back to 0 rather than
		// to the value it had before.
		foreach (Material material in this.modelObject.materials)
		{
			material.SetFloat(propertyName, value);
		}
		yield return new WaitForSeconds(blinkLength);
		foreach (Material material in this.modelObject.materials)
		{
			material.SetFloat(propertyName, 0f);
		}
		yield break;
	}

	public void CollectBlink()
	{
		// A brief -3 on _Collect, held for 0.1 s.
		base.StartCoroutine(this.CoroutineDamageBlink("_Collect", -3f, 0.1f));
	}

	public void DamageBlink()
	{
		// Update also writes _BuffTime each frame while the hero is dying or buffed, which can
		// override this 0.4 s blink.
		base.StartCoroutine(this.CoroutineDamageBlink("_BuffTime", 1f, 0.4f));
	}

	private Material[] getOriginalMaterials()
	{
		Material[] array = new Material[this.modelObject.materials.Length];
		for (int i = 0; i < this.modelObject.materials.Length; i++)
		{
			array[i] = this.modelObject.materials[i];
		}
		return array;
	}

	private void Awake()
	{
		if (RunnerHero.current == null)
		{
			// Without a current hero the component disables itself, so Update and the other
			// per-frame callbacks never run.
			base.enabled = false;
			return;
		}
		try
		{
		}
		catch (IndexOutOfRangeException)
		{
		}
		// Animator bools are set once here, so changing a flag after Awake does not reach the
		// animator.
		if (this.CanDoubleJump())
		{
			this.animator.SetBool("Double Jump", true);
		}
		if (this.CanDoubleSlide())
		{
			this.animator.SetBool("Double Slide", true);
		}
	}

	private bool UseBuffMaterial()
	{
		// The glow needs both a timed buff and a used skill.
		return RunnerHero.current.currentBuff.isTime && RunnerHero.current.isSkillUsed();
	}

	private void Update()
	{
		if (RunnerHero.current.isDying)
		{
			foreach (Material material in this.modelObject.materials)
			{
				material.SetFloat("_BuffTime", 0f);
			}
			return;
		}
		// While buffed, the remaining buff use is written as glow strength every frame and
		// hasChanged is set.
		if (this.UseBuffMaterial())
		{
			foreach (Material material in this.modelObject.materials)
			{
				material.SetFloat("_BuffTime", RunnerHero.current.currentBuff.useLeft);
			}
			this.hasChanged = true;
			return;
		}
		// hasChanged makes the reset to 0 happen once after the buff ends, not every frame.
		if (this.hasChanged)
		{
			foreach (Material material in this.modelObject.materials)
			{
				material.SetFloat("_BuffTime", 0f);
			}
			this.hasChanged = false;
		}
	}

	private void IKLookAt(Vector3 position)
	{
		this.lookAtWeight = 3f;
		// Sets the look-at weight and aims the animator's look-at at the given position.
		this.animator.SetLookAtWeight(this.lookAtWeight, 0.3f, 1f, 1f, 0.5f);
		this.animator.SetLookAtPosition(position);
	}

	private void OnAnimatorIK(int layerIndex)
	{
		if (RunnerHero.current.isDying || RunnerHero.current.hudSystem.tutorial)
		{
			// The shadow is hidden while dying or in the tutorial; nothing here shows it again.
			if (this.shadowObject != null && this.shadowObject.gameObject.activeSelf)
			{
				this.shadowObject.gameObject.SetActive(false);
			}
		}
	}

	public void StateToDoubleJump()
	{
		// Double jump maps to the hero's plain Jump state, and only the local state tells the two
		// apart.
		this.currentState = PlayerCostume.ModelPlatformState.DoubleJump;
		RunnerHero.current.platformState = PlatformState.Jump;
	}

	public void StateToJump()
	{
		this.currentState = PlayerCostume.ModelPlatformState.Jump;
		RunnerHero.current.platformState = PlatformState.Jump;
	}

	public void StateToDoubleSlide()
	{
		this.currentState = PlayerCostume.ModelPlatformState.DoubleSlide;
		RunnerHero.current.platformState = PlatformState.Slide;
	}

	public void StateToSlide()
	{
		this.currentState = PlayerCostume.ModelPlatformState.Slide;
		RunnerHero.current.platformState = PlatformState.Slide;
	}

	public void StateDoubleJumpToNone()
	{
		// Example: after StateToDoubleJump, StateJumpToNone does nothing and only
		// StateDoubleJumpToNone ends the move.
		if (this.currentState == PlayerCostume.ModelPlatformState.DoubleJump)
		{
			this.StateToNone();
		}
	}

	public void StateJumpToNone()
	{
		if (this.currentState == PlayerCostume.ModelPlatformState.Jump)
		{
			this.StateToNone();
		}
	}

	public void StateDoubleSlideToNone()
	{
		if (this.currentState == PlayerCostume.ModelPlatformState.DoubleSlide)
		{
			this.StateToNone();
		}
	}

	public void StateSlideToNone()
	{
		if (this.currentState == PlayerCostume.ModelPlatformState.Slide)
		{
			this.StateToNone();
		}
	}

	public void StateToNone()
	{
		// Leaves currentState unchanged and does nothing within 0.2 s of StateCancel.
		if (Time.time > this.stateCancelTime)
		{
			RunnerHero.current.StateToNone();
		}
	}

	public void ShowDustSmallLocomotion()
	{
		// Shakes the camera lightly and shows small dust.
		RunnerHero.current.QuakeWeak();
		RunnerHero.current.ShowDustSmallLocomotion();
	}

	public void StateCancel()
	{
		this.stateCancelTime = Time.time + 0.2f;
	}

	public bool hasScarf = true;

	public Transform characterUpperBody;

	public Transform leftHand;

	public Transform rightHand;

	public Transform scarfParent;

	public Transform shurikenSpawn;

	public Transform shadowObject;

	public SkinnedMeshRenderer modelObject;

	public Animator animator;

	public Material damageMaterial;

	public PlayerSoundLibrary soundLibrary;

	public bool DoubleJump;

	public bool SpinAttack;

	public bool DoubleSlide;

	public bool InstantLane;

	public bool NoShuriken;

	public bool DoubleRubies;

	public bool MoreSakura;

	public bool MoreBuff;

	public bool EasyMode;

	public bool HardMode;

	public bool specialEndscreen;

	public BuffSkills activeSkill = BuffSkills.BulletTime;

	[HideInInspector]
	private float lookAtWeight;

	private bool hasChanged;

	private Vector3 lookAtPosition = Vector3.zero;

	private PlayerCostume.ModelPlatformState currentState;

	private float stateCancelTime;

	/// <summary>
	/// DoubleSlide follows Slide, so its value is 6.
	/// </summary>
	private enum ModelPlatformState
	{
		None,
		Jump,
		DoubleJump = 2,
		Slide = 5,
		DoubleSlide
	}
}
