/*
 * Runs Mission 19 of Chapter3, in which three droids and two engines must be destroyed. Start
 * configures the MissionMonitor and the fog. Update marks the mission done only when all five
 * objects are gone. Once all three droids are gone but an engine remains, Update tells the player
 * to destroy the power source. While the mission is not done, Update requests chase music when the
 * player has been seen.
 */
using UnityEngine;
using System.Collections;
public class C3_Mission_19_Rules : MonoBehaviour
{
	public GameObject droid1;
	public GameObject droid2;
	public GameObject droid3;
	public GameObject engine1;
	public GameObject engine2;

	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	private string chapterString="Chapter3";
	private string missionString="Mission_19";
	
	static public string panelString="Mission 19\nIron Fist";
	static public string descriptionStringMain="Mission 19 - Iron Fist\n\n     Use the complete Iron suit and eliminate 3 enemy Droids and destroy the main Robotics factory. The new armor suit has better defense than the previous one you used. We also dropped Cryo-tanks with explosives somewhere in the area. \n\n\n\n";
	static public string descriptionString=descriptionStringMain+"Difficulty: * * * * *\n";
	private float timeSecBonusLimit=180;
	private int timeBonusTP=1300;
	private int numOfEnemies=5;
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
		// Sets fog density in Start, replacing the scene's render setting for this mission.
		RenderSettings.fogDensity=0.02F;
	}

	// Update is called once per frame
	void Update ()
	{
		// Unity reports destroyed objects as null, so all five must be destroyed before the flag
		// is set. Returning also stops the prompt and music checks.
		if(engine1==null && engine2==null && droid1==null && droid2==null && droid3==null)
		{
			ExtractionPointScript.isExtracted=true;
			return;
		}
		// The prompt is rewritten every frame while any engine remains. When the last engine goes,
		// the check above completes the mission on the next frame.
		if(droid1==null && droid2==null && droid3==null)
		{
			if(engine1!=null || engine2!=null)
			{
				missionMonitor.missionStatString="Destroy the factory\npower source.";
				
			}
		}
		// The isExtracted test stops chase music being requested after completion.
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
		missionMonitor.missionStatString="  ";
	}

	public void MsgUnlockNextStage(int value)
	{
		// Unlocks Mission_20 in the same chapter.
		GameDataScript.setUnlockMission(chapterString, "Mission_20");
	}

	void LateUpdate()
	{
	}

}
