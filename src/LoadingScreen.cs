/*
 * Shows a full-screen loading image and text, then loads a scene. The image is the truck sprite
 * when the scene or selected mission name contains "Training" and the plane sprite otherwise.
 * LoadNoScreen shows only the text, and Awake starts with the image hidden.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {
	public tk2dTextMesh loadingText;
	public Sprite truckLoadingImage;
	public Sprite planeLoadingImage;

	string loadingString = "LOADING";
	int updateCount = 20;
	SpriteRenderer spRenderer;

	// Use this for initialization
	void Awake () {
	
		renderer.enabled = false;
		spRenderer = gameObject.GetComponent<SpriteRenderer> ();
	}

	void FixedUpdate () {
	
	}

	IEnumerator LoadingTextPoints(float delay)
	{
		yield return new WaitForSeconds (delay);

		// Adds one dot after the delay, starting over from "LOADING" when the string has 54
		// characters.
		if(loadingString.Length == 54)
		{
			loadingString = "LOADING";
		}

		loadingString = loadingString + ".";
		loadingText.text = loadingString;
	}

	public void Load(string scene)
	{
		if(scene.Contains("Training"))
		{
			spRenderer.sprite = truckLoadingImage;
		}else{
			spRenderer.sprite = planeLoadingImage;
		}
		renderer.enabled = true;
		loadingText.gameObject.SetActive(true);

		Application.LoadLevel (scene);
	}

	public void LoadSelectedMission()
	{
		if(GameDataScript.selectedMissionString.Contains("Training"))
		{
			spRenderer.sprite = truckLoadingImage;
		}else{
			spRenderer.sprite = planeLoadingImage;
		}
		renderer.enabled = true;
		loadingText.gameObject.SetActive(true);

		GameDataScript.loadMission ();
	}

	public void LoadNoScreen(string scene)
	{
		loadingText.gameObject.SetActive(true);
		Application.LoadLevel (scene);
	}

	IEnumerator StartScene(string scene)
	{
		// Hides the image only after the asynchronous load has finished.
		AsyncOperation async = Application.LoadLevelAsync(scene);
		yield return async;
		Debug.Log ("Loading complete");
		renderer.enabled = false;
	}

	IEnumerator DisableRenderer(float delay)
	{
		yield return new WaitForSeconds (delay);
		renderer.enabled = false;
	}
}
