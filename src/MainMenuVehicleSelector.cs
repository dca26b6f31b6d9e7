/*
 * Main menu car carousel where every car already sits in the scene. The current index is
 * PlayerPrefs Selected_Vehicle, and the selected car is moved to SelectedVehicleTransform and
 * becomes the target of the orbit camera and colour selection. Start records each car's original
 * pose so a car can be put back when the player switches away. Previous and next wrap around the
 * array. UpdateUI refreshes specs and lock state and remembers the last owned index, which
 * DoneSelectingVehicle writes back so a locked car is not left selected.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuVehicleSelector : MonoBehaviour 
{
	public GarageVehicleProps [] _vehicles;
	public Vector3[] OriginalPositions;
	public Vector3[] OriginalRotations;

	public OrbitCameraScript MainMenuOrbit;
	public Transform SelectedVehicleTransform;

	public Text Name;
	public Text TotalCoins;

	public VehicleColorSelection Selection;
	public CarSpecsDisplay Display;

	public Text PurchaseStatus;
	public Text Price;

	public GameObject LockedVehicleGO;
	public GameObject UnLockedVehicleGO;

	public int LastSelectedUnlockedCar;


	public GameObject DownBar;
	public GameObject VehicleSelection;

	void Start () 
	{
		
		Debug.Log (this.name);
		// Sized to _vehicles and filled before the first selection, because every switch restores
		// poses from these arrays.
		OriginalPositions = new Vector3[_vehicles.Length];
		OriginalRotations = new Vector3[_vehicles.Length];


		for (int counter = 0; counter < _vehicles.Length; counter ++) {
			
			OriginalPositions [counter] = _vehicles [counter].vehicle.transform.position;
			OriginalRotations [counter] = _vehicles [counter].vehicle.transform.eulerAngles;

		}
		SelectVehicleAtIndex ();
		UpdateUI ();

	}

	public void DoneSelectingVehicle ()
	{
		//Reset Last Car
		int i = PlayerPrefs.GetInt (ConstantIdentifiers.Selected_Vehicle);

		// Puts the car being left back where it stood before the selection changes.
		_vehicles [i].vehicle.transform.position = OriginalPositions[i];
		_vehicles [i].vehicle.transform.eulerAngles = OriginalRotations[i];

		// For example, browsing from owned car 1 to locked car 3 and pressing done stores 1 again.
		PlayerPrefs.SetInt (ConstantIdentifiers.Selected_Vehicle, LastSelectedUnlockedCar);
		SelectVehicleAtIndex ();
		UpdateUI ();
	}

	public void SelectVehicleAtIndex ()
	{
		// The stored index is used unchecked and must lie inside _vehicles.
		int selectedVehicle = PlayerPrefs.GetInt(ConstantIdentifiers.Selected_Vehicle);
		_vehicles [selectedVehicle].vehicle.SetActive (true);
		MainMenuOrbit.Target = _vehicles [selectedVehicle].vehicle;
		_vehicles [selectedVehicle].vehicle.transform.position = SelectedVehicleTransform.position;
		_vehicles [selectedVehicle].vehicle.transform.rotation = SelectedVehicleTransform.rotation;
		Name.text = _vehicles [selectedVehicle].name;
		PlayerPrefs.Save ();
		ReloadTotalCoins ();
		Selection.targetVehicle = _vehicles [selectedVehicle].vehicle;
	}
	public void UpdateUI ()
	{
		int selectedVehicle = PlayerPrefs.GetInt(ConstantIdentifiers.Selected_Vehicle);
		Display.UpdateCarSpecsDisplay (_vehicles [selectedVehicle]);

		if (isSelectedCarLocked ()) {
			ShowLocked ();
		} else {
			ShowOwned ();
			// Only owned cars update this, which is the fallback DoneSelectingVehicle uses.
			LastSelectedUnlockedCar = selectedVehicle;
		}
	}
	public void ReloadTotalCoins ()
	{
		TotalCoins.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
		Debug.Log ("Referesh Total Coins UI");
	}

	public void NotEnoughCoins ()
	{
		PurchaseStatus.text = "Not Enough BitCoins";
	}
	public void TestBuySelectedVehicle ()
	{
		int selectedVehicle = PlayerPrefs.GetInt(ConstantIdentifiers.Selected_Vehicle);
		int Tcoins = PlayerPrefs.GetInt ("TotalCoins");

		if (_vehicles [selectedVehicle].Price > Tcoins) {
			NotEnoughCoins ();
			Debug.Log ("Not Enough Coins");
		} else {
			// Marks the car as bought under its name, the same scheme GarageController uses.
			PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") - _vehicles[selectedVehicle].Price);
			PlayerPrefs.SetInt (_vehicles[selectedVehicle].name, 1); 

			ReloadTotalCoins ();
			UpdateUI ();
		}
	}


	public void TestVehicleSpecsShow(){
		DownBar.GetComponent<HideShowAnimation> ().Hide ();
		VehicleSelection.GetComponent<HideShowAnimation> ().Show ();
	}

	public void SelectPrevCar ()
	{
		TestVehicleSpecsShow ();
		int i = PlayerPrefs.GetInt (ConstantIdentifiers.Selected_Vehicle);

		_vehicles [i].vehicle.transform.position = OriginalPositions[i];
		_vehicles [i].vehicle.transform.eulerAngles = OriginalRotations[i];

		// Wraps backwards; with 5 cars, index 0 becomes 5 here and 4 is stored.
		if(i == 0) {
			i = _vehicles.Length;
		}

		PlayerPrefs.SetInt (ConstantIdentifiers.Selected_Vehicle, i-1);
		SelectVehicleAtIndex ();
		UpdateUI ();
	}

	public void SelectNextCar ()
	{
		TestVehicleSpecsShow ();
		int i = PlayerPrefs.GetInt (ConstantIdentifiers.Selected_Vehicle);

		_vehicles [i].vehicle.transform.position = OriginalPositions[i];
		_vehicles [i].vehicle.transform.eulerAngles = OriginalRotations[i];

		// Wraps forwards; the last index becomes -1 here, so 0 is stored.
		if(i == _vehicles.Length - 1) {
			i = -1;
		}
		PlayerPrefs.SetInt (ConstantIdentifiers.Selected_Vehicle, i+1);
		SelectVehicleAtIndex ();
		UpdateUI ();
	}

	public bool isSelectedCarLocked () {
		int selectedVehicle = PlayerPrefs.GetInt(ConstantIdentifiers.Selected_Vehicle);
		// Free cars are never locked, whatever is stored under their name.
		if (_vehicles [selectedVehicle].Price <= 0) {
			return false;
		}
		Debug.Log ("Selected Vehicle Name : " + _vehicles [selectedVehicle].name);
		int isUnlocked = PlayerPrefs.GetInt (_vehicles[selectedVehicle].name);
		if (isUnlocked == 1) {
			return false;
		} else {
			return true;
		}
	}

	public void ShowLocked ()
	{

		int selectedVehicle = PlayerPrefs.GetInt(ConstantIdentifiers.Selected_Vehicle);
		Debug.Log ("Locked");
		LockedVehicleGO.SetActive (true);
		UnLockedVehicleGO.SetActive (false);
		PurchaseStatus.text = "Locked";
		Price.text = "Get For " + _vehicles[selectedVehicle].Price.ToString () + " BitCoins";
	}
	public void ShowOwned ()
	{
		Debug.Log ("Owned");
		LockedVehicleGO.SetActive (false);
		UnLockedVehicleGO.SetActive (true);
		PurchaseStatus.text = "Owned";
	}
		
	void Update ()
	{
		
	}
}
