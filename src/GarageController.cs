/*
 * Drives the garage scene, where the player walks up to parked cars. GarageVehicle triggers call
 * SetAboutToSelectVehicle, which finds the matching GarageVehicleProps entry, and then
 * ShowVehicleSelPanel, which shows that entry as locked or owned. A car is owned when its price is
 * 0 or below, or when PlayerPrefs holds 1 under its name; buying subtracts the price from
 * "TotalCoins" and sets that key. SelectVehicle and SelectEnviroment store indices that
 * GameplayManager reads when gameplay starts. The colour-selection and back-to-garage transitions
 * fade the camera, then swap cameras, panels and the player after 1.5 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Inspector entry for one garage car; name also serves as the PlayerPrefs key that marks the car
/// as bought, so two entries with the same name share ownership.
/// </summary>
[System.Serializable]
public sealed class GarageVehicleProps
{
	[SerializeField]
	public string name;

	[SerializeField]
	public string Transmission;

	[SerializeField]
	public string EngineType;

	[SerializeField]
	public string DriveConfiguration;

	[SerializeField]
	public string TopSpeed;

	[SerializeField]
	public string HorsePower;

	[SerializeField]
	public string Acceleration;

	[SerializeField]
	public string Torque;

	[SerializeField]
	public GameObject vehicle;

	[SerializeField]
	public Transform colorSelCamPosition;

	/// <summary>
	/// Cost in coins; 0 or less makes the car free and never locked.
	/// </summary>
	[SerializeField]
	public int Price;
}


public class GarageController: MonoBehaviour 
{
	public static GarageController Instance { get; private set; }

	public GarageVehicleProps [] _vehicles;
	public GameObject vehicleSelPanel;
	public GameObject colorSelPanel;
	public GameObject enviromentSelPanel;
	public GameObject partnerSelPanel;

	public Camera _colorSelCam;
	public Camera _mainCamera;
	public GameObject _player;
	public GameObject garagePanel;

	GameObject selectedVehicle;
	/// <summary>
	/// Null until a trigger matches a car; passing null to SetAboutToSelectVehicle leaves the
	/// previous value in place.
	/// </summary>
	GarageVehicleProps aboutToSelectVehicle;
	public GarageVehicleProps AboutToSelectVehicle {
		get {
			return aboutToSelectVehicle;
		}
	}

	public Text PurchaseStatus;
	public Text Price;

	public GameObject LockedVehicleGO;
	public GameObject UnLockedVehicleGO;

	public Text TotalCoinsText;

	public void TestBuySelectedVehicle ()
	{
		int Tcoins = PlayerPrefs.GetInt("TotalCoins");

		// For example, a price of 5000 with 4000 coins only shows the message; with 6000 coins the
		// total drops to 1000.
		if (aboutToSelectVehicle.Price > Tcoins) {
			NotEnoughCoins ();
			Debug.Log ("Not Enough Coins");
		} else {
			PlayerPrefs.SetInt ("TotalCoins", PlayerPrefs.GetInt ("TotalCoins") - aboutToSelectVehicle.Price);
			PlayerPrefs.SetInt (aboutToSelectVehicle.name, 1); 

			ReloadTotalCoins ();
			// Redraws the panel so it now shows the car as owned.
			ShowVehicleSelPanel ();
		}
	}
	public void ReloadTotalCoins ()
	{
		TotalCoinsText.text = PlayerPrefs.GetInt ("TotalCoins").ToString ();
		Debug.Log ("Referesh Total Coins UI");
	}
	public void NotEnoughCoins ()
	{
		PurchaseStatus.text = "Not Enough BitCoins";
	}

	public bool isSelectedCarLocked () {
		if (aboutToSelectVehicle.Price <= 0) {
			return false;
		}
		Debug.Log ("Selected Vehicle Name : " + aboutToSelectVehicle.name);
		// A missing key reads as 0, so an unbought car counts as locked.
		int isUnlocked = PlayerPrefs.GetInt (aboutToSelectVehicle.name);
		if (isUnlocked == 1) {
			return false;
		} else {
			return true;
		}
	}

	public void ShowLocked ()
	{
		Debug.Log ("Locked");
		LockedVehicleGO.SetActive (true);
		UnLockedVehicleGO.SetActive (false);
		PurchaseStatus.text = "Locked";
		Price.text = "Get For " + aboutToSelectVehicle.Price.ToString () + " BitCoins";
	}
	public void ShowOwned ()
	{
		Debug.Log ("Owned");
		LockedVehicleGO.SetActive (false);
		UnLockedVehicleGO.SetActive (true);
		PurchaseStatus.text = "Owned";
	}

	void Awake ()
	{
		if(Instance == null)
		{
			Instance = this;
		}
		else
		{
			Debug.LogError("Found another instance of GarageController");
		}
	} 

	public void BackMainMenuPressed ()
	{
		MASHApplication.LoadLevel("MainMenu");
	}


	void Start () 
	{

		// Falls back to the object tagged "Player" when none is assigned in the inspector.
		if (!_player) {
			_player = GameObject.FindGameObjectWithTag ("Player");
		}

		Debug.Log ("Disable All Panels 7");
		DeavtiveAllPanels ();
		EnableGarage ();
		ReloadTotalCoins ();
	}


	public IEnumerator CameraFadeCoroutine ()
	{
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(1, 1);
		yield return new WaitForSeconds(1.0f);
		iTween.CameraFadeTo(0, 1);
	}

	public void CameraFade ()
	{
		StartCoroutine (CameraFadeCoroutine ());
	}
		
	public IEnumerator ColorSelectionCoroutine ()
	{
		CameraFade ();
		// Waits until the fade has covered the screen before swapping cameras and panels.
		yield return new WaitForSeconds(1.5f);
		
		DeavtiveAllPanels ();
		Debug.Log ("Disable All Panels 3");
		_mainCamera.gameObject.SetActive (false);
		DisableGarage ();
		_player.SetActive(false);

		colorSelPanel.SetActive (true);
		colorSelPanel.GetComponent<VehicleColorSelection> ().SetTargetVehicle (aboutToSelectVehicle.vehicle);

		Transform vehicleColSelCam = aboutToSelectVehicle.colorSelCamPosition;
		Debug.Log ("Cam Position" + vehicleColSelCam.position);
		_colorSelCam.transform.position = vehicleColSelCam.position;
		_colorSelCam.transform.rotation = vehicleColSelCam.rotation;
		// The orbit camera circles this car while the player picks a colour.
		_colorSelCam.GetComponent<OrbitCameraScript>().Target = aboutToSelectVehicle.vehicle;
		_colorSelCam.gameObject.SetActive (true);
		

	}

	public void DeavtiveAllPanels ()
	{
		Debug.Log ("Disable All Panels");
		vehicleSelPanel.SetActive (false);
		colorSelPanel.SetActive (false);
		enviromentSelPanel.SetActive (false);
		partnerSelPanel.SetActive (false);
		// garagePanel is hidden as well, so callers that want it visible call EnableGarage
		// afterwards.
		garagePanel.SetActive (false);
	}

	public void GoBackToGarage()
	{
		StartCoroutine( GoBackToGarageCoroutine()); 
	}

	IEnumerator GoBackToGarageCoroutine ()
	{
		CameraFade ();
		yield return new WaitForSeconds(1.5f);
		Debug.Log ("Disable All Panels 2");
		DeavtiveAllPanels ();
		vehicleSelPanel.SetActive (true);
		_player.SetActive(true);
		EnableGarage ();
		_mainCamera.gameObject.SetActive (true);
		_colorSelCam.gameObject.SetActive (false);

	}

	public void SetAboutToSelectVehicle (GameObject _vehicleHavingPlayerInItsTrigger)
	{
		if (_vehicleHavingPlayerInItsTrigger != null) {
			Debug.Log ("About to select vehicle" + _vehicleHavingPlayerInItsTrigger.name);
			// There is no break, so if two entries reference the same object the last one wins;
			// Equals compares GameObject references.
			foreach (var V in _vehicles) {
				Debug.Log ("CHECKING vehicle" + V.vehicle.name);
				if (V.vehicle.Equals (_vehicleHavingPlayerInItsTrigger)) {
					aboutToSelectVehicle = V;
					Debug.Log ("ATS vehicle is selected successfully");
				}
			}
		} else {
			Debug.Log ("Couldn't select vehicle is selected successfully");
		}

	}

	public void SelectVehicle ()
	{
		// The walking player is hidden even when nothing is about to be selected.
		_player.SetActive (false);
		if (aboutToSelectVehicle != null) {
			int index = 0;
			foreach (var V in _vehicles) {
				// GarageVehicleProps does not override Equals, so this is a reference match; the
				// loop position becomes the index that GameplayManager uses into
				// playerVehiclesPrefabs.
				if (V.Equals (aboutToSelectVehicle)) {
					Debug.Log ("Selecting vehicle no : " + index);
					PlayerPrefs.SetInt (ConstantIdentifiers.Selected_Vehicle, index);
					PlayerPrefs.Save ();
					selectedVehicle = V.vehicle;
					break;
				}
				index++;
			} 
		}
	}
	public Transform GetColorSelCameraPosition (GameObject vehicle)
	{
		foreach (var V in _vehicles) {
			if (V.vehicle.Equals (vehicle)) {
				return V.colorSelCamPosition;
			}
		}
		// Returns null when the object is not in _vehicles.
		return null;
	}

	public void ShowVehicleSelPanel ()
	{
		// The lock check uses aboutToSelectVehicle, so it has to be set first, as GarageVehicle
		// does just before calling this.
		DeavtiveAllPanels ();
		Debug.Log ("Disable All Panels 4");
		//avoid locking if the car is not for sell
		if (isSelectedCarLocked ()) {
			ShowLocked ();
		} else {
			ShowOwned ();
		}
		vehicleSelPanel.SetActive (true);
		EnableGarage ();
	}
	public bool IsVehicleSelectPanelEnabled ()
	{
		// activeInHierarchy is false whenever a parent is inactive, even if the panel itself is
		// set active.
		return vehicleSelPanel.activeInHierarchy;
	}
	public void ShowEnviromentSelPanel ()
	{
		// Hides the walking player so it can't re-enter car triggers while the environment is
		// chosen.
		_player.SetActive (false);
		DeavtiveAllPanels ();
		Debug.Log ("Disable All Panels 5");
		enviromentSelPanel.SetActive (true);
	}

	public void SelectEnviroment (int index)
	{
		// GameplayManager starts the car at the environment stored under this key.
		PlayerPrefs.SetInt (ConstantIdentifiers.Selected_Enviroment, index);
		PlayerPrefs.Save ();
	}

	public void ShowPartnerSelPanel ()
	{
		Debug.Log ("Disable All Panels 6");
		DeavtiveAllPanels ();
		partnerSelPanel.SetActive (true);
	}

	void DisableGarage ()
	{
		_player.SetActive (false);
		// The garage panel is hidden along with the player; EnableGarage only restores the panel.
		garagePanel.SetActive (false);
	}
	public void EnableGarage ()
	{
		garagePanel.SetActive (true);
	}
}
