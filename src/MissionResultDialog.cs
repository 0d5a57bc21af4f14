/*
 * Builds the mission result screen once, in Start. It reads the clear time, player life and static
 * counters kept by MissionMonitor and works out time, life, no-kill and stealth bonuses in tech
 * points. It shows each bonus with its basis, credits the sum, and, when the chapter's last
 * mission is done, marks the chapter complete and posts its total time.
 */
using UnityEngine;
using System.Collections;

public class MissionResultDialog : MonoBehaviour {
	
	public tk2dTextMesh missionNumText;
	public tk2dTextMesh missionCompleteText;
	public tk2dTextMesh rankLetterText;
	public tk2dTextMesh timeBonusText;
	public tk2dTextMesh lifeBonusText;
	public tk2dTextMesh noKillBonusText;
	public tk2dTextMesh stealthBonusText;
	public tk2dTextMesh totalTPtext;
	
	public AudioClip newRecordMusic;

	MissionMonitor missionMonitor;

	void Start () {
	
	
		// Found by object name, so the monitor object must be named "MissionMonitor" and be
		// active.
		missionMonitor = GameObject.Find("MissionMonitor").GetComponent<MissionMonitor>();
		missionNumText.text = GameDataScript.getMissionString();
		
		int totalTechPoints = 0;
		

		int timeBonus = getTimeBonus();
		totalTechPoints += timeBonus;

		string newBestTimeString = string.Empty;


		if (MissionMonitor.isNewBestTime) {
			newBestTimeString = "(BEST TIME) ";
			timeBonusText.color = Color.yellow;
			StartCoroutine(PlayNewRecordMusic(1.5f));
		}
		// Example: a new best of 80 s with a 500 TP bonus reads "(BEST TIME) (01:20.0)  500 TP".
		timeBonusText.text = newBestTimeString + "(" + MissionMonitor.getTimerString(missionMonitor.elapsedTime) + ")  " + timeBonus.ToString() + " TP";
		
		int lifeBonus = getLifeBonus();
		totalTechPoints += lifeBonus;
		lifeBonusText.text = "(" + missionMonitor.getPlayerRemainingLife() + ")  " + lifeBonus.ToString() + " TP";
		

		int noKillBonus = getNoKillBonus();
		totalTechPoints += noKillBonus;
		int numOfAllEnemies = missionMonitor.numOfEnemies + missionMonitor.numOfExtraEnemies;
		// Shows the total enemies, then how many were not killed. Example: 5 + 2 enemies with 1
		// killed reads "(7/6)".
		noKillBonusText.text = "(" + numOfAllEnemies + "/" + (numOfAllEnemies - LifeScript.enemyDeadCount) +")  " 
									+ noKillBonus.ToString() + " TP";

		int totalStealth = stealthBonus ();
		totalTechPoints += totalStealth;
		stealthBonusText.text = totalStealth.ToString() + " TP";


		// CheckAchievements credits its own points; the sum it returns is only shown here.
		int tpAchievement = missionMonitor.CheckAchievements ();
		if (tpAchievement > 0) {
			totalTPtext.text =  totalTechPoints.ToString() + " + " + tpAchievement + "(ACHV)";
		} else {
			totalTPtext.text = totalTechPoints.ToString() + "  TP";
		}

		// Only the four bonuses are credited here, after CheckAchievements has already credited
		// its own points.
		GameDataScript.creditTechPoints (totalTechPoints);



		//if all missions of chapter is completed, then chapter is considered completed
		if (GameDataScript.IsLastMissionCompleted (GameDataScript.selectedChapterString, 20)) {
		
			// Runs each time this screen opens while the chapter's last mission counts as
			// completed.
			float totalTime = GameDataScript.getChapterTotalTime(GameDataScript.selectedChapterString,  20);
			GameDataScript.setChapterCompleted(GameDataScript.selectedChapterString);
			
			GameManager.Instance.PostToLeaderboard (GameDataScript.selectedChapterString, totalTime);
			
		}


	}

	/// <summary>
	/// Waits 1.5 scaled seconds, well before the monitor's pause, then plays the record clip and
	/// shrinks the time text back from 1.3 scale.
	/// </summary>
	System.Collections.IEnumerator PlayNewRecordMusic(float sec) {
		yield return new WaitForSeconds (sec);

		MusicScript gameMusic = GameObject.Find ("GameMusic").GetComponent<MusicScript>();
		gameMusic.playOneShot (newRecordMusic);

		timeBonusText.transform.localScale = new Vector3(1.3f, 1.3f, 1.0f);
		iTween.ScaleTo(timeBonusText.gameObject, iTween.Hash("x", 1, "y", 1,"easetype", "easeInOutBounce",  "time", 0.7f, 
		                                                     "islocal", true, "ignoretimescale", true));


	}
	
	// Update is called once per frame
	void FixedUpdate () {
	
	}
	
	
	int getTimeBonus(){
		
		int timeBonus = 0;
		// Example: a 120 s limit and a 95 s clear earn timeBonusTP; a time of 0 or 121 s earns
		// nothing.
		if ((missionMonitor.elapsedTime <= missionMonitor.timeSecBonusLimit) && (missionMonitor.elapsedTime > 0.0f)) {
			timeBonus = missionMonitor.timeBonusTP;
			
		}
		
		return timeBonus;
	}
	
	/// <summary>
	/// Uses integer division. With 100 total life, 60 remaining gives 100, 25 gives 50 and 24 gives
	/// 0. With 99 total, the thresholds become 49 and 24.
	/// </summary>
	int getLifeBonus(){
		
		//100% life bonus
		int lifeBonus = 0;
		if (missionMonitor.getPlayerRemainingLife () == missionMonitor.getPlayerTotalLife ()) {
			lifeBonus = 200;
		} else if (missionMonitor.getPlayerRemainingLife () >= (missionMonitor.getPlayerTotalLife () / 2)) {
			lifeBonus = 100;
		} else if (missionMonitor.getPlayerRemainingLife () >= (missionMonitor.getPlayerTotalLife () / 4)) {
			lifeBonus = 50;
		}
		
		return lifeBonus;
	}
	
	
	
	int getNoKillBonus() {
		int noKillBonus = 0;
		
		if (missionMonitor.numOfEnemies > 0) {
			if (LifeScript.enemyDeadCount == 0) {
				noKillBonus = 200;
			} else if (LifeScript.enemyDeadCount == 1) {
				noKillBonus = 100;
			} else if (LifeScript.enemyDeadCount == 2) {
				noKillBonus = 50;
			}
		}
		
		
		
		
		//extra bonus for killcount in missions with more enemies
		if (missionMonitor.numOfEnemies > 3) {
			
			if (LifeScript.enemyDeadCount == 0) {
				noKillBonus = 800;
			} else if (LifeScript.enemyDeadCount == 1) {
				noKillBonus = 400;
			} else if (LifeScript.enemyDeadCount == 2) {
				noKillBonus = 100;
			}
			
		}
		
		
		
		return noKillBonus;
	}
	
	
	/// <summary>
	/// Same tiers as the no-kill bonus, based on how many times the player was seen. More than two
	/// sightings earn 0.
	/// </summary>
	int stealthBonus() {
		int stealthBonus = 0;
		
		if (missionMonitor.numOfEnemies > 0) {
			if (MissionMonitor.playerTotalSeenCount == 0) {
				stealthBonus = 200;
			} else if (MissionMonitor.playerTotalSeenCount == 1) {
				stealthBonus = 100;
			} else if (MissionMonitor.playerTotalSeenCount == 2) {
				stealthBonus = 50;
			}
		}
		
		
		if (missionMonitor.numOfEnemies > 3) {
			if (MissionMonitor.playerTotalSeenCount == 0) {
				stealthBonus = 800;
			} else if (MissionMonitor.playerTotalSeenCount == 1) {
				stealthBonus = 400;
			} else if (MissionMonitor.playerTotalSeenCount == 2) {
				stealthBonus = 100;
			}
		}
		
		return stealthBonus;
	}
}
