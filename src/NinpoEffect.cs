using UnityEngine;

/// <summary>
/// A HUD banner (skill, boss or star mission). HudSystem fills its texts and turns it off and on to
/// play it; the banner turns itself off after duration seconds, which is what HudSystem waits for
/// before paying out queued bonus score.
/// </summary>
public class NinpoEffect : MonoBehaviour
{
	public TextMesh mainText;
	public TextMesh secondaryText;
	public float duration = 2f;

	private float timeLeft;

	private void OnEnable()
	{
		timeLeft = duration;
	}

	private void Update()
	{
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0f)
			gameObject.SetActive(false);
	}
}
