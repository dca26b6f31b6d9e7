/*
 * Trigger on a parked garage car: the Player-tagged object entering selects the parent car and
 * opens its panel, and leaving closes the panels.
 */
using UnityEngine;

public class GarageVehicle : MonoBehaviour {

	void OnTriggerEnter (Collider other)
	{
		if (other.tag.Equals("Player")) {
			GarageController.Instance.SetAboutToSelectVehicle (gameObject.transform.parent.gameObject);
			GarageController.Instance.ShowVehicleSelPanel ();
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.tag.Equals("Player")) {
			GarageController.Instance.SetAboutToSelectVehicle (null);
			GarageController.Instance.DeavtiveAllPanels ();
			GarageController.Instance.EnableGarage ();
		}
	}
}
