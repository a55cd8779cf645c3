/*
 * Steers a runner camera rig each frame from the hero singleton. Pitch eases back toward 8.3
 * degrees, and the smoothed hero elevation adds tilt on top of it. The hero's sideways position
 * sets yaw, roll and the rig's x offset. Two HUD cameras get the same angles without roll, and the
 * lower one uses half the yaw. backwardInfluence eases between 1 and -1 to mirror these effects in
 * backward scenes.
 */
using UnityEngine;

public class CameraRunner3DSystem : MonoBehaviour
{
	private bool switchShake;
	/// <summary>
	/// Smoothed hero elevation, kept within plus or minus 0.1.
	/// </summary>
	private float currentElevation;
	public Camera hudCamera;
	public GameObject hudCameraLower;
	private Quaternion outerPivotAngle;
	public Transform outerPivot;
	/// <summary>
	/// Current pitch in degrees; 8.3 is the resting value that Update settles on.
	/// </summary>
	private float rotX = 8.3f;
	private float backwardInfluence = 1f;

	public CameraRunner3DSystem()
	{
	}

	public void SwitchShake()
	{
	}

	/// <summary>
	/// yawScale is a fixed scale of 1 on the yaw from the player's offset.
	/// </summary>
	private void Update()
	{
		float yawScale = 1f;
		Vector3 euler = Vector3.zero;
		euler.x = this.rotX;
		if (this.switchShake)
		{
			// While shaking, pitch drops at 15 degrees per second until it reaches 7.8; otherwise
			// it climbs quickly below 7.8, then more slowly, and snaps to 8.3.
			if (euler.x > 7.8f)
				euler.x = euler.x - Time.deltaTime * 15f;
			else
				this.switchShake = false;
		}
		else if (euler.x < 7.8f)
			euler.x = euler.x + Time.deltaTime * 6f;
		else if (euler.x < 8.3f)
			euler.x = euler.x + Time.deltaTime * 3f;
		else
			euler.x = 8.3f;
		this.rotX = euler.x;
		// A lerp factor of one times the frame time gives a slow follow, and the result is clamped
		// right after.
		this.currentElevation = Mathf.Lerp(this.currentElevation, RunnerHero.current.elevationRotation, Time.deltaTime * 1f);
		if (this.currentElevation > 0.1f)
			this.currentElevation = 0.1f;
		if (this.currentElevation < -0.1f)
			this.currentElevation = -0.1f;
		euler.y = RunnerHero.current.playerModel.transform.localPosition.x * yawScale;
		// Roll is half the hero's local x plus its tilt, so x of 2 with no tilt rolls 1 degree.
		euler.z = RunnerHero.current.playerModel.transform.localPosition.x * 0.5f;
		euler.z = euler.z + RunnerHero.current.tiltRotation * 1f;
		float backwardEaseRate = 3f;
		if (RunnerHero.current.BackwardScene())
			this.backwardInfluence = Mathf.Lerp(this.backwardInfluence, -1f, Time.deltaTime * backwardEaseRate);
		else
			this.backwardInfluence = Mathf.Lerp(this.backwardInfluence, 1f, Time.deltaTime * backwardEaseRate);
		// At most 0.1 elevation adds 0.5 degrees of pitch, reversed while backwardInfluence is
		// negative.
		euler.x = euler.x + this.currentElevation * this.backwardInfluence * 5f;
		if (RunnerHero.current.BackwardScene())
			euler.y = -euler.y;
		Vector3 hudEuler = euler;
		// The HUD cameras skip the roll, and the lower one then takes half the yaw.
		hudEuler.z = 0.0f;
		this.hudCamera.transform.localRotation = Quaternion.Lerp(this.hudCamera.transform.localRotation, Quaternion.Euler(hudEuler), Time.deltaTime * 15f);
		hudEuler.y *= 0.5f;
		this.hudCameraLower.transform.localRotation = Quaternion.Lerp(this.hudCameraLower.transform.localRotation, Quaternion.Euler(hudEuler), Time.deltaTime * 15f);
		if (RunnerHero.current.BackwardScene())
			euler.x = -euler.x;
		euler.x = euler.x + this.currentElevation * 35f * this.backwardInfluence;
		Vector3 localPosition = this.transform.localPosition;
		float sideFollow = 0.8f;
		// The rig follows 80 percent of the hero's sideways offset, mirrored by backwardInfluence;
		// in fog boss levels it is rewritten to 40 percent.
		localPosition.x = RunnerHero.current.playerModel.transform.localPosition.x * sideFollow * this.backwardInfluence;
		this.transform.localPosition = localPosition;
		if (!RunnerHero.current.IsFogBoss())
			return;
		localPosition.x = RunnerHero.current.playerModel.transform.localPosition.x * 0.4f * this.backwardInfluence;
		this.transform.localPosition = localPosition;
	}
}
