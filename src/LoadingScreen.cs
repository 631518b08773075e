using UnityEngine;

/// <summary>
/// Loads a scene by name.
/// </summary>
public class LoadingScreen {
	public static void Load(string sceneName) {
		Application.LoadLevel(sceneName);
	}
}
