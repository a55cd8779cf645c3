using UnityEngine;

/// <summary>
/// Tilts the HUD cameras with the player's sideways offset, slope and lean, and mirrors them in
/// backward scenes.
/// </summary>
public class CameraRunner3DSystem : MonoBehaviour
{
	private bool switchShake;
	private float currentElevation;
	public Camera hudCamera;
	public GameObject hudCameraLower;
	private Quaternion outerPivotAngle;
	public Transform outerPivot;
	private float rotX = 8.3f;
	private float backwardInfluence = 1f;

	public CameraRunner3DSystem()
	{
	}

	public void SwitchShake()
	{
	}

	/// <summary>
	/// num1 is a fixed scale of 1 on the yaw from the player's offset.
	/// </summary>
	private void Update()
	{
		float num1 = 1f;
		Vector3 euler = Vector3.zero;
		euler.x = this.rotX;
		// SwitchShake is empty, so switchShake is never set and rotX eases back to 8.3.
		if (this.switchShake)
		{
			if ((double) euler.x > 7.80000019073486)
				euler.x = (float) ((double) euler.x - (double) Time.deltaTime * 15.0);
			else
				this.switchShake = false;
		}
		else if ((double) euler.x < 7.80000019073486)
			euler.x = (float) ((double) euler.x + (double) Time.deltaTime * 6.0);
		else if ((double) euler.x < 8.3000001907348633)
			euler.x = (float) ((double) euler.x + (double) Time.deltaTime * 3.0);
		else
			euler.x = 8.3f;
		this.rotX = euler.x;
		// Elevation follows the hero slowly and stays within plus or minus 0.1.
		this.currentElevation = Mathf.Lerp(this.currentElevation, RunnerHero.current.elevationRotation, Time.deltaTime * 1f);
		if ((double) this.currentElevation > 0.100000001490116)
			this.currentElevation = 0.1f;
		if ((double) this.currentElevation < -0.100000001490116)
			this.currentElevation = (float) (0.100000001490116 * -1.0);
		euler.y = RunnerHero.current.playerModel.transform.localPosition.x * num1;
		euler.z = (float) ((double) RunnerHero.current.playerModel.transform.localPosition.x * 0.5);
		euler.z = (float) ((double) euler.z + (double) RunnerHero.current.tiltRotation * 1.0);
		float num2 = 3f;
		// backwardInfluence slides between 1 and -1, so camera offsets reverse smoothly when the
		// run turns round.
		if (RunnerHero.current.BackwardScene())
			this.backwardInfluence = Mathf.Lerp(this.backwardInfluence, -1f, Time.deltaTime * num2);
		else
			this.backwardInfluence = Mathf.Lerp(this.backwardInfluence, 1f, Time.deltaTime * num2);
		euler.x = (float) ((double) euler.x + (double) this.currentElevation * (double) this.backwardInfluence * 5.0);
		if (RunnerHero.current.BackwardScene())
			euler.y = -euler.y;
		Vector3 eulerAngles1 = euler;
		// The HUD cameras never roll; the lower one turns half as far.
		eulerAngles1.z = 0.0f;
		this.hudCamera.transform.localRotation = Quaternion.Lerp(this.hudCamera.transform.localRotation, Quaternion.Euler(eulerAngles1), Time.deltaTime * 15f);
		eulerAngles1.y *= 0.5f;
		this.hudCameraLower.transform.localRotation = Quaternion.Lerp(this.hudCameraLower.transform.localRotation, Quaternion.Euler(eulerAngles1), Time.deltaTime * 15f);
		if (RunnerHero.current.BackwardScene())
			euler.x = -euler.x;
		// This pitch is worked out but not applied to any transform.
		euler.x = (float) ((double) euler.x + (double) this.currentElevation * 35.0 * (double) this.backwardInfluence);
		Vector3 vector3_1 = this.transform.localPosition;
		float num3 = 0.8f;
		vector3_1.x = RunnerHero.current.playerModel.transform.localPosition.x * num3 * this.backwardInfluence;
		this.transform.localPosition = vector3_1;
		if (!RunnerHero.current.IsFogBoss())
			return;
		// Fog boss scenes halve the sideways follow, from 0.8 to 0.4 of the player offset.
		vector3_1.x = (float) ((double) RunnerHero.current.playerModel.transform.localPosition.x * 0.400000005960464 * (double) this.backwardInfluence);
		this.transform.localPosition = vector3_1;
	}
}
