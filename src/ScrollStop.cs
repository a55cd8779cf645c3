/*
 * Caches a scrollbar's step count on Start and reads its value every frame into a local.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollStop : MonoBehaviour {
    private float value;
    public Scrollbar scrollbar;
    private float[] values;
    private int steps;

	void Start () {
        steps = scrollbar.numberOfSteps;
	}

    void Update()
    {
        float value = scrollbar.value;
    }

}
