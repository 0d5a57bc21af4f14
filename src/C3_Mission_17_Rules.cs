/*
 * Runs Mission 17 of Chapter3, the rescue of two scientists held by two hostage guards. Awake
 * hides the 2500 tech-point pickup if the mission was cleared before, and Start hides two backup
 * soldiers. Update first fails the mission if either scientist is destroyed, and marks it done
 * once both rescue triggers have fired. Otherwise it retags the scientists on alarm, releases the
 * backups when both guards are down, opens extraction after two civilian sightings, and credits
 * the pickup once when it disappears.
 */
using UnityEngine;
using System.Collections;
public class C3_Mission_17_Rules : MonoBehaviour
{

	public GameObject techPoint2500;
	public GameObject scientist1;
	public GameObject scientist2;
	public GameObject bkpSoldier_1;
	public GameObject bkpSoldier_2;
	public SeenTrigger rescueTrigger1;
	public SeenTrigger rescueTrigger2;
	public LifeScript hostageGuard1;
	public LifeScript hostageGuard2;

	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	private string chapterString="Chapter3";
	private string missionString="Mission_17";
	
	static public string panelString="Mission 17\nTechnical Support";
	static public string descriptionStringMain="Mission 17 - Technical Support\n\n     Rescue the scientist detained in a storage facility. We need his ability to modify some of the inactive Droids to turn it into an armor suit. Stay hidden, guards will eliminate the prisoner when alarmed.\n\n\n\n";
	static public string descriptionString=descriptionStringMain+"Difficulty: * * * * *\n";
	private string statusString1="Mission Complete!";
	private string statusString2="The truck got away.\n Mission Failed!";
	private float timeSecBonusLimit=180;
	private int timeBonusTP=1300;
	private int numOfEnemies=7;
	private int numOfMonsters=1;
	private int numOfExtraEnemies=0;
	private int numOfCivilians=2;
	private int numOfEnemiesDisabled=0;
	private bool isTechPoint2500Acquired;
	private int techPointValue=2500;
	//Use this for initialization
	void Awake () 
	{


		GameDataScript.selectedChapterString=chapterString;
		GameDataScript.selectedMissionString=missionString;
		mainCamera=GameObject.Find("Main Camera").GetComponent<Camera>();
		mainPlayerChar=GameObject.Find("MainPlayer").GetComponent<RpgCharachterScript>();
		missMonitor=GameObject.Find("MissionMonitor").GetComponent<MissionMonitor>();
		// A positive clear time means the mission was finished before. The pickup is removed and
		// the flag set, so the check at the end of Update never credits it again.
		if(GameDataScript.getMissionClearTime(chapterString, missionString)>0)
		{
			isTechPoint2500Acquired=true;
			techPoint2500.SetActive(false);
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
		RenderSettings.fogDensity=0.02F;
		// The backups stay hidden until both hostage guards are asleep or dead.
		bkpSoldier_1.SetActive(false);
		bkpSoldier_2.SetActive(false);
	}

	// Update is called once per frame
	void Update ()
	{

		// Tested first, so losing either scientist overrides a rescue.
		if(scientist1==null || scientist2==null)
		{
			missionMonitor.missionStatString="Scientists died\nMission failed!";
			return;
		}

		// Both triggers must have fired; one rescued scientist is not enough.
		if(rescueTrigger1.isTriggered && rescueTrigger2.isTriggered)
		{
			ExtractionPointScript.isExtracted=true;
			return;
		}
		
		if(AgentNavMeshScript.playerSeenCount>=1 && ExtractionPointScript.isExtracted==false)
		{
			gameMusic.setChaseMusic();
			// While the alarm is on, both scientists are tagged Player. The guard block below runs
			// later in the same frame and can overwrite this with Body.
			if(scientist1!=null)
			{
				scientist1.tag="Player";
			}
			if(scientist2!=null)
			{
				scientist2.tag="Player";

			}
		}

		// Unity treats destroyed references as null, so this whole block is skipped if either
		// guard object has been destroyed.
		if(hostageGuard1!=null && hostageGuard2!=null)
		{
			// Each guard counts as down when sleeping or dead. Guard1 sleeping and guard2 dead
			// passes; guard1 sleeping alone does not.
			if((hostageGuard1.isSleeping==true || hostageGuard1.isDead==true) && (hostageGuard2.isSleeping==true || hostageGuard2.isDead==true))
			{
				if(scientist1!=null)
				{
					scientist1.tag="Body";
				}
				if(scientist2!=null)
				{
					scientist2.tag="Body";
					
				}
				// This repeats each frame while both guards are down; activating an already active
				// object changes nothing.
				if(bkpSoldier_1!=null)
				{
					bkpSoldier_1.SetActive(true);
				}
				if(bkpSoldier_2!=null)
				{
					bkpSoldier_2.SetActive(true);
				}


			}
		}
		// civilianSeenCount is a shared static. At 2 or more, the message and extraction are
		// reapplied every frame until isExtracted is set.
		if(AgentNavMeshScript.civilianSeenCount>=2 && ExtractionPointScript.isExtracted==false)
		{
			missionMonitor.missionStatString="Protect the scientists and get to extraction.";
			missionMonitor.enableExtractionPoint();
			
		}

		// The pickup counts as collected once it is inactive. The flag limits the credit to a
		// single grant of techPointValue, here 2500.
		if(techPoint2500.activeInHierarchy==false && isTechPoint2500Acquired==false)
		{
			isTechPoint2500Acquired=true;
			GameDataScript.creditTechPoints(techPointValue);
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
		GameDataScript.setUnlockMission(chapterString, "Mission_18");
	}

	void LateUpdate()
	{
	}

}
