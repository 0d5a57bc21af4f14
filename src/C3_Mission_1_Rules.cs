/*
 * Runs Mission 1 of Chapter3, a sneak-past mission whose extraction point is open from the start.
 * Start configures the MissionMonitor and the fog. Every frame, Update checks the static
 * LifeScript.isPlayerOnPursuit. During a pursuit it plays chase music and closes extraction;
 * otherwise it plays normal music and opens extraction again. This script sets no completion flag
 * itself.
 */
using UnityEngine;
using System.Collections;
public class C3_Mission_1_Rules : MonoBehaviour
{

	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	private string chapterString="Chapter3";
	private string missionString="Mission_1";
	
	static public string panelString="Mission 1\nWinter has come";
	static public string descriptionStringMain="Mission 1 - Winter has come\n\n     Sneak past the guards and run towards the rail tracks. This is the North border of the enemy territory and its well guarded avoid detection. Winter is a harsh weather for doing missions, stay safe.\n\n\n\n";
	static public string descriptionString=descriptionStringMain+"Difficulty: * * * * \n";
	private float timeSecBonusLimit=180;
	private int timeBonusTP=1300;
	private int numOfEnemies=6;
	private int numOfMonsters=0;
	private int numOfExtraEnemies=0;
	private int numOfCivilians=0;
	private int numOfEnemiesDisabled=0;

	//Use this for initialization
	void Awake () 
	{


		GameDataScript.selectedChapterString=chapterString;
		GameDataScript.selectedMissionString=missionString;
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
		// Unlike the other missions here, extraction starts enabled; Update closes it only while
		// the player is pursued.
		missionMonitor.enableExtractionPoint();
		missionMonitor.missionDescriptionString=descriptionStringMain;
		missionMonitor.timeSecBonusLimit=timeSecBonusLimit;
		missionMonitor.timeBonusTP=timeBonusTP;
		missionMonitor.numOfEnemies=(numOfEnemies+numOfEnemiesDisabled);
		missionMonitor.numOfExtraEnemies=numOfExtraEnemies;
		RenderSettings.fogDensity=0.02F;
	}

	// Update is called once per frame
	void Update ()
	{
		// The else branch also runs once isExtracted is true. After extraction, normal music and
		// an open extraction point are requested every frame.
		if(LifeScript.isPlayerOnPursuit && ExtractionPointScript.isExtracted==false)
		{
			gameMusic.setChaseMusic();
			missionMonitor.disableExtractionPoint();

		}
		else
		{
			// Called every frame the player is not pursued, with the gameNormal track taken from
			// the music script itself.
			gameMusic.setGameMusic(gameMusic.gameNormal);
			missionMonitor.enableExtractionPoint();
			
		}


	}
	
	IEnumerator SlowMotionReturn(float sec) 
	{
		yield return new WaitForSeconds(sec);
		Time.timeScale=1;
	}
	IEnumerator DisableMissionStat(float delay) 
	{
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString="  ";
	}
	public void MsgUnlockNextStage(int value)
	{
		// Unlocks Mission_2 in the same chapter.
		GameDataScript.setUnlockMission(chapterString, "Mission_2");
	}

}
