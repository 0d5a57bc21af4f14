/*
 * Plants a bomb at the player after the tk2d button is held for pacementDelaySec. ButtonDown
 * starts the hold and the placing animation. FixedUpdate counts the delay at 50 steps per second,
 * then spawns the bomb, spends one shared bomb and updates the label. Clicked ends any hold,
 * resets the count and plays the cancel animation. After a placement, isReset makes FixedUpdate
 * restore the count and play the done animation once.
 */
using UnityEngine;

public class PlaceBombButtonScript : MonoBehaviour {
	
	tk2dUIItem 	uiButtonItem; 
	
	public 	tk2dTextMesh		numOfBombsText;
	
	public	Transform			bombPrefab;
	
	private bool				isPlacingBomb = false;
	private int					placingBombCount;
	
	public 	float				pacementDelaySec	= 3;
	
	private bool				isReset				= false;
	
	void Awake () {
		uiButtonItem 						= gameObject.GetComponent<tk2dUIItem>();
	}
	
	// Use this for initialization
	void Start () {
		GameDataScript.gearRemainingBomb 	= GameDataScript.getTotalBombs();
		numOfBombsText.text					= GameDataScript.gearRemainingBomb +"";
		
		// With the default 3 seconds this is 150 steps, and the bomb appears on step 151 after
		// ButtonDown.
		placingBombCount					= (int)(50 * (pacementDelaySec));
	}
	
	void FixedUpdate () {
		// With no bombs left, nothing is counted or placed, once the last placement has ended.
		if(GameDataScript.gearRemainingBomb == 0 && isReset){
			return;
		}
		
		if(isPlacingBomb){
			if(placingBombCount == 0){
				MissionMonitor.playerBombPlanted++;
				Instantiate(bombPrefab,GameDataScript.mainPlayer.transform.position,Quaternion.identity);
				GameDataScript.gearRemainingBomb--;
				numOfBombsText.text					= GameDataScript.gearRemainingBomb +"";
				
				isPlacingBomb			= false;
			}else{
				placingBombCount--;		
			}
			
		}else{
			if(!isReset){
				placingBombCount		= (int)(50 * (pacementDelaySec));
				GameDataScript.mainPlayer.SendMessage("PlaceBombDoneAnim",SendMessageOptions.RequireReceiver);
				
				isReset					= true;
			}
		}
	}
	
	void OnEnable () {
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
		
	}
	
	public void ButtonDown () 
	{
		if(GameDataScript.gearRemainingBomb == 0){
			return;
		}
		
		isReset 				= false;
		isPlacingBomb			= true;
		Debug.Log("Bomb Button Down");
		
		GameDataScript.mainPlayer.SendMessage("PlaceBombAnim",SendMessageOptions.RequireReceiver);
	}
	
	public void Clicked (tk2dUIItem clickedUIItem) 
	{
		if(GameDataScript.gearRemainingBomb == 0){
			return;
		}
		
		isPlacingBomb				= false;
		placingBombCount			= (int)(50 * (pacementDelaySec));
		
		GameDataScript.mainPlayer.SendMessage("PlaceBombCancelAnim",SendMessageOptions.RequireReceiver);
		
		isReset						= true;
	}

	
	
	void OnDisable () {
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
}
