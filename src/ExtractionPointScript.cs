using UnityEngine;

/// <summary>
/// The mission's exit. While it is open, the player standing in its trigger is extracted; the
/// static flag is what MissionMonitor and the rules read.
/// </summary>
public class ExtractionPointScript : MonoBehaviour {

	public static bool isExtracted = false;

	// Shown only while the point is open.
	public GameObject openMark;

	private bool isOpen = false;
	private bool isPlayerInside = false;

	public void enableExtraction(bool on){
		isOpen = on;
		if(openMark != null){
			openMark.SetActive(on);
		}
	}

	void Update () {
		if(isOpen && isPlayerInside){
			isExtracted = true;
		}
	}

	void OnTriggerEnter(Collider other){
		if(other.transform.root.gameObject == GameDataScript.mainPlayer){
			isPlayerInside = true;
		}
	}

	void OnTriggerExit(Collider other){
		if(other.transform.root.gameObject == GameDataScript.mainPlayer){
			isPlayerInside = false;
		}
	}
}
