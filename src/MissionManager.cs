using UnityEngine;

/// <summary>
/// Holds one mission's checkpoints, start point, obstacles and time limit.
/// </summary>
public class MissionManager : MonoBehaviour {

	public  GameObject[] gos;
	public GameObject MissionStartingposition, MissionsObstacles,Checkpointscene;
	public float maxtime;
	// Use this for initialization
	void Start () {
		
	}

	public void ResetCheckpoints () {
		// The first checkpoint stays active and the rest are hidden so the route restarts; gos
		// must not be empty.
		gos[0].SetActive(true);
		for (int i = 1; i < gos.Length; i++) {
			gos [i].SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
