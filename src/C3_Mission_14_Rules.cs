/*
 * Sets up and runs Mission 14 of Chapter3. Awake records this chapter and mission in the shared
 * GameDataScript statics and finds scene objects by name. Start then pushes the description, time
 * bonus and enemy count into the MissionMonitor on the same GameObject. Each frame, Update watches
 * mainBrain: once it is destroyed, Update sets the static ExtractionPointScript.isExtracted flag.
 * Until then, it asks for chase music whenever an agent has seen the player.
 */
using UnityEngine;
using System.Collections;
public class C3_Mission_14_Rules : MonoBehaviour
{

	public GameObject mainBrain;
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	private string chapterString="Chapter3";
	private string missionString="Mission_14";
	
	static public string panelString="Mission 14\nArtificial Intelligence";
	static public string descriptionStringMain="Mission 14 - Artificial Intelligence\n\n     We have located the Science facility responsible for developing the AI for the Droid soldiers. Destroy the Mainframe computer located underground. Stay hidden, this area is guarded by early version of the Droids.\n\n\n\n";
	static public string descriptionString=descriptionStringMain+"Difficulty: * * * * \n";
	private string statusString1="Mission Complete!";
	private string statusString2="The truck got away.\n Mission Failed!";
	private float timeSecBonusLimit=180;
	private int timeBonusTP=1300;
	private int numOfEnemies=4;
	private int numOfMonsters=2;
	private int numOfExtraEnemies=0;
	private int numOfCivilians=0;
	private int numOfEnemiesDisabled=0;

	//Use this for initialization
	void Awake () 
	{


		GameDataScript.selectedChapterString=chapterString;
		GameDataScript.selectedMissionString=missionString;
		// GameObject.Find matches the exact object name, so renaming "Main Camera", "MainPlayer"
		// or "MissionMonitor" in the scene makes the GetComponent call run on null.
		mainCamera=GameObject.Find("Main Camera").GetComponent<Camera>();
		mainPlayerChar=GameObject.Find("MainPlayer").GetComponent<RpgCharachterScript>();
		missMonitor=GameObject.Find("MissionMonitor").GetComponent<MissionMonitor>();
		if(GameDataScript.getMissionClearTime(chapterString, missionString)>0)
		{
		}
	}


	void Start ()
	{
		missionMonitor=this.gameObject.GetComponent<MissionMonitor>();
		gameMusic=GameObject.Find("GameMusic").GetComponent<MusicScript>();
		missionMonitor.disableExtractionPoint();
		missionMonitor.missionDescriptionString=descriptionStringMain;
		missionMonitor.timeSecBonusLimit=timeSecBonusLimit;
		missionMonitor.timeBonusTP=timeBonusTP;
		// The monitor is given active plus disabled enemies; with 4 and 0 it is told 4.
		missionMonitor.numOfEnemies=(numOfEnemies+numOfEnemiesDisabled);
		missionMonitor.numOfExtraEnemies=numOfExtraEnemies;
		RenderSettings.fogDensity=0.02F;

	}

	// Update is called once per frame
	void Update ()
	{

		// To disable by just destroying the main brain to stop all enemies
		if(mainBrain==null)
		{
			// Unity reports a destroyed GameObject as equal to null, so this branch runs from the
			// frame the brain is destroyed and sets the flag again every later frame. The return
			// skips the music check.
			ExtractionPointScript.isExtracted=true;
			return;
		}
		// The isExtracted test stops chase music being requested after the mission is marked done.
		if(AgentNavMeshScript.playerSeenCount>=1 && ExtractionPointScript.isExtracted==false)
			gameMusic.setChaseMusic();


	}
	
	IEnumerator SlowMotionReturn(float sec) 
	{
		yield return new WaitForSeconds(sec);
		// Restores normal speed after sec seconds. WaitForSeconds counts scaled time, so a slowed
		// timeScale stretches the real wait.
		Time.timeScale=1;
	}
	IEnumerator DisableMissionStat(float delay) 
	{
		yield return new WaitForSeconds(delay);
		// Overwrites the status text after the delay, clearing whatever message was shown.
		missionMonitor.missionStatString="  ";
	}

	public void MsgUnlockNextStage(int value)
	{
		// Unlocks Mission_15 in the same chapter.
		GameDataScript.setUnlockMission(chapterString, "Mission_15");
	}

	void LateUpdate()
	{
	}

}
