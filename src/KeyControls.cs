/*
 * Moves a menu cursor for player one from gamepad axes, d-pad and arrow keys, each mapped to a
 * direction code (1 left, 2 right, 3 down, 4 up, 0 any). moveCursor picks the nearest clickable
 * button in that direction from buttonList, and GotoSelectedButton tweens the cursor onto it.
 * FinalMoveOnCallback then parents the cursor to that button, so moves and submits detach it
 * first. Submit sends Clicked to the button and, 0.7 s later, re-homes the cursor if the button
 * stopped being clickable. The static isHardwareKeysEnabled flag is shared by all instances and
 * gates Cancel and the delayed placement in Start.
 */
using UnityEngine;
using System.Collections;
using System;

public class KeyControls : MonoBehaviour {
	public GameObject[] buttonList;
	public GameObject rayCastPoint;

	/// <summary>
	/// Button the cursor sits on or is heading to; when it is null, moveCursor and
	/// GotoSelectedButton fall back to buttonList[0].
	/// </summary>
	public GameObject selectedButton;	

    /// <summary>
    /// Frames until another move is accepted: moveCursor sets it to 20 and Update counts it down,
    /// so a held direction repeats about every 20 frames.
    /// </summary>
    private int buttonHoldCount;
	
	bool cancelDelaySetSelect;
	
	public static bool isMouseDown;
	public static bool isHardwareKeysEnabled =false;
	
	void Awake(){

		particleSystem.renderer.sortingLayerName ="foreground";
		particleSystem.renderer.sortingOrder =20;
		particleSystem.enableEmission = true;
	}

	void Start () {
		// The static flag outlives this instance, so if an earlier cursor enabled hardware keys,
		// this one appears by itself after 4.3 s unless input places it first.
		if(isHardwareKeysEnabled){
			cancelDelaySetSelect= false;
			StartCoroutine(DelaySetSelectedButton(4.3f));
		}
		
		XControlSetup.LoadControlSettings(0);
	}
	
	void Update () {
		HardwareControlUpdate();
		
		if(buttonHoldCount>0){
			buttonHoldCount--;
		}
	}

	void HardwareControlUpdate(){
		// Cancel counts only once hardware keys are enabled. Submit always counts, and its first
		// press with nothing selected just places the cursor.
		if(TeamUtility.IO.InputManager.GetButtonDown("Cancel", TeamUtility.IO.PlayerID.One)&&isHardwareKeysEnabled){
			this.CancelButtonInvoke();
		}

		
		if(TeamUtility.IO.InputManager.GetButtonDown("Submit", TeamUtility.IO.PlayerID.One)){
			this.SubmitButtonInvoke();
		}		
		
	
		// Only full deflection, exactly -1 or 1 after clamping, triggers a move; vertical -1 maps
		// to down (3), like DPAD_DOWN.
		float xAxis = Mathf.Clamp(TeamUtility.IO.InputManager.GetAxis("Horizontal", TeamUtility.IO.PlayerID.One), -1, 1);
		if(xAxis==-1){
			moveCursor(1);
		}
		else if(xAxis==1){
			moveCursor(2);
		}
		float yAxis = Mathf.Clamp(TeamUtility.IO.InputManager.GetAxis("Vertical", TeamUtility.IO.PlayerID.One), -1, 1);
		if(yAxis==-1){
			moveCursor(3);
		}
		else if(yAxis==1){
			moveCursor(4);
		}

		if(TeamUtility.IO.InputManager.GetButton("DPAD_LEFT", TeamUtility.IO.PlayerID.One))
		{
			moveCursor(1);
		}
		if(TeamUtility.IO.InputManager.GetButton("DPAD_RIGHT", TeamUtility.IO.PlayerID.One))
		{
			moveCursor(2);
		}
		if(TeamUtility.IO.InputManager.GetButton("DPAD_UP", TeamUtility.IO.PlayerID.One))
		{
			moveCursor(4);
		}
		if(TeamUtility.IO.InputManager.GetButton("DPAD_DOWN", TeamUtility.IO.PlayerID.One))
		{
			moveCursor(3);
		}
		
		
		if (TeamUtility.IO.InputManager.GetKey(KeyCode.LeftArrow)){
			moveCursor(1);
		}
		else if(TeamUtility.IO.InputManager.GetKey(KeyCode.RightArrow)){
			moveCursor(2);
		}
		else if(TeamUtility.IO.InputManager.GetKey(KeyCode.DownArrow)){
			moveCursor(3);
		}
		else if(TeamUtility.IO.InputManager.GetKey(KeyCode.UpArrow)){
			moveCursor(4);
		}
	}
	
	private void moveCursor(int direction){
        if (buttonHoldCount > 0)
        {
            return;
        }
        buttonHoldCount = 20;

        transform.parent = null;

        // If no candidate passes, getClosestButton returns selectedButton, so null here means
        // nothing had been selected yet.
        GameObject nearest = this.getClosestButton(direction,0.4f);

        if (nearest == null)
        {
            nearest = buttonList[0];
        }

		// Retry with a wider 4.0 band: moving right from (0,0), a button at (1,1) fails the 0.4
		// band but passes this one.
		if(nearest == selectedButton){
			nearest = this.getClosestButton(direction,4.0f);
		}
	
		selectedButton = nearest;

        this.GotoSelectedButton();		
	}
	
    private GameObject getClosestButton(int direction,float spacingCheck)
    {
        GameObject closestButton = selectedButton;
        float minDistance = Mathf.Infinity;
    
        float xLimit=0;
        float yLimit=0;
        float spacing = 0.2f;
    
        // The search starts 0.2 past the cursor along the move; the other coordinate is the band
        // centre used by CheckButtonLimits.
        if (direction == 1)
        {
            xLimit = transform.position.x - spacing;
            yLimit = transform.position.y;
        }
        else if (direction == 2)
        {
            xLimit = transform.position.x + spacing;
            yLimit = transform.position.y;
        }
        else if (direction == 3)
        {
            xLimit = transform.position.x;
            yLimit = transform.position.y - spacing;
        }
        else if (direction == 4)
        {
            xLimit = transform.position.x;
            yLimit = transform.position.y + spacing;
        }
   
        for (int i = 0; i < buttonList.Length; i++)
        {
            GameObject candidate = buttonList[i];
            float dist = Vector3.Distance(transform.position, candidate.transform.position);
        
            bool isStrictDirection = this.CheckButtonLimits(direction, xLimit, yLimit, spacingCheck,candidate);
    
            // Direction 0 fails every limit test, so it is forced true here to accept buttons on
            // any side.
            if (direction == 0)
            {
                isStrictDirection = true;
            }
        
            if (dist < minDistance && candidate != selectedButton && isStrictDirection && ButtonClickable(candidate) && candidate.activeInHierarchy)
            {           
                minDistance = dist;
                closestButton = candidate;
            }
        }
    
        return closestButton;
    }

    /// <summary>
    /// Bounds are strict: moving left with xLimit 1.8, a button at x 1.8 is rejected. Unknown
    /// codes, including 0, return false.
    /// </summary>
    private bool CheckButtonLimits(int direction,float xLimit, float yLimit, float spacingCheck,GameObject button)
    {
        bool valid=false;
        float x = button.transform.position.x;
        float y = button.transform.position.y;
    
        if (direction == 1)
        {
            if (x < xLimit && y < yLimit + spacingCheck && y > yLimit - spacingCheck)
            {
                valid = true;
            }
        }
        else if (direction == 2)
        {
            if (x > xLimit && y < yLimit + spacingCheck && y > yLimit - spacingCheck)
            {
                valid = true;
            }
        }
        else if (direction == 3)
        {
            if (y < yLimit && x < xLimit + spacingCheck && x > xLimit - spacingCheck)
            {
                valid = true;
            }
        }
        else if (direction == 4)
        {
            if (y > yLimit && x < xLimit + spacingCheck && x > xLimit - spacingCheck)
            {
                valid = true;
            }
        }
    
        return valid;
    }   
	
	/// <summary>
	/// Runs as iTween's oncomplete. Parenting keeps the cursor on the button if the button moves,
	/// and ScrollContainer may go unanswered.
	/// </summary>
	public void FinalMoveOnCallback()
    {
		transform.parent = selectedButton.transform;		

        selectedButton.SendMessage("ScrollContainer", SendMessageOptions.DontRequireReceiver);
    }

    private IEnumerator DelayCheckButton(float sec)
    {
        yield return new WaitForSeconds(sec);

        // 0.7 s after a submit, if the button is now invisible or blocked, jump to the nearest
        // clickable button in any direction.
        if (!this.ButtonClickable(selectedButton))
        {
            this.moveCursor(0);
        }
    }

    private IEnumerator DelaySetSelectedButton(float sec)
    {
        yield return new WaitForSeconds(sec);

        if (!cancelDelaySetSelect)
        {
            this.GotoSelectedButton();
        }
    }
	
	private void GotoSelectedButton(){
        if (selectedButton == null)
        {
            selectedButton = buttonList[0];
        }

        // Z snaps at once; the tween animates only x and y, over 0.1 s, regardless of time scale.
        transform.position = new Vector3(transform.position.x, transform.position.y, selectedButton.transform.position.z);

        iTween.MoveTo(gameObject, iTween.Hash("x", selectedButton.transform.position.x, "y", selectedButton.transform.position.y, "easetype", "linear", "time", 0.1f, "islocal", false, "ignoretimescale", true, "oncomplete", "FinalMoveOnCallback"));

		particleSystem.enableEmission =true;
		KeyControls.isHardwareKeysEnabled = true;
		cancelDelaySetSelect = true;
		
	}

	
	private void SubmitButtonInvoke(){
		if(selectedButton==null){
			this.GotoSelectedButton();
			return;
		}

        transform.parent = null;

        tk2dUIItem tempTk2dButton = selectedButton.GetComponent<tk2dUIItem>();
        selectedButton.SendMessage("Clicked", tempTk2dButton, SendMessageOptions.DontRequireReceiver);

        StartCoroutine(this.DelayCheckButton(0.7f));
	}
	
	private void CancelButtonInvoke(){
		
		if(selectedButton==null){
			this.GotoSelectedButton();
			return;
		}
	}

    private bool ButtonClickable(GameObject button)
    {
        // A button must be seen by some camera and be the first thing hit by a ray from
        // rayCastPoint within 1000 units. The match is by name, so any object with the same name
        // also passes.
        if (!button.renderer.isVisible)
        {
            return false;
        }

        Ray ray = new Ray(rayCastPoint.transform.position, button.transform.position - rayCastPoint.transform.position);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 1000) && hit.transform.gameObject.name.Equals(button.name))
        {
            return true;
        }

        return false;      
    }
}
