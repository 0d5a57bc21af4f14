/*
 * Runs the chapter's final mission around one target, the perfect soldier, and plays a short
 * cinematic when it dies. Awake looks up the main camera, the end camera and the player by object
 * name. Start sends the mission data to the MissionMonitor and, if the mission has no recorded
 * clear time, asks it to show the chapter-complete dialog. When the target dies, Update slows
 * time, copies the main camera's view onto the end camera and swaps cameras and audio listeners.
 * It also hides the HUD and moves the end camera toward the target, then keeps it aimed there,
 * while a coroutine restores normal time.
 */
using UnityEngine;
using System.Collections;

public class Mission_20_Rules : MonoBehaviour
{

	private string chapterString = "Chapter1";
	private string missionString = "Mission_20";
	public static string panelString = "Mission 20\nToo Perfect";
	public static string descriptionStringMain = "Mission 20 - Too Perfect\n\n     A perfect soldier or a mindless machine? Looks like the enemy have created a successful soldier despite the countless mutant failures. This is a tough battle, don't fight head on you need to outsmart it somehow.  \n\n      \n\n";
	
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * * \n";
	private int truckFoundCount;
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private int numOfMonsters;
	private int numOfExtraEnemies;
	public GameObject extraEnemy1;
	private int numOfCivilians;
	private int numOfEnemiesDisabled;
	private bool isTechPoint1000Acquired;
	
	private float timeSecBonusLimit = 180f;
	private int timeBonusTP = 3300;
	private int numOfEnemies = 5;
	private int techPointValue = 1000;
	
	// Cinematic
	private Camera mainCamera;
	private Camera endCamera;
	private RpgCharachterScript mainPlayerChar;
	private Transform enemyTransform;

	// Main Target info
	public LifeScript perfectSoldierLife;
	
	void Awake()
	{
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;
		
		// Get the Main Camera
		mainCamera = GameObject.Find ("Main Camera").GetComponent<Camera> ();
		// Get the Ending Camera
		endCamera = GameObject.Find ("End Camera").GetComponent<Camera> ();
		// Get the Player entity
		mainPlayerChar = GameObject.Find ("MainPlayer").GetComponent<RpgCharachterScript> ();
		

		if (GameDataScript.getMissionClearTime (chapterString, missionString) > 0)
		{
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// Get the Mission Monitor and disable some feature
		missionMonitor = gameObject.GetComponent<MissionMonitor> ();
		// Get the MusicScript from MusicManager
		gameMusic = GameObject.Find ("GameMusic").GetComponent<MusicScript> ();
		
		// Disable the Extraction Point
		missionMonitor.disableExtractionPoint ();
		
		// Send the Informations to Mission Monitor
		missionMonitor.missionDescriptionString = descriptionStringMain;
		missionMonitor.timeSecBonusLimit = this.timeSecBonusLimit;
		missionMonitor.timeBonusTP = this.timeBonusTP;
		missionMonitor.numOfEnemies = this.numOfEnemies;
		missionMonitor.numOfExtraEnemies = this.numOfExtraEnemies;

		// A clear time of zero means the mission has not been cleared yet, so the dialog flag is
		// raised only on runs before the first clear.
		if (GameDataScript.getMissionClearTime (chapterString, missionString) == 0)
		{
			MissionMonitor.showChapterCompleteDialog = true;
		}

		RenderSettings.fogDensity = 0.04f;
	}
	
	// Update is called once per frame
	void Update ()
	{

		// If player is dead stop update
		if (mainPlayerChar.playerLife.isDead)
		{
			return;
		}
		
		// Check if Enemy is Chasing Player
		if ((AgentNavMeshScript.playerSeenCount >= 1) && !ExtractionPointScript.isExtracted)
		{
			gameMusic.setChaseMusic ();
			missionMonitor.disableExtractionPoint ();
		}
		
		if (perfectSoldierLife.isDead)
		{
			// Set Time Scale to Slow
			if (Time.timeScale == 1 && !ExtractionPointScript.isExtracted)
			{
				Time.timeScale = 0.05f; // Slow motion
				// WaitForSeconds counts scaled time, so at a scale of 0.05 the 0.5-second wait
				// lasts about 0.5 / 0.05 = 10 real seconds before normal speed returns.
				StartCoroutine(SlowMotionReturn(0.5f));

				// Enable Ending Camera
				endCamera.transform.position = mainCamera.transform.position;
				endCamera.transform.rotation = mainCamera.transform.rotation;
				endCamera.fieldOfView = mainCamera.fieldOfView;
				
				// The main camera and its AudioListener are turned off before the end pair is
				// turned on, so only one pair is active at a time.
				mainCamera.enabled = false;
				
				AudioListener mainAudioListener = mainCamera.GetComponent<AudioListener> ();
				mainAudioListener.enabled = false;
				
				endCamera.enabled = true;
				
				AudioListener endAudioListener = endCamera.GetComponent<AudioListener>();
				endAudioListener.enabled = true;

				missionMonitor.disableAllHUD();
				
				gameMusic.setGameMusic (gameMusic.gameMusicIntense);
				
				// Move ending Camera
				enemyTransform = perfectSoldierLife.transform;
				// Moves the camera to the target's position offset by -3, +4 and -1 on x, y and z
				// over 5 seconds; ignoretimescale lets iTween move it at real-time speed despite
				// the slow motion.
				iTween.MoveTo(endCamera.gameObject, iTween.Hash("x", enemyTransform.position.x - 3, "y", enemyTransform.position.y + 4, "z", enemyTransform.position.z - 1, "easetype", "easeInOutSine", "time", 5f,"islocal", true, "ignoretimescale", true));

			}

			// Make camera look at enemy
			if (perfectSoldierLife != null)
			{
				endCamera.transform.LookAt(enemyTransform);
			}
			else
			{
				endCamera.enabled = false;
				
				AudioListener endAudioListener = endCamera.GetComponent<AudioListener>();
				endAudioListener.enabled = false;
				
				mainCamera.enabled = true;
				
				AudioListener mainAudioListener = mainCamera.GetComponent<AudioListener>();
				mainAudioListener.enabled = true;
			}
			
			// Setting the flag on each frame after the death keeps both the cinematic setup and
			// the chase check from running again.
			ExtractionPointScript.isExtracted = true;
		}
	}
	
	/// <summary>
	/// Restores full speed after sec seconds of scaled time.
	/// </summary>
	IEnumerator SlowMotionReturn (float sec)
	{
		yield return new WaitForSeconds(sec);
		Time.timeScale = 1.0f;
	}
	
	IEnumerator DisableMissionStat (float delay)
	{
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}
	
	/// <summary>
	/// Unlocks the first mission of Chapter2 rather than a mission in the current chapter.
	/// </summary>
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission ("Chapter2", "Mission_1");
	}
	
}
