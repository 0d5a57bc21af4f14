/*
 * Drives one entry of the TechPoints store panel, with its role chosen by this object's name.
 * ItemOffer_N objects show prices and start purchases through EG_OpenIAB. freeOffer_N objects
 * grant free TechPoints for a daily claim or for visiting a social page. Start sets the first
 * label text and schedules a delayed price refresh, and Clicked performs the action and plays a
 * sound. One-time grants are recorded through GameDataScript and checked before paying, and
 * hideDialog shrinks and repositions the whole panel.
 */
using UnityEngine;
using System.Collections;

public class TechPointsPurchaseButton : MonoBehaviour {
	public tk2dTextMesh priceText;
	GameObject moreTPpanel;
	tk2dUIItem uiButtonItem;
	EG_OpenIAB gameIAB;
	/// <summary>
	/// These are click countdowns for the one-time offers. Each click checks whether the count is
	/// at or below zero before lowering it, so the credit comes on the click after it reaches zero.
	/// </summary>
	int freeRacerOffRoadCount = 1;
	int freeFacebookLikeCount = 2;
	int freeGameRatingCount = 1;
	
	void Awake() {
		
		moreTPpanel = GameObject.Find("/Main Camera/HUDCamera/MoreTechPoints");
		gameIAB = GameObject.Find("OpenIAB").GetComponent<EG_OpenIAB>();
		uiButtonItem = gameObject.GetComponent<tk2dUIItem>();
	}

	IEnumerator UpdatePricesDelay(float sec){
		yield return new WaitForSeconds(sec);
		if(name.Equals("ItemOffer_1")) {
			string skuPrice = gameIAB.GetSKUPrice("android.50k.techpoints");
			// The label is only replaced when the store returns more than one character, so it
			// keeps its earlier text if no price is available yet.
			if(skuPrice.Length > 1) priceText.text = "Buy for " + skuPrice;
		} else if(name.Equals("ItemOffer_2")) {
			string skuPrice = gameIAB.GetSKUPrice("android.105k.techpoints");
			if(skuPrice.Length > 1) priceText.text = "Buy for " + skuPrice;
		} else if(name.Equals("ItemOffer_3")) {
			string skuPrice = gameIAB.GetSKUPrice("android.500k.techpoints");
			if(skuPrice.Length > 1) priceText.text = "Buy for " + skuPrice;
		} else if(name.Equals("ItemOffer_4")) {
			string skuPrice = gameIAB.GetSKUPrice("android.1000k.techpoints");
			if(skuPrice.Length > 1) priceText.text = "Buy for " + skuPrice;
		} else if(name.Equals("ItemOffer_5")) {
			string skuPrice = gameIAB.GetSKUPrice("android.7000k.techpoints");
			if(skuPrice.Length > 1) priceText.text = "Buy for " + skuPrice;
		}
	}

	// Use this for initialization
	void Start () {

		freeRacerOffRoadCount = 2;
		// freeRacerOffRoadCount is set to 2 here, so the Twitter offer pays on the third click.
		// The price refresh waits 2 seconds before asking the store.
		StartCoroutine(UpdatePricesDelay(2.0f));

		if(name.Equals("freeOffer_1")){
			if(gameIAB.checkFreeDailyCredit()) {
				priceText.text = "+500 TechPoints";
			} else {
				priceText.text = "Waiting...";
			}
		}

		if(name.Equals("freeOffer_2")){
			if(GameDataScript.getFreeTPAcquired("FacebookLike")) priceText.text = "Offer Taken";
		}
		
		if(name.Equals("freeOffer_3")){
			if(GameDataScript.getFreeTPAcquired("NewGameRating")) priceText.text = "Offer Taken";
		}
		
		if(name.Equals("freeOffer_4")){
			if(GameDataScript.getFreeTPAcquired("TwitterFollow")) priceText.text = "Offer Taken";
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnEnable() {
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
	}
	
	private void ButtonDown() {
	}
	private void Clicked(tk2dUIItem clickedUIItem) {
		
		tk2dUISoundItem tk2dButtonSound = gameObject.GetComponent<tk2dUISoundItem>();
		
		if(name.Equals("freeOffer_1")) {
			// A refused daily claim plays the error sound and returns early, skipping the normal
			// click sound.
			if(!gameIAB.freeDailyCredit(500)) { //can't access now
				tk2dButtonSound.playSoundError();
				priceText.text = "Waiting...";
				return;
			} else {
				priceText.text = "Waiting...";
			}
		} else if(name.Equals("freeOffer_2")) { //like on facebook
			float currentLevelTime = Time.timeSinceLevelLoad;
			Application.OpenURL("fb://page/100000000000001");
			// If no more than one second of level time has passed since the app link was opened,
			// the web page is opened too.
			if(Time.timeSinceLevelLoad - currentLevelTime <= 1.0f){
				Application.OpenURL("https://www.facebook.com/pages/Enemy-Gates/100000000000001");
			}

			// Starting from 2, the first two clicks count down to 0, and the third grants 2000
			// points and marks the offer taken. A granted offer returns early without the click
			// sound.
			if(freeFacebookLikeCount<=0 && !GameDataScript.getFreeTPAcquired("FacebookLike")) {
				gameIAB.freeCredit(2000);
				GameDataScript.setFreeTPAcquired("FacebookLike");

				freeFacebookLikeCount = 3;
				priceText.text = "Offer Taken";
				return;
			} else {
				freeFacebookLikeCount--;
			}
		} else if(name.Equals("freeOffer_3")) { //rating
			Application.OpenURL("market://details?id=com.eldalin.EnemyGates");
			if(freeGameRatingCount<=0 && !GameDataScript.getFreeTPAcquired("NewGameRating")) {
				gameIAB.freeCredit(9000);
				GameDataScript.setFreeTPAcquired("NewGameRating");

				freeGameRatingCount = 2;
				priceText.text = "Offer Taken";
				return;
			} else {
				// This counter drops by 2 from 1, so the first click leaves -1 and the second
				// click grants the credit.
				freeGameRatingCount-=2;
			}
		} else if(name.Equals("freeOffer_4")) { //following on twitter
			showTwitterPage();
			if(freeRacerOffRoadCount<=0 && !GameDataScript.getFreeTPAcquired("TwitterFollow")) {
				gameIAB.freeCredit(9000);
				GameDataScript.setFreeTPAcquired("TwitterFollow");

				freeRacerOffRoadCount = 2;
				priceText.text = "Offer Taken";
				return;
			} else {
				freeRacerOffRoadCount--;
			}
		} else if(name.Equals("ItemOffer_1")) {
			gameIAB.Purchase("android.50k.techpoints");
		} else if(name.Equals("ItemOffer_2")) {
			gameIAB.Purchase("android.105k.techpoints");
		} else if(name.Equals("ItemOffer_3")) {
			gameIAB.Purchase("android.500k.techpoints");
		} else if(name.Equals("ItemOffer_4")) {
			gameIAB.Purchase("android.1000k.techpoints");
		} else if(name.Equals("ItemOffer_5")) {
			gameIAB.Purchase("android.7000k.techpoints");
		}
		tk2dButtonSound.playSoundUp();
	}

	void showTwitterPage(){
		float currentLevelTime = Time.timeSinceLevelLoad;
		Application.OpenURL("twitter://user?user_id=1000000001");
		// This uses the same elapsed-time check as the Facebook offer, but with a two-second
		// window.
		if(Time.timeSinceLevelLoad - currentLevelTime <= 2.0f){
			Application.OpenURL("https://twitter.com/BrineTix");
		}
	}
	
	/// <summary>
	/// Scales the panel down to 0.3 over 0.3 seconds. After 0.2 seconds, MoveOutsideView sets a
	/// fixed local position and restores scale 1, so the panel is full size the next time it is
	/// placed in view.
	/// </summary>
	public void hideDialog() {
		iTween.ScaleTo(moreTPpanel, iTween.Hash("x", .3f, "y", .3f, "easetype", "spring", "time", .3f
		                                        , "islocal", true, "ignoretimescale", true));
		StartCoroutine(MoveOutsideView(.2f));
	}
	
	IEnumerator MoveOutsideView(float sec){
		yield return new WaitForSeconds(sec);
		moreTPpanel.transform.localPosition = new Vector3(-8.47f, -5.98f, -.75f);
		moreTPpanel.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}
	
	void OnDisable() {
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}

	void OnApplicationPause(bool pause) {
		if(pause) {
		}
	}
}
