using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mission countdown on GameplayManager's object: shows the whole seconds left in its timertext
/// and fails the level when it reaches zero.
/// </summary>
public class Timer : MonoBehaviour {
	float timeLeft;
	bool running;

	public void StartTimer (float seconds)
	{
		timeLeft = seconds;
		running = true;
	}

	public void StopTimer ()
	{
		running = false;
	}

	public void ResetTimer ()
	{
		timeLeft = 0;
	}

	void Update ()
	{
		if (!running) {
			return;
		}
		timeLeft -= Time.deltaTime;
		if (timeLeft <= 0) {
			timeLeft = 0;
			StopTimer ();
			GetComponent<GameplayManager> ().LevelFailed ();
		}
		GetComponent<GameplayManager> ().timertext.GetComponent<Text> ().text = ((int)timeLeft).ToString ();
	}
}
