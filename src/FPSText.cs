/*
 * Shows the frame rate on a TextMesh. Every updateInterval seconds it averages the per-frame
 * rates, taken as timeScale divided by frame time, and then resets the counters.
 */
using UnityEngine;

public class FPSText : MonoBehaviour
{
	public float updateInterval = 0.5f;
	public TextMesh textMesh;
	private float accum;
	private int frames;
	private float timeleft;

	private void Start()
	{
		this.timeleft = this.updateInterval;
	}

	private void Update()
	{
		this.timeleft -= Time.deltaTime;
		// A zero frame time adds nothing but is still counted as a frame, which lowers the
		// average.
		this.accum += Time.deltaTime > 0f ? Time.timeScale / Time.deltaTime : 0f;
		this.frames++;
		if (this.timeleft <= 0f)
		{
			string fpsText = ((int) (this.accum / this.frames)).ToString() + "FPS";
			this.timeleft = this.updateInterval;
			this.accum = 0.0f;
			this.frames = 0;
			if (!((Object) this.textMesh != (Object) null))
				return;
			this.textMesh.text = fpsText;
		}
	}
}
