using UnityEngine;

/// <summary>
/// One driving environment; the player's car starts at its starting position.
/// </summary>
[System.Serializable]
public class Enviroment
{
	public Transform playerStartingPosition;
}
