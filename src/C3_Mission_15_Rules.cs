/*
 * Runs Mission 15 of Chapter3, in which a droid joins the fight after a short delay. Start
 * configures the MissionMonitor and hides targetDroid. Update reactivates the droid once the
 * monitor's elapsedTime reaches six seconds. After the droid is destroyed, Update shows the
 * extraction instructions and enables the extraction point. While the droid exists, Update
 * requests chase music when the player has been seen.
 */
using UnityEngine;
using System.Collections;
public class C3_Mission_15_Rules : MonoBehaviour
{

	public GameObject targetDroid;
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	private string chapterString="Chapter3";
	private string missionString="Mission_15";
	
	static public string panelString="Mission 15\nCryogenics tanks";
	static public string descriptionStringMain="Mission 15 - Cryogenics tanks\n\n     One of the prototype Droid have been following your escape. It is far from perfect, its still lacking some armor but its very fast and accurate. Use the facility ahead to outsmart it and defeat it.\n\n\n\n";
	static public string descriptionString=descriptionStringMain+"Difficulty: * * * * \n";
	private string statusString1="Mission Complete!";
	private string statusString2="The truck got away.\n Mission Failed!";
	private float timeSecBonusLimit=180;
	private int timeBonusTP=2300;
	private int numOfEnemies=4;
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
		missionMonitor.disableExtractionPoint();
		missionMonitor.missionDescriptionString=descriptionStringMain;
		missionMonitor.timeSecBonusLimit=timeSecBonusLimit;
		missionMonitor.timeBonusTP=timeBonusTP;
		missionMonitor.numOfEnemies=(numOfEnemies+numOfEnemiesDisabled);
		missionMonitor.numOfExtraEnemies=numOfExtraEnemies;
		// The droid starts inactive, and Update brings it in at six seconds of mission time.
		targetDroid.SetActive(false);
	}

	// Update is called once per frame
	void Update ()
	{

		// Checked first so that, once the droid is destroyed, the activation code below never
		// touches it; Unity compares destroyed objects as null. This branch repeats every frame,
		// rewriting the status text and re-enabling extraction.
		if(targetDroid==null)
		{
			missionMonitor.missionStatString="Proceed to extraction\non the other side.";
			missionMonitor.enableExtractionPoint();
			
			return;
		}
		if(AgentNavMeshScript.playerSeenCount>=1 && ExtractionPointScript.isExtracted==false)
			gameMusic.setChaseMusic();
		// elapsedTime is read from the MissionMonitor. At 5.9 the droid stays hidden; at 6.02 it
		// is activated.
		float time=missionMonitor.elapsedTime;
		if(time>=6)
		{
			// SetActive is only called while the droid is inactive, so in practice activation
			// happens on the first frame past six seconds.
			if(targetDroid.activeInHierarchy==false)
			{
				targetDroid.SetActive(true);
			}
		}

	}
	
	IEnumerator SlowMotionReturn(float sec) 
	{
		yield return new WaitForSeconds(sec);
		// Returns time to normal speed once the scaled wait ends.
		Time.timeScale=1;
	}
	IEnumerator DisableMissionStat(float delay) 
	{
		yield return new WaitForSeconds(delay);
		missionMonitor.missionStatString="  ";
	}

	public void MsgUnlockNextStage(int value)
	{
		// Unlocks Mission_16 in the same chapter.
		GameDataScript.setUnlockMission(chapterString, "Mission_16");
	}

	void LateUpdate()
	{
	}

}
