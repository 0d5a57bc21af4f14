using UnityEngine;

/// <summary>
/// The bomb defusal panel. While the defuse button is held (isDefusing), the defusal of bombScript
/// advances; let go, it starts over. Once defuseTime is held the bomb is stopped. It shows the
/// bomb's countdown (timerString) and the defusal's progress.
/// </summary>
public class BombDefusalScript : MonoBehaviour {

	public static bool isDefusing = false;

	public string timerString = "";
	public C4EBombScript bombScript;

	public float defuseTime = 3f;
	public tk2dTextMesh timerText;
	public Transform progressBar;

	private float defuseProgress;

	void OnEnable () {
		defuseProgress = 0;
	}

	void FixedUpdate () {
		if(!isDefusing || bombScript == null || bombScript.isStopped || bombScript.isDead){
			defuseProgress = 0;
			return;
		}

		defuseProgress += Time.deltaTime;
		if(defuseProgress >= defuseTime){
			bombScript.isStopped = true;
			isDefusing = false;
		}
	}

	void Update () {
		if(timerText != null){
			timerText.text = (bombScript != null && bombScript.isStopped) ? "DEFUSED" : timerString;
		}
		if(progressBar != null){
			progressBar.localScale = new Vector3(Mathf.Clamp(defuseProgress / defuseTime, 0, 1), 1, 1);
		}
	}
}
