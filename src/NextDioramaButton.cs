/*
 * Forwards a button press to awardCamera.NewDiorama, passing this button's nextDiorama flag.
 */
using UnityEngine;

public class NextDioramaButton : MonoBehaviour {
    public AwardCamera awardCamera;
    public bool nextDiorama = true;

    public void DioramaPressed()
    {
        awardCamera.NewDiorama(nextDiorama);
    }
}
