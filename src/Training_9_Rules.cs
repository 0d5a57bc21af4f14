/*
 * Sets up and watches the Training 9 civilian-escort mission. Awake records the chapter and
 * mission names in GameDataScript. Start hands the description, time bonus and enemy counts to the
 * MissionMonitor on the same object and disables its extraction point. Each frame, Update marks
 * the mission extracted once both civilians are within 4 units of the destination. It also
 * switches to chase music after the player is seen, and on a civilian death it sets the failure
 * text. MsgUnlockNextStage unlocks Training_10.
 */
using UnityEngine;
using System.Collections;

public class Training_9_Rules : MonoBehaviour {
	
		public static string panelString = "Training 09\nCivilian Escort";
		public static string descriptionStringMain 	= "Training 09 - Civilian Escort\n\n     Protect the civilians until they reach their destination. Scout ahead and eliminate enemies before they spot the civilians. \n\n\n\n";
		/// <summary>
		/// Built from descriptionStringMain when the class's statics are first set up, with a
		/// difficulty line added.
		/// </summary>
		public static string descriptionString 		= descriptionStringMain + "Difficulty: * * *\n";
		
		private string chapterString = "Training";
		private string missionString = "Training_9";
		private string   statusString1 = "Civilians got killed, You failed.";
	
		private float	timeSecBonusLimit	= 60f;
		private int		timeBonusTP			= 700;
		private int		numOfEnemies		= 3;
		private int		numOfMonsters;
		private int		numOfExtraEnemies;
	
		public Transform 	civilian1;
		public Transform 	civilian2;
		public Transform 	civilianDestination;
		
		private MissionMonitor			missionMonitor;
		private MusicScript				gameMusic;
	
	
		void Awake(){
			GameDataScript.selectedChapterString 	= chapterString;
			GameDataScript.selectedMissionString 	= missionString;
			
			if(GameDataScript.getMissionClearTime(chapterString,missionString) > 0){
			}
		}
	
		void Start () {
			missionMonitor 	= gameObject.GetComponent<MissionMonitor>();
			gameMusic		= GameObject.Find("GameMusic").GetComponent<MusicScript>();
			missionMonitor.disableExtractionPoint();
			missionMonitor.missionDescriptionString		= descriptionStringMain;
			missionMonitor.timeSecBonusLimit			= timeSecBonusLimit;
			missionMonitor.timeBonusTP					= timeBonusTP;
			missionMonitor.numOfEnemies					= numOfEnemies;
			missionMonitor.numOfExtraEnemies			= numOfExtraEnemies;
		}
	
		void Update () {
			// If either civilian reference is null, the arrival check is skipped and the mission
			// cannot complete this way.
			if(civilian1 != null && civilian2 != null){
				float dist1		= Vector3.Distance(civilian1.position,civilianDestination.position);
				float dist2		= Vector3.Distance(civilian2.position,civilianDestination.position);
				// Both must be within range on the same frame, for example 3.5 and 4.0. Returning
				// here skips the chase and failure checks.
				if(dist1	<= 4 && dist2 <= 4){
					ExtractionPointScript.isExtracted = true;
					return;
				}
			}
			
			if(AgentNavMeshScript.playerSeenCount >= 1){
				gameMusic.setChaseMusic();
			}
			
			if(LifeScript.civilianDeadCount >= 1){
				missionMonitor.missionStatString	= statusString1;
				// Clearing the seen count stops the chase-music call from firing on later frames
				// unless the player is seen again.
				AgentNavMeshScript.playerSeenCount	= 0;
				return;
			}
			
			if(LifeScript.enemySleepingCount == this.numOfEnemies){
			}
		}
	
		IEnumerator DisableMissionStat(float delay){
			yield return new WaitForSeconds (delay);
			missionMonitor.missionStatString	= "  ";
		}
	
	public void MsgUnlockNextStage(int value){
		GameDataScript.setUnlockMission(chapterString,"Training_10");
	}
}
