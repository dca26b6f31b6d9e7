using UnityEngine;

/// <summary>
/// Colour panel; targetVehicle is the car whose colour it shows.
/// </summary>
public class VehicleColorSelection : MonoBehaviour {
	public GameObject targetVehicle;

	public void SetTargetVehicle (GameObject vehicle)
	{
		targetVehicle = vehicle;
	}
}
