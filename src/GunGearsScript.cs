/*
 * Drives one button of the in-game gear panel, and the GameObject's name picks which gun, bullet,
 * armor or gear setting it acts on. Start reads the saved base armor to hide, lock or move the
 * armor buttons, and the Gun1 button clears the on flag of every setting. Clicked has two modes,
 * chosen by the gear panel's local x. At or below 4.8 it selects the button's item into the shared
 * GameDataScript settings, applies it through the player's GunSelectionScript,
 * ArmorSelectionScript or SGearSelectionScript, and slides the panel to x 4.95. Above 4.8 it flips
 * the on flag of the item's setting and its off light instead.
 */
using UnityEngine;

public class GunGearsScript : MonoBehaviour 
{
	/// <summary>
	/// Fetched in Awake because OnEnable, which runs after Awake, hooks the click events on it.
	/// </summary>
	private tk2dUIItem uiButtonItem;
	public GameObject button2;
	public GameObject button3;
	public GameObject gearPanel;
	public GameObject offLight;
	public GameObject bulletSP1_panel;
	public GameObject bulletSP2_panel;
	public GameObject bulletSP3_panel;

	public GameObject bulletSP1_offLight;
	public GameObject bulletSP2_offLight;
	public GameObject bulletSP3_offLight;
	private GameObject bulletSP3_onLight;
	public static bool isManualAim=false;
	public static bool isSpecialBulletsOn;

	void Awake()
	{
		uiButtonItem = gameObject.GetComponent<tk2dUIItem>();
	}

	void Start()
	{
		// Saved base armor level; the branches below compare it with 0, 1, 2 and 3.
		int armorSetting=GameDataScript.getSelectedBaseArmor();

		// At armor 0 or 1, the Armor0 and Armor1 buttons turn off the green light found by its
		// scene path, if it exists, and also their own off light.
		if(armorSetting<=1)
		{
			if(name.Equals("buttons_Armor0")||name.Equals("buttons_Armor1"))
			{
				GameObject lightObj=GameObject.Find("/HUDCamera/gearsPanel/gearsPanel3/onoff_light_green");
				if(lightObj!=null)
				{
					lightObj.SetActive(false);
				}
				offLight.SetActive(false);
			}
		}

		// Armor1 cannot be clicked while the saved armor is 0 or 1 (here and in the armor 1 branch
		// below).
		if(name.Equals("buttons_Armor1")&&armorSetting==0)
		{
			collider.enabled=false;
		}

		// Armor0 is kept only when the saved armor is 0.
		if(name.Equals("buttons_Armor0")&&armorSetting>0)
		{
			gameObject.SetActive(false);
		}

		// The button matching the saved armor writes that level into armorSetting and moves itself
		// to the first slot. Only armor 1 starts switched on; armor 2 and 3 start off, with the
		// off light shown.
		if(name.Equals("buttons_Armor1")&&armorSetting==1)
		{
			collider.enabled=false;
			GameDataScript.armorSetting.setState(GearSetting.GEAR1);
			GameDataScript.armorSetting.isOn=true;
			repositionButtons();
		}
		else if(name.Equals("buttons_Armor2")&&armorSetting==2)
		{
			GameDataScript.armorSetting.setState(GearSetting.GEAR2);
			GameDataScript.armorSetting.isOn=false;
			offLight.SetActive(true);
			repositionButtons();
		}
		else if(name.Equals("buttons_Armor3")&&armorSetting==3)
		{
			GameDataScript.armorSetting.setState(GearSetting.GEAR3);
			GameDataScript.armorSetting.isOn=false;
			offLight.SetActive(true);
			repositionButtons();
		}

		// Clears the on flag of all six settings when this button starts. The armor branches above
		// also write armorSetting.isOn in their Start, so the value left depends on which button's
		// Start runs last.
		if(name.Equals("buttons_Gun1"))
		{
			GameDataScript.gunSetting.isOn=false;
			GameDataScript.gun1bulletSetting.isOn=false;
			GameDataScript.gun2bulletSetting.isOn=false;
			GameDataScript.gun3bulletSetting.isOn=false;
			GameDataScript.armorSetting.isOn=false;
			GameDataScript.gearSetting.isOn=false;
		}
	}

	/// <summary>
	/// Puts this button in the first slot and button2 and button3 in the next two, each 0.6 apart
	/// on x.
	/// </summary>
	void repositionButtons()
	{
		transform.localPosition=new Vector3(-0.98f,0,-0.1f);
		button2.transform.localPosition=new Vector3(-0.38f,0,-0.1f);
		button3.transform.localPosition=new Vector3(0.22f,0,-0.1f);
	}

	void Update () 
	{
	
	}


	/// <summary>
	/// Handlers are added here and removed in OnDisable, so each enable leaves exactly one
	/// subscription.
	/// </summary>
	void OnEnable()
	{
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
	}

	private void ButtonDown()
	{

	}

	private void Clicked(tk2dUIItem clickedUIItem)
	{
		// Selection mode. When the panel's x is above 4.8, the else branch toggles the item
		// instead.
		if(gearPanel.transform.localPosition.x<=4.8f){

			// A gun button sets gunSetting and shows only that gun's bullet panel, with its off
			// light following the gun's bullet on flag. It then lets GunSelectionScript swap the
			// model, which does nothing if that model is already active.
			if(name.Equals("buttons_Gun1"))
			{
				GameDataScript.gunSetting.setState(GearSetting.GEAR1);
				
				bulletSP1_offLight.SetActive(!GameDataScript.gun1bulletSetting.isOn);

				bulletSP1_panel.SetActive(true);	
				bulletSP2_panel.SetActive(false);	
				bulletSP3_panel.SetActive(false);	

				GameDataScript.mainPlayer.GetComponent<GunSelectionScript>().setGunModels();
			}
			else if(name.Equals("buttons_Gun2"))
			{
				GameDataScript.gunSetting.setState(GearSetting.GEAR2);
				
				bulletSP2_offLight.SetActive(!GameDataScript.gun2bulletSetting.isOn);

				bulletSP1_panel.SetActive(false);	
				bulletSP2_panel.SetActive(true);	
				bulletSP3_panel.SetActive(false);	

				GameDataScript.mainPlayer.GetComponent<GunSelectionScript>().setGunModels();
			}
			else if(name.Equals("buttons_Gun3"))
			{
				GameDataScript.gunSetting.setState(GearSetting.GEAR3);
				
				bulletSP3_offLight.SetActive(!GameDataScript.gun3bulletSetting.isOn);

				bulletSP1_panel.SetActive(false);	
				bulletSP2_panel.SetActive(false);	
				bulletSP3_panel.SetActive(true);	

				GameDataScript.mainPlayer.GetComponent<GunSelectionScript>().setGunModels();
			}

			// Gun1 bullet picks also refresh the gun1 accessory models; the Gun2 and Gun3 bullet
			// picks below change only the setting and the light.
			if(name.Equals("buttons_Gun1_Bullet1"))
			{
				GameDataScript.gun1bulletSetting.setState(GearSetting.GEAR1);
				GameDataScript.gun1bulletSetting.isOn=true;
				this.offLight.SetActive(false);

				GameDataScript.mainPlayer.GetComponent<GunSelectionScript>().setGun1_Accessory();
			}
			else if(name.Equals("buttons_Gun1_Bullet2"))
			{
				GameDataScript.gun1bulletSetting.setState(GearSetting.GEAR2);
				GameDataScript.gun1bulletSetting.isOn=true;
				this.offLight.SetActive(false);

				GameDataScript.mainPlayer.GetComponent<GunSelectionScript>().setGun1_Accessory();

			}
			else if(name.Equals("buttons_Gun1_Bullet3"))
			{
				GameDataScript.gun1bulletSetting.setState(GearSetting.GEAR3);
				GameDataScript.gun1bulletSetting.isOn=true;
				this.offLight.SetActive(false);

				GameDataScript.mainPlayer.GetComponent<GunSelectionScript>().setGun1_Accessory();
			}

			if(name.Equals("buttons_Gun2_Bullet1"))
			{
				GameDataScript.gun2bulletSetting.setState(GearSetting.GEAR1);
				GameDataScript.gun2bulletSetting.isOn=true;
				this.offLight.SetActive(false);
			}
			else if(name.Equals("buttons_Gun2_Bullet2"))
			{
				GameDataScript.gun2bulletSetting.setState(GearSetting.GEAR2);
				GameDataScript.gun2bulletSetting.isOn=true;
				this.offLight.SetActive(false);
			}
			else if(name.Equals("buttons_Gun2_Bullet3"))
			{
				GameDataScript.gun2bulletSetting.setState(GearSetting.GEAR3);
				GameDataScript.gun2bulletSetting.isOn=true;
				this.offLight.SetActive(false);

			}


			if(name.Equals("buttons_Gun3_Bullet1"))
			{
				GameDataScript.gun3bulletSetting.setState(GearSetting.GEAR1);
				GameDataScript.gun3bulletSetting.isOn=true;
				this.offLight.SetActive(false);
			}
			else if(name.Equals("buttons_Gun3_Bullet2"))
			{
				GameDataScript.gun3bulletSetting.setState(GearSetting.GEAR2);
				GameDataScript.gun3bulletSetting.isOn=true;
				this.offLight.SetActive(false);
			}
			else if(name.Equals("buttons_Gun3_Bullet3"))
			{
				GameDataScript.gun3bulletSetting.setState(GearSetting.GEAR3);
				GameDataScript.gun3bulletSetting.isOn=true;
				this.offLight.SetActive(false);
			}


			// Armor and gear picks are skipped while the main player's layer is 13.
			if(GameDataScript.mainPlayer.layer!=13)
			{
			// Each armor or gear pick stores the level, switches it on, hides this button's off
			// light and applies that level through the player's selection script.
			if(name.Equals("buttons_Armor1"))
			{
				GameDataScript.armorSetting.setState(GearSetting.GEAR1);
				GameDataScript.armorSetting.isOn=true;
				this.offLight.SetActive(false);

				GameDataScript.mainPlayer.GetComponent<ArmorSelectionScript>().setArmor1(true);
			}
			else if(name.Equals("buttons_Armor2"))
			{
				GameDataScript.armorSetting.setState(GearSetting.GEAR2);
				GameDataScript.armorSetting.isOn=true;
				this.offLight.SetActive(false);

				GameDataScript.mainPlayer.GetComponent<ArmorSelectionScript>().setArmor2(true);
			}
			else if(name.Equals("buttons_Armor3"))
			{
				GameDataScript.armorSetting.setState(GearSetting.GEAR3);
				GameDataScript.armorSetting.isOn=true;
				this.offLight.SetActive(false);

				GameDataScript.mainPlayer.GetComponent<ArmorSelectionScript>().setArmor3(true);
			}

			if(name.Equals("buttons_Gear1"))
			{
				GameDataScript.gearSetting.setState(GearSetting.GEAR1);
				GameDataScript.gearSetting.isOn=true;
				this.offLight.SetActive(false);

				GameDataScript.mainPlayer.GetComponent<SGearSelectionScript>().setGear1(true);
			}
			else if(name.Equals("buttons_Gear2"))
			{
				GameDataScript.gearSetting.setState(GearSetting.GEAR2);
				GameDataScript.gearSetting.isOn=true;
				this.offLight.SetActive(false);

				GameDataScript.mainPlayer.GetComponent<SGearSelectionScript>().setGear2(true);
			}
			else if(name.Equals("buttons_Gear3"))
			{
				GameDataScript.gearSetting.setState(GearSetting.GEAR3);
				GameDataScript.gearSetting.isOn=true;
				this.offLight.SetActive(false);

				GameDataScript.mainPlayer.GetComponent<SGearSelectionScript>().setGear3(true);
			}
				
			}
			
			// Moves the clicked button to the first slot. nextButtonOffset stays 0, and
			// extraOffset moves button3 into button2's slot when button2 is inactive: 0.22 - 0 -
			// 0.6 = -0.38.
			if(transform.localPosition.x!=-0.98f)
			{
				float nextButtonOffset=0;
				float extraOffset=0;
				if(!button2.activeInHierarchy)
				{
					extraOffset=0.6f;
				}

				transform.localPosition=new Vector3(-0.98f,0,-0.1f);
				button2.transform.localPosition=new Vector3(-0.38f-nextButtonOffset,0,-0.1f);
				button3.transform.localPosition=new Vector3(0.22f-nextButtonOffset-extraOffset,0,-0.1f);
			}


			// Slides the panel to x 4.95, past the 4.8 limit, so clicks after the move take the
			// toggle branch while the panel stays there. ignoretimescale keeps the tween moving
			// even when the time scale is zero.
			iTween.MoveTo(gearPanel.gameObject,iTween.Hash("x", 4.95f,"islocal", true,"ignoretimescale",true));
		}
		else
		{

			// Toggle mode. Each group flips the shared on flag of its setting and shows the off
			// light when the flag turns off; the stored level is kept.
			if(name.Equals("buttons_Gun1")||name.Equals("buttons_Gun2")||name.Equals("buttons_Gun3"))
			{
				if(GameDataScript.gunSetting.isOn)
				{
					GameDataScript.gunSetting.isOn=false;
				
						this.offLight.SetActive(true);
				}
				else
				{
					GameDataScript.gunSetting.isOn=true;
					offLight.SetActive(false);
				}
			}

			// Gun1 bullet toggles also refresh the accessory models, which setGun1_Accessory hides
			// when the flag is off.
			if(name.Equals("buttons_Gun1_Bullet1")||name.Equals("buttons_Gun1_Bullet2")||name.Equals("buttons_Gun1_Bullet3"))
			{
				if(GameDataScript.gun1bulletSetting.isOn)
				{
					GameDataScript.gun1bulletSetting.isOn=false;
					offLight.SetActive(true);
				}
				else
				{
					GameDataScript.gun1bulletSetting.isOn=true;
					offLight.SetActive(false);

				}
				GameDataScript.mainPlayer.GetComponent<GunSelectionScript>().setGun1_Accessory();
			}


			if(name.Equals("buttons_Gun2_Bullet1")||name.Equals("buttons_Gun2_Bullet2")||name.Equals("buttons_Gun2_Bullet3"))
			{
				if(GameDataScript.gun2bulletSetting.isOn)
				{
					GameDataScript.gun2bulletSetting.isOn=false;
					offLight.SetActive(true);
				}
				else
				{
					GameDataScript.gun2bulletSetting.isOn=true;
					offLight.SetActive(false);
					
				}
			}


			if(name.Equals("buttons_Gun3_Bullet1")||name.Equals("buttons_Gun3_Bullet2")||name.Equals("buttons_Gun3_Bullet3"))
			{
				if(GameDataScript.gun3bulletSetting.isOn)
				{
					GameDataScript.gun3bulletSetting.isOn=false;
					offLight.SetActive(true);
				}
				else
				{
					GameDataScript.gun3bulletSetting.isOn=true;
					offLight.SetActive(false);
					
				}
			}


			// Same layer 13 guard as in selection mode.
			if(GameDataScript.mainPlayer.layer!=13)
			{
			// Armor and gear toggles also switch the effect on the player through armorActivate or
			// gearActivate.
			if(name.Equals("buttons_Armor1")||name.Equals("buttons_Armor2")||name.Equals("buttons_Armor3"))
			{
				if(GameDataScript.armorSetting.isOn)
				{
					offLight.SetActive(true);
					GameDataScript.armorSetting.isOn=false;
					GameDataScript.mainPlayer.GetComponent<ArmorSelectionScript>().armorActivate(false);
				}
				else
				{
					offLight.SetActive(false);
					GameDataScript.armorSetting.isOn=true;
					GameDataScript.mainPlayer.GetComponent<ArmorSelectionScript>().armorActivate(true);
				}
			}


			if(name.Equals("buttons_Gear1")||name.Equals("buttons_Gear2")||name.Equals("buttons_Gear3"))
			{

				if(GameDataScript.gearSetting.isOn)
				{
					GameDataScript.gearSetting.isOn=false;
					offLight.SetActive(true);
					GameDataScript.mainPlayer.GetComponent<SGearSelectionScript>().gearActivate(false);
				}
				else
				{
					GameDataScript.gearSetting.isOn=true;
					offLight.SetActive(false);
					GameDataScript.mainPlayer.GetComponent<SGearSelectionScript>().gearActivate(true);
				}
			}
			
			}

		}


	}

	/// <summary>
	/// Removes the handlers added in OnEnable.
	/// </summary>
	void OnDisable()
	{
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}


	/// <summary>
	/// Only Gun3 bullet buttons react; they show their off light without changing
	/// gun3bulletSetting.
	/// </summary>
	public void SetBulletsLightRed()
	{
		if(name.Equals("buttons_Gun3_Bullet1")||name.Equals("buttons_Gun3_Bullet2")||name.Equals("buttons_Gun3_Bullet3"))
			{
				offLight.SetActive(true);

			Debug.Log("SetBulletsLightRed");
			}
	}

}
