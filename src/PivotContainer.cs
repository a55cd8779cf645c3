/*
 * Gathers every transform beneath the container, orders them nearest-first from the container's
 * position, renames each with its rank and stores them in pivots.
 */
using System.Collections.Generic;
using UnityEngine;

public class PivotContainer : MonoBehaviour
{
	private string ChangeNumber(string name, int i)
	{
		// Example: "Pivot.L" with i = 7 gives "OnrailPivot007.L"; a name with no dot, or a dot at
		// index 0, gives "OnrailPivot007".
		int dotIndex = name.IndexOf('.');
		string result = "OnrailPivot" + i.ToString("D3");
		if (dotIndex > 0)
		{
			result += name.Substring(dotIndex);
		}
		return result;
	}

	public void Recalculate()
	{
		// GetComponentsInChildren is recursive and includes the container itself, so grandchildren
		// are collected too and the container is filtered out below.
		Transform[] componentsInChildren = base.transform.GetComponentsInChildren<Transform>();
		List<Transform> children = new List<Transform>();
		foreach (Transform child in componentsInChildren)
		{
			if (child != base.transform)
			{
				children.Add(child);
			}
		}
		if (children.Count == 0)
		{
			// With no descendants, pivots keeps its previous contents because Clear is never
			// reached.
			return;
		}
		int i = 0;
		Vector3 position = base.transform.position;
		Transform nearest = null;
		float nearestDistance = 100000f;
		List<Transform> sorted = new List<Transform>();
		int j = 0;
		// Selection sort by distance from the container's own position. Each full pass moves the
		// nearest remaining child to sorted, then sets j to -1 so the increment restarts at 0.
		while (j < children.Count)
		{
			float distance = Vector3.Distance(position, children[j].position);
			// The strict comparison keeps the earlier child when two are equally distant.
			if (distance < nearestDistance)
			{
				nearestDistance = distance;
				nearest = children[j];
			}
			if (RunnerHero.DebugMode)
			{
				Debug.Log("X:" + j + " count:" + children.Count);
			}
			if (j + 1 >= children.Count)
			{
				if (RunnerHero.DebugMode)
				{
					Debug.Log("Hell");
				}
				sorted.Add(nearest);
				children.Remove(nearest);
				nearest = null;
				nearestDistance = 100000f;
				j = -1;
			}
			else if (children.Count == 0)
			{
				break;
			}
			j++;
		}
		this.pivots.Clear();
		if (RunnerHero.DebugMode)
		{
			Debug.Log(children.Count);
		}
		foreach (Transform pivot in sorted)
		{
			// The nearest pivot gets 000; past 999 the number simply grows to four digits.
			pivot.name = this.ChangeNumber(pivot.transform.name, i);
			this.pivots.Add(pivot);
			i++;
		}
	}

	public List<Transform> pivots;
}
