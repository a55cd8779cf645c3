/*
 * Component holding the sprite entries that MissionIcon searches by mission type.
 */
using UnityEngine;

public class MissionIconSet : MonoBehaviour {

    public MissionIconData[] icons;
}
