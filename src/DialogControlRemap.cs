/*
 * Drives the key-remap prompt. showDialog centres it and springs it from 0.3 to full scale, and
 * hideDialog shrinks it back, then moves it out of view.
 */
using UnityEngine;
using System.Collections;

public class DialogControlRemap : MonoBehaviour {
	
	public tk2dTextMesh buttonToMapText = null;
	public tk2dTextMesh keyPressedText = null;
	
	
	
	// Use this for initialization
	void Start () {
		
	}
	
	
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public void showDialog(string buttonToMap) {
		// A hide still pending from the last remap would shrink and move this one away.
		StopAllCoroutines();
		buttonToMapText.text = "Remapping \"" + buttonToMap + "\"";
		keyPressedText.text = "Press a new key...";
	
		// Centres the dialog while keeping its depth, which undoes the off-screen move done by
		// MoveOutsideView.
		transform.localPosition = new Vector3(0, 0, gameObject.transform.localPosition.z);
		
		transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "easetype", "spring", "time", 0.3f, "islocal", true, "ignoretimescale", true));
	}
	
	IEnumerator MoveOutsideView(float sec) {
    	yield return new WaitForSeconds(sec);
		gameObject.transform.localPosition = new Vector3(9f, -6f, -0.78f);
	}
	
	/// <summary>
	/// The shrink starts 0.2 s before the move: with delay 1.0 it scales down at 0.8 s and leaves
	/// view at 1.0 s. With the default 0.2, it shrinks at once.
	/// </summary>
	public void hideDialog(float delay = 0.2f) {
		StartCoroutine(AnimateOutDelay(delay - 0.2f));
		StartCoroutine(MoveOutsideView(delay));
	}
	
	IEnumerator AnimateOutDelay(float sec) {
    	yield return new WaitForSeconds(sec);
    	iTween.ScaleTo(gameObject, iTween.Hash("x", 0.3f, "y", 0.3f, "easetype", "spring", "time", 0.3f, "islocal", true, "ignoretimescale", true));
	}
	
	
	
}
