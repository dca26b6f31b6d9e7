/*
 * Copies the seven spec strings of a GarageVehicleProps into seven Text labels, each of which must
 * be assigned; Scenes.MainMenu assigns them all by reflection.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a car's specs in the main menu.
/// </summary>
public class CarSpecsDisplay : MonoBehaviour {
	public Text Transmission, EngineType, DriveConfiguration, TopSpeed, HorsePower, Acceleration, Torque;

	public void UpdateCarSpecsDisplay (GarageVehicleProps props)
	{
		Transmission.text = props.Transmission;
		EngineType.text = props.EngineType;
		DriveConfiguration.text = props.DriveConfiguration;
		TopSpeed.text = props.TopSpeed;
		HorsePower.text = props.HorsePower;
		Acceleration.text = props.Acceleration;
		Torque.text = props.Torque;
	}
}
