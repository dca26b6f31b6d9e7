using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes through the loading scene: LoadLevel stores the scene's name and opens
/// MASHInGameLoading, where this script loads the stored scene when it starts.
/// </summary>
public class MASHApplication : MonoBehaviour {

	public static void LoadLevel (string sceneName)
	{
		PlayerPrefs.SetString ("MASHSceneToLoadName", sceneName);
		SceneManager.LoadScene ("MASHInGameLoading");
	}

	void Start ()
	{
		SceneManager.LoadScene (PlayerPrefs.GetString ("MASHSceneToLoadName"));
	}
}
