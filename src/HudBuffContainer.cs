using UnityEngine;

/// <summary>
/// The HUD's row of buff icons, one per buff, each with an optional text. Only the icon of the
/// active buff is shown.
/// </summary>
public class HudBuffContainer : MonoBehaviour
{
	[System.Serializable]
	public class BuffIcon
	{
		public BuffSkills skill;
		public GameObject icon;
		public TextMesh text;
	}

	public BuffIcon[] buffIcons;

	private BuffIcon activeBuff;

	/// <summary>
	/// Shows the icon of the given buff and hides the others. A buff without an icon leaves none
	/// active.
	/// </summary>
	public void ChangeBuff(BuffSkills skill)
	{
		activeBuff = null;
		foreach (BuffIcon buffIcon in buffIcons)
		{
			buffIcon.icon.SetActive(buffIcon.skill == skill);
			if (buffIcon.skill == skill)
				activeBuff = buffIcon;
		}
	}

	public bool HasBuff()
	{
		return activeBuff != null;
	}

	public void RemoveBuff()
	{
		activeBuff.icon.SetActive(false);
		activeBuff = null;
	}

	public bool HasText()
	{
		return activeBuff.text != null;
	}

	public void SetText(string text)
	{
		activeBuff.text.text = text;
	}
}
