/*
 * Fills the clear-time labels of the chapter list when the scene starts. Each label is emptied
 * first. A label then gets a Completed line only when that chapter's 20th mission is marked
 * complete and its summed time is above zero, so unfinished chapters and zero totals stay blank.
 */
using UnityEngine;

public class ChapterClearTimes : MonoBehaviour {
	
	public tk2dTextMesh clearTime_Training;
	public tk2dTextMesh clearTime_Chapter1;
	public tk2dTextMesh clearTime_Chapter2;
	public tk2dTextMesh clearTime_Chapter3;
	public tk2dTextMesh clearTime_Chapter4;

	// Use this for initialization
	void Start ()
	{
		// Blanking first means a label that is not filled below shows nothing, not the text set in
		// the editor.
		clearTime_Training.text = string.Empty;
		clearTime_Chapter1.text = string.Empty;
		clearTime_Chapter2.text = string.Empty;
		clearTime_Chapter3.text = string.Empty;
		clearTime_Chapter4.text = string.Empty;

		// Reused for every chapter; each block overwrites it before reading it.
		float chapterTime = 0f;
		
		//Training
		if(GameDataScript.IsLastMissionCompleted("Training", 20)){
			chapterTime = GameDataScript.getChapterTotalTime("Training", 20);
			if(chapterTime > 0){
				clearTime_Training.text = "Completed: " + MissionMonitor.getTimerString(chapterTime);
			}
		}
		
		//Chapter 1
		if(GameDataScript.IsLastMissionCompleted("Chapter1", 20)){
			chapterTime = GameDataScript.getChapterTotalTime("Chapter1", 20);
			if(chapterTime > 0){
				clearTime_Chapter1.text = "Completed: " + MissionMonitor.getTimerString(chapterTime);
			}
		}

		//Chapter 2
		if(GameDataScript.IsLastMissionCompleted("Chapter2", 20)){
			chapterTime = GameDataScript.getChapterTotalTime("Chapter2", 20);
			if(chapterTime > 0){
				clearTime_Chapter2.text = "Completed: " + MissionMonitor.getTimerString(chapterTime);
			}
		}
		//Chapter 3
		if(GameDataScript.IsLastMissionCompleted("Chapter3", 20)){
			chapterTime = GameDataScript.getChapterTotalTime("Chapter3", 20);
			if(chapterTime > 0){
				clearTime_Chapter3.text = "Completed: " + MissionMonitor.getTimerString(chapterTime);
			}
		}
		//Chapter 4
		if(GameDataScript.IsLastMissionCompleted("Chapter4", 20)){
			chapterTime = GameDataScript.getChapterTotalTime("Chapter4", 20);
			if(chapterTime > 0){
				clearTime_Chapter4.text = "Completed: " + MissionMonitor.getTimerString(chapterTime);
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}
}
