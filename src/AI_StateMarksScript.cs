using UnityEngine;
using System.Collections;

/// <summary>
/// State marks over an AI's head: "!" when it is alerted, "?" when it heard something, and the
/// sleeping mark while it sleeps. The alert and question marks fade after markTime seconds.
/// </summary>
public class AI_StateMarksScript : MonoBehaviour {

	public GameObject allertMarkPrefab;
	public GameObject questionMarkPrefab;
	public GameObject sleepingMarkPrefab;

	public float markHeight = 0.5f;
	public float markTime = 2f;

	private GameObject stateMark;
	private GameObject sleepingMark;

	public void showAllertMark(Transform anchor){
		showStateMark(allertMarkPrefab, anchor);
	}

	public void showQuestionMark(Transform anchor){
		showStateMark(questionMarkPrefab, anchor);
	}

	public void showSleepingMark(Transform anchor){
		stopSleepingMark();
		sleepingMark = placeMark(sleepingMarkPrefab, anchor);
	}

	public void stopSleepingMark(){
		if(sleepingMark != null){
			Destroy(sleepingMark);
		}
	}

	// One state mark at a time: a new one replaces the one shown.
	private void showStateMark(GameObject prefab, Transform anchor){
		if(stateMark != null){
			Destroy(stateMark);
		}
		stateMark = placeMark(prefab, anchor);
		StartCoroutine(HideMark(stateMark, markTime));
	}

	private GameObject placeMark(GameObject prefab, Transform anchor){
		GameObject mark = Instantiate(prefab, anchor.position + Vector3.up * markHeight, Quaternion.identity) as GameObject;
		mark.transform.parent = anchor;
		return mark;
	}

	IEnumerator HideMark(GameObject mark, float delay){
		yield return new WaitForSeconds(delay);
		if(mark != null){
			Destroy(mark);
		}
	}
}
