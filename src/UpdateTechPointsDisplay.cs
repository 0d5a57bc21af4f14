/*
 * Shows the remaining TechPoints with digit grouping, for example 12500 as 12,500 in a
 * comma-separated culture, with a longer label on TechPointsTextDialog.
 */
using UnityEngine;

public class UpdateTechPointsDisplay : MonoBehaviour {
	tk2dTextMesh tpText;
	void Awake() {
	}

	// Use this for initialization
	void Start () {
		tpText = GetComponent<tk2dTextMesh>();
		updateTechPointsDisplay();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// tpText is assigned in Start, so callers must wait until Start has run.
	/// </summary>
	public void updateTechPointsDisplay(){
		int updatedPoints = GameDataScript.getRemainingTechPoints();
		if(name.Equals("TechPointsTextDialog")) {
			tpText.text = "TechPoints: " + updatedPoints.ToString("n0");
		} else {
			tpText.text = "TP: " + updatedPoints.ToString("n0");
		}
	}
}
