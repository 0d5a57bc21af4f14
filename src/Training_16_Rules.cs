/*
 * Runs the moving-target training. Awake stores the selected Training mission, and Start closes
 * the extraction point, hands MissionMonitor four enemies, a 30 time limit and an 800 bonus, and
 * plays the puzzle track once. Update checks in priority order each frame: any civilian down shows
 * one failure text, otherwise any enemy killed shows another. Otherwise, all four enemies asleep
 * sets ExtractionPointScript.isExtracted directly.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using UnityEngine.UI;

public class Training_16_Rules : MonoBehaviour
{
	MissionMonitor missionMonitor;
	MusicScript gameMusic;

	int numOfMonsters;
	int numOfExtraEnemies;
	
	string chapterString = "Training";
	string missionString = "Training_16";
	string statusString1 = "You shot down a civilian. \nMission Failed!" ;
	string statusString2 = "You killed an enemy. \nMission Failed!" ;
	
	float timeSecBonusLimit = 30;
	int timeBonusTP = 800;
	int numOfEnemies = 4;
	public static string panelString = "Training 16\nMoving Targets";
	public static string descriptionStringMain = "Training 16 - Moving Targets\n\n" +
	                                         "     In combat enemies will move a lot so you need to learn to hit them while moving. Put all enemies to sleep avoid hitting civilians.\n\n" +
                                                 "    \n\n";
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
		int nurseMessage = Random.Range (1,3);
		
	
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
		// A sleeping civilian counts the same as a dead one here, and once shown, the failure text
		// is reapplied every frame.
		if(LifeScript.civilianSleepingCount + LifeScript.civilianDeadCount >=1){
			missionMonitor.missionStatString = statusString1;
		}else{
			if(LifeScript.enemyDeadCount >= 1){
				missionMonitor.missionStatString = statusString2;
		}else{
			// This is an exact match on sleeping enemies only, reached only when no enemy is dead,
			// so with 4 enemies all four must be asleep.
			if(LifeScript.enemySleepingCount == numOfEnemies){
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
	/// The value argument is ignored; this unlocks Training_17.
	/// </summary>
	public void MsgUnlockNextStage (int value)
	{
		GameDataScript.setUnlockMission (chapterString, "Training_17");
	}
}
