/*
 * On start, moves this object's parent under the current hero at its origin, copying only the
 * hero's yaw, then activates it.
 */
using UnityEngine;

public class ParentToPlayer : MonoBehaviour
{
	private void Start()
	{
		base.transform.parent.parent = RunnerHero.current.transform;
		base.transform.parent.localPosition = Vector3.zero;
		base.transform.parent.rotation = Quaternion.Euler(0f, RunnerHero.current.transform.rotation.eulerAngles.y, 0f);
		base.transform.parent.gameObject.SetActive(true);
	}
}
