using UnityEngine;

/// <summary>
/// Shows the driving scene's level-failed and level-completed screens.
/// </summary>
public class GameplayScreensHandler : MonoBehaviour {
	public GameObject LevelFailedScreen;
	public GameObject LevelCompletedScreen;

	public void LevelDidFailedNonStatic ()
	{
		LevelFailedScreen.SetActive (true);
	}

	public void LevelDidCompletedNonStatic ()
	{
		LevelCompletedScreen.SetActive (true);
	}
}
