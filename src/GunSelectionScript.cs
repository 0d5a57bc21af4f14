/*
 * Keeps a character's visible gun model and gun1 accessory models in line with the shared
 * GameDataScript gear settings, and carries ammo counts between saved data and play. Awake finds
 * the HUD ammo texts for the main player and sets up the gear settings. For a non-AI player, Start
 * takes the saved base weapon and ammo totals and shows the model for selectedGunIndex, and
 * LateUpdate writes the counts to the HUD each frame. The gear panel buttons call setGunModels and
 * setGun1_Accessory after changing settings, and saveUnusedAmmo writes the remaining counts back.
 */
using UnityEngine;


public class GunSelectionScript : MonoBehaviour 
{
	/// <summary>
	/// Values 1 to 4 select a gun model in Start; 0 hides every model.
	/// </summary>
	public int selectedGunIndex=1;
	[HideInInspector]
	public string selectedBulletType="00";					//This field and bullet index should be SAME	all the time !!!!!!!!!!!!!!!
	public int selectedBulletIndex=0;
	
	private RpgCharachterScript playerObject;

	public GameObject gun1Model;
	public GameObject gun2Model;
	public GameObject gun3Model;
	public GameObject gun4Model;
	
	public GameObject gun1LaserModel;
	public GameObject gun1SuppModel;
	
	private tk2dTextMesh gun1BulletsText;
	private tk2dTextMesh gun2BulletsText;
	private tk2dTextMesh shotGunBulletsText;
	private tk2dTextMesh tranqGunBulletsText;
	
	[HideInInspector]
	public Transform selectedGunModel;
	

	void Awake()
	{
		// The HUD texts are found only for the main player outside CharacterScene, and LateUpdate
		// guards on the same scene and name.
		if(!Application.loadedLevelName.Equals("CharacterScene")&&name.Contains("MainPlayer"))
		{
			gun1BulletsText=GameObject.Find("/HUDCamera/gearsPanel/gearsPanel1/buttons_Gun1/gun1BulletsCount").GetComponent<tk2dTextMesh>();
			gun2BulletsText=GameObject.Find("/HUDCamera/gearsPanel/gearsPanel1/buttons_Gun2/gun2BulletsCount").GetComponent<tk2dTextMesh>();
			shotGunBulletsText=GameObject.Find("/HUDCamera/gearsPanel/gearsPanel1/buttons_Gun3/gun3BulletsCount").GetComponent<tk2dTextMesh>();
			tranqGunBulletsText=GameObject.Find("/HUDCamera/gearsPanel/gearsPanel2_B1/buttons_Gun1_Bullet1/gun1bulletsCount").GetComponent<tk2dTextMesh>();
		}
		playerObject=GetComponent<RpgCharachterScript>();
		// The gear settings the weapons and the gear panel read are made once, here.
		GameDataScript.initGearSettings();
	}

	// Use this for initialization
	void Start () 
	{
		// Built before the non-AI override below, so it uses the inspector values: gun 1 with
		// bullet 0 gives "10".
		selectedBulletType=selectedGunIndex.ToString()+selectedBulletIndex.ToString();
		if(!playerObject.isAI)
		{
			// A non-AI player takes the saved base weapon and stores it as the gunSetting level,
			// which setGunModels reads later.
			selectedGunIndex=GameDataScript.setBaseWeapon();
			GameDataScript.gunSetting.setState(selectedGunIndex);
		}

		if(selectedGunIndex==0)					// For armory display only
		{
			deactivateOtherGunModels();
		}
		else if(selectedGunIndex==1)
		{
			// Skipped if already shown and selected, so it is not hidden and shown again.
			if(!gun1Model.activeInHierarchy||selectedGunModel!=gun1Model.transform)
			{
				deactivateOtherGunModels();
				gun1Model.SetActive(true);
				selectedGunModel=gun1Model.transform;

				// Only AI characters that are not idle sleeping cross-fade to an idle pose; gun 3
				// uses its own clip.
				if(!playerObject.isIdleSleeping&&playerObject.isAI)
					animation.CrossFade("Idle01");					
			}
		}
		else if(selectedGunIndex==2)
		{
			if(!gun2Model.activeInHierarchy||selectedGunModel!=gun2Model.transform)
			{
				deactivateOtherGunModels();
				gun2Model.SetActive(true);
				selectedGunModel=gun2Model.transform;
				
				if(!playerObject.isIdleSleeping&&playerObject.isAI)
					animation.CrossFade("Idle01");
				
			}
		}
		else if(selectedGunIndex==3)
		{
			if(!gun3Model.activeInHierarchy||selectedGunModel!=gun3Model.transform)
			{
				deactivateOtherGunModels();
				gun3Model.SetActive(true);
				selectedGunModel=gun3Model.transform;
				
				if(!playerObject.isIdleSleeping&&playerObject.isAI)
					animation.CrossFade("Fire_Idle01_G");
				
			}
		}
		else if(selectedGunIndex==4)
		{
			// gun4Model may be unassigned, so it is checked for null here and in
			// deactivateOtherGunModels.
			if(gun4Model!=null)
				if(!gun4Model.activeInHierarchy||selectedGunModel!=gun4Model.transform)
				{
					deactivateOtherGunModels();
					gun4Model.SetActive(true);
					selectedGunModel=gun4Model.transform;
					
					if(!playerObject.isIdleSleeping&&playerObject.isAI)
						animation.CrossFade("Idle01");
				}
		}

			// Loads remaining ammo, tranq rounds and bombs from the saved totals; saveUnusedAmmo
			// writes the same five values back.
			if(!playerObject.isAI)
			{
				GameDataScript.gun1bulletSetting.remainingTranq=GameDataScript.getGUN1_Tranq_TotalAmmo();
				GameDataScript.gun1bulletSetting.remainingBullets=GameDataScript.getGUN1_TotalAmmo();
				
				GameDataScript.gun2bulletSetting.remainingBullets=GameDataScript.getGUN2_TotalAmmo();
				
				GameDataScript.gun3bulletSetting.remainingBullets=GameDataScript.getGUN3_TotalAmmo();

				GameDataScript.gearRemainingBomb=GameDataScript.getTotalBombs();
			}
		
	}
	
	void LateUpdate () 
	{
		// Same conditions as the lookups in Awake plus a non-AI check, so the texts are written
		// only when they were found.
		if(!Application.loadedLevelName.Equals("CharacterScene")&&name.Contains("MainPlayer")&&!playerObject.isAI)					//Dispay bullets count
		{
			gun1BulletsText.text=GameDataScript.gun1bulletSetting.remainingBullets.ToString();
			tranqGunBulletsText.text=GameDataScript.gun1bulletSetting.remainingTranq.ToString();
			gun2BulletsText.text=GameDataScript.gun2bulletSetting.remainingBullets.ToString();
			shotGunBulletsText.text=GameDataScript.gun3bulletSetting.remainingBullets.ToString();
		}
	}

	/// <summary>
	/// Reverse of the loading in Start: stores each remaining count as the new saved total.
	/// </summary>
	public void saveUnusedAmmo()
	{
		GameDataScript.setGUN1_TotalAmmo(GameDataScript.gun1bulletSetting.remainingBullets);
		GameDataScript.setGUN1_Tranq_TotalAmmo(GameDataScript.gun1bulletSetting.remainingTranq);
		GameDataScript.setGUN2_TotalAmmo(GameDataScript.gun2bulletSetting.remainingBullets);
		GameDataScript.setGUN3_TotalAmmo(GameDataScript.gun3bulletSetting.remainingBullets);
		GameDataScript.setTotalBombs(GameDataScript.gearRemainingBomb);

	}


	//Set gun models after game start Play

	public void setGunModels()				//To be called from Gears Scripts
	{
		// GEAR1 to GEAR3 map to guns 1 to 3. A gun whose model is already active is left as it is,
		// so repeat clicks do nothing. Only setGun1 reapplies accessories.
		if(GameDataScript.gunSetting.getState()==GearSetting.GEAR1)
		{
			if(!gun1Model.activeInHierarchy)
			{
				setGun1();
			}
		}
		else if(GameDataScript.gunSetting.getState()==GearSetting.GEAR2)
		{
			if(!gun2Model.activeInHierarchy)
			{
				setGun2();
			}
		}
		else if(GameDataScript.gunSetting.getState()==GearSetting.GEAR3)
		{
			if(!gun3Model.activeInHierarchy)
			{
				setGun3();
			}
		}
	}

	public void setGun1_Accessory()			
	{
		// GEAR1 with the flag on shows only the Supp model, and GEAR2 with it on shows both Laser
		// and Supp. GEAR3, or the flag off, hides both. Any other level while on changes nothing.
		if(GameDataScript.gun1bulletSetting.getState()==GearSetting.GEAR1&&GameDataScript.gun1bulletSetting.isOn)
		{
			// Rebuilds when the Supp model is hidden or the Laser model is still shown from GEAR2.
			if(!gun1SuppModel.activeInHierarchy||gun1LaserModel.activeInHierarchy)
			{
				deactivateGun1Accs();
				gun1SuppModel.SetActive(true);
			}
		}
		else if(GameDataScript.gun1bulletSetting.getState()==GearSetting.GEAR2&&GameDataScript.gun1bulletSetting.isOn)
		{
			if(!gun1LaserModel.activeInHierarchy)
			{
				deactivateGun1Accs();
				gun1LaserModel.SetActive(true);
				gun1SuppModel.SetActive(true);
			}
		}
		else if(GameDataScript.gun1bulletSetting.getState()==GearSetting.GEAR3||!GameDataScript.gun1bulletSetting.isOn)
		{
			deactivateGun1Accs();
		}
	}

	/// <summary>
	/// Hiding all models first also hides the gun1 accessories, so setGun1_Accessory brings back
	/// the ones the setting asks for.
	/// </summary>
	public void setGun1()
	{
		selectedGunIndex=1;
		deactivateOtherGunModels();
		gun1Model.SetActive(true);
		selectedGunModel=gun1Model.transform;
		
		setGun1_Accessory();

		if(!playerObject.isIdleSleeping&&playerObject.isAI)
			animation.CrossFade("Idle01");
	}
	
	public void setGun2()
	{
		selectedGunIndex=2;
		deactivateOtherGunModels();
		gun2Model.SetActive(true);
		selectedGunModel=gun2Model.transform;
		if(!playerObject.isIdleSleeping&&playerObject.isAI)
			animation.CrossFade("Idle01");
	}
	
	public void setGun3()
	{
		selectedGunIndex=3;
		deactivateOtherGunModels();
		gun3Model.SetActive(true);
		selectedGunModel=gun3Model.transform;	
		if(!playerObject.isIdleSleeping&&playerObject.isAI)
			animation.CrossFade("Fire_Idle01_G");
	}
	
	
	/// <summary>
	/// Hides every gun model, including the one about to be shown, and both gun1 accessories;
	/// callers show the chosen model afterwards.
	/// </summary>
	private void deactivateOtherGunModels()
	{
		if(gun1Model.activeInHierarchy)
		{
			gun1Model.SetActive(false);
		}
		if(gun2Model.activeInHierarchy)
		{
			gun2Model.SetActive(false);
		}
		if(gun3Model.activeInHierarchy)
		{
			gun3Model.SetActive(false);
		}
		if(gun4Model!=null)
			if(gun4Model.activeInHierarchy)
				{
					gun4Model.SetActive(false);
				}
		if(gun1LaserModel.activeInHierarchy)
		{
			gun1LaserModel.SetActive(false);
		}	
		if(gun1SuppModel.activeInHierarchy)
		{
			gun1SuppModel.SetActive(false);
		}
	}
	
	private void deactivateGun1Accs()
	{
		if(gun1LaserModel.activeInHierarchy)
		{
			gun1LaserModel.SetActive(false);
		}	
		if(gun1SuppModel.activeInHierarchy)
		{
			gun1SuppModel.SetActive(false);
		}
	}
}
