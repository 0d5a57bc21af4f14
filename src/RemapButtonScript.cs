/*
 * A tk2d UI button for remapping the gamepad. When clicked in remap mode, it looks up the axis
 * configuration that matches this object's name and starts XControlSetup's delayed input scan for
 * it. It then plays the button's up sound. Awake caches the UI item and the setup component;
 * OnEnable and OnDisable add and remove the handlers, so clicks are handled only while the button
 * is enabled.
 */
using UnityEngine;

public class RemapButtonScript : MonoBehaviour {

	tk2dUIItem uiButtonItem;	
	
	GameObject loadingScreenObj;
	ChaptersSceneEffects chaptersSceneEffects;
	XControlSetup controllerSetup;
	
	// Use this for initialization
	void Awake () {
		// Awake runs before OnEnable, so the item exists before the handlers are attached. A
		// GameObject named exactly "XControlSetup" must carry that component, otherwise
		// GetComponent is called on null and throws.
		uiButtonItem = gameObject.GetComponent<tk2dUIItem>();
		controllerSetup = GameObject.Find("XControlSetup").GetComponent<XControlSetup>();
	}
	
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable() {
	    // Paired with the removal in OnDisable, so enabling the button repeatedly never stacks
	    // duplicate handlers.
	    uiButtonItem.OnDown += ButtonDown;
	    uiButtonItem.OnClickUIItem += Clicked;
	}
	
	public void ButtonDown(){
	}
	
	private void Clicked(tk2dUIItem clickedUIItem){
		
		// Outside remap mode a click does nothing, not even the sound.
		if(!XControlSetup.isRemapMode)
			return;		
		// name is this GameObject's name, and each branch maps it to an axis in the "Gamepad"
		// configuration. The face, shoulder, start and back buttons pass false as the third
		// argument. The d-pad entries pass true, and the four stick entries use GamepadAxis with
		// true.
		if(name.Equals("button_A")){
			TeamUtility.IO.AxisConfiguration A_Axis = TeamUtility.IO.InputManager.GetAxisConfiguration("Gamepad","Submit");
			StartCoroutine(controllerSetup.StartInputScanDelayed(A_Axis,XControlSetup.RebindType.GamepadButton,false,true));
		}else if(name.Equals("button_B")){
			TeamUtility.IO.AxisConfiguration B_Axis = TeamUtility.IO.InputManager.GetAxisConfiguration("Gamepad","Cancel");
			StartCoroutine(controllerSetup.StartInputScanDelayed(B_Axis,XControlSetup.RebindType.GamepadButton,false,true));
		}else if(name.Equals("button_X")){
			TeamUtility.IO.AxisConfiguration X_Axis = TeamUtility.IO.InputManager.GetAxisConfiguration("Gamepad","XB");
			StartCoroutine(controllerSetup.StartInputScanDelayed(X_Axis,XControlSetup.RebindType.GamepadButton,false,true));
		}else if(name.Equals("button_Y")){
			TeamUtility.IO.AxisConfiguration Y_Axis = TeamUtility.IO.InputManager.GetAxisConfiguration("Gamepad","YB");
			StartCoroutine(controllerSetup.StartInputScanDelayed(Y_Axis,XControlSetup.RebindType.GamepadButton,false,true));
		}else if(name.Equals("button_LB")){
			TeamUtility.IO.AxisConfiguration LB_Axis = TeamUtility.IO.InputManager.GetAxisConfiguration("Gamepad","LB");
			StartCoroutine(controllerSetup.StartInputScanDelayed(LB_Axis,XControlSetup.RebindType.GamepadButton,false,true));
		}else if(name.Equals("button_RB")){
			TeamUtility.IO.AxisConfiguration RB_Axis = TeamUtility.IO.InputManager.GetAxisConfiguration("Gamepad","RB");
			StartCoroutine(controllerSetup.StartInputScanDelayed(RB_Axis,XControlSetup.RebindType.GamepadButton,false,true));
		}else if(name.Equals("button_START")){
			TeamUtility.IO.AxisConfiguration Start_Axis = TeamUtility.IO.InputManager.GetAxisConfiguration("Gamepad","START");
			StartCoroutine(controllerSetup.StartInputScanDelayed(Start_Axis,XControlSetup.RebindType.GamepadButton,false,true));
		}else if(name.Equals("button_BACK")){
			TeamUtility.IO.AxisConfiguration Back_Axis = TeamUtility.IO.InputManager.GetAxisConfiguration("Gamepad","BACK");
			StartCoroutine(controllerSetup.StartInputScanDelayed(Back_Axis,XControlSetup.RebindType.GamepadButton,false,true));
		}else if(name.Equals("button_HAT_LEFT")){
			TeamUtility.IO.AxisConfiguration HatLeft_Axis = TeamUtility.IO.InputManager.GetAxisConfiguration("Gamepad","DPAD_LEFT");
			StartCoroutine(controllerSetup.StartInputScanDelayed(HatLeft_Axis,XControlSetup.RebindType.GamepadButton,true,true));
		}else if(name.Equals("button_HAT_RIGHT")){
			TeamUtility.IO.AxisConfiguration HatRight_Axis = TeamUtility.IO.InputManager.GetAxisConfiguration("Gamepad","DPAD_RIGHT");
			StartCoroutine(controllerSetup.StartInputScanDelayed(HatRight_Axis,XControlSetup.RebindType.GamepadButton,true,true));
		}else if(name.Equals("button_HAT_DOWN")){
			TeamUtility.IO.AxisConfiguration HatDown_Axis = TeamUtility.IO.InputManager.GetAxisConfiguration("Gamepad","DPAD_DOWN");
			StartCoroutine(controllerSetup.StartInputScanDelayed(HatDown_Axis,XControlSetup.RebindType.GamepadButton,true,true));
		}else if(name.Equals("button_HAT_UP")){
			TeamUtility.IO.AxisConfiguration HatUp_Axis = TeamUtility.IO.InputManager.GetAxisConfiguration("Gamepad","DPAD_UP");
			StartCoroutine(controllerSetup.StartInputScanDelayed(HatUp_Axis,XControlSetup.RebindType.GamepadButton,true,true));
		}else if(name.Equals("button_AL_H")){
			TeamUtility.IO.AxisConfiguration AL_H_Axis = TeamUtility.IO.InputManager.GetAxisConfiguration("Gamepad","Horizontal");
			StartCoroutine(controllerSetup.StartInputScanDelayed(AL_H_Axis,XControlSetup.RebindType.GamepadAxis,true,true));
		}else if(name.Equals("button_AL_V")){
			TeamUtility.IO.AxisConfiguration AL_V_Axis = TeamUtility.IO.InputManager.GetAxisConfiguration("Gamepad","Vertical");
			StartCoroutine(controllerSetup.StartInputScanDelayed(AL_V_Axis,XControlSetup.RebindType.GamepadAxis,true,true));
		}else if(name.Equals("button_AR_H")){
			TeamUtility.IO.AxisConfiguration AR_H_Axis = TeamUtility.IO.InputManager.GetAxisConfiguration("Gamepad","Horizontal_AnalogR");
			StartCoroutine(controllerSetup.StartInputScanDelayed(AR_H_Axis,XControlSetup.RebindType.GamepadAxis,true,true));
		}else if(name.Equals("button_AR_V")){
			TeamUtility.IO.AxisConfiguration AR_V_Axis = TeamUtility.IO.InputManager.GetAxisConfiguration("Gamepad","Vertical_AnalogR");
			StartCoroutine(controllerSetup.StartInputScanDelayed(AR_V_Axis,XControlSetup.RebindType.GamepadAxis,true,true));
		}
		
		// Reached on every remap-mode click, even when the name matches no branch; the object must
		// have a tk2dUISoundItem.
		tk2dUISoundItem removedSoundItem = gameObject.GetComponent<tk2dUISoundItem>();
        removedSoundItem.playSoundUp();
	}
	
	void OnDisable(){
	    uiButtonItem.OnDown -= ButtonDown;
	    uiButtonItem.OnClickUIItem -= Clicked;
	}
}
