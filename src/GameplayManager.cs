/*
 * Runs the gameplay scene. On Start it sets the global audio volume from the stored "carsound"
 * flag, picks the environment and vehicle prefab from indices stored in PlayerPrefs (index 0 when
 * a key is missing), and spawns the car at the environment's start transform. ActivateEnviroment
 * has to run before ActivatePlayer, because the spawn point comes from selectedEnv. Each frame,
 * the instruction panel and key-button animation follow whether the spawned car's engine is
 * running. StartTheMission fades the camera, and 1.5 seconds later it saves the car's pose,
 * teleports the car to the mission start and starts the Timer; ResumeFromLastMission restores that
 * pose and shuts the mission down.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameplayManager: MonoBehaviour 
{
	public GameObject[] playerVehiclesPrefabs;
	public Enviroment[] enviroments;
	public GameplayScreensHandler GPSH;
	/// <summary>
	/// Set by the first Awake; any later instance only logs an error and leaves Instance pointing
	/// at the first.
	/// </summary>
	public static GameplayManager Instance { get; set; }
	public GameObject RccCanvas;
	public GameObject RccCamera;
	public GameObject instructionPanel;
	Enviroment selectedEnv;
	GameObject selectedPlayerVehicle;
	public GameObject activatedPlayerVehicle;
	GameObject activatedEnviroment;
	public Text Coins;
	public AudioSource Source;
	public AudioClip Clip;
	/// <summary>
	/// A stored 1 turns sound on; any other value, including the 0 that PlayerPrefs.GetInt returns
	/// for a missing key, mutes all audio.
	/// </summary>
	private int carsound;
	public GameObject timertext;
	public GameObject KeyButton;
	public Animator KeyButtonAnimator;

	/// <summary>
	/// Pose captured when a mission starts and restored by ResumeFromLastMission, so the car goes
	/// back to where the player entered the mission.
	/// </summary>
	Vector3 PlayerLastPosition;
	Quaternion PlayerLastRotation;
	public MissionManager[] Missions;
	public GameObject MessageScreen, LastMissionGameObject, MissionStartScreen;
	public void UpdateUI()
	{
		Coins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
	}
	public void CoinCollected(int v)
	{
		// Read-modify-write of the shared coin total; for example, 1200 stored plus 8000 gives
		// 9200.
		PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + v);
		UpdateUI();
		// Plays Clip on whatever AudioSource Source holds; once Start has run, that is the
		// component added there.
		Source.PlayOneShot(Clip);
	}
	public void CoinCollected()
	{
		CoinCollected(8000);
	}

	void Awake ()
	{
		if(Instance == null)
		{
			Instance = this;
		}
		else
		{
			Debug.LogError("Found another instance of GameplayManager");
		}
	}
	void Start() 
	{
		// PlayerPrefs.GetInt yields 0 when the key is absent, so a first run with no setting saved
		// starts muted.
		carsound = PlayerPrefs.GetInt("carsound");

		Debug.Log("car Sound " + carsound);
		if (carsound == 1)
		{
			AudioListener.volume = 1;
		}
		else
		{
			AudioListener.volume = 0;
		}
		ActivateEnviroment();
		ActivatePlayer();
		// Display 2 keeps the vehicle-control canvas off the main screen until BackToGameplay sets
		// it back to 0.
		RccCanvas.GetComponent<Canvas>().targetDisplay = 2;
		RccCamera.SetActive (false);
		UpdateUI();
		Source = gameObject.AddComponent<AudioSource>();
		Source.clip = Clip;
		KeyButtonAnimator = KeyButton.GetComponent<Animator> ();
	}

	public void Update()
	{
		// Called every frame, so the panel keeps tracking the engine state without any event.
		ShowInstructionPanel ();
	}

	void ShowInstructionPanel ()
	{
		// Skipped until a vehicle exists, since the engine flag is read from its controller.
		if (activatedPlayerVehicle != null) {
			if (!activatedPlayerVehicle.GetComponent<RCC_CarControllerV3> ().engineRunning) {
				instructionPanel.SetActive (true);
				Debug.Log ("instruction panel activated...");
				KeyButtonAnimator.enabled = true;
			} else {
				instructionPanel.SetActive (false);
				Debug.Log ("instruction panel DEactivated...");
				KeyButtonAnimator.enabled = false;
				// With the animator off, the scale is reset so the button doesn't stay at the size
				// the animation left it.
				KeyButton.transform.localScale = new Vector3 (1, 1, 1);
			}
		}
	}

	public void BackToGameplay ()
	{
		RccCanvas.GetComponent<Canvas> ().targetDisplay = 0;
		RccCamera.SetActive (true);
		// Refreshes the panel at once instead of waiting for the next Update.
		ShowInstructionPanel ();
	}

	/// <summary>
	/// Replaces the car that the instruction panel and the mission teleport code act on.
	/// </summary>
	public void SetActiveVehicle (GameObject _rccVehicle)
	{
		activatedPlayerVehicle = _rccVehicle;
	}

	void ActivateEnviroment ()
	{
		if(PlayerPrefs.HasKey(ConstantIdentifiers.Selected_Enviroment))
		{
			int selectedEnviroment = PlayerPrefs.GetInt(ConstantIdentifiers.Selected_Enviroment);
			// The stored index is used unchecked and must lie inside enviroments.
			selectedEnv = enviroments[selectedEnviroment];
		}
		else
		{
			selectedEnv = enviroments[0];
		}
	}

	void ActivatePlayer ()
	{
		if(PlayerPrefs.HasKey(ConstantIdentifiers.Selected_Vehicle))
		{
			int selectedVehicle = PlayerPrefs.GetInt(ConstantIdentifiers.Selected_Vehicle);
			// The stored index comes from GarageController.SelectVehicle, so its order must match
			// playerVehiclesPrefabs.
			selectedPlayerVehicle = playerVehiclesPrefabs[selectedVehicle];
		}
		else
		{
			selectedPlayerVehicle = playerVehiclesPrefabs[0];
		}

		activatedPlayerVehicle = Instantiate(selectedPlayerVehicle, selectedEnv.playerStartingPosition.position , selectedEnv.playerStartingPosition.rotation);
	}

	public void StartTheMission()
	{
		// The fade goes to black over 1 s, then back over 1 s; the delayed call below therefore
		// moves the car while the screen is fading back in.
		StartCoroutine(Instance.CameraFadeCoroutine());
		// Invoke finds the method by its string name, so renaming
		// StartMissionWithSelectedMissionIndex would silently stop missions from starting.
		Invoke("StartMissionWithSelectedMissionIndex", 1.5f);

	}
	public void StartMissionWithSelectedMissionIndex()
	{
		// LastMissionGameObject has to be set and carry a missionenablerscript before this runs;
		// its MissionIndex picks the entry in Missions.
		MissionManager _mission = Missions[LastMissionGameObject.GetComponent<missionenablerscript>().MissionIndex];
		// The pose is saved before the teleport below overwrites it.
		PlayerLastPosition = activatedPlayerVehicle.transform.position;
		PlayerLastRotation = activatedPlayerVehicle.transform.rotation;
		timertext.SetActive(true);
		_mission.Checkpointscene.SetActive(true);

		activatedPlayerVehicle.transform.position = _mission.MissionStartingposition.transform.position;
		// The camera is moved together with the car so it doesn't trail across the map.
		RccCamera.transform.position = _mission.MissionStartingposition.transform.position;
		activatedPlayerVehicle.transform.rotation = _mission.MissionStartingposition.transform.rotation;
		gameObject.GetComponent<Timer>().StartTimer(_mission.maxtime);
		_mission.MissionsObstacles.SetActive(true);

	 }

	public void UpdateMessageTextGameFailed ()
	{
		MessageScreen.GetComponent<CoinsEarnedScreen>().SetMessage("Failed To Complete Mission");
	}

	public void ResumeFromLastMission()
	{
		missionenablerscript _lastMissionEnablerScript = LastMissionGameObject.GetComponent<missionenablerscript>();
		MissionManager _mission = Missions[_lastMissionEnablerScript.MissionIndex];
		timertext.SetActive(false);
		_mission.Checkpointscene.SetActive(false);
		// Reactivates the first checkpoint and hides the rest, through the MissionManager found on
		// Checkpointscene, so the mission can be replayed.
		_mission.Checkpointscene.GetComponent<MissionManager>().ResetCheckpoints();
		activatedPlayerVehicle.transform.position = PlayerLastPosition;
		activatedPlayerVehicle.transform.rotation = PlayerLastRotation;
		// Reset, then stop, so the timer is left at zero and idle.
		gameObject.GetComponent<Timer>().ResetTimer();
		gameObject.GetComponent<Timer>().StopTimer();
		_mission.MissionsObstacles.SetActive(false);
		RccCamera.transform.position = PlayerLastPosition;
		_lastMissionEnablerScript.DisableAndReEnableWithDelay();


		MessageScreen.GetComponent<CoinsEarnedScreen>().SetMessage("Congratulations You Earned 50,000 Coins For Completing Missions");
		MessageScreen.SetActive(true);

	}

	public void LevelFailed ()
	{
		// Also reached by name through SendMessage from LevelFailer.
		GPSH.LevelDidFailedNonStatic ();
	}

	public void LevelCompleted ()
	{
		GPSH.LevelDidCompletedNonStatic();
		gameObject.GetComponent<Timer>().ResetTimer();
		gameObject.GetComponent<Timer>().StopTimer();
		// The reward amount comes from the mission's enabler script and is added through the same
		// coin path as pickups.
		CoinCollected(LastMissionGameObject.GetComponent<missionenablerscript>().CoinsToCollectAfterCompletion);
	}

	public void DriftModeToggle()
	{
		Debug.Log ("Drift Mode Toggle");
		// Any type other than Drift switches to Drift; Drift switches to Custom.
		if (RCC_Settings.Instance.behaviorType != RCC_Settings.BehaviorType.Drift) {
			RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Drift;
		} else {
			RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Custom;
		}
	}

	public IEnumerator CameraFadeCoroutine ()
	{
		Debug.Log("Camera Fade");
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(1, 1);
		yield return new WaitForSeconds(1.0f);
		iTween.CameraFadeTo(0, 1);
	}

}
