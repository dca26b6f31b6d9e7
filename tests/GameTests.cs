/*
 * Plays the example game's scenes end to end, from the main menu and garage to driving and
 * missions, and checks what each action leaves on screen, in stored preferences and on the active
 * car. Each test loads a scene, calls the same public handlers a button, trigger or collision
 * would reach, and advances time through FrameLoop. The shared helpers fake input, send trigger
 * messages by object name and open the garage or a mission. The tests share static state
 * (PlayerPrefs, Input, scene singletons), so they run one at a time and each starts from cleared
 * preferences.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, played through the example's scenes, then the rules they rest on.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Runs before every test: clearing PlayerPrefs gives a zero coin balance and no stored car,
	/// environment or sound choice, so no test sees what another one bought or chose.
	/// </summary>
	public GameTests ()
	{
		PlayerPrefs.DeleteAll ();
		Scenes.Register ();
	}

	/// <summary>
	/// Finds by name, so an inactive or missing object makes GameObject.Find return null and the
	/// GetComponent call fails rather than returning a default.
	/// </summary>
	static T Get<T> (string name) => GameObject.Find (name).GetComponent<T> ();
	static string Text (string name) => Get<Text> (name).text;
	static bool Shown (string name) => GameObject.Find (name) != null;
	static int Coins => PlayerPrefs.GetInt ("TotalCoins");
	static GameObject Car => GameplayManager.Instance.activatedPlayerVehicle;

	/// <summary>
	/// Delivers the trigger callback directly with the other object's collider, the way physics
	/// would when that object entered the named trigger.
	/// </summary>
	static void Enter (string trigger, GameObject other) => GameObject.Find (trigger).SendMessage ("OnTriggerEnter", other.GetComponent<Collider> ());

	// One frame with the left mouse button held and the axis at 2.
	static void Drag (string axis)
	{
		// Both inputs are cleared after the single step, so later frames see no drag; the orbit
		// test relies on this to show the camera turns only while the button is held.
		Input.mouseButtons [0] = true;
		Input.axes [axis] = 2;
		FrameLoop.Step ();
		Input.mouseButtons [0] = false;
		Input.axes.Clear ();
	}

	static void AssertNear (Vector3 expected, Vector3 actual)
	{
		// The 0.001 tolerance absorbs float rounding in the trigonometry the orbit camera does,
		// where exact equality would fail.
		Assert.True (System.Numerics.Vector3.Distance (expected, actual) < 0.001f, expected + " != " + actual);
	}

	static GarageController Garage (int coins, string car)
	{
		// The balance is written before the scene loads, and the player then walks into the car's
		// trigger, so the garage panel shows that car with this balance.
		PlayerPrefs.SetInt ("TotalCoins", coins);
		Scenes.Load ("Garage");
		Enter (car + "Trigger", GameObject.Find ("Player"));
		return GarageController.Instance;
	}

	static void StartMission (int number)
	{
		Scenes.Load ("Gameplay");
		Enter ("Mission" + number + "Marker", Car);
		GameplayManager.Instance.StartTheMission ();
		// 1.6 seconds passes the moment the car is moved to the mission start, which
		// MissionStartsBehindTheFade places between 1.4 and 1.6 seconds.
		FrameLoop.Run (1.6f);
	}

	// Main menu

	[Fact]
	public void SettingsDialogOpensAndCloses ()
	{
		Scenes.Load ("MainMenu");
		Get<MainMenu> ("Menu").OpenSettingsDialog ();
		Assert.True (Shown ("SettingsDialog"));
		Get<MainMenu> ("Menu").CloseSettingsDialog ();
		Assert.False (Shown ("SettingsDialog"));
	}

	[Fact]
	public void SoundSettingsAreStoredAndCarSoundSetsTheVolume ()
	{
		Scenes.Load ("MainMenu");
		Get<MainMenu> ("Menu").OpenSettingsDialog ();
		var settings = Get<MusicSettings> ("SettingsDialog");
		settings.Carsound.isOn = true;
		// Each toggle change must be followed by its handler, since setting isOn here does not
		// raise the change event.
		settings.CarMusicChanged ();
		settings.FXmusic.isOn = true;
		settings.FXMusicChanged ();
		Assert.Equal (1, PlayerPrefs.GetInt ("fxmusic"));
		settings.FXmusic.isOn = false;
		settings.FXMusicChanged ();
		Assert.Equal (0, PlayerPrefs.GetInt ("fxmusic"));
		// The car sound setting is read when Gameplay loads: on gives an AudioListener volume of
		// 1, off gives 0.
		Scenes.Load ("Gameplay");
		Assert.Equal (1, AudioListener.volume);
		settings.Carsound.isOn = false;
		settings.CarMusicChanged ();
		Scenes.Load ("Gameplay");
		Assert.Equal (0, AudioListener.volume);
	}

	[Fact]
	public void BuyingCoinsIsAnsweredUnpaid ()
	{
		PlayerPrefs.SetInt ("TotalCoins", 100);
		Scenes.Load ("MainMenu");
		Get<MainMenu> ("Menu").PurchaseCoinOne ();
		Assert.Equal (100, Coins);
	}

	[Fact]
	public void MoreAppsOpensTheStore ()
	{
		Scenes.Load ("MainMenu");
		var output = new StringWriter ();
		var console = System.Console.Out;
		// Console output is captured to see what the store button opens, and restored before the
		// assertion so later output goes to the real console.
		System.Console.SetOut (output);
		Get<MainMenu> ("Menu").MoreAppsButtonPressed ();
		System.Console.SetOut (console);
		Assert.Contains ("Opening https://play.google.com/store/apps/developer?id=Example+Studio", output.ToString ());
	}

	[Fact]
	public void PlayLoadsGameplayThroughTheLoadingScene ()
	{
		Scenes.Load ("MainMenu");
		Get<MainMenu> ("Menu").Play ();
		// A single frame shows the Loading scene; the switch to Gameplay comes only after more
		// time passes, and with nothing stored, the car is the first one, Hatchback.
		FrameLoop.Step ();
		Assert.True (Shown ("Loading"));
		FrameLoop.Run (0.1f);
		Assert.True (Shown ("Gameplay"));
		Assert.Equal ("Hatchback(Clone)", Car.name);
	}

	[Fact]
	public void CarBrowserShowsTheNextCar ()
	{
		Scenes.Load ("MainMenu");
		var selector = Get<MainMenuVehicleSelector> ("VehicleSelector");
		selector.SelectNextCar ();
		// Moving to the next car puts the previous one aside at (20, 0, 20) and brings the new one
		// to the origin, where the orbit camera targets it.
		Assert.Equal (new Vector3 (20, 0, 20), GameObject.Find ("Hatchback").transform.position);
		Assert.Equal (new Vector3 (), GameObject.Find ("Roadster").transform.position);
		Assert.Equal ("Roadster", selector.MainMenuOrbit.Target.name);
		Assert.Equal ("Roadster", Text ("CarName"));
		Assert.Equal ("460 Nm", Text ("Torque"));
		Assert.Equal ("Locked", Text ("PurchaseStatus"));
		Assert.Equal ("Get For 5000 BitCoins", Text ("Price"));
		// After 4.1 seconds the specs bar has slid to y 0 and the bottom bar to y -640.
		FrameLoop.Run (4.1f);
		Assert.Equal (0, GameObject.Find ("SpecsBar").transform.position.y);
		Assert.Equal (-640, GameObject.Find ("DownBar").transform.position.y);
	}

	[Fact]
	public void CarBrowserWrapsAtBothEnds ()
	{
		Scenes.Load ("MainMenu");
		var selector = Get<MainMenuVehicleSelector> ("VehicleSelector");
		// Going back from the first car wraps to the last, Supercar, and going forward from there
		// wraps to Hatchback, which is owned from the start.
		selector.SelectPrevCar ();
		Assert.Equal ("Supercar", Text ("CarName"));
		selector.SelectNextCar ();
		Assert.Equal ("Hatchback", Text ("CarName"));
		Assert.Equal ("Owned", Text ("PurchaseStatus"));
	}

	[Fact]
	public void MenuBuyTakesCoinsOrSaysNotEnough ()
	{
		PlayerPrefs.SetInt ("TotalCoins", 6000);
		Scenes.Load ("MainMenu");
		var selector = Get<MainMenuVehicleSelector> ("VehicleSelector");
		selector.SelectNextCar ();
		// Worked numbers: 6000 coins minus Roadster's 5000 price leaves 1000; Supercar then cannot
		// be bought and the balance stays 1000.
		selector.TestBuySelectedVehicle ();
		Assert.Equal (1000, Coins);
		Assert.Equal ("Owned", Text ("PurchaseStatus"));
		selector.SelectNextCar ();
		selector.TestBuySelectedVehicle ();
		Assert.Equal ("Not Enough BitCoins", Text ("PurchaseStatus"));
		Assert.Equal (1000, Coins);
		// Finishing while unowned Supercar is shown leaves Roadster, index 1, as the displayed and
		// stored selection.
		selector.DoneSelectingVehicle ();
		Assert.Equal ("Roadster", Text ("CarName"));
		Assert.Equal (1, PlayerPrefs.GetInt (ConstantIdentifiers.Selected_Vehicle));
	}

	[Fact]
	public void OrbitCameraTurnsOnlyWhileDragged ()
	{
		Scenes.Load ("MainMenu");
		var camera = GameObject.Find ("MenuCamera").transform;
		FrameLoop.Step ();
		AssertNear (new Vector3 (0, 0, -6), camera.position);
		Drag ("Mouse X");
		// Worked numbers: the camera starts 6 units behind the target; one drag with Mouse X at 2
		// turns it 30 degrees, giving (-6 sin 30, 0, -6 cos 30) = (-3, 0, -5.196).
		AssertNear (new Vector3 (-3, 0, -5.196152f), camera.position);
		Assert.Equal (30, camera.eulerAngles.y, 3);
		Drag ("Mouse Y");
		// A Mouse Y drag then pitches by 30 degrees: y becomes -6 sin 30 = -3, the horizontal
		// radius shrinks to 5.196, and x and z become -2.598 and -4.5.
		AssertNear (new Vector3 (-2.598076f, -3, -4.5f), camera.position);
	}

	// Garage

	[Fact]
	public void WalkingUpToACarShowsItsPanel ()
	{
		Scenes.Load ("Garage");
		var stranger = new GameObject ("Stranger");
		stranger.AddComponent<Collider> ();
		// A collider that is not the object named Player is ignored by the trigger, so no vehicle
		// panel opens.
		Enter ("RoadsterTrigger", stranger);
		Assert.False (Shown ("VehiclePanel"));
		Enter ("RoadsterTrigger", GameObject.Find ("Player"));
		Assert.Equal ("Locked", Text ("PurchaseStatus"));
		Assert.Equal ("Get For 5000 BitCoins", Text ("Price"));
		Assert.True (Shown ("BuyButton"));
		// Leaving the trigger hides the vehicle panel and brings back the general garage panel.
		GameObject.Find ("RoadsterTrigger").SendMessage ("OnTriggerExit", Get<Collider> ("Player"));
		Assert.False (Shown ("VehiclePanel"));
		Assert.True (Shown ("GaragePanel"));
	}

	[Fact]
	public void FreeCarIsNeverLocked ()
	{
		Garage (0, "Hatchback");
		Assert.Equal ("Owned", Text ("PurchaseStatus"));
		Assert.True (Shown ("DriveButton"));
	}

	[Fact]
	public void GarageBuyTakesCoinsOrSaysNotEnough ()
	{
		var garage = Garage (1000, "Supercar");
		garage.TestBuySelectedVehicle ();
		Assert.Equal ("Not Enough BitCoins", Text ("PurchaseStatus"));
		PlayerPrefs.SetInt ("TotalCoins", 25000);
		garage.TestBuySelectedVehicle ();
		// Worked numbers: Supercar's price is 20000, so 1000 coins are not enough, while 25000
		// leaves 5000; ownership is then stored as 1 under the car's name.
		Assert.Equal (5000, Coins);
		Assert.Equal ("5000", Text ("TotalCoins"));
		Assert.Equal ("Owned", Text ("PurchaseStatus"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Supercar"));
	}

	[Fact]
	public void PriceEqualToTheBalanceBuysTheCar ()
	{
		// A price exactly equal to the balance still buys: 5000 minus 5000 leaves 0.
		Garage (5000, "Roadster").TestBuySelectedVehicle ();
		Assert.Equal (0, Coins);
		Assert.Equal ("Owned", Text ("PurchaseStatus"));
	}

	[Fact]
	public void ChosenCarIsTheOneDriven ()
	{
		Garage (0, "Supercar").SelectVehicle ();
		Assert.False (Shown ("Player"));
		Scenes.Load ("Gameplay");
		Assert.Equal ("Supercar(Clone)", Car.name);
	}

	[Fact]
	public void ColourViewAimsTheColourCameraAndGoesBack ()
	{
		Garage (0, "Roadster").gameObject.SendMessage ("ColorSelectionCoroutine");
		// The camera fade is nearly full after one second, and the colour panel, colour camera and
		// target car are set up by 1.6 seconds, with the player, garage panel and main camera
		// hidden.
		FrameLoop.Run (1);
		Assert.True (iTween.cameraFade > 0.9f);
		FrameLoop.Run (0.6f);
		Assert.True (Shown ("ColorPanel"));
		Assert.False (Shown ("Player") || Shown ("GaragePanel") || Shown ("MainCamera"));
		Assert.Equal ("Roadster", Get<VehicleColorSelection> ("ColorPanel").targetVehicle.name);
		Assert.Equal (new Vector3 (6, 1.5f, 1), GameObject.Find ("ColorCamera").transform.position);
		Assert.Equal ("Roadster", Get<OrbitCameraScript> ("ColorCamera").Target.name);
		GarageController.Instance.GoBackToGarage ();
		// Returning undoes the swap after the same 1.6 seconds: the vehicle panel, player and main
		// camera come back and the colour camera is hidden.
		FrameLoop.Run (1.6f);
		Assert.True (Shown ("VehiclePanel") && Shown ("Player") && Shown ("MainCamera"));
		Assert.False (Shown ("ColorCamera"));
	}

	[Fact]
	public void EnviromentChosenIsWhereTheCarStarts ()
	{
		Scenes.Load ("Garage");
		GarageController.Instance.ShowEnviromentSelPanel ();
		Assert.True (Shown ("EnviromentPanel"));
		// Environment 1 is stored as the starting place; in Gameplay the car then starts at (500,
		// 0, 0) facing yaw 90.
		GarageController.Instance.SelectEnviroment (1);
		GarageController.Instance.ShowPartnerSelPanel ();
		Assert.True (Shown ("PartnerPanel"));
		Assert.False (Shown ("EnviromentPanel"));
		Scenes.Load ("Gameplay");
		Assert.Equal (new Vector3 (500, 0, 0), Car.transform.position);
		Assert.Equal (90, Car.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void BackToTheMenuGoesThroughTheLoadingScene ()
	{
		Scenes.Load ("Garage");
		GarageController.Instance.BackMainMenuPressed ();
		FrameLoop.Run (0.1f);
		Assert.True (Shown ("Menu"));
	}

	// Driving

	[Fact]
	public void DriveStartsWithTheChosenCarAndHiddenCarUi ()
	{
		PlayerPrefs.SetInt ("TotalCoins", 300);
		PlayerPrefs.SetInt (ConstantIdentifiers.Selected_Vehicle, 1);
		Scenes.Load ("Gameplay");
		Assert.Equal ("Roadster(Clone)", Car.name);
		Assert.False (Shown ("Roadster"));
		Assert.Equal (new Vector3 (), Car.transform.position);
		Assert.Equal ("300", Text ("Coins"));
		// Target display 2 keeps the car canvas off the main screen until BackToGameplay sets it
		// back to 0 and shows the car camera.
		Assert.Equal (2, Get<Canvas> ("RccCanvas").targetDisplay);
		Assert.False (Shown ("RccCamera") || Shown ("InnerCamera") || Shown ("InnerCanvas"));
		GameplayManager.Instance.BackToGameplay ();
		Assert.Equal (0, Get<Canvas> ("RccCanvas").targetDisplay);
		Assert.True (Shown ("RccCamera"));
	}

	[Fact]
	public void EnginePromptFollowsTheWatchedCar ()
	{
		Scenes.Load ("Gameplay");
		Assert.True (Shown ("InstructionPanel"));
		var key = GameObject.Find ("KeyButton");
		// The enlarged key scale checks that a running engine resets the key to scale 1 and stops
		// its animation.
		key.transform.localScale = new Vector3 (2, 2, 2);
		Car.GetComponent<RCC_CarControllerV3> ().engineRunning = true;
		FrameLoop.Step ();
		Assert.False (Shown ("InstructionPanel"));
		Assert.False (key.GetComponent<Animator> ().enabled);
		Assert.Equal (new Vector3 (1, 1, 1), key.transform.localScale);
		var other = new GameObject ("Other");
		other.AddComponent<RCC_CarControllerV3> ();
		// Watching a new vehicle whose engine is not running brings the prompt and key animation
		// back on the next frame.
		GameplayManager.Instance.SetActiveVehicle (other);
		FrameLoop.Step ();
		Assert.True (Shown ("InstructionPanel"));
		Assert.True (key.GetComponent<Animator> ().enabled);
	}

	[Fact]
	public void MissionStartsBehindTheFade ()
	{
		Scenes.Load ("Gameplay");
		Enter ("Mission1Marker", Car);
		Assert.True (Shown ("MissionStartScreen"));
		GameplayManager.Instance.StartTheMission ();
		// At 1.4 seconds the car is still at the origin behind a fade above 0.5; by 1.6 seconds it
		// is at mission 1's start (100, 0, 50) with only mission 1's objects shown.
		FrameLoop.Run (1.4f);
		Assert.Equal (new Vector3 (), Car.transform.position);
		Assert.True (iTween.cameraFade > 0.5f);
		FrameLoop.Run (0.2f);
		Assert.Equal (new Vector3 (100, 0, 50), Car.transform.position);
		Assert.True (Shown ("TimerText") && Shown ("Mission1") && Shown ("Mission1Obstacle"));
		Assert.False (Shown ("Mission2"));
	}

	[Fact]
	public void HittingAnObstacleFailsTheMission ()
	{
		StartMission (1);
		GameObject.Find ("Mission1Obstacle").SendMessage ("OnCollisionEnter", new Collision { gameObject = Car });
		Assert.True (Shown ("LevelFailedScreen"));
		// The failed screen is hidden between the two hits so the trigger path is seen to show it
		// on its own, apart from the collision path.
		GameplayManager.Instance.GPSH.LevelFailedScreen.SetActive (false);
		Enter ("Mission1Obstacle", Car);
		Assert.True (Shown ("LevelFailedScreen"));
		GameplayManager.Instance.UpdateMessageTextGameFailed ();
		Assert.Equal ("Failed To Complete Mission", GameplayManager.Instance.MessageScreen.GetComponent<CoinsEarnedScreen> ().MessageText.text);
	}

	[Fact]
	public void TimerRunningOutFailsTheMission ()
	{
		StartMission (1);
		FrameLoop.Run (1);
		// One second after the mission starts the timer reads 28; 29 more seconds take it to 0 and
		// fail the mission.
		Assert.Equal ("28", Text ("TimerText"));
		Assert.False (Shown ("LevelFailedScreen"));
		FrameLoop.Run (29);
		Assert.True (Shown ("LevelFailedScreen"));
		Assert.Equal ("0", Text ("TimerText"));
	}

	[Fact]
	public void CompletedMissionPaysItsMarkerAndResumes ()
	{
		StartMission (2);
		GameplayManager.Instance.LevelCompleted ();
		Assert.True (Shown ("LevelCompletedScreen"));
		// Starting from the cleared balance of 0, completing mission 2 pays 25000; the 50 seconds
		// that follow show the timer no longer fails the completed mission.
		Assert.Equal (25000, Coins);
		FrameLoop.Run (50);
		Assert.False (Shown ("LevelFailedScreen"));
		// Mission 2's first checkpoint is hidden and its second object shown, so the resume is
		// seen to set them back: gos[0] active, gos[1] inactive.
		GameObject.Find ("Mission2Checkpoint1").SetActive (false);
		GameplayManager.Instance.Missions [1].gos [1].SetActive (true);
		GameplayManager.Instance.ResumeFromLastMission ();
		Assert.Equal (new Vector3 (), Car.transform.position);
		Assert.False (Shown ("Mission2") || Shown ("TimerText") || Shown ("Mission2Obstacles") || Shown ("Mission2Marker"));
		Assert.True (GameplayManager.Instance.Missions [1].gos [0].activeSelf);
		Assert.False (GameplayManager.Instance.Missions [1].gos [1].activeSelf);
		Assert.Equal ("Congratulations You Earned 50,000 Coins For Completing Missions", Text ("Message"));
		FrameLoop.Run (5.1f);
		// The mission 2 marker reappears about five seconds after resuming.
		Assert.True (Shown ("Mission2Marker"));
	}

	[Fact]
	public void CoinsAreCollectedWithTheCoinSound ()
	{
		Scenes.Load ("Gameplay");
		GameplayManager.Instance.CoinCollected ();
		GameplayManager.Instance.CoinCollected (500);
		// Worked numbers: from 0, the call with no argument must add 8000 so that adding 500 more
		// reaches 8500.
		Assert.Equal (8500, Coins);
		Assert.Equal ("8500", Text ("Coins"));
		Assert.True (GameplayManager.Instance.Source.isPlaying);
		Assert.Equal ("CoinSound", GameplayManager.Instance.Source.clip.name);
	}

	[Fact]
	public void DriftModeTogglesBetweenDriftAndCustom ()
	{
		Scenes.Load ("Gameplay");
		GameplayManager.Instance.DriftModeToggle ();
		Assert.Equal (RCC_Settings.BehaviorType.Drift, RCC_Settings.Instance.behaviorType);
		GameplayManager.Instance.DriftModeToggle ();
		Assert.Equal (RCC_Settings.BehaviorType.Custom, RCC_Settings.Instance.behaviorType);
	}

	[Fact]
	public void MusicButtonPlaysTheCarsMusic ()
	{
		Scenes.Load ("Gameplay");
		Get<MusicPlayer> ("MusicButton").PlayMusicPressed ();
		Assert.True (Car.GetComponent<AudioSource> ().isPlaying);
	}
}
