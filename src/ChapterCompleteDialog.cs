/*
 * Fills the end-of-chapter dialog whenever UpdateInfo is called. It shows the selected chapter's
 * total time and the bonus, credits the bonus tech points and plays a music cue. For 20-mission
 * chapters it also posts the time to the leaderboard.
 */
using UnityEngine;

public class ChapterCompleteDialog : MonoBehaviour
{
	public tk2dTextMesh bonusTPText = null;
	public tk2dTextMesh titleText = null;
	public tk2dTextMesh congratulationsText = null;
	public tk2dTextMesh timeCompletedText = null;

	public int numOfMissions = 20;
	public int BonusTechPoints = 3000;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
	
	public void UpdateInfo ()
	{	
		//Retrieve time for this chapter
		float chapterTime = GameDataScript.getChapterTotalTime(GameDataScript.selectedChapterString, numOfMissions);
		timeCompletedText.text = "TOTAL TIME: " + MissionMonitor.getTimerString(chapterTime);
		
		//Update Bonus text
		bonusTPText.text = BonusTechPoints.ToString() + "TP";
		// Credits the bonus on every call, so calling UpdateInfo twice grants it twice.
		GameDataScript.creditTechPoints(BonusTechPoints);		
		
		// A GameMusic object with a MusicScript must exist in the scene.
		MusicScript gameMusicScript = GameObject.Find("GameMusic").GetComponent<MusicScript>();
		gameMusicScript.playOneShot(gameMusicScript.gameMusicPuzzle);
		
		if (numOfMissions == 20) {
			GameManager.Instance.PostToLeaderboard(GameDataScript.selectedChapterString, chapterTime);
		}
	}
}
