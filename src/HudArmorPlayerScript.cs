/*
 * Switches player control between the original character and an armor unit. The switch swaps tags,
 * names and GameDataScript.mainPlayer, and carries over the battery charge and selected gun index.
 * LateUpdate scales the life bar from the active armor's life and ejects when that life reaches
 * zero.
 */
using UnityEngine;

public class HudArmorPlayerScript : MonoBehaviour {

	public GameObject armorPlayerGUI;

	public tk2dTextMesh buttonText;
	public static bool isArmorActive=false;

	public Transform lifeBar;
	float remainingLife=1000;
	int maxLife=1000;
	float scaleLerpValue=1;

	[HideInInspector]
	public GunSelectionScript origPlayerGuns;
	[HideInInspector]
	public GunSelectionScript activeArmorGuns;

	void Start () {
		// The static flag keeps its value across scene loads, so it is reset here.
		isArmorActive=false;
		LifebarInitialize();
	}

	public void LifebarInitialize(){
	}

	void LateUpdate(){
		if(PlayerArmorManager.activeArmorManager==null)return;

		remainingLife=PlayerArmorManager.activeArmorManager.armorLife;
		// With 1000 maximum life, 500 life gives a scale of 0.5. Life from above 0 to 3 shows
		// 0.01, and the bar eases toward the target at a rate of deltaTime × 4.
		float newScale=remainingLife/maxLife;
		if(remainingLife<=3 && remainingLife > 0)
			newScale=0.01f;

		if(newScale<=0)
			newScale=0;
		
		scaleLerpValue=Mathf.Lerp(scaleLerpValue, newScale, Time.deltaTime*4);
		lifeBar.localScale=new Vector3(scaleLerpValue,1,1);

		if(remainingLife<=0){
			// SwitchToOriginal returns early once the armor is inactive, so later frames at zero
			// life do nothing.
			SwitchToOriginal();
		}
	}

	public void showArmorUI(){
		armorPlayerGUI.SetActive(true);
		// The panel is set to 0.7 and then grows from zero to that size over 0.7 s.
		armorPlayerGUI.transform.localScale= new Vector3(0.7f,0.7f,1f);
		 
		iTween.ScaleFrom(armorPlayerGUI, iTween.Hash(
			"x", 0f,
			"y", 0f,
			"easetype", "easeOutExpo", 
			"time", 0.7f,
			"islocal", true,
			"ignoretimescale",true));

		if(isArmorActive){
			buttonText.text="EJECT";
			lifeBar.renderer.material.color=Color.white;
		}else{
			buttonText.text="ENTER";
			lifeBar.renderer.material.color=Color.gray;
		}
		LifebarInitialize();
	}
	public void hideArmorUI(){
		armorPlayerGUI.SetActive(false);
	}

	public void SwitchToArmor(){
		if(isArmorActive){
			return;
		}
		isArmorActive=true;

		PlayerArmorManager.activeArmor.tag="Player";
		// The original is renamed before the armor takes the name MainPlayer, so only one object
		// carries that name.
		PlayerArmorManager.origPlayer.name="MainPlayer_inactive";
		PlayerArmorManager.origPlayer.SetActive(false);
		PlayerArmorManager.origPlayer.tag="Head";
		PlayerArmorManager.activeArmor.name="MainPlayer";
		GameDataScript.mainPlayer=PlayerArmorManager.activeArmor;

		PlayerArmorManager.activeArmorManager.EnableCollider(false);

		buttonText.text="EJECT";
		lifeBar.renderer.material.color=Color.white;

		PlayerBatteryGuageScript origGuage=PlayerArmorManager.origPlayer.GetComponent<PlayerBatteryGuageScript>();
		PlayerBatteryGuageScript armorGuage=PlayerArmorManager.activeArmor.GetComponent<PlayerBatteryGuageScript>();
		armorGuage.enabled=true;
		armorGuage.remainingCharge=origGuage.remainingCharge;
		armorGuage.UpdateCharge();

		activeArmorGuns.selectedGunIndex=origPlayerGuns.selectedGunIndex;
		activeArmorGuns.setGunModels();
	}

	public void SwitchToOriginal(){
		if(!isArmorActive){
			return;
		}

		isArmorActive=false;
		PlayerArmorManager.activeArmor.tag="Head";
		PlayerArmorManager.origPlayer.tag="Player";
		PlayerArmorManager.activeArmor.name="MainPlayer_Armor";
		PlayerArmorManager.origPlayer.name="MainPlayer";

		// Local position and rotation are copied, so the original reappears at the armor's spot
		// only if both objects share a parent.
		PlayerArmorManager.origPlayer.transform.localPosition=PlayerArmorManager.activeArmor.transform.localPosition;
		PlayerArmorManager.origPlayer.transform.localRotation=PlayerArmorManager.activeArmor.transform.localRotation;
		PlayerArmorManager.origPlayer.SetActive(true);
		PlayerArmorManager.origPlayer.tag="Player";
		GameDataScript.mainPlayer=PlayerArmorManager.origPlayer;

		PlayerArmorManager.activeArmorManager.EnableCollider(true);

		buttonText.text="ENTER";
		lifeBar.renderer.material.color=Color.gray;

		origPlayerGuns.selectedGunIndex=activeArmorGuns.selectedGunIndex;
		origPlayerGuns.setGunModels();

		PlayerBatteryGuageScript armorGuage=PlayerArmorManager.activeArmor.GetComponent<PlayerBatteryGuageScript>();
		armorGuage.enabled=false;
	}

	public void EnterEjectButton(){
		// Ejecting also hides the panel, while entering leaves it shown.
		if(isArmorActive){
			SwitchToOriginal();
			hideArmorUI();
		}else{
			SwitchToArmor();
		}
	}


}
