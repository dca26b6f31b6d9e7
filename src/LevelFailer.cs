/*
 * Reports a failure when a trigger or collision involves an object tagged tagToCompare, by sending
 * "LevelFailed" to the GameplayManager's object.
 */
using UnityEngine;

public class LevelFailer : MonoBehaviour {

	public GameObject gameManager;
	public string tagToCompare = "PlayerColider";
	// Use this for initialization
	void Start () {
		if (!gameManager)
			gameManager = FindObjectOfType<GameplayManager> ().gameObject;
	}
	
	void OnTriggerEnter (Collider other)
	{
		
		Debug.Log ("collllll: " + other.tag);
		if (other.CompareTag(tagToCompare)) {
			// SendMessage calls the method by name, and each qualifying contact calls it again.
			gameManager.SendMessage ("LevelFailed");
		}
	}
	void OnCollisionEnter(Collision other)
	{
		
		Debug.Log ("collllll: " + other.gameObject.tag);
		if (other.gameObject.CompareTag(tagToCompare)) {
			gameManager.SendMessage ("LevelFailed");
		}
	}
}
