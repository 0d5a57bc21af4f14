using UnityEngine;

public class HudGameTimer : MonoBehaviour {
	
	public tk2dTextMesh timerText;
	public tk2dTextMesh timeLimitText;
	
	float elapsedTime;
	
	void Start () {
	}
	
	void Update () {
		elapsedTime=Time.timeSinceLevelLoad;
		timerText.text=getTimerString(elapsedTime);
	}

	public static string getTimerString(float timerSec){
		// For 125.4 s: min is 2 and sec is 5.4, giving "02:05.4". Rounded to the tenth shown
		// first, so 119.96 reads 02:00.0.
		timerSec = Mathf.Round(timerSec * 10f) / 10f;
		int min= (int)timerSec/60;
		float sec= (timerSec/60 - min)*60;
		return min.ToString("00")+":"+sec.ToString("00.0");
	}
}
