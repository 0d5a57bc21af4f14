/*
 * Plays the character scene's intro animation. Awake shows the truck for the "Training" chapter
 * and the plane for any other chapter. Start snaps the camera and panels to fixed start positions
 * and hides the four buttons. It then starts coroutines that tween everything into place with
 * iTween on a staggered timeline: the camera at 0 s over 2.2 s, the title at 0.8 s, the stats,
 * armor and slots panels at 1 s, and the buttons at 1.4, 1.6, 1.8 and 2 s. The delays use
 * WaitForSeconds, which follows the time scale, while each tween ignores it.
 */
using UnityEngine;
using System.Collections;

public class CharacterSceneEffects : MonoBehaviour {

	public GameObject mainCamera;
	public GameObject titleText;
	public GameObject playerStats;
	public GameObject baseArmorPanel;
	public GameObject slotsPanel;
	public GameObject ammoButton;
	public GameObject upgradesButton;
	public GameObject startButton;
	public GameObject backButton;
	
	public GameObject planeObj;
	public GameObject truckObk;
	
	// Use this for initialization
	void Awake () {
		// The chapter string must match "Training" exactly for the truck to be shown.
		if (GameDataScript.selectedChapterString.Equals("Training")) {
			planeObj.SetActive(false);
			truckObk.SetActive(true);
		} else {
			planeObj.SetActive(true);
			truckObk.SetActive(false);
		}
	}
	
	void Start () {
		// These start positions are the points each tween in the coroutines below moves away from.
		mainCamera.transform.localPosition = new Vector3(4.4f, 3.3f, 19f);
		titleText.transform.localPosition = new Vector3(0f, 3f, 0.5f);
		playerStats.transform.localPosition = new Vector3(-3f, -0.07f, 1.5f);
		baseArmorPanel.transform.localPosition = new Vector3(-2.17f, -5f, 0.5f);
		slotsPanel.transform.localPosition = new Vector3(5f, 0.39f, 0.5f);
		
		// The buttons stay hidden until EffectButton reactivates each one after its delay.
		ammoButton.SetActive(false);
		upgradesButton.SetActive(false);
		backButton.SetActive(false);
		startButton.SetActive(false);
		
		StartCoroutine(MoveMainCamera(0));
		StartCoroutine(MoveTitleText(0.8f, 1.95f));
		StartCoroutine(MovePlayerStats(1, 0));
		StartCoroutine(MoveBaseArmor(1, -1.76f));
		StartCoroutine(MoveSlotsPanel(1, 0));
		
		StartCoroutine(EffectButton(1.4f, ammoButton, 1f));
		StartCoroutine(EffectButton(1.6f, upgradesButton, 1f));
		StartCoroutine(EffectButton(1.8f, backButton, 1f));
		StartCoroutine(EffectButton(2f, startButton, 1f));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Moves the camera only on local x and z, to 1.52 and -16.89, leaving its y at 3.3.
	/// </summary>
	private IEnumerator MoveMainCamera(float sec) {
		yield return new WaitForSeconds(sec);
		iTween.MoveTo(mainCamera,iTween.Hash("x", 1.52f, "z", -16.89f, "easetype", "easeOutExpo","time",2.2f,"islocal",true,"ignoretimescale",true));		
	}
	private IEnumerator MoveTitleText(float sec, float position) {
		yield return new WaitForSeconds(sec);
		iTween.MoveTo(titleText, iTween.Hash("y", position, "easetype", "easeOutExpo","time",0.5f,"islocal",true,"ignoretimescale",true));
	}
	private IEnumerator MovePlayerStats(float sec, float position) {
		yield return new WaitForSeconds(sec);
		iTween.MoveTo(playerStats, iTween.Hash("x", position, "easetype", "easeOutExpo","time",0.5f,"islocal",true,"ignoretimescale",true));
	}
	private IEnumerator MoveBaseArmor(float sec, float position) {
		yield return new WaitForSeconds(sec);
		iTween.MoveTo(baseArmorPanel, iTween.Hash("y", position, "easetype", "easeOutExpo","time",0.5f,"islocal",true,"ignoretimescale",true));
	}
	private IEnumerator MoveSlotsPanel(float sec, float position) {
		yield return new WaitForSeconds(sec);
		iTween.MoveTo(slotsPanel, iTween.Hash("x", position, "easetype", "easeOutExpo","time",0.5f,"islocal",true,"ignoretimescale",true));
	}
	
	/// <summary>
	/// With zoomTo = 1, the button starts at scale 0 and grows to full size. Any other value starts
	/// at scale 1 and tweens to zoomTo. Z scale stays at 1 in both cases.
	/// </summary>
	private IEnumerator EffectButton(float delay, GameObject obj, float zoomTo) {
		yield return new WaitForSeconds(delay);
		obj.SetActive(true);
		if (zoomTo == 1f) {
			obj.transform.localScale = new Vector3(0f, 0f, 1f);
		} else {
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		iTween.ScaleTo(obj, iTween.Hash("x", zoomTo, "y", zoomTo, "easetype", "easeOutExpo","time",0.5f,"islocal",true,"ignoretimescale",true));
	}
}
