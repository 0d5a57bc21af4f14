/*
 * Sells one round or bomb at a time for tech points, the kind chosen by the button's object name,
 * and keeps the button's max, remaining and TP texts current. updateAmmoCounts writes "MAX: n"
 * from the unlocked add-ons, and GetAmmo parses that text back as the cap, so both sides must keep
 * the same format. A tap buys once through Clicked; holding the button makes FixedUpdate buy
 * repeatedly after a delay, with ButtonDown and ButtonUp arming and resetting the counters. After
 * a purchase the HUD camera is told to refresh ammo counts and the tech points display.
 */
using UnityEngine;

public class GetAmmoButtonScript : MonoBehaviour {
	public tk2dTextMesh maxAmmoText;
	public tk2dTextMesh remainingAmmoText;
	public tk2dTextMesh costText;
	public tk2dTextMesh remainingTPText;
	tk2dUIItem uiButtonItem;
	tk2dUISoundItem tk2dButtonSound;
	/// <summary>
	/// Fixed steps between repeated purchases while held: the counter runs from 7 down to 0, so one
	/// purchase every eighth step.
	/// </summary>
	int longPressCount = 7;
	bool isLongPress = false;
	/// <summary>
	/// Fixed steps to wait after the press before repeating starts; ButtonDown, ButtonUp and
	/// Clicked all set it back to 20.
	/// </summary>
	int longPressDelayCount = 20;

	[HideInInspector]
	public bool isOnSlot;

	void Awake()
	{
		uiButtonItem = gameObject.GetComponent<tk2dUIItem> ();
		tk2dButtonSound = gameObject.GetComponent<tk2dUISoundItem> ();
	}

	// Use this for initialization
	void Start () {


		updateAmmoCounts ();

	}
	
	void FixedUpdate () {
	
		// Example: after ButtonDown the first 20 steps take the delay to 0, steps 21 to 27 take
		// longPressCount from 7 to 0, and step 28 buys; from then on every eighth step buys while
		// the button stays down.
		if(longPressDelayCount==0 && isLongPress)
		{
			if(longPressCount==0)
			{
				GetAmmo();
				longPressCount = 7;
			}else{
				longPressCount--;
			}

		}else{
			// Outside a held press this keeps counting down; ButtonDown sets it back to 20 before
			// it is used again.
			longPressDelayCount--;
		}
	}

	void OnEnable()
	{
		// Subscribed here and removed in OnDisable, so a disabled button gets no press events and
		// re-enabling does not add the handlers twice.
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
		uiButtonItem.OnUp += ButtonUp;
	}

	void OnDisable()
	{
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
		uiButtonItem.OnUp -= ButtonUp;
	}
	
	private void ButtonUp() {
		Debug.Log("Button Up");
		isLongPress = false;
		longPressCount = 7;
		longPressDelayCount = 20;
	}
	
	private void ButtonDown() {
		isLongPress = true;
		longPressDelayCount = 20;
	}
	
	private void Clicked(tk2dUIItem clickedUIItem)
	{
		// Stops the repeat in FixedUpdate so this tap buys once.
		isLongPress = false;
		longPressCount = 7;
		longPressDelayCount = 20;
		GetAmmo ();

	}

	void GetAmmo()
	{
		// The text must read as three space-separated words, with the number third, for example
		// "TP COST: 50" gives 50. The max text must be "MAX: n". Any other format throws in
		// int.Parse or in the array index.
		int cost = int.Parse (costText.text.Split (' ')[2]);
		int maxAmmo = int.Parse (maxAmmoText.text.Split (' ')[1]);
		int iTotalTP = GameDataScript.getRemainingTechPoints ();
		// The round is given only once the debit below succeeds.
		System.Action addRound = null;
		
		// Each branch refuses with the spring animation when the stored total equals the cap shown
		// on the button, before any tech points are taken.
		if(name.Equals("GetGun1AmmoButton"))
		{
			if(maxAmmo == GameDataScript.getGUN1_TotalAmmo())
			{
				springRemainingAmmo();
				return;
			}
			addRound = () => GameDataScript.addGUN1_TotalAmmo(1);
		}else if(name.Equals("GetTranq1AmmoButton"))
		{
			if(maxAmmo == GameDataScript.getGUN1_Tranq_TotalAmmo())
			{
				springRemainingAmmo();
				return;
			}
			addRound = () => GameDataScript.addGUN1_Tranq_TotalAmmo(1);
		}else if(name.Equals("GetGun2AmmoButton"))
		{
			if(maxAmmo == GameDataScript.getGUN2_TotalAmmo())
			{
				springRemainingAmmo();
				return;
			}
			addRound = () => GameDataScript.addGUN2_TotalAmmo(1);
		}else if(name.Equals("GetGun3AmmoButton"))
		{
			if(maxAmmo == GameDataScript.getGUN3_TotalAmmo())
			{
				springRemainingAmmo();
				return;
			}
			addRound = () => GameDataScript.addGUN3_TotalAmmo(1);
		}else if(name.Equals("GetBomb1AmmoButton"))
		{
			if(maxAmmo == GameDataScript.getTotalBombs())
			{
				springRemainingAmmo();
				return;
			}
			addRound = () => GameDataScript.addTotalBombs(1);
		}
		
		// On failure the TP text turns red and bounces, and the method returns before the sound
		// and the HUD refresh.
		if ( GameDataScript.debitTechPoints  (cost)) {
			remainingTPText.color = Color.white;
			if(addRound != null) addRound();
		}else{
			remainingTPText.color = Color.red;
			springRemainingTP();
			return;
		}
				
		
		tk2dButtonSound.playSoundUp ();
		remainingTPText.text = "TP: " + iTotalTP.ToString("n0");
		
		// BroadcastMessage calls the named method on every component under the HUD camera, so each
		// ammo button there rereads the stored totals and redraws its texts.
		GameObject hudCam = GameObject.Find ("/Main Camera/HUDCamera");
		hudCam.BroadcastMessage ("updateAmmoCounts");
		hudCam.BroadcastMessage ("updateTechPointsDisplay");
	}

	void springRemainingAmmo()
	{
		// Error feedback: both texts jump to a larger scale and spring back to 1 over 0.3 s;
		// ignoretimescale lets it play while Time.timeScale is 0.
		tk2dButtonSound.playSoundError ();
		remainingAmmoText.transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
		iTween.ScaleTo(remainingAmmoText.gameObject,iTween.Hash("x",1,"y",1,"easetype",iTween.EaseType.spring,"time",0.3f,"islocal",true,"ignoretimescale",true));
		maxAmmoText.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
		iTween.ScaleTo(maxAmmoText.gameObject,iTween.Hash("x",1,"y",1,"easetype",iTween.EaseType.spring,"time",0.3f,"islocal",true,"ignoretimescale",true));
	}

	void springRemainingTP()
	{
		tk2dButtonSound.playSoundError ();
		remainingTPText.transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
		iTween.ScaleTo(remainingTPText.gameObject,iTween.Hash("x",1,"y",1,"easetype",iTween.EaseType.spring,"time",0.3f,"islocal",true,"ignoretimescale",true));
	}
	
	/// <summary>
	/// Public so the HUD broadcast in GetAmmo can reach it; Start also runs it once.
	/// </summary>
	public void updateAmmoCounts()
	{
		int iTotalTP = GameDataScript.getRemainingTechPoints ();
		remainingTPText.text = "TP: " + iTotalTP.ToString ("n0");
		// Each branch greys the button and turns its collider off until the first add-on or bomb
		// level is unlocked, then works out the cap from the unlocked add-ons.
		if(name.Equals("GetGun1AmmoButton"))
		{
			if(!GameDataScript.getUnlockedGun1Addons(1))
			{
				collider.enabled = false;
				renderer.material.color = Color.gray;
			}else{
				collider.enabled = true;
				renderer.material.color = Color.white;
			}
			
			int defaultGUN1Capacity = 54;
			int remainingGUN1 = GameDataScript.getGUN1_TotalAmmo();
			
			// Gun 1 has a fixed cap of 54, whatever add-ons are unlocked.
			maxAmmoText.text = "MAX: 54";
			remainingAmmoText.text = remainingGUN1.ToString ();
			if ( remainingGUN1 >= defaultGUN1Capacity ) {
				remainingAmmoText.color = Color.red;
			}else{
				remainingAmmoText.color = Color.black;
			}
		}else if(name.Equals("GetTranq1AmmoButton"))
		{
			if(!GameDataScript.getUnlockedGun1Addons(2))
			{
				collider.enabled = false;
				renderer.material.color = Color.grey;
			}else{
				collider.enabled = true;
				renderer.material.color = Color.white;
			}
			
			int defaultTranqCapacity = 7;
			int remainingTranq = GameDataScript.getGUN1_Tranq_TotalAmmo();
			
                // Later checks overwrite earlier ones, so the last unlocked add-on in the list
                // sets the cap: with add-ons 2 and 5 unlocked but not 7, the cap is 15.
                if(GameDataScript.getUnlockedGun1Addons(2))
                {
				    defaultTranqCapacity = 7;
                }
				if(GameDataScript.getUnlockedGun1Addons(4))
				{
					defaultTranqCapacity = 10;
				}
				if(GameDataScript.getUnlockedGun1Addons(5))
				{
					defaultTranqCapacity = 15;
				}
				if(GameDataScript.getUnlockedGun1Addons(7))
				{
					defaultTranqCapacity = 22;
				}
			
			
			maxAmmoText.text = "MAX: " + defaultTranqCapacity.ToString ();
			remainingAmmoText.text = remainingTranq.ToString ();
			// At or above the cap the remaining count turns red; GetAmmo refuses more when the
			// total equals the cap.
			if ( remainingTranq >= defaultTranqCapacity ) {
				remainingAmmoText.color = Color.red;
			}else{
				remainingAmmoText.color = Color.black;
			}
		}else if(name.Equals("GetGun2AmmoButton"))
		{
			if(!GameDataScript.getUnlockedGun2Addons(1))
			{
				collider.enabled = false;
				renderer.material.color = Color.grey;
			}else{
				collider.enabled = true;
				renderer.material.color = Color.white;
			}
			
			int defaultGUN2Capacity = 20;
			int remainingGUN2 = GameDataScript.getGUN2_TotalAmmo();
			
				// Example: add-ons 1 and 4 unlocked, 2 and 6 not, gives 20 then 60, so the button
				// reads MAX: 60.
				if(GameDataScript.getUnlockedGun2Addons(1))
				{
					defaultGUN2Capacity = 20;
				}
				if(GameDataScript.getUnlockedGun2Addons(2))
				{
					defaultGUN2Capacity = 40;
				}
				if(GameDataScript.getUnlockedGun2Addons(4))
				{
					defaultGUN2Capacity = 60;
				}
				if(GameDataScript.getUnlockedGun2Addons(6))
				{
					defaultGUN2Capacity = 90;
				}
			
			
			maxAmmoText.text = "MAX: " + defaultGUN2Capacity.ToString ();
			remainingAmmoText.text = remainingGUN2.ToString ();
			if ( remainingGUN2 >= defaultGUN2Capacity ) {
				remainingAmmoText.color = Color.red;
			}else{
				remainingAmmoText.color = Color.black;
			}
		}else if(name.Equals("GetGun3AmmoButton"))
		{
			if(!GameDataScript.getUnlockedGun3Addons(1))
			{
				collider.enabled = false;
				renderer.material.color = Color.grey;
			}else{
				collider.enabled = true;
				renderer.material.color = Color.white;
			}
			
			int defaultGUN3Capacity = 24;
			int remainingGUN3 = GameDataScript.getGUN3_TotalAmmo();
			
				// Same override order for gun 3: add-ons 1, 3, 5 and 6 give 24, 36, 68 and 86.
				if(GameDataScript.getUnlockedGun3Addons(1))
				{
					defaultGUN3Capacity = 24;
				}
				if(GameDataScript.getUnlockedGun3Addons(3))
				{
					defaultGUN3Capacity = 36;
				}
				if(GameDataScript.getUnlockedGun3Addons(5))
				{
					defaultGUN3Capacity = 68;
				}
				if(GameDataScript.getUnlockedGun3Addons(6))
				{
					defaultGUN3Capacity = 86;
				}
			
			
			maxAmmoText.text = "MAX: " + defaultGUN3Capacity.ToString ();
			remainingAmmoText.text = remainingGUN3.ToString ();
			if ( remainingGUN3>= defaultGUN3Capacity ) {
				remainingAmmoText.color = Color.red;
			}else{
				remainingAmmoText.color = Color.black;
			}
		}else if(name.Equals("GetBomb1AmmoButton"))
		{
			if(!GameDataScript.getUnlockedBomb(1))
			{
				collider.enabled = false;
				renderer.material.color = Color.grey;
			}else{
				collider.enabled = true;
				renderer.material.color = Color.white;
			}
			
			int defaultBombCount = 2;
			int remainingBomb = GameDataScript.getTotalBombs();
			
				// Bomb levels 1, 2 and 3 give caps of 2, 4 and 8; below the cap the count shows in
				// white, not black as on the gun buttons.
				if(GameDataScript.getUnlockedBomb(1))
				{
					defaultBombCount = 2;
				}
				if(GameDataScript.getUnlockedBomb(2))
				{
					defaultBombCount = 4;
				}
				if(GameDataScript.getUnlockedBomb(3))
				{
					defaultBombCount = 8;
				}
			
			
			maxAmmoText.text = "MAX: " + defaultBombCount.ToString ();
			remainingAmmoText.text = remainingBomb.ToString ();
			if ( remainingBomb >= defaultBombCount ) {
				remainingAmmoText.color = Color.red;
			}else{
				remainingAmmoText.color = Color.white;
			}
		}
	}
}
