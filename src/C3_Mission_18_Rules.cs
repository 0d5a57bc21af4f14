/*
 * Runs Mission 18 of Chapter3, in which two tanks must be destroyed. Awake records the selection
 * and finds the camera and monitor by name. Start takes the player character from
 * GameDataScript.mainPlayer and tells the MissionMonitor there are no enemies. Update marks the
 * mission done when both tanks are dead. Until then, it requests chase music when the player has
 * been seen.
 */
using UnityEngine;
using System.Collections;
public class C3_Mission_18_Rules : MonoBehaviour
{
	public LifeScript tank1Life;
	public LifeScript tank2Life;

	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	private string chapterString="Chapter3";
	private string missionString="Mission_18";
	
	static public string panelString="Mission 18\nAlpha Test";
	static public string descriptionStringMain="Mission 18 - Alpha Test\n\n     Two Panzer tanks are approaching our forward base. This is the best time to test out one of the converted Droid suit and eliminate the tanks before they destroy our base.\n\n\n\n";
	static public string descriptionString=descriptionStringMain+"Difficulty: * * * * *\n";
	private string statusString1="Mission Complete!";
	private string statusString2="The truck got away.\n Mission Failed!";
	private float timeSecBonusLimit=180;
	private int timeBonusTP=2300;
	private int numOfEnemies=0;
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
		missMonitor=GameObject.Find("MissionMonitor").GetComponent<MissionMonitor>();
		if(GameDataScript.getMissionClearTime(chapterString, missionString)>0)
		{
		}
	}


	void Start ()
	{
		// The player is taken from GameDataScript.mainPlayer rather than by scene name, so that
		// static must be set before this Start runs.
		mainPlayerChar=GameDataScript.mainPlayer.GetComponent<RpgCharachterScript>();
		missionMonitor=this.gameObject.GetComponent<MissionMonitor>();
		gameMusic=GameObject.Find("GameMusic").GetComponent<MusicScript>();
		missionMonitor.disableExtractionPoint();
		missionMonitor.missionDescriptionString=descriptionStringMain;
		missionMonitor.timeSecBonusLimit=timeSecBonusLimit;
		missionMonitor.timeBonusTP=timeBonusTP;
		// 0 plus 0, so the monitor counts no enemies; the tanks watched in Update are not part of
		// this count.
		missionMonitor.numOfEnemies=(numOfEnemies+numOfEnemiesDisabled);
		missionMonitor.numOfExtraEnemies=numOfExtraEnemies;
	}

	// Update is called once per frame
	void Update ()
	{
		// Both tanks must be dead. Unlike the pilot check in Mission 16, a sleeping state does not
		// count here.
		if(tank1Life.isDead && tank2Life.isDead)
		{
			// Returning right after setting the flag also skips the chase-music request below.
			ExtractionPointScript.isExtracted=true;
			return;
		}
		if(AgentNavMeshScript.playerSeenCount>=1 && ExtractionPointScript.isExtracted==false)
			gameMusic.setChaseMusic();


	}
	
	IEnumerator SlowMotionReturn(float sec) 
	{
		yield return new WaitForSeconds(sec);
		Time.timeScale=1;
	}
	IEnumerator DisableMissionStat(float delay) 
	{
		yield return new WaitForSeconds(delay);
		// Clears the displayed status message after the delay.
		missionMonitor.missionStatString="  ";
	}

	public void MsgUnlockNextStage(int value)
	{
		// Unlocks Mission_19 in the same chapter.
		GameDataScript.setUnlockMission(chapterString, "Mission_19");
	}

	void LateUpdate()
	{
	}

}
