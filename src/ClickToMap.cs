/*
 * Declares a base item with an overridable Use, and a subclass whose Use marks the tutorial
 * skipped, sets the forced map tile and loads GotoScene.
 */
using UnityEngine;

public class UnlockableItem:MonoBehaviour
{
	public virtual void Use()
	{}
}

public class ClickToMap : UnlockableItem
{
	public int GotoScene;
	public override void Use ()
	{
		TutorialObject.tutorialSkip = true;
		TileCanvas.ForceMap = forceToTile;
		LoadingScreen.LoadScene(GotoScene);
	}


	private const float AllowOnSlider = 3f;

    /// <summary>
    /// Copied into TileCanvas.ForceMap on Use.
    /// </summary>
    public int forceToTile = -1;
}
