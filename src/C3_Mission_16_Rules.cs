/*
 * Runs Mission 16 of Chapter3, in which a pilot must be stopped before a cargo plane leaves along
 * a WhiteCat path. Awake caches the plane's PathDriver and PlaneAI and the pilot's LifeScript, and
 * Start configures the MissionMonitor. Update checks conditions in priority order. First, the
 * plane's path location reaching 900 shows failure. Next, a dead or sleeping pilot marks the
 * mission done. Then an alarm sends the pilot off his post. Last, the plane trigger removes the
 * pilot and starts the plane along pathPlane1 from location 0 through enableVehicle.
 */
using UnityEngine;
using System.Collections;
public class C3_Mission_16_Rules : MonoBehaviour
{

	public GameObject planeCargo;
	public MachineLifeScript leftProppeler;
	public MachineLifeScript rightProppeler;
	public WhiteCat.Path pathPlane1;
	public SeenTrigger planeTrigger;
	public AgentNavMeshScript pilotAgent;


	private WhiteCat.PathDriver planeDriver;
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	private string chapterString="Chapter3";
	private string missionString="Mission_16";
	
	static public string panelString="Mission 16\nWeaponize";
	static public string descriptionStringMain="Mission 16 - Weaponize\n\n     Nitrogen was good in disabling the droid. Acquire more of it by stopping a cargo plane before it takes off. Stay hidden and eliminate the pilot before he gets to the plane.\n\n\n\n";
	static public string descriptionString=descriptionStringMain+"Difficulty: * * * * \n";
	private string statusString1="Mission Complete!";
	private string statusString2="The truck got away.\n Mission Failed!";
	private float timeSecBonusLimit=180;
	private int timeBonusTP=1300;
	private int numOfEnemies=5;
	private int numOfMonsters=0;
	private int numOfExtraEnemies=0;
	private int numOfCivilians=1;
	private int numOfEnemiesDisabled=0;
	private PlaneAI planeAI;
	private float lastPathLerpY;
	private float lastPathYValue;
	private LifeScript pilotLife;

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

		// These lookups run in Awake, so planeCargo and pilotAgent must already be assigned in the
		// inspector when the scene loads.
		planeDriver=planeCargo.GetComponent<WhiteCat.PathDriver>();
		planeAI=planeCargo.GetComponent<PlaneAI>();
		// Both start at 41, so the easing in Update begins with no gap to close.
		lastPathLerpY=41;
		lastPathYValue=41;
		pilotLife=pilotAgent.GetComponent<LifeScript>();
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

	}

	// Update is called once per frame
	void Update ()
	{
		// Eases lastPathLerpY toward lastPathYValue at a rate scaled by frame time. With deltaTime
		// 0.02 it covers 4% of the gap per frame.
		lastPathLerpY=Mathf.Lerp(lastPathLerpY,lastPathYValue,Time.deltaTime*2);
		// Failure is tested before the pilot's state, so once the plane reaches location 900,
		// taking down the pilot no longer completes the mission.
		if(planeDriver.location>=900)
		{
			missionMonitor.missionStatString="Plane got away,\nMission failed!";
			return;
		}
		// A sleeping pilot counts the same as a dead one, so a non-lethal takedown also finishes
		// the mission.
		if(pilotLife.isDead==true || pilotLife.isSleeping)
		{
			ExtractionPointScript.isExtracted=true;
			return;
		}

		
		if(AgentNavMeshScript.playerSeenCount>=1 && ExtractionPointScript.isExtracted==false)
		{
			gameMusic.setChaseMusic();
			// Only an active pilot is sent off; after the trigger below deactivates him, this
			// block is skipped.
			if(pilotAgent.gameObject.activeInHierarchy)
			{
					// Set on every frame while the alarm holds, together with the alarm message.
					pilotAgent.isOnOnePosition=false;
					missionMonitor.missionStatString="Alarm on, pilot is running \ntowards the cargo Plane.";
					
			}

		}
		// The trigger flag is cleared after handling, so pilot removal and plane start happen once
		// per trigger.
		if(planeTrigger.isTriggered==true)
		{
			pilotAgent.gameObject.SetActive(false);
			missionMonitor.missionStatString="Cargo plane is starting to move.";
			enableVehicle(planeCargo,pathPlane1,0);
			planeTrigger.isTriggered=false;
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
		GameDataScript.setUnlockMission(chapterString, "Mission_17");
	}

	void LateUpdate()
	{
	}

	/// <summary>
	/// Starts the plane only while elapsedTime lies within the 5.0 to 5.1 second window. At 60 fps
	/// about six frames fall inside it, and enableVehicle's isRunning check makes the repeated
	/// calls return early.
	/// </summary>
	void RunPlanesCue()
	{
		float time=missionMonitor.elapsedTime;
		if(time>=5.0f && time<=5.1f)
		{
			enableVehicle(planeCargo,pathPlane1,0);

		}

	}

	/// <summary>
	/// Activates the plane, then returns early if its PlaneAI is already running, so a second call
	/// does not reset its path or location. Otherwise it sets the driver's location and path and
	/// marks the AI running.
	/// </summary>
	void enableVehicle(GameObject plane,WhiteCat.Path path,float location)
	{
		// This runs before the isRunning check, so even a repeated call reactivates the plane.
		plane.SetActive(true);
		PlaneAI vehicleAI=plane.GetComponent<PlaneAI>();
		if(vehicleAI.isRunning==true)
		{
			return;
		}
		vehicleAI.gameObject.SetActive(true);
		vehicleAI.planeDriver.location=location;
		vehicleAI.planeDriver.path=path;
		vehicleAI.isRunning=true;
	}
	void addRigidBody()
	{
		// Adds a Rigidbody with mass 1000 and drag 6 to this object, unless one is already
		// attached.
		if(gameObject.rigidbody!=null)
			return;
		Rigidbody body=gameObject.AddComponent<Rigidbody>();
		body.mass=1000;
		body.drag=6;
	}
	}
