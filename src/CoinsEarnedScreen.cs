using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Message screen of the driving scene.
/// </summary>
public class CoinsEarnedScreen : MonoBehaviour {
	public Text MessageText;

	public void SetMessage (string message)
	{
		MessageText.text = message;
	}
}
