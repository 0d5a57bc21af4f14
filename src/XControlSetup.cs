/*
 * Shows an on-screen gamepad that mirrors player one's live input from TeamUtility's InputManager,
 * and rebinds controls by running InputManager scans. A tap on the pad toggles remap mode. While
 * remap mode is on, the live preview stops and the face, d-pad, shoulder, back and start buttons
 * get colliders. StartInputScanDelayed records which axis configuration and binding slot are being
 * changed, opens the dialog and starts a scan. The scan's handler writes the result into that
 * configuration, shows it in the dialog and saves every binding to an XML file under the
 * persistent data path, which LoadControlSettings reads back.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using TeamUtility.IO;

public class XControlSetup : MonoBehaviour {
	
	public GameObject buttonA;
	public GameObject buttonB;
	public GameObject buttonX;
	public GameObject buttonY;
	public GameObject buttonUP;
	public GameObject buttonDOWN;
	public GameObject buttonLEFT;
	public GameObject buttonRIGHT;
	public GameObject buttonANALOG_R;
	public GameObject buttonANALOG_L;
	public GameObject buttonLB;
	public GameObject buttonRB;
	public GameObject buttonBACK;
	public GameObject buttonSTART;

	public GameObject buttonAL_H;
	public GameObject buttonAL_V;

	public GameObject buttonAR_H;
	public GameObject buttonAR_V;

	public DialogControlRemap dialog;
	
    public static bool isMouseDown = false;
	/// <summary>
	/// Static, so the mode is shared by every instance and readable by other scripts without a
	/// reference.
	/// </summary>
	public static bool isRemapMode = false;

	
	private GameObject selectedButton;
	private int buttonHoldCount;
	private bool cancelDelaySetSelect;
	
	private Vector3 analogLOrigPos;
	private Vector3 analogROrigPos;
	
	void Awake() {


		// Rest positions of the stick sprites. The preview offsets from these every frame, so they
		// must be captured before the first Update.
		analogLOrigPos = buttonANALOG_L.transform.position;
		analogROrigPos = buttonANALOG_R.transform.position;

		// A tap on the pad switches between the live preview and remap mode.
		tk2dUIItem padItem = GetComponent<tk2dUIItem>();
		if(padItem != null) {
			// The handler reads the static flag, so each tap flips whatever the current mode is.
			padItem.OnClickUIItem += (item) => SetButtonColliders(!isRemapMode);
		}
	}
	
	void Start() {
		// The pad starts in preview mode.
		SetButtonColliders(false);
	}
	
	/// <summary>
	/// Turns remap mode on or off. Only 12 face and shoulder buttons get colliders and a scale
	/// reset; the stick axis objects are shown or hidden instead.
	/// </summary>
	public void SetButtonColliders(bool set) {
		isRemapMode = set;
		buttonA.collider.enabled = set;
		buttonB.collider.enabled = set;
		buttonX.collider.enabled = set;
		buttonY.collider.enabled = set;
		buttonUP.collider.enabled = set;
		buttonDOWN.collider.enabled = set;
		buttonLEFT.collider.enabled = set;
		buttonRIGHT.collider.enabled = set;
		buttonLB.collider.enabled = set;
		buttonRB.collider.enabled = set;
		buttonBACK.collider.enabled = set;
		buttonSTART.collider.enabled = set;

		buttonAL_H.SetActive(set);
		buttonAL_V.SetActive(set);

		buttonAR_H.SetActive(set);
		buttonAR_V.SetActive(set);

		// Update stops animating in remap mode, so scales are reset here to keep a button that was
		// shown pressed from staying shrunk.
		buttonA.transform.localScale = new Vector3(1f, 1f, 1f);
		buttonB.transform.localScale = new Vector3(1f, 1f, 1f);
		buttonX.transform.localScale = new Vector3(1f, 1f, 1f);
		buttonY.transform.localScale = new Vector3(1f, 1f, 1f);
		buttonUP.transform.localScale = new Vector3(1f, 1f, 1f);
		buttonDOWN.transform.localScale = new Vector3(1f, 1f, 1f);
		buttonLEFT.transform.localScale = new Vector3(1f, 1f, 1f);
		buttonRIGHT.transform.localScale = new Vector3(1f, 1f, 1f);
		buttonLB.transform.localScale = new Vector3(1f, 1f, 1f);
		buttonRB.transform.localScale = new Vector3(1f, 1f, 1f);
		buttonBACK.transform.localScale = new Vector3(1f, 1f, 1f);
		buttonSTART.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	void Update () {
			// While remapping, neither the preview nor the hold countdown advances.
			if(isRemapMode) {
				return;
			}

			HardwareControlUpdate();

			if(buttonHoldCount > 0) {
				buttonHoldCount--;
			}
	}

	private void HardwareControlUpdate() {
		float xAxis = InputManager.GetAxis("Horizontal", PlayerID.One);
		float yAxis = InputManager.GetAxis("Vertical", PlayerID.One);
		Vector2 analogAxisL = new Vector2(xAxis, yAxis);
		// Axes run from -1 to 1 and move the sprite up to 0.15 units from rest, so full right
		// gives x + 0.15.
		buttonANALOG_L.transform.position = new Vector3(analogLOrigPos.x + (xAxis*0.15f), analogLOrigPos.y + (yAxis*0.15f), analogLOrigPos.z);
		
		float xAxisR = InputManager.GetAxis("Horizontal_AnalogR", PlayerID.One);
		float yAxisR = InputManager.GetAxis("Vertical_AnalogR", PlayerID.One);
		Vector2 analogAxisR = new Vector2(xAxisR, yAxisR);
		// The right stick's vertical offset is subtracted, so for the same axis sign its sprite
		// moves the opposite way to the left stick's.
		buttonANALOG_R.transform.position = new Vector3(analogROrigPos.x + (xAxisR*0.15f), analogROrigPos.y - (yAxisR*0.15f), analogROrigPos.z);



		// Each mapped button is shown pressed by shrinking it to 0.8 in x and y while held, and it
		// is restored otherwise. Submit, Cancel, XB and YB drive the A, B, X and Y sprites.
		if(InputManager.GetButton("DPAD_LEFT", PlayerID.One) && true) {
			ButtonPressAnim(buttonLEFT);
		}
		else {
			ButtonReleaseAnim(buttonLEFT);
		}
		
		if(InputManager.GetButton("DPAD_RIGHT", PlayerID.One) && true) {
			ButtonPressAnim(buttonRIGHT);
		}
		else {
			ButtonReleaseAnim(buttonRIGHT);
		}
			
		if(InputManager.GetButton("DPAD_UP", PlayerID.One) && true) {
			ButtonPressAnim(buttonUP);
		}
		else {
			ButtonReleaseAnim(buttonUP);
		}
		
		if(InputManager.GetButton("DPAD_DOWN", PlayerID.One) &&  true) {
			ButtonPressAnim(buttonDOWN);
		}
		else {
			ButtonReleaseAnim(buttonDOWN);
		}
		
		if(InputManager.GetButton("Submit", PlayerID.One) && true) {
			ButtonPressAnim(buttonA);
		}
		else {
			ButtonReleaseAnim(buttonA);
		}
		
		if(InputManager.GetButton("Cancel", PlayerID.One) && true) {
			ButtonPressAnim(buttonB);

		}
		else {
			ButtonReleaseAnim(buttonB);

		}
		
		if(InputManager.GetButton("XB", PlayerID.One) && true) {
			ButtonPressAnim(buttonX);
		}
		else {
			ButtonReleaseAnim(buttonX);
		}
		
		if(InputManager.GetButton("YB", PlayerID.One) && true) {
			ButtonPressAnim(buttonY);
		}
		else {
			ButtonReleaseAnim(buttonY);
		}
		
		if(InputManager.GetButton("LB", PlayerID.One) && true) {
			ButtonPressAnim(buttonLB);
		}
		else {
			ButtonReleaseAnim(buttonLB);
		}
		
		if(InputManager.GetButton("RB", PlayerID.One) && true) {
			ButtonPressAnim(buttonRB);
		}
		else {
			ButtonReleaseAnim(buttonRB);
		}
		
		if(InputManager.GetButton("BACK", PlayerID.One) && true) {
			ButtonPressAnim(buttonBACK);
		}
		else {
			ButtonReleaseAnim(buttonBACK);
		}
		
		if(InputManager.GetButton("START", PlayerID.One) && true) {
			ButtonPressAnim(buttonSTART);
		}
		else {
			ButtonReleaseAnim(buttonSTART);
		}
	}
		
		
		
	private void ButtonPressAnim(GameObject go) {
		go.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
	}
		
	private void ButtonReleaseAnim(GameObject go) {	
		go.transform.localScale = new Vector3(1f, 1f, 1f);
	}
	
	public RebindType m_rebindType;
	
	/// <summary>
	/// Chooses the scan flags and the handler in StartInputScanDelayed.
	/// </summary>
	public enum RebindType {
		Keyboard,
		GamepadButton,
		GamepadAxis
	}

	public static string GetInputSaveFolder(int controller)
	{
		// Controller 0 gives persistentDataPath/Controller_0; save and load both use
		// input_config.xml inside it.
		return string.Format("{0}/Controller_{1}", Application.persistentDataPath, controller);
	}

	public void SaveControlSettings(int controller = 0) {
		string folder = GetInputSaveFolder(controller);
		// The folder is created on first save so the XML writer has a directory to write into.
		if (!Directory.Exists(folder)) {
			Directory.CreateDirectory(folder);
		}
		// InputManager.Save writes the whole current input configuration, not just the axis being
		// edited.
		InputSaverXML saver = new InputSaverXML(folder+"/input_config.xml");
		InputManager.Save(saver);
	}
	
	private AxisConfiguration m_axisConfig;
	private bool m_changeAltKey;
	private bool m_allowAnalogButton;
	private bool m_changePositiveKey = true;
	
	public static void LoadControlSettings(int controller = 0) {
		string configFile = GetInputSaveFolder(controller)+"/input_config.xml";
		// Without a saved file, the current configuration is left as it is.
		if (File.Exists(configFile)) {
			InputLoaderXML loader = new InputLoaderXML(configFile);
			InputManager.Load(loader);
		}
	}
	
	public IEnumerator StartInputScanDelayed(AxisConfiguration axisConfig, RebindType rebindType, bool allowAnalogButton, bool changePositiveKey) {
		// Waits one frame before anything else. After that, the call does nothing if a scan is
		// already running or no axis configuration was given.
		yield return null;
		if (!InputManager.IsScanning && axisConfig != null) {
			m_axisConfig = axisConfig;
			m_rebindType = rebindType;
			m_allowAnalogButton = allowAnalogButton;
			m_changePositiveKey = changePositiveKey;
			dialog.showDialog(axisConfig.name);
				
			// Scans joystick 0 with no cancel button and a 6-second timeout.
			ScanSettings settings;
			settings.joystick = 0;
			settings.cancelScanButton = string.Empty;
			settings.timeout = 6f;
			settings.userData = null;
			// The rebind type picks which inputs the scan listens for and which handler gets the
			// result.
			if (m_rebindType == RebindType.GamepadAxis) {
				settings.scanFlags = ScanFlags.JoystickAxis;
				InputManager.StartScan(settings, HandleJoystickAxisScan);
			}
			else if (m_rebindType == RebindType.GamepadButton) {
				// Keyboard keys are scanned too, so Backspace can clear a binding;
				// IsJoystickButtonValid rejects every other key.
				settings.scanFlags = ScanFlags.JoystickButton | ScanFlags.Key;
				if (m_rebindType == RebindType.GamepadButton && m_allowAnalogButton) {
					settings.scanFlags |= ScanFlags.JoystickAxis;
				}
				InputManager.StartScan(settings, HandleJoystickButtonScan);
			}
			else {
				settings.scanFlags = ScanFlags.Key;
				InputManager.StartScan(settings, HandleKeyScan);
			}
		}
	}
	
	private bool HandleJoystickButtonScan(ScanResult result) {
		// Returning false for a rejected key keeps the scan running for another input, while
		// returning true ends it.
		if (result.scanFlags == ScanFlags.Key || result.scanFlags == ScanFlags.JoystickButton) {
			if (!IsJoystickButtonValid(result.key)) {
				return false;
			}
			if (result.key != KeyCode.None) {
				// Backspace stores KeyCode.None, which clears the binding, and the dialog then
				// shows an empty label.
				result.key = ( result.key == KeyCode.Backspace ? KeyCode.None: result.key );
				m_axisConfig.type = InputType.Button;
				// The two flags choose which of the four key slots is overwritten: positive or
				// negative, main or alternate.
				if (m_changePositiveKey) {
					if (m_changeAltKey) {
						m_axisConfig.altPositive = result.key;
					}
					else {
						m_axisConfig.positive = result.key;
					}
				}
				else {
					if (m_changeAltKey) {
						m_axisConfig.altNegative = result.key;
					}
					else {
						m_axisConfig.negative = result.key;
					}
				}
				dialog.keyPressedText.text = (result.key == KeyCode.None ? string.Empty : result.key.ToString());
			}
			else {
				dialog.keyPressedText.text = "Scan timeout";
			}
		}
		else if (result.joystickAxis >= 0) {
			m_axisConfig.type = InputType.AnalogButton;
			// A negative reading marks the analog button as inverted, so axis 1 pushed the
			// negative way is labelled -Y.
			m_axisConfig.invert = result.joystickAxisValue < 0;
			m_axisConfig.SetAnalogButton(m_joystick, result.joystickAxis);
			dialog.keyPressedText.text = (m_axisConfig.invert ? "-" : "+") + m_axisNames[m_axisConfig.axis];
		}
		else {
			dialog.keyPressedText.text = "Scan timeout";
		}
		// The configuration is saved after every scan result, including a timeout.
		SaveControlSettings();
		dialog.hideDialog(1.0f);
		return true;
	}
	
	private bool HandleJoystickAxisScan(ScanResult result) {
		if (result.joystickAxis >= 0) {
			Debug.Log("result.joystickAxis " + result.joystickAxis);
			// Binds the scanned axis as a full analog axis. The dialog label comes from
			// m_axisNames, so axis 2 shows 3rd.
			m_axisConfig.SetAnalogAxis(m_joystick, result.joystickAxis);
			dialog.keyPressedText.text = m_axisNames[m_axisConfig.axis];
		}
		else {
			dialog.keyPressedText.text = "Scan timeout";
		}
		SaveControlSettings();
		dialog.hideDialog(1.0f);
		return true;
	}
	
	private bool HandleKeyScan(ScanResult result) {
		return true;
	}
	
	
	private float deadCenterZone = 0.2f;
	private float walkTreshold = 0.9f;
	
	private int m_joystick;
	
	/// <summary>
	/// Only the GamepadButton type accepts anything: joystick buttons (KeyCode values from
	/// JoystickButton0 up), None and Backspace. Every other key below JoystickButton0 is rejected.
	/// </summary>
	private bool IsJoystickButtonValid(KeyCode key) {
		bool result = true;
		if (m_rebindType == RebindType.GamepadButton) {
			if (key < KeyCode.JoystickButton0 && key != KeyCode.None && key != KeyCode.Backspace ) {
				result = false;
			}
		}
		else {
			result = false;
		}
		return result;
	}
	
	private KeyCode GetCurrentKeyCode() {
		if (m_rebindType == RebindType.GamepadAxis) {
			return KeyCode.None;
		}
		if (m_changePositiveKey) {
			if (m_changeAltKey) {
				return m_axisConfig.altPositive;
			}
			return m_axisConfig.positive;
		}
		else if (m_changeAltKey) {
			return m_axisConfig.altNegative;
		}
		return m_axisConfig.negative;
	}
	
	
	/// <summary>
	/// Display names indexed by joystick axis number, from X for axis 0 to 10th for axis 9.
	/// </summary>
	private static string[] m_axisNames = {"X", "Y", "3rd", "4th", "5th", "6th", "7th", "8th", "9th", "10th"};
	
}
