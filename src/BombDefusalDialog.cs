/*
 * Shows and hides the bomb defusal panel, and passes a bomb's timer text and C4EBombScript to the
 * BombDefusalScript on that panel.
 */
using UnityEngine;

public class BombDefusalDialog : MonoBehaviour {
	public GameObject bombDefusalGUI;
	BombDefusalScript defusalScript;
	// Use this for initialization
	void Start () {
		defusalScript = bombDefusalGUI.GetComponent<BombDefusalScript>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void showDefuseUI () {
		bombDefusalGUI.SetActive(true);
		// Animates from 0.7 of the panel's size up to its current local scale in 0.2 s, ignoring
		// the time scale.
		iTween.ScaleFrom(bombDefusalGUI,iTween.Hash("x",0.7f,"y",0.7f,"easetype", "easeOutExpo","time",0.2f,"islocal",true,"ignoretimescale",true));

	}
	
	public void hideDefuseUI () {
		bombDefusalGUI.SetActive(false);
	}
	
	public void setTimer (float timeTick) {
		// timeTick is divided by 50 before formatting; for example, 500 ticks becomes 10.
		defusalScript.timerString = MissionMonitor.getTimerString(timeTick/50f);
	}
	
	public void setBombObject (GameObject bombObject) {
		defusalScript.bombScript = bombObject.GetComponent<C4EBombScript>();
	}
}
