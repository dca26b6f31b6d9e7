using UnityEngine;

/// <summary>
/// Buttons inside the car; playMusic plays the car's music from its AudioSource.
/// </summary>
public class CarInternalButtonHandler : MonoBehaviour {

	public void playMusic ()
	{
		GetComponent<AudioSource> ().Play ();
	}
}
