/*
 * Main menu buttons: toggle the settings dialog, pass purchases and ads to AdInitializer, open a
 * store page, and start play through the loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour 
{	
	public GameObject settingsDialog;

	public void OpenSettingsDialog ()
	{
		settingsDialog.SetActive(true);
	}

	public void CloseSettingsDialog ()
	{
		settingsDialog.SetActive(false);
	}

	public void PurchaseCoinOne ()
	{
		AdInitializer.PurchaseCoinsOne();
	}

	public void MoreAppsButtonPressed ()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
		
	public void Play()
	{	
		AdInitializer.ShowStartButtonPressAdd();
		// The gameplay scene name is stored before the loading scene loads.
		PlayerPrefs.SetString("MASHSceneToLoadName", "Gameplay");
		UnityEngine.SceneManagement.SceneManager.LoadScene("MASHInGameLoading");
	}

}
