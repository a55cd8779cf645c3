using UnityEngine;

/// <summary>
/// Scene changes from the menus, by build index.
/// </summary>
public static class LoadingScreen {

	public static void LoadScene(int scene){
		Application.LoadLevel(scene);
	}
}
