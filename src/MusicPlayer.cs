using UnityEngine;

public class MusicPlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	public void PlayMusicPressed () {
		// Throws if no CarInternalButtonHandler is in the scene.
		var _carInternalHandler = FindObjectOfType<CarInternalButtonHandler> ();
		_carInternalHandler.playMusic();
	}

	// Update is called once per frame
	void Update () {
		
	}
}
