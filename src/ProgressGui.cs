/*
 * Progress bar wrapper whose UpdateBar writes a fraction to the slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressGui : MonoBehaviour
{
	public void UpdateBar(float scale)
	{
		// NaN leaves the bar unchanged; values above 1 are capped at 1, but values below 0 are not
		// changed here.
		if (float.IsNaN(scale))
		{
			return;
		}
		if (scale > 1f)
		{
			scale = 1f;
		}
		this.thisSlider.value = scale;
	}

	public Text headerText;

	public Text secondaryText;

	public ParticleSystem particleProgress;

	public ParticleSystem endProgress;

	public bool dontUpdateSecondary;

	public Transform barMesh;

	public Slider thisSlider;
}
