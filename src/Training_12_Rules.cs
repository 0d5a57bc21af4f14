/*
 * Runs a pick-the-real-enemy training. Start marks one of four inspector-assigned soldiers as the
 * enemy by renaming its GameObject and keeps its AgentNavMeshScript, configures MissionMonitor
 * with one enemy and plays the puzzle track once. Update checks in priority order each frame: a
 * dead civilian, then a sleeping civilian, then the one enemy being down, which sets
 * ExtractionPointScript.isExtracted. Completion unlocks two further trainings.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine.UI;

public class Training_12_Rules : MonoBehaviour
{
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;

	MissionMonitor missionMonitor;
	MusicScript gameMusic;

	int numOfMonsters;
	int numOfExtraEnemies;
	
	string chapterString = "Training";
	string missionString = "Training_12";
	string statusString1 = "You shot down the wrong soldier. \nMission Failed!" ;

	float timeSecBonusLimit = 60;
	int timeBonusTP = 1000;
	int numOfEnemies = 1;
	AgentNavMeshScript realEnemyAgent;
	public static string panelString = "Training 12\nThe Real McCoy";
	public static string descriptionStringMain = "Training 12 - The Real McCoy\n\n" +
	                                         "     4 Soldiers 1 enemy, there is only one enemy in this group of soldiers, find the one and put him to sleep.  \n\n" +
                                                 "    Failure is absolute if you shoot the wrong soldier.\n\n";
	public static string descriptionString = descriptionStringMain +
	                                         "Difficulty: * * *\n" ;
	void Awake ()
	{
		GameDataScript.selectedChapterString = chapterString;
		GameDataScript.selectedMissionString = missionString;
		if (GameDataScript.getMissionClearTime (chapterString, missionString) > 0) {
		}
	}
	
	void Start ()
	{
		// Unity's integer Random.Range excludes the upper bound, so enemyNum is 1 to 4, one value
		// per enemy field; for example, 3 renames enemy3.
		int enemyNum = Random.Range (1,5);
		if(enemyNum == 1){
			enemy1.name = "AI_Enemy_GermanSoldier";
			realEnemyAgent = enemy1.GetComponent<AgentNavMeshScript>();
		}
		else if(enemyNum == 2){
			enemy2.name = "AI_Enemy_GermanSoldier";
			realEnemyAgent = enemy2.GetComponent<AgentNavMeshScript>();
		}
		else if(enemyNum == 3){
			enemy3.name = "AI_Enemy_GermanSoldier";
			realEnemyAgent = enemy3.GetComponent<AgentNavMeshScript>();
		}
		else if(enemyNum == 4){
			enemy4.name = "AI_Enemy_GermanSoldier";
			realEnemyAgent = enemy4.GetComponent<AgentNavMeshScript>();
		}

		

		missionMonitor = this.gameObject.GetComponent<MissionMonitor> ();
		gameMusic = GameObject.Find ("GameMusic").GetComponent<MusicScript> ();
		missionMonitor.disableExtractionPoint ();
		missionMonitor.missionDescriptionString = descriptionStringMain;
		
		missionMonitor.timeSecBonusLimit = timeSecBonusLimit;
		missionMonitor.timeBonusTP = timeBonusTP;
		missionMonitor.numOfEnemies = numOfEnemies;
		missionMonitor.numOfExtraEnemies = numOfExtraEnemies;
		gameMusic.playOneShot(gameMusic.gameMusicPuzzle);
	}
	void Update(){
		if(AgentNavMeshScript.playerSeenCount >=1){
			gameMusic.setChaseMusic ();
		}
		if(LifeScript.civilianDeadCount >=1){

			missionMonitor.missionStatString = statusString1;
			AgentNavMeshScript.playerSeenCount = 0;
			// Both of the real agent's flags are cleared every frame for as long as a civilian is
			// dead.
			realEnemyAgent.noLooking = false;
			realEnemyAgent.noAttacking = false;
		} else {
		// civilianDeadCount is 0 whenever this else branch runs, so the sum reduces to the number
		// of sleeping civilians.
		if(LifeScript.civilianSleepingCount + LifeScript.civilianDeadCount >= 1){
			missionMonitor.missionStatString = statusString1;
			// noLooking is cleared inside this block, so it runs once unless other code sets the
			// flag again.
			if(realEnemyAgent.noLooking){
			AgentNavMeshScript.playerSeenCount = 0;
				realEnemyAgent.noLooking = false;

				RpgCharachterScript realEnemyChar = realEnemyAgent.gameObject.GetComponent<RpgCharachterScript>();
				realEnemyChar.isHappy = true;
			}
		}else{
		// This requires exactly one enemy down, whether asleep or dead, and is reached only while
		// no civilian has been hit.
		if(LifeScript.enemySleepingCount + LifeScript.enemyDeadCount == numOfEnemies){
			gameMusic.setGameMusic(gameMusic.gameNormal);
			AgentNavMeshScript.playerSeenCount = 0;
			ExtractionPointScript.isExtracted = true;
			
		}
			}
		}
	}
	IEnumerator DisableMissionStat (float delay)
	{
		yield return new WaitForSeconds (delay);
		missionMonitor.missionStatString = "  ";
	}
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Training_13");
		GameDataScript.setUnlockMission (chapterString, "Training_14");
	}
}
