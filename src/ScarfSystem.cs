using UnityEngine;

/// <summary>
/// A trailing chain of joints, such as a scarf or a shuriken trail. The first joint moves with its
/// owner; each following joint lags behind the one before it, at its rest distance, and eases back
/// to its rest place. Restart puts the chain back in its rest pose, so a reused owner does not drag
/// the chain over from where it was.
/// </summary>
public class ScarfSystem : MonoBehaviour
{
	public Transform[] joints;
	public float stiffness = 10f;

	private Vector3[] restOffsets;
	private float[] restLengths;
	private Vector3[] positions;

	private void Awake()
	{
		// Each joint's rest place is kept in the frame of the joint before it.
		restOffsets = new Vector3[joints.Length];
		restLengths = new float[joints.Length];
		positions = new Vector3[joints.Length];
		for (int i = 1; i < joints.Length; i++)
		{
			restOffsets[i] = joints[i - 1].InverseTransformPoint(joints[i].position);
			restLengths[i] = Vector3.Distance(joints[i - 1].position, joints[i].position);
		}
	}

	/// <summary>
	/// A trail switched back on starts fresh at its owner.
	/// </summary>
	private void OnEnable()
	{
		Restart();
	}

	public void Restart()
	{
		for (int i = 1; i < joints.Length; i++)
		{
			joints[i].position = joints[i - 1].TransformPoint(restOffsets[i]);
			positions[i] = joints[i].position;
		}
	}

	private void LateUpdate()
	{
		// The joints start from where they were last frame, not where their parents carried them.
		for (int i = 1; i < joints.Length; i++)
		{
			Vector3 previous = joints[i - 1].position;
			Vector3 position = Vector3.Lerp(positions[i], joints[i - 1].TransformPoint(restOffsets[i]), Time.deltaTime * stiffness);
			positions[i] = previous + (position - previous).normalized * restLengths[i];
			joints[i].position = positions[i];
		}
	}
}
