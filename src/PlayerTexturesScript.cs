/*
 * Sets the character's body texture to one of four outfits and shows the pouches and headgear that
 * belong to it. It also fades the character and its gear in and out for a stealth look. Start
 * hides every accessory and then applies the red outfit. Each outfit method sets its texture,
 * resets the tint to tColor at full alpha, and passes a set number from 1 to 4 to setPouchSet.
 * setPouchSet first hides all accessories and then shows only that set's pieces. setStealthON
 * lowers alpha on the body and, through setGunsAlpha, on the guns and some gear; setStealthOFF
 * puts both back.
 */
using UnityEngine;

public class PlayerTexturesScript : MonoBehaviour {
	
	public Texture redTexture;
	public Texture redVestTexture;
	public Texture camoVestTexture;
	public Texture dragonSkinTexture;
	public GameObject gun1;
	public GameObject gun2;
	public GameObject gun3;
	public GameObject gun1Acc1;
	public GameObject gun1Acc2;
	
	public GameObject beltHolster;
	public GameObject pouch_BackPack;
	public GameObject pouch_backBig;
	public GameObject pouch_back;
	public GameObject pouch_side;
	public GameObject pouch_frontR;
	public GameObject pouch_frontL;
	public GameObject pouch_Leg;
	public GameObject beret;
	public GameObject helmet;
	public GameObject stealthHelmet;
	
	private Texture baseTexture;
	/// <summary>
	/// Grey tint multiplied into the texture's RGB, so every outfit shows slightly darkened; used
	/// by the four outfit methods and by setStealthOFF.
	/// </summary>
	private float tColor=0.88f;
	
	void Start () {
		pouch_BackPack.SetActive(false);
		pouch_backBig.SetActive(false);
		pouch_back.SetActive(false);
		pouch_side.SetActive(false);
		pouch_frontR.SetActive(false);
		pouch_frontL.SetActive(false);
		pouch_Leg.SetActive(false);
		beltHolster.SetActive(false);
		
		beret.SetActive(false);
		helmet.SetActive(false);
		stealthHelmet.SetActive(false);
		
		// setPouchSet repeats the hiding above and then shows set 1: belt holster, big back pouch,
		// back pouch, leg pouch and beret.
		setRedAtttire();
	}
		
	void Update () {	
	}
	
	/// <summary>
	/// The tColor parameter hides the field of the same name. Only the guns, their two accessories,
	/// the belt holster, the side and front pouches and the stealth helmet are recoloured; the
	/// backpack, back pouches, leg pouch, beret and helmet keep their current colour.
	/// </summary>
	public void setGunsAlpha(float alpha,float tColor){
		gun1.renderer.material.color = new Color(tColor,tColor,tColor,alpha);
		gun1Acc1.renderer.material.color =  new Color(tColor,tColor,tColor,alpha);
		gun1Acc2.renderer.material.color =  new Color(tColor,tColor,tColor,alpha);
		
		gun2.renderer.material.color =  new Color(tColor,tColor,tColor,alpha);
		gun3.renderer.material.color =  new Color(tColor,tColor,tColor,alpha);
		beltHolster.renderer.material.color =  new Color(tColor,tColor,tColor,alpha);
		pouch_side.renderer.material.color =  new Color(tColor,tColor,tColor,alpha);
		pouch_frontR.renderer.material.color =  new Color(tColor,tColor,tColor,alpha);
		pouch_frontL.renderer.material.color =  new Color(tColor,tColor,tColor,alpha);
		
		stealthHelmet.renderer.material.color =  new Color(tColor,tColor,tColor,alpha);
	}
	
	public void setRedAtttire(){
		gameObject.renderer.material.mainTexture = redTexture;
		gameObject.renderer.material.color = new Color( tColor,tColor,tColor,1.0f );
		setPouchSet(1);
	}
	
	public void setRedVestAtttire(){
		gameObject.renderer.material.mainTexture = redVestTexture;
		gameObject.renderer.material.color = new Color( tColor,tColor,tColor,1.0f );
		setPouchSet(2);
	}
	
	public void setDragonAtttire(){
		gameObject.renderer.material.mainTexture = dragonSkinTexture;
		gameObject.renderer.material.color = new Color( tColor,tColor,tColor,1.0f );
		setPouchSet(3);
	}
	
	public void setCamoAtttire(){
		gameObject.renderer.material.mainTexture = camoVestTexture;
		gameObject.renderer.material.color = new Color( tColor,tColor,tColor,1.0f );
		setPouchSet(4);
	}
	
	
	/// <summary>
	/// Body and gear become 0.8 grey at alpha 0.2, while the body texture stays whatever outfit was
	/// last set.
	/// </summary>
	public void setStealthON(){
		float tColor_s= 0.8f;
		float alpha=0.2f;
		
		gameObject.renderer.material.color = new Color( tColor_s,tColor_s,tColor_s,alpha );
		setGunsAlpha(alpha,tColor_s);
	}
	
	/// <summary>
	/// Restores the same 0.88 tint at alpha 1 that the outfit methods use, so turning stealth off
	/// matches a fresh outfit.
	/// </summary>
	public void setStealthOFF(){
		gameObject.renderer.material.color = new Color( tColor,tColor,tColor,1.0f );
		setGunsAlpha(1.0f,tColor);
	}
	
	private void getBaseArmorTexture(int index){	
	}
	
	/// <summary>
	/// Any value other than 1 to 4 leaves every accessory hidden. Set 2 shows seven pouches plus
	/// the helmet, set 3 shows all eight pouches plus the helmet, and set 4 shows four pieces plus
	/// the stealth helmet.
	/// </summary>
	private void setPouchSet(int set){
		
		pouch_BackPack.SetActive(false);
		pouch_backBig.SetActive(false);
		pouch_back.SetActive(false);
		pouch_side.SetActive(false);
		pouch_frontR.SetActive(false);
		pouch_frontL.SetActive(false);
		pouch_Leg.SetActive(false);
		beltHolster.SetActive(false);
		
		beret.SetActive(false);
		helmet.SetActive(false);
		stealthHelmet.SetActive(false);
		
		if(set ==1){
			beltHolster.SetActive(true);
			pouch_backBig.SetActive(true);
			pouch_back.SetActive(true);
			pouch_Leg.SetActive(true);
			beret.SetActive(true);
			
		}else if(set ==2){
			beltHolster.SetActive(true);
			pouch_backBig.SetActive(true);
			pouch_back.SetActive(true);
			pouch_Leg.SetActive(true);
			pouch_side.SetActive(true);
			pouch_frontR.SetActive(true);
			pouch_frontL.SetActive(true);
			helmet.SetActive(true);
			
		}else if(set ==3){
			pouch_BackPack.SetActive(true);
			pouch_backBig.SetActive(true);
			pouch_back.SetActive(true);			
			pouch_side.SetActive(true);
			pouch_frontR.SetActive(true);
			pouch_frontL.SetActive(true);
			pouch_Leg.SetActive(true);
			beltHolster.SetActive(true);
			helmet.SetActive(true);
		}else if(set ==4){
			beltHolster.SetActive(true);
			pouch_side.SetActive(true);
			pouch_frontR.SetActive(true);
			pouch_frontL.SetActive(true);
			stealthHelmet.SetActive(true);
		}
	}
}
