using UnityEngine;
using UnityEngine.UI;

public class MusicSettings : MonoBehaviour {
	public Toggle Carsound;
	/// <summary>
	/// The effects sound toggle; FXMusicChanged stores its state under "fxmusic".
	/// </summary>
	public Toggle FXmusic;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void CarMusicChanged(){
		if (Carsound.isOn) {
			// GameplayManager reads this key at scene start; 1 means audio on.
			PlayerPrefs.SetInt ("carsound", 1);
			Debug.LogError ("Carmusicchangingandactive");
		} else {
			PlayerPrefs.SetInt ("carsound", 0);
		
		}

	}

	public void FXMusicChanged(){
		if (FXmusic.isOn) {
			PlayerPrefs.SetInt ("fxmusic", 1);
		} else {
			PlayerPrefs.SetInt ("fxmusic", 0);
		
		}

	}




}
