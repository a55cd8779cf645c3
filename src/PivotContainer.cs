using System.Collections.Generic;
using UnityEngine;

public class PivotContainer : MonoBehaviour
{
	/// <summary>
	/// Builds "OnrailPivot" plus a three-digit index and keeps any suffix from the first dot. For
	/// example, ("Pivot.L", 7) gives "OnrailPivot007.L". A dot at index 0 keeps no suffix.
	/// </summary>
	private string ChangeNumber(string name, int i)
	{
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
		Transform[] componentsInChildren = base.transform.GetComponentsInChildren<Transform>();
		List<Transform> list = new List<Transform>();
		foreach (Transform transform in componentsInChildren)
		{
			if (transform != base.transform)
			{
				list.Add(transform);
			}
		}
		if (list.Count == 0)
		{
			return;
		}
		int i = 0;
		Vector3 position = base.transform.position;
		Transform transform2 = null;
		float num = 100000f;
		List<Transform> list2 = new List<Transform>();
		int j = 0;
		// Selection sort by distance from the container's own position. Each full pass moves the
		// nearest remaining child to list2, then sets j to -1 so the increment restarts at 0.
		while (j < list.Count)
		{
			float num2 = Vector3.Distance(position, list[j].position);
			if (num2 < num)
			{
				num = num2;
				transform2 = list[j];
			}
			if (RunnerHero.DebugMode)
			{
				Debug.Log("X:" + j + " count:" + list.Count);
			}
			if (j + 1 >= list.Count)
			{
				if (RunnerHero.DebugMode)
				{
					Debug.Log("Hell");
				}
				list2.Add(transform2);
				list.Remove(transform2);
				transform2 = null;
				num = 100000f;
				j = -1;
			}
			else if (list.Count == 0)
			{
				break;
			}
			j++;
		}
		this.pivots.Clear();
		if (RunnerHero.DebugMode)
		{
			Debug.Log(list.Count);
		}
		// Names are numbered in sorted order, so each index in pivots matches the number in its
		// name.
		foreach (Transform transform3 in list2)
		{
			transform3.name = this.ChangeNumber(transform3.transform.name, i);
			this.pivots.Add(transform3);
			i++;
		}
	}

	public List<Transform> pivots;
}
