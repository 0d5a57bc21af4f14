/*
 * Turns gamepad and keyboard input into character actions, and moves a selection cursor between
 * HUD buttons tagged GameButton. Each frame Update calls HardwareControlUpdate. That method clicks
 * buttons by sending a "Clicked" message, passes stick values to the current player's
 * RpgCharachterScript, and asks moveCursor to step the cursor. moveCursor picks a target with
 * getClosestButton, InvokeSelectedButton tweens the cursor there, and FinalMoveOnCallback then
 * parents the cursor to that button. A frame counter shared by Update and moveCursor limits how
 * often the cursor can step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TeamUtility.IO;

public class HardControllerScript : MonoBehaviour{

	public GameObject[] buttonList;
	public GameObject rayCastPoint;
	GameObject selectedButton;
	public static bool isKeyForShooting;
	public static bool isKeyForHUDGui;
	public static bool isMouseDown=false;
	bool cancelDelaySetSelect;
	/// <summary>
	/// Counts frames until moveCursor accepts another move. moveCursor resets it to 7 and Update
	/// decrements it after input handling, so a held direction steps the cursor once every 7
	/// frames, about four times a second at 30 fps.
	/// </summary>
	int buttonHoldCount=7;
	float deadCenterZone=0.2f;
	float walkTreshold=0.9f;
	RpgCharachterScript charControlScript;
	GameObject pauseButton;

	void Awake()
	{
		// In the editor, hardware keys are forced off; with them off, the cursor stays hidden and
		// Update returns at once.
		if(Application.isEditor)
			KeyControls.isHardwareKeysEnabled=false;

		if(!KeyControls.isHardwareKeysEnabled){
			renderer.enabled=false;
		}

		//control list and move initial spot
		buttonList = GameObject.FindGameObjectsWithTag("GameButton");
		
		for(int i=0;i<buttonList.Length;i++){
			if(buttonList[i].name.Equals("buttonSlideGun")){
				selectedButton=buttonList[i];
				break;
			}
		}
		pauseButton=GameObject.Find("/HUDCamera/topHUD/buttons_pause");
	}
	
	// Use this for initialization
	void Start () {
		XControlSetup.LoadControlSettings(0);
		if(selectedButton!=null)
			InvokeSelectedButton(selectedButton);
	}

	
	//key handler
	// Update is called once per frame
	void Update () {
		if(!KeyControls.isHardwareKeysEnabled)
			return;
		
		if(GameDataScript.isEndGame){
			hideSelection();
		}
		HardwareControlUpdate();

		if(buttonHoldCount>0)
			buttonHoldCount--;
	}
	
	public void HardwareControlUpdate(){

		// Looked up every frame because GameDataScript.mainPlayer changes when the player enters
		// or leaves armor.
		charControlScript = GameDataScript.mainPlayer.GetComponent<RpgCharachterScript>();

		if(InputManager.GetButtonDown("Submit", PlayerID.One))
		{
			//special screen
			GameObject letsgoBut=GameObject.Find("/HUDCamera/RESULTDialog/NextButton");
			// GameObject.Find returns only active objects, so a dialog button is clicked only
			// while its dialog is shown, and the selected button is clicked on the same press.
			if(letsgoBut!=null){
				ButtonClick(letsgoBut);
			}

			GameObject retryButton=GameObject.Find("/HUDCamera/FAILEDDialog/RetryButton");
			if(retryButton!=null){
				ButtonClick(retryButton);
			}

			SubmitButtonInvoke();
			Debug.Log("GetButtonDown Submit");
		}
		
		// Bomb button is pressed on Submit down and clicked again on Submit up, so it sees a hold.
		if(InputManager.GetButtonDown("Submit", PlayerID.One) && selectedButton!=null && selectedButton.name.Equals("buttons_Bomb1")){
			selectedButton.GetComponent<PlaceBombButtonScript>().ButtonDown();
		}

		if(InputManager.GetButtonUp("Submit", PlayerID.One) && selectedButton!=null && ((selectedButton.name.Equals("buttons_Bomb1")))){
			SubmitButtonInvoke();
		}
		
		if(InputManager.GetButtonDown("Cancel", PlayerID.One))
		{
			//special screen
			GameObject failedQuitButton=GameObject.Find("/HUDCamera/FAILEDDialog/QuitButton");
			if(failedQuitButton!=null){
				ButtonClick(failedQuitButton);
			}

			// Once the defusal button has been found it is cached; while it exists, pressing
			// Cancel sets isDefusing, and releasing Cancel always clears it.
			if(diffuseButton==null)
				diffuseButton=GameObject.Find("/HUDCamera/BOMBDEFUSALDialog/BombDefusal/Button");
			if(diffuseButton!=null)
				BombDefusalScript.isDefusing=true;
			CancelButtonInvoke();
		}
		if(InputManager.GetButtonUp("Cancel", PlayerID.One))
		{
			BombDefusalScript.isDefusing=false;
		}
		
		if(InputManager.GetButton("LB", PlayerID.One))
		{
			isKeyForHUDGui=true;
		}else{
			isKeyForHUDGui=false;
		}
		
		isKeyForShooting=false;
		if(InputManager.GetButton("RB", PlayerID.One))
		{
			isKeyForShooting=true;
			charControlScript.PerformGunFirePress();
		}else{
			charControlScript.isManualAiming=false;
			isKeyForShooting=false;
		}
		
		if(InputManager.GetButton("YB", PlayerID.One) && !isKeyForShooting){
			charControlScript.PerformAttackPress();
		}

		if(InputManager.GetButtonUp("YB", PlayerID.One) && !isKeyForShooting){
			charControlScript.PerformAttackRelease();
		}
		
		if(InputManager.GetButtonDown("XB", PlayerID.One) && isKeyForShooting){
			charControlScript.PerformGunFireRelease();
		}
		
		if(InputManager.GetButtonDown("BACK", PlayerID.One)){
		}
		
		if(InputManager.GetButtonDown("START", PlayerID.One)){
			// Pausing detaches the cursor and clicks pause, then 0.7 s later moves the cursor if
			// the selected button is unclickable; while paused, START clicks play instead.
			if(!GameDataScript.isGamePaused){
				this.transform.parent=null;
				ButtonClick(pauseButton);
				StartCoroutine(DelayCheckButton(0.7f));
			}else{
				ButtonClick(GameObject.Find("/HUDCamera/pausePanel/buttons_play"));
			}
		}
		
		float x = InputManager.GetAxis("Horizontal", PlayerID.One);
		float y = InputManager.GetAxis("Vertical", PlayerID.One);
		
		Vector2 leftStick= new Vector2(x, y);
		Vector2 rightStick= Vector2.zero;
		// Clamping to 0..1 means only a full push right or up (a value of 1 or more) clears the
		// shooting flag; a full push left or down leaves it set.
		if(Mathf.Clamp(leftStick.x,0,1)==1 || Mathf.Clamp(leftStick.y,0,1)==1){
			isKeyForShooting=false;
		}
		
		// While LB is held or the game is paused, the right stick only steps the cursor at full
		// deflection, with vertical +1 mapped to direction 3 and -1 to 4, and aiming receives a
		// zero vector.
		if(isKeyForHUDGui || GameDataScript.isGamePaused){
			float rightX=Mathf.Clamp(InputManager.GetAxis("Horizontal_AnalogR", PlayerID.One),-1,1);
			if(rightX==-1)
				moveCursor(1);
			else if(rightX==1)
				moveCursor(2);

			float rightY=Mathf.Clamp(InputManager.GetAxis("Vertical_AnalogR", PlayerID.One),-1,1);
			if(rightY==1)
				moveCursor(3);
			else if(rightY==-1)
				moveCursor(4);

			
		}else{
			float controllerValue_x=InputManager.GetAxis("Horizontal_AnalogR", PlayerID.One);
			float controllerValue_z=InputManager.GetAxis("Vertical_AnalogR", PlayerID.One);			
			rightStick=new Vector2(controllerValue_x,controllerValue_z);
		}

		charControlScript.ControlByGamePad(leftStick,rightStick);
				
		// Every cursor request below goes through moveCursor's counter, so only the first move
		// requested in a frame takes effect.
		if(InputManager.GetButton("DPAD_LEFT", PlayerID.One)){
			moveCursor(1);
		}

		if(InputManager.GetButton("DPAD_RIGHT", PlayerID.One)){
			moveCursor(2);
		}
		
		if(InputManager.GetButton("DPAD_UP", PlayerID.One)){
			moveCursor(4);
		}

		if(InputManager.GetButton("DPAD_DOWN", PlayerID.One)){
			moveCursor(3);
		}

		if(InputManager.GetKey(KeyCode.LeftArrow)){
			moveCursor(1);
		}
		else if(InputManager.GetKey(KeyCode.RightArrow)){
			moveCursor(2);
		}
		else if(InputManager.GetKey(KeyCode.DownArrow)){
			moveCursor(3);
		}
		else if(InputManager.GetKey(KeyCode.UpArrow)){
			moveCursor(4);
		}
	}

	void moveCursor(int direction){

		if(buttonHoldCount>0)return;
		buttonHoldCount=7;

		this.transform.parent=null;
		// The first search uses a narrow ±0.4 lane. getClosestButton returns the current selection
		// when nothing qualifies, so null here means nothing was selected. An unchanged result
		// triggers a wide ±4 lane search.
		GameObject nearest=getClosestButton(direction, 0.4f);
		if(nearest==null){
			nearest=buttonList[0];
		}
		if(nearest==selectedButton){
			nearest=getClosestButton(direction, 4);
		}
		InvokeSelectedButton(nearest);
	}
	
	/// <summary>
	/// Directions are 1 left, 2 right, 3 down, 4 up. The probe point lies 0.2 past the cursor: with
	/// the cursor at (1, 0) and direction 2, a candidate needs x &gt; 1.2 and y strictly between
	/// -0.4 and 0.4, and must be active, clickable and unselected.
	/// </summary>
	GameObject getClosestButton(int direction, float spacingCheck){
		GameObject minDistancebutton=selectedButton;
		float minDistance=float.PositiveInfinity;
		
		float xl=0;
		float yl=0;
		float llength=0.2f;
		if(direction==1){	//left
			xl=this.transform.position.x-llength;
			yl=this.transform.position.y;
		}else if(direction==2){	//right
			xl=this.transform.position.x+llength;
			yl=this.transform.position.y;
		}else if(direction==3){	//down
			xl=this.transform.position.x;
			yl=this.transform.position.y-llength;
		}else if(direction==4){	//up
			xl=this.transform.position.x;
			yl=this.transform.position.y+llength;
		}
		
		for(int i=0;i<buttonList.Length;i++){
			GameObject tmp=buttonList[i];
			float distance = Vector3.Distance(this.transform.position, tmp.transform.position);
			
			bool boundCheck= CheckButtonLimits(direction, xl, yl, spacingCheck, tmp);
		
			// Direction 0 skips the lane test, so DelayCheckButton's call takes the nearest
			// clickable button anywhere.
			if(direction==0)boundCheck=true;	//only for start moving
			
			if(distance < minDistance && tmp!=selectedButton && boundCheck && ButtonClickable(tmp) && tmp.activeInHierarchy){
				minDistance= distance;
				minDistancebutton=tmp;
			}
		}
		return minDistancebutton;
	}
	
	bool CheckButtonLimits(int direction, float xLimit, float yLimit, float spacingCheck, GameObject button){
		
		bool valid=false;
		
		float buttonX=button.transform.position.x;
		float buttonY=button.transform.position.y;
		
		float extraRange=spacingCheck;
		
		if(direction==1 && buttonX<xLimit && buttonY<yLimit+extraRange && buttonY>yLimit-extraRange){	//left
			valid=true;
		}else if(direction==2 && buttonX>xLimit && buttonY<yLimit+extraRange && buttonY>yLimit-extraRange){	//right
			valid=true;
		}else if(direction==3 && buttonY<yLimit && buttonX<xLimit+extraRange && buttonX>xLimit-extraRange ){	//down
			valid=true;
		}else if(direction==4 && buttonY>yLimit && buttonX<xLimit+extraRange && buttonX>xLimit-extraRange ){	//up
			valid=true;
		}
		
		return valid;
	}
	
	/// <summary>
	/// iTween calls this when the move ends. Parenting makes the cursor follow its button, and
	/// buttons without a ScrollContainer handler simply ignore the message.
	/// </summary>
	public void FinalMoveOnCallback(){
		this.transform.parent=selectedButton.transform;
		selectedButton.SendMessage ("ScrollContainer",SendMessageOptions.DontRequireReceiver);
	}
	IEnumerator DelayCheckButton(float sec){
		yield return new WaitForSeconds(sec);
		
		if(!ButtonClickable(selectedButton)){
			moveCursor(0);
		}
	}

	IEnumerator DelaySetSelectedButton(float sec, GameObject button){
		yield return new WaitForSeconds(sec);
		
		if(!cancelDelaySetSelect){
			InvokeSelectedButton(button);
		}
	}
	void InvokeSelectedButton(GameObject button){
		selectedButton=button;


		// Depth is snapped at once, so the tween animates only x and y; ignoring the time scale
		// keeps the move playing when the time scale is zero.
		this.transform.position = new Vector3(this.transform.position.x,
		                                      this.transform.position.y,selectedButton.transform.position.z);

		iTween.MoveTo(gameObject, iTween.Hash(
			"x",  selectedButton.transform.position.x,
			"y", selectedButton.transform.position.y,
			"easetype", "linear", 
			"time", 0.1f,
			"islocal", false,
			"ignoretimescale",true, 
			"oncomplete","FinalMoveOnCallback"));

		cancelDelaySetSelect=true;
		if(KeyControls.isHardwareKeysEnabled)
			renderer.enabled=true;
	}

	
	void SubmitButtonInvoke(){
		
		if(selectedButton==null)
			return;				//control could be mouse
		tk2dUIItem tk2dUIItem = selectedButton.GetComponent<tk2dUIItem>();
		selectedButton.SendMessage("Clicked", tk2dUIItem);
		
		//add delay to pause the game
		StartCoroutine(DelayCheckButton(0.7f));
	}

	GameObject diffuseButton;
	void ButtonClick(GameObject button){

		tk2dUIItem tk2dUIItem = button.GetComponent<tk2dUIItem>();
		button.SendMessage("Clicked", tk2dUIItem);
	}
	void CancelButtonInvoke(){
		if(selectedButton==null){
			InvokeSelectedButton(buttonList[0]);
			return;
		}
	}

	/// <summary>
	/// A button is clickable when its renderer is visible and a 1000-unit ray from rayCastPoint
	/// first hits an object of the same name. A collider in front therefore blocks it, while
	/// another object with that name passes.
	/// </summary>
	bool ButtonClickable(GameObject button){
		
		if(button==null)
			return false;
		
		if(!button.renderer.isVisible)
			return false;
		
		Ray ray = new Ray(this.rayCastPoint.transform.position,
		                  button.transform.position-this.rayCastPoint.transform.position);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 1000) && hit.transform.gameObject.name.Equals(button.name  )){
			return true;
		}
		return false;
	}

	void hideSelection(){
		if(renderer.enabled){
			transform.parent=null;
			renderer.enabled=false;
		}
	}
}
