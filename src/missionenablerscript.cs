using UnityEngine;

/// <summary>
/// Mission marker: the player's car entering its trigger offers the mission at MissionIndex.
/// </summary>
public class missionenablerscript : MonoBehaviour {
	public int MissionIndex;
	public int CoinsToCollectAfterCompletion;

	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag ("PlayerColider")) {
			GameplayManager.Instance.LastMissionGameObject = gameObject;
			GameplayManager.Instance.MissionStartScreen.SetActive (true);
		}
	}

	public void DisableAndReEnableWithDelay ()
	{
		// The car is put back inside the trigger, so the marker stays off for a while.
		gameObject.SetActive (false);
		Invoke ("ReEnable", 5f);
	}

	void ReEnable ()
	{
		gameObject.SetActive (true);
	}
}
