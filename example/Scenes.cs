/*
 * Registers a builder for each of four scene names with SceneManager. When a load comes due at the
 * end of a frame, every live object is destroyed and that builder runs, making the scene's objects
 * and filling their components' fields. Make, Place and Label create, position and caption
 * objects. Cars gives the main menu and the garage the same three rows of car properties, each row
 * with its own car object. Objects created inactive get no Awake or Start until something
 * activates them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's four scenes as the editor's scene files would, with the objects that the
/// scripts look up or are handed and their inspector fields, and registers them by name.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// CarNames and Prices are parallel arrays, indexed by car 0 to 2, and Cars walks exactly three
	/// indexes, so both must keep three entries.
	/// </summary>
	static readonly string[] CarNames = { "Hatchback", "Roadster", "Supercar" };
	static readonly int[] Prices = { 0, 5000, 20000 };

	public static void Register ()
	{
		SceneManager.builders ["MainMenu"] = MainMenu;
		// The loading scene is one object. Its MASHApplication asks, in its Start, for the scene
		// name stored in PlayerPrefs, so a LoadLevel call reaches its target only after two frame
		// ends.
		SceneManager.builders ["MASHInGameLoading"] = () => Make ("Loading").AddComponent<MASHApplication> ();
		SceneManager.builders ["Garage"] = Garage;
		SceneManager.builders ["Gameplay"] = Gameplay;
	}

	/// <summary>Loads the scene and runs the frame in which its scripts start.</summary>
	public static void Load (string scene)
	{
		// LoadScene only records the request. The first Step ends by building the scene, and the
		// second runs the Start methods of its objects.
		SceneManager.LoadScene (scene);
		FrameLoop.Step ();
		FrameLoop.Step ();
	}

	/// <summary>
	/// Parenting comes before SetActive. A component added later to an inactive object stays
	/// unawoken until the object becomes active in the hierarchy.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject (name);
		if (parent != null)
			g.transform.parent = parent.transform;
		g.SetActive (active);
		return g;
	}

	static GameObject Place (GameObject g, float x, float y, float z, float yaw = 0)
	{
		g.transform.position = new Vector3 (x, y, z);
		g.transform.eulerAngles = new Vector3 (0, yaw, 0);
		return g;
	}

	static Text Label (string name, GameObject parent = null)
	{
		return Make (name, parent).AddComponent<Text> ();
	}

	static GarageVehicleProps[] Cars (Func<int, GameObject> vehicle)
	{
		// For example, car 1, Roadster, gets V6, RWD, "240 km/h", "360 hp", "6 s", "460 Nm" and
		// price 5000; car 2 gets V8, "300 km/h", "600 hp", "3 s", "760 Nm" and price 20000.
		return Enumerable.Range (0, 3).Select (i => new GarageVehicleProps {
			name = CarNames [i], Transmission = i == 0 ? "Manual" : "Automatic", EngineType = "V" + (4 + 2 * i),
			DriveConfiguration = i == 0 ? "FWD" : "RWD", TopSpeed = 180 + 60 * i + " km/h", HorsePower = 120 + 240 * i + " hp",
			Acceleration = 9 - 3 * i + " s", Torque = 160 + 300 * i + " Nm", Price = Prices [i], vehicle = vehicle (i)
		}).ToArray ();
	}

	static void MainMenu ()
	{
		// The dialog is made inactive, so its MusicSettings gets no Awake or Start until the
		// dialog is shown.
		var dialog = Make ("SettingsDialog", active: false);
		var settings = dialog.AddComponent<MusicSettings> ();
		settings.Carsound = Make ("CarSoundToggle", dialog).AddComponent<Toggle> ();
		settings.FXmusic = Make ("FXToggle", dialog).AddComponent<Toggle> ();
		Make ("Menu").AddComponent<MainMenu> ().settingsDialog = dialog;

		var camera = Place (Make ("MenuCamera"), 0, 0, -6);
		camera.AddComponent<Camera> ();
		var selector = Make ("VehicleSelector").AddComponent<MainMenuVehicleSelector> ();
		selector._vehicles = Cars (i => Place (Make (CarNames [i]), 20 + 10 * i, 0, 20));
		selector.MainMenuOrbit = camera.AddComponent<OrbitCameraScript> ();
		selector.SelectedVehicleTransform = Make ("Stand").transform;
		selector.Name = Label ("CarName");
		selector.TotalCoins = Label ("TotalCoins");
		selector.Selection = Make ("ColorSelection").AddComponent<VehicleColorSelection> ();
		selector.Display = Make ("Specs").AddComponent<CarSpecsDisplay> ();
		// Every public Text field of CarSpecsDisplay gets a child label named after the field, so
		// adding such a field needs no change here.
		foreach (var field in typeof (CarSpecsDisplay).GetFields ().Where (f => f.FieldType == typeof (Text)))
			field.SetValue (selector.Display, Label (field.Name, selector.Display.gameObject));
		selector.PurchaseStatus = Label ("PurchaseStatus");
		selector.Price = Label ("Price");
		selector.LockedVehicleGO = Make ("BuyButton");
		selector.UnLockedVehicleGO = Make ("OwnedBadge");
		selector.DownBar = Make ("DownBar");
		selector.DownBar.AddComponent<HideShowAnimation> ();
		selector.VehicleSelection = Place (Make ("SpecsBar"), 0, -640, 0);
		selector.VehicleSelection.AddComponent<HideShowAnimation> ();
	}

	static void Garage ()
	{
		var garage = Make ("Garage").AddComponent<GarageController> ();
		var player = Place (Make ("Player"), 0, 0, -5);
		player.tag = "Player";
		player.AddComponent<Collider> ();
		// Garage cars stand at x 0, 6 and 12, z 5, turned 180 degrees. Each has a child trigger
		// object carrying GarageVehicle.
		garage._vehicles = Cars (i => {
			var car = Place (Make (CarNames [i]), 6 * i, 0, 5, 180);
			Make (CarNames [i] + "Trigger", car).AddComponent<GarageVehicle> ();
			return car;
		});
		// This runs after Cars has returned the array. Each colour spot sits at its car's x, 1.5
		// up, at z 1.
		for (int i = 0; i < 3; i++)
			garage._vehicles [i].colorSelCamPosition = Place (Make (CarNames [i] + "ColorSpot"), 6 * i, 1.5f, 1).transform;

		garage.vehicleSelPanel = Make ("VehiclePanel");
		garage.PurchaseStatus = Label ("PurchaseStatus", garage.vehicleSelPanel);
		garage.Price = Label ("Price", garage.vehicleSelPanel);
		garage.LockedVehicleGO = Make ("BuyButton", garage.vehicleSelPanel);
		garage.UnLockedVehicleGO = Make ("DriveButton", garage.vehicleSelPanel);
		garage.colorSelPanel = Make ("ColorPanel");
		garage.colorSelPanel.AddComponent<VehicleColorSelection> ();
		garage.enviromentSelPanel = Make ("EnviromentPanel");
		garage.partnerSelPanel = Make ("PartnerPanel");
		garage.garagePanel = Make ("GaragePanel");
		garage.TotalCoinsText = Label ("TotalCoins", garage.garagePanel);
		garage._mainCamera = Make ("MainCamera").AddComponent<Camera> ();
		var colorCamera = Make ("ColorCamera", active: false);
		garage._colorSelCam = colorCamera.AddComponent<Camera> ();
		colorCamera.AddComponent<OrbitCameraScript> ();
	}

	static void Gameplay ()
	{
		var root = Make ("Gameplay");
		var manager = root.AddComponent<GameplayManager> ();
		root.AddComponent<Timer> ();
		manager.playerVehiclesPrefabs = CarNames.Select (name => {
			// The cars are prefabs kept outside the scene, so Find and the frame loop skip them
			// until they are instantiated. A clone keeps the PlayerColider tag that mission
			// markers check, and it shares the same AudioClip.
			var car = new GameObject (name, true) { tag = "PlayerColider" };
			car.AddComponent<Collider> ();
			car.AddComponent<RCC_CarControllerV3> ();
			car.AddComponent<AudioSource> ().clip = new AudioClip { name = name + "Music" };
			car.AddComponent<CarInternalButtonHandler> ();
			return car;
		}).ToArray ();
		manager.enviroments = new[] { "City", "Desert" }.Select ((name, i) => new Enviroment {
			playerStartingPosition = Place (Make (name + "Start"), 500 * i, 0, 0, 90 * i).transform
		}).ToArray ();

		var screens = Make ("Screens");
		manager.GPSH = screens.AddComponent<GameplayScreensHandler> ();
		manager.GPSH.LevelFailedScreen = Make ("LevelFailedScreen", screens, false);
		manager.GPSH.LevelCompletedScreen = Make ("LevelCompletedScreen", screens, false);
		manager.RccCanvas = Make ("RccCanvas");
		manager.RccCanvas.AddComponent<Canvas> ();
		manager.RccCamera = Make ("RccCamera");
		manager.RccCamera.AddComponent<Camera> ();
		manager.instructionPanel = Make ("InstructionPanel");
		manager.KeyButton = Make ("KeyButton");
		manager.KeyButton.AddComponent<Animator> ();
		manager.Coins = Label ("Coins");
		manager.Clip = new AudioClip { name = "CoinSound" };
		manager.timertext = Label ("TimerText").gameObject;
		manager.timertext.SetActive (false);
		manager.MessageScreen = Make ("MessageScreen", active: false);
		manager.MessageScreen.AddComponent<CoinsEarnedScreen> ().MessageText = Label ("Message", manager.MessageScreen);
		manager.MissionStartScreen = Make ("MissionStartScreen", active: false);

		manager.Missions = new MissionManager[2];
		// Mission i matches the marker whose MissionIndex is i. Mission1 starts at (100, 0, 50)
		// with 30 seconds and its marker at x 20; Mission2 starts at (200, 0, 50) with 45 seconds
		// and its marker at x 40.
		for (int i = 0; i < 2; i++) {
			string name = "Mission" + (i + 1);
			// The checkpoint group, its second checkpoint and the obstacles are made inactive, so
			// MissionManager and LevelFailer wake only when they are switched on.
			var checkpoints = Make (name, active: false);
			var mission = manager.Missions [i] = checkpoints.AddComponent<MissionManager> ();
			mission.Checkpointscene = checkpoints;
			mission.gos = new[] { Make (name + "Checkpoint1", checkpoints), Make (name + "Checkpoint2", checkpoints, false) };
			mission.MissionStartingposition = Place (Make (name + "Start"), 100 + 100 * i, 0, 50, 45);
			mission.MissionsObstacles = Make (name + "Obstacles", active: false);
			var obstacle = Make (name + "Obstacle", mission.MissionsObstacles);
			obstacle.AddComponent<Collider> ();
			obstacle.AddComponent<LevelFailer> ();
			mission.maxtime = 30 + 15 * i;
			var marker = Place (Make (name + "Marker"), 20 + 20 * i, 0, 10);
			marker.AddComponent<Collider> ();
			var enabler = marker.AddComponent<missionenablerscript> ();
			enabler.MissionIndex = i;
			// Integer division gives 50000 coins for the first mission and 25000 for the second.
			enabler.CoinsToCollectAfterCompletion = 50000 / (i + 1);
		}

		Make ("MusicButton").AddComponent<MusicPlayer> ();
		var interior = Make ("Interior").AddComponent<InnerHandler> ();
		interior.InnerCamera = Make ("InnerCamera");
		interior.InnerCamera.AddComponent<Camera> ();
		interior.InnerCanvas = Make ("InnerCanvas");
		interior.InnerCanvas.AddComponent<Canvas> ();
	}
}
