using UnityEngine;

/// <summary>
/// The danger icon over one lane of the HUD grid. HudSystem shows and hides it, turns it to the
/// camera and eases its sprite back to the centre.
/// </summary>
public class GridAlert : MonoBehaviour
{
	public SpriteRenderer sprite;
}
