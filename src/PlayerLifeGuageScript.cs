using UnityEngine;

public class PlayerLifeGuageScript : MonoBehaviour {
		
	private Transform		lifeBar;					// Reference to the healthbar.
	private Transform		lifeBarRLimit;				// Reference to the Right limit of the lifeBar
	private LifeScript		playerLife;
	
	private float			remainingLife;										// The current health of the player's avatar.
	/// <summary>
	/// Replaced by GameDataScript.getMaxLife in Start.
	/// </summary>
	private int			maxLife					= 500;						// The maximum health for this avatar.
	
	
	private float			scaleLerpValue			= 1;
	
	void Awake () {

		if(tag.Equals("Player")){
			// The tagged player registers itself as the main player that other scripts use.
			GameDataScript.mainPlayer = gameObject;
		}
		
		// CharacterScene has no HUD, so the bar lookups are skipped there.
		if(!Application.loadedLevelName.Equals("CharacterScene")){
			lifeBar		 	= GameObject.Find("HUDCamera/topHUD/lifeLine").transform;
			lifeBarRLimit	= GameObject.Find("HUDCamera/topHUD/lifePanelLine/lifePanelLineExt").transform;
		}
	}
	
	
	
	// Use this for initialization
	void Start () {
		
		maxLife			= GameDataScript.getMaxLife();
		playerLife		= gameObject.GetComponent<LifeScript>();
		playerLife.setLife(GameDataScript.getRemainingLife(),GameDataScript.getTotalArmor(GameDataScript.selectedArmorIndex));
		// CharacterScene has no HUD bars to show it on.
		if(Application.loadedLevelName.Equals("CharacterScene")){
			return;
		}
		
		remainingLife	= playerLife.life;
		float xScale	= remainingLife / maxLife;
		lifeBar.transform.localScale = new Vector3(xScale,1,1);
		
		// With life above maximum the bar's right edge moves out, e.g. scale 1.2 gives 2.72 × 0.2
		// ≈ 0.54.
		if(remainingLife > maxLife){
			lifeBarRLimit.transform.localPosition = new Vector3(2.72f*(xScale-1),0,0);
		}
			
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Application.loadedLevelName.Equals("CharacterScene")){
			return;
		}
		
		float battScale 	= playerLife.remainingLife / maxLife;
		
		// Life from above 0 to 3 still shows a sliver of 0.01 so the bar does not look empty while
		// alive.
		if(playerLife.remainingLife <= 3 && playerLife.remainingLife > 0){
			battScale 		= 0.01f;
	    }
		
		if(battScale <= 0){
			battScale 		= 0;
		}
		
		scaleLerpValue		= Mathf.Lerp(scaleLerpValue,battScale,Time.deltaTime*4);
		
		lifeBar.localScale 	= new Vector3(scaleLerpValue,1,1);
	
	}
}
