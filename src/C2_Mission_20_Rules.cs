/*
 * Runs the tank battle that ends chapter 2. Awake finds the main camera, a separate End Camera and
 * the player. Start hides the extraction point, passes the scoring values to the MissionMonitor,
 * and asks for the chapter-complete dialog when the mission has no clear time yet. Each frame,
 * Update does nothing once the player is dead. It plays chase music and closes extraction while
 * the player is seen. When panzer5Tank's LifeScript reports isDead, it runs a one-time slow-motion
 * cutaway to the End Camera, then sets ExtractionPointScript.isExtracted to mark the win.
 */
using UnityEngine;
using System.Collections;

public class C2_Mission_20_Rules : MonoBehaviour {
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;

	/// <summary>
	/// Victory depends only on this tank's isDead flag; the Panzer IV references are not read by
	/// the rules below.
	/// </summary>
	public LifeScript panzer5Tank;

	public LifeScript panzer4_A;
	public LifeScript panzer4_B;

	public TankAgentScript panzer4_A_Agent;
	public TankAgentScript panzer4_B_Agent;

	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfEnemiesDisabled = 0;

	private bool isDocumentAcquired = false;

	private Camera mainCamera;
	private Camera endCamera;

	private RpgCharachterScript mainPlayerChar;

	private Transform enemyTransform;

	private string chapterString = "Chapter2";
	private string missionString = "Mission_20";

	private string statusString1 = "Get to the extraction point to complete the mission.";

	private float timeSecBonusLimit = 240;
	private int timeBonusTP = 5400;	
	private int numOfEnemies = 5;
	private int numOfCivilians = 2;

	public static string panelString = "Mission 20\nPink Panther";
	public static string descriptionStringMain = "Mission 20 - Pink Panther\n\n     Our Sherman tank is out of commision.  We will use the Panzer IV we got from the previous mission. Do whatever is necessary to defeat the Panzer V aka Panther. This is a far more superior tank however, based from reports its weak at the cannon head as this is only a prototype hence the pink color.  \n\n     \n\n";
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * * *\n";

	void Awake () {
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;

		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		// The End Camera must exist in the scene, because the victory cutaway moves and enables
		// it.
		endCamera = GameObject.Find("End Camera").GetComponent<Camera>();
		mainPlayerChar = GameObject.Find("MainPlayer").GetComponent<RpgCharachterScript>();

		if(GameDataScript.getMissionClearTime(chapterString, missionString) > 0){
		}
	}

	void Start () {
		missionMonitor = gameObject.GetComponent<MissionMonitor>();
		gameMusic = GameObject.Find("GameMusic").GetComponent<MusicScript>();

		missionMonitor.disableExtractionPoint();

		missionMonitor.missionDescriptionString = C2_Mission_20_Rules.descriptionStringMain;
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;

		// A clear time of 0 means the mission has not been cleared, so only a first clear of this
		// last Chapter 2 mission raises the static chapter-complete flag.
		if(GameDataScript.getMissionClearTime(chapterString, missionString) == 0){
			MissionMonitor.showChapterCompleteDialog = true;
		}

		RenderSettings.fogDensity = 0.023f; 
	}

	void Update () {
		// Once the player is dead, no music, extraction or victory logic runs.
		if(mainPlayerChar.playerLife.isDead == true) {
			return;
		}

		if( AgentNavMeshScript.playerSeenCount > 0 && ExtractionPointScript.isExtracted == false ) {
			gameMusic.setChaseMusic();
			// Extraction is closed again on every frame in which the player has been seen.
			missionMonitor.disableExtractionPoint();
		}

		// This block runs on every frame after the tank dies; the guard below limits the camera
		// setup to the first of those frames.
		if(panzer5Tank.isDead) {
			if(Time.timeScale == 1.0f && ExtractionPointScript.isExtracted == false) {
				Time.timeScale = 0.05f;
				// WaitForSeconds counts scaled time, so at a scale of 0.05 a wait of 0.5 seconds
				// lasts about 0.5 / 0.05 = 10 real seconds.
				StartCoroutine(SlowMotionReturn(0.5f));
	
				// The end camera starts at the main camera's exact pose and field of view, so the
				// switch does not jump.
				endCamera.transform.position = mainCamera.transform.position;
				endCamera.transform.rotation = mainCamera.transform.rotation;
				endCamera.fieldOfView = mainCamera.fieldOfView;
	
				mainCamera.enabled = false;
				// Only the end camera's AudioListener stays enabled, so exactly one listener hears
				// the scene.
				AudioListener mainCameraAudioListener = mainCamera.GetComponent<AudioListener>();
				mainCameraAudioListener.enabled = false;
				
				endCamera.enabled = true;
				AudioListener endCameraAudioListener = endCamera.GetComponent<AudioListener>();
				endCameraAudioListener.enabled = true;

				missionMonitor.disableAllHUD();
				gameMusic.setGameMusic(gameMusic.gameMusicIntense);

				enemyTransform = panzer5Tank.transform; 

				// The target is an offset from the tank. For example, a tank at (100, 0, 50) gives
				// (90, 3, 46). The move takes 5 seconds and ignores the time scale, so it is not
				// slowed by the 0.05 scale.
				iTween.MoveTo(endCamera.gameObject, iTween.Hash("x", enemyTransform.position.x - 10f, "y", enemyTransform.position.y + 3, "z", enemyTransform.position.z - 4, "easetype", "easeInOutSine", "time", 5f, "islocal", true, "ignoretimescale", true));
			}
			// This is repeated every frame, so the camera keeps facing the tank while iTween moves
			// it.
			endCamera.transform.LookAt(enemyTransform);

			ExtractionPointScript.isExtracted = true; // use this script as victory
		}
	}
	
	/// <summary>
	/// Restores normal speed after the scaled-time wait that begins the victory slow motion.
	/// </summary>
	IEnumerator SlowMotionReturn(float sec) {
		yield return new WaitForSeconds(sec);
		Time.timeScale = 1f;
	}

	/// <summary>
	/// After the delay, the status text is replaced with two spaces.
	/// </summary>
	IEnumerator DisableMissionStat(float delay) {
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString = "  ";
	}

	/// <summary>
	/// Clearing this mission unlocks the first mission of Chapter3.
	/// </summary>
	public void MsgUnlockNextStage(int value) {
		GameDataScript.setUnlockMission("Chapter3", "Mission_1");
	}
}
