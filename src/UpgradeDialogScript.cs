/*
 * Fills the dialog's text fields from messages sent by UpgradeButton, and replaces the cost with
 * an owned label.
 */
using UnityEngine;

public class UpgradeDialogScript : MonoBehaviour {
	
	public tk2dTextMesh techPointsText;
	public tk2dTextMesh titleText;
	public tk2dTextMesh costText;
	public tk2dTextMesh descriptionText;

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetTitle(string text){
		titleText.text = text;
	}
	
	public void SetDescription(string text){
		descriptionText.text = "     " + text;
	}
	
	public void SetCost(int cost){
		// Format n0 adds group separators and no decimals.
		costText.text = "TP Cost: " + cost.ToString("n0");
	}

	public void DisableUpgradeButton(){
		costText.text = "(Owned)";
	}
}
