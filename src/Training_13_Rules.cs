/*
 * A six-candidate gamble version of the real-enemy training. Start randomly renames one of six
 * soldier objects to mark the enemy and stores its AgentNavMeshScript. It hands MissionMonitor one
 * enemy, a 180 time limit and a 5000 point bonus, then plays the puzzle track once. Update checks,
 * in priority order, a dead civilian, a sleeping civilian and the one enemy being down; a civilian
 * hit shows the failure text and debits 5000 tech points, with the real agent's noLooking flag as
 * the once-only guard.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine.UI;

public class Training_13_Rules : MonoBehaviour
{
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject enemy3;
	public GameObject enemy4;
	public GameObject enemy5;
	public GameObject enemy6;

	MissionMonitor missionMonitor;
	MusicScript gameMusic;
	
	int numOfMonsters;
	int numOfExtraEnemies;
	

	string chapterString = "Training";
	string missionString = "Training_13";
	string statusString1 = "You shot down the wrong soldier. \nMission Failed! \n You Lost 5000TP." ;
	
	float timeSecBonusLimit = 180;
	int timeBonusTP = 5000;
	int numOfEnemies = 1;
	AgentNavMeshScript realEnemyAgent;
	public static string panelString = "Training 13\nFeel Lucky Punk?";
	public static string descriptionStringMain = "Gamble 13 - Feel Lucky Punk?\n\n" +
	                                         "     This is a bonus level. 6 Soldiers 1 enemy, there is only one enemy in this group of soldiers, find the one and put him to sleep. \n\n" +
                                                 "     Gain 5000+TP bonus when completed or loose 5000TP when you fail.\n\n";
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
		// The upper bound of 7 is exclusive, giving 1 to 6, so each of the six enemy fields can be
		// chosen.
		int enemyNum = Random.Range (1,7);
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
		else if(enemyNum == 5){
			enemy5.name = "AI_Enemy_GermanSoldier";
			realEnemyAgent = enemy5.GetComponent<AgentNavMeshScript>();
		}
		else if(enemyNum == 6){
			enemy6.name = "AI_Enemy_GermanSoldier";
			realEnemyAgent = enemy6.GetComponent<AgentNavMeshScript>();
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
		// A dead civilian makes the real enemy hostile again and charges the penalty once, as the
		// sleeping-civilian branch does.
		if(LifeScript.civilianDeadCount >=1){
			
			missionMonitor.missionStatString = statusString1;
			AgentNavMeshScript.playerSeenCount = 0;
			// Only the debit is guarded; the two flag resets below run every frame while a
			// civilian stays dead.
			if(realEnemyAgent.noLooking)
				GameDataScript.debitTechPoints(5000);
			realEnemyAgent.noLooking = false;
			realEnemyAgent.noAttacking = false;
		} else {
		// This is reached only when no civilian is dead, so it fires on a sleeping civilian. Its
		// debit shares the noLooking guard with the one above, so a death after a sleep is not
		// charged a second time.
		if(LifeScript.civilianSleepingCount + LifeScript.civilianDeadCount >= 1){
			missionMonitor.missionStatString = statusString1;
			if(realEnemyAgent.noLooking){
			AgentNavMeshScript.playerSeenCount = 0;
				realEnemyAgent.noLooking = false;

				RpgCharachterScript realEnemyChar = realEnemyAgent.gameObject.GetComponent<RpgCharachterScript>();
				realEnemyChar.isHappy = true;
				GameDataScript.debitTechPoints(5000);
			}
		}else{
		// This needs exactly one enemy down, asleep or dead; isExtracted is then set directly
		// while the extraction point stays disabled from Start.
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
	/// <summary>
	/// Takes the value argument but unlocks no mission.
	/// </summary>
	public void MsgUnlockNextStage (int value)
	{
	}
}
