/*
 * Runs the cargo plane mission, where shooting a propeller makes the plane's path sink. Awake
 * records chapter and mission, looks up scene objects plus the plane's PathDriver and PlaneAI, and
 * starts both sink values at 41. Start passes the mission settings to the MissionMonitor on this
 * GameObject and hides the extraction point. Each frame, Update eases path node 4's height toward
 * lastPathYValue. It fails the mission if the driver passes location 1200 while node 4 of
 * pathPlane1 is still at y 40 or higher, drops the target to -65 once a propeller is dead, and
 * sets ExtractionPointScript.isExtracted when node 4 reaches -64. RunPlanesCue launches the plane
 * between one and two seconds of elapsed mission time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WhiteCat;

public class C3_Mission_11_Rules : MonoBehaviour {

	public GameObject planeCargo;
	public MachineLifeScript leftProppeler;
	public MachineLifeScript rightProppeler;
	
	public Path pathPlane1;
	
	private WhiteCat.PathDriver planeDriver;
		
	private MissionMonitor missionMonitor;
	private MusicScript gameMusic;
	
	private int numOfEnemies = 0;
	private int numOfMonsters = 0;
	private int numOfExtraEnemies = 0;
	private int numOfCivilians = 0;
	private int numOfEnemiesDisabled = 0;
	
	private string chapterString = "Chapter3";
	private string missionString = "Mission_11";
	private Camera mainCamera;
	private RpgCharachterScript mainPlayerChar;
	private MissionMonitor missMonitor;
	
	private PlaneAI planeAI;
	
	// Values used to simulate sharp change of pathing.
	private float lastPathLerpY;
	private float lastPathYValue;
	
	private string statusString1 = "Mission Complete!";
	private string statusString2 = "The truck got away.\n Mission Failed!";
	public static string panelString = "Mission 11\nLow Fly Zone";
	public static string descriptionStringMain = "Mission 11 - Low Fly Zone\n\n" +
		"     Shoot down an incoming cargo plane in a Low fly zone area. They fly low due to the lack of ATC you destroyed. Get into good position then use power shots to destroy the planes engines." +
			"\n\n" +
			"\n\n";
	
	private float timeSecBonusLimit = 180.0f;
	private int timeBonusTP = 1300;
	
	public static string descriptionString = descriptionStringMain + "Difficulty: * * * * \n";
	
	void Awake()
	{
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;
		
		mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		mainPlayerChar = GameObject.Find("MainPlayer").GetComponent<RpgCharachterScript>();
		missMonitor = GameObject.Find("MissionMonitor").GetComponent<MissionMonitor>();
		
		if(GameDataScript.getMissionClearTime(chapterString, missionString) > 0)
		{
		}
		
		planeDriver = planeCargo.GetComponent<WhiteCat.PathDriver>();
		planeAI = planeCargo.GetComponent<PlaneAI>();
		
		// Declared values used to simulate sharp change in pathing.
		lastPathLerpY = 41.0f;
		lastPathYValue = 41.0f;
	}
	
	// Use this for initialization
	void Start () 
	{
		missionMonitor = gameObject.GetComponent<MissionMonitor>();
		gameMusic = GameObject.Find("GameMusic").GetComponent<MusicScript>();
		missionMonitor.disableExtractionPoint();
		missionMonitor.missionDescriptionString = C3_Mission_11_Rules.descriptionStringMain;
		missionMonitor.timeSecBonusLimit = this.timeSecBonusLimit;
		missionMonitor.timeBonusTP = this.timeBonusTP;
		missionMonitor.numOfEnemies = this.numOfEnemies;
		missionMonitor.numOfExtraEnemies = this.numOfExtraEnemies;
	}
	
	void Update ()
	{		
		// Each frame this closes a 2×deltaTime share of the gap. At 60 fps, going from 41 toward
		// -65, the first step is about 106×0.033 ≈ 3.5, leaving the height near 37.5.
		lastPathLerpY = Mathf.Lerp(lastPathLerpY, lastPathYValue, Time.deltaTime * 2.0f);
		planeDriver.path.SetNodeLocalPosition(4,new Vector3(-356, lastPathLerpY, -100));
						
		if(planeDriver.location >= 1200.0f)
		{
			Vector3 middleNode = pathPlane1.GetNodePosition(4);
			
			if(middleNode.y >= 40.0f)
			{
				missionMonitor.missionStatString = "Plane got away,\nMission failed";
				// Returning here skips the propeller, win and music checks and RunPlanesCue for
				// this frame.
				return;
			}
		}
		
		if(leftProppeler != null && leftProppeler.isDead == true && leftProppeler.gameObject.activeInHierarchy == true)
		{
			lastPathYValue = -65;
		}
		else if(rightProppeler != null && rightProppeler.isDead == true && rightProppeler.gameObject.activeInHierarchy == true)
		{
			lastPathYValue = -65;
		}
		// -65 is only approached and never hit exactly, so the test uses -64. The gap of 106
		// shrinks roughly as e^(-2t) and falls under 1 after about 2.3 seconds.
		if(planeDriver.path.GetNodeLocalPosition(4).y <= -64.0f)
		{
			ExtractionPointScript.isExtracted = true;
			return;
		}
		
		if(AgentNavMeshScript.playerSeenCount >= 1 && ExtractionPointScript.isExtracted == false)
		{
			gameMusic.setChaseMusic();
		}
		
		// Run the events.
		RunPlanesCue();
	}
	
	private IEnumerator SlowMotionReturn(float sec) {
		yield return new WaitForSeconds (sec);
		
		Time.timeScale = 1.0f;
    }
    
    private IEnumerator DisableMissionStat(float delay) {
		yield return new WaitForSeconds (delay);		
		missionMonitor.missionStatString = "  ";
    }
    
    public void MsgUnlockNextStage(int value)
	{
		// Unlock next Stage for the chapter and mission.
		GameDataScript.setUnlockMission(chapterString, "Mission_12"); 
	}
    
    
    void LateUpdate()
	{	
	}
	
	private void RunPlanesCue()
	{
		float elapsedTime = missionMonitor.elapsedTime;
		
		// Enable the cargo plane.
		if(elapsedTime >= 1.0f && elapsedTime <= 2.0f)
		{
			enableVehicle(planeCargo, pathPlane1, 0.0f);
		}
	}
	
	private void enableVehicle(GameObject plane, Path path, float location)
	{
		plane.SetActive(true);
		
		PlaneAI vehicleAI = plane.GetComponent<PlaneAI>();
		vehicleAI.gameObject.SetActive(true);
		vehicleAI.planeDriver.location = location;
		vehicleAI.planeDriver.path = path;
		
		vehicleAI.isRunning = true;
	}
	
	private void addRigidBody()
	{
		// This returns early if a Rigidbody already exists, so repeated calls never add a second
		// one.
		if(this.rigidbody != null)
		{
			return;
		}
		
		this.gameObject.AddComponent<Rigidbody>();
		Rigidbody body = this.rigidbody;
		body.mass = 1000.0f;
		body.drag = 6.0f;
	}
}
