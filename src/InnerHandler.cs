using UnityEngine;

/// <summary>
/// Keeps the interior camera and canvas off when the scene starts.
/// </summary>
public class InnerHandler : MonoBehaviour {
	public GameObject InnerCamera;
	public GameObject InnerCanvas;
	// Use this for initialization
	void Start () {
		InnerCamera.SetActive (false);
		InnerCanvas.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
