using UnityEngine;
using Billing;

/// <summary>
/// The game's in-app billing wrapper on the OpenIAB object. Purchases of the tech point packs go to
/// the store; a paid one credits the points its SKU names (android.50k.techpoints gives 50,000).
/// Free credits are granted here too, the daily one at most once a day.
/// </summary>
public class EG_OpenIAB : MonoBehaviour {

	const int secondsPerDay = 24 * 3600;

	public string GetSKUPrice(string sku){
		return BillingService.GetPrice(sku);
	}

	public void Purchase(string sku){
		BillingService.Purchase(sku, OnPurchaseFinished);
	}

	void OnPurchaseFinished(string sku, bool success){
		if(!success){
			Debug.Log("Purchase not completed: " + sku);
			return;
		}
		// "android.500k.techpoints" credits 500 * 1000 points.
		int thousands = int.Parse(sku.Split('.')[1].TrimEnd('k'));
		freeCredit(thousands * 1000);
		GameDataScript.SavePlayerPrefsCommit();
	}

	/// <summary>
	/// True when no daily credit was taken yet, or a day has passed since the last one by the
	/// saved LastFreeCreditTime.
	/// </summary>
	public bool checkFreeDailyCredit(){
		int lastCredit = GameDataScript.getLastFreeCreditTime();
		return lastCredit == 0 || Mathf.Abs(GameDataScript.getCurrentTimeSec() - lastCredit) >= secondsPerDay;
	}

	public bool freeDailyCredit(int amount){
		if(!checkFreeDailyCredit()){
			return false;
		}
		GameDataScript.setLastFreeCreditTime(GameDataScript.getCurrentTimeSec());
		freeCredit(amount);
		return true;
	}

	public void freeCredit(int amount){
		GameDataScript.creditTechPoints(amount);
		// Refreshes every TP display on screen, as the other TP scripts do.
		GameObject hudCam = GameObject.Find("/Main Camera/HUDCamera");
		if(hudCam != null){
			hudCam.BroadcastMessage("updateTechPointsDisplay", SendMessageOptions.DontRequireReceiver);
		}
	}
}
