// Stand-in for the TeamUtility InputManager package: a "Gamepad" configuration of named axes bound to
// key codes and joystick axes. Buttons and axes read a device state that the host sets (SetKey,
// SetJoystickAxis), taken at the start of each frame; a scan hands the next key or axis pressed to
// its handler, or KeyCode.None after the timeout; bindings are saved and loaded as XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace TeamUtility.IO
{
	public enum PlayerID { One, Two, Three, Four }
	public enum InputType { Button, AnalogButton, AnalogAxis }

	[Flags]
	public enum ScanFlags { None = 0, Key = 1, JoystickButton = 2, JoystickAxis = 4 }

	public struct ScanSettings
	{
		public ScanFlags scanFlags;
		public int joystick;
		public float timeout;
		public string cancelScanButton;
		public object userData;
	}

	public struct ScanResult
	{
		public ScanFlags scanFlags;
		public KeyCode key;
		public int joystickAxis;
		public float joystickAxisValue;
	}

	public delegate bool ScanHandler(ScanResult result);

	public class AxisConfiguration
	{
		public string name;
		public InputType type;
		public KeyCode positive, negative, altPositive, altNegative;
		public bool invert;
		public int axis;
		public int joystick;

		public void SetAnalogButton(int joystick, int axis) { type = InputType.AnalogButton; this.joystick = joystick; this.axis = axis; }
		public void SetAnalogAxis(int joystick, int axis) { type = InputType.AnalogAxis; this.joystick = joystick; this.axis = axis; }

		/// <summary>
		/// The joystick field is never read: every axis reads the one shared axes array at its axis
		/// index, while the package reads that axis from the configured joystick.
		/// </summary>
		internal float Value(HashSet<KeyCode> keys, float[] axes)
		{
			float v;
			switch (type) {
				case InputType.AnalogAxis: v = axes[axis]; break;
				case InputType.AnalogButton: v = Math.Max(0f, axes[axis] * (invert ? -1f : 1f)) >= 0.5f ? 1f : 0f; return v;
				default:
					v = Held(keys, positive, altPositive) ? 1f : Held(keys, negative, altNegative) ? -1f : 0f;
					break;
			}
			return invert ? -v : v;
		}

		static bool Held(HashSet<KeyCode> keys, KeyCode a, KeyCode b)
		{
			return (a != KeyCode.None && keys.Contains(a)) || (b != KeyCode.None && keys.Contains(b));
		}
	}

	/// <summary>
	/// These only hold a path for InputManager.Save and Load, which do all the XML work in this
	/// stub, whereas the package's own loader and saver classes read and write the file themselves.
	/// </summary>
	public class InputLoaderXML { internal readonly string path; public InputLoaderXML(string path) { this.path = path; } }
	public class InputSaverXML { internal readonly string path; public InputSaverXML(string path) { this.path = path; } }

	public static class InputManager
	{
		static List<AxisConfiguration> gamepad;
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly float[] heldAxes = new float[10];
		static HashSet<KeyCode> keysNow = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		static float[] axesNow = new float[10], axesBefore = new float[10];
		static ScanSettings scan;
		static ScanHandler scanHandler;
		static float scanTime;

		static InputManager()
		{
			Engine.FrameStarting += TakeFrame;
			Engine.Resetting += Defaults;
			Defaults();
		}

		static AxisConfiguration Button(string name, KeyCode key) { return new AxisConfiguration { name = name, type = InputType.Button, positive = key }; }
		static AxisConfiguration Analog(string name, InputType type, int axis, bool invert)
		{
			return new AxisConfiguration { name = name, type = type, axis = axis, invert = invert };
		}

		static void Defaults()
		{
			gamepad = new List<AxisConfiguration> {
				Button("Submit", KeyCode.JoystickButton0), Button("Cancel", KeyCode.JoystickButton1),
				Button("XB", KeyCode.JoystickButton2), Button("YB", KeyCode.JoystickButton3),
				Button("LB", KeyCode.JoystickButton4), Button("RB", KeyCode.JoystickButton5),
				Button("BACK", KeyCode.JoystickButton6), Button("START", KeyCode.JoystickButton7),
				Analog("DPAD_LEFT", InputType.AnalogButton, 5, true), Analog("DPAD_RIGHT", InputType.AnalogButton, 5, false),
				Analog("DPAD_UP", InputType.AnalogButton, 6, false), Analog("DPAD_DOWN", InputType.AnalogButton, 6, true),
				Analog("Horizontal", InputType.AnalogAxis, 0, false), Analog("Vertical", InputType.AnalogAxis, 1, false),
				Analog("Horizontal_AnalogR", InputType.AnalogAxis, 3, false), Analog("Vertical_AnalogR", InputType.AnalogAxis, 4, false),
			};
			held.Clear();
			Array.Clear(heldAxes, 0, heldAxes.Length);
			keysNow.Clear(); keysBefore.Clear();
			axesNow = new float[10]; axesBefore = new float[10];
			scanHandler = null;
		}

		/// <summary>The host's device: a key or joystick button held down or let go.</summary>
		public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }
		/// <summary>The host's device: a joystick axis (0..9) at a value from -1 to 1.</summary>
		public static void SetJoystickAxis(int axis, float value) { heldAxes[axis] = value; }

		static void TakeFrame()
		{
			keysBefore = keysNow;
			axesBefore = axesNow;
			keysNow = new HashSet<KeyCode>(held);
			axesNow = (float[])heldAxes.Clone();
			if (scanHandler != null) Scan();
		}

		/// <summary>
		/// The joystick and cancelScanButton settings are never read, so no scan is limited to one
		/// joystick or ended by a cancel button, unlike the package; only a press, an axis move or
		/// the timeout ends it.
		/// </summary>
		static void Scan()
		{
			scanTime += Engine.FixedStep;
			var result = new ScanResult { key = KeyCode.None, joystickAxis = -1 };
			KeyCode pressed = keysNow.Except(keysBefore).FirstOrDefault(k =>
				(k >= KeyCode.JoystickButton0 ? scan.scanFlags & ScanFlags.JoystickButton : scan.scanFlags & ScanFlags.Key) != 0);
			int moved = Enumerable.Range(0, 10).FirstOrDefault(a => Math.Abs(axesNow[a]) >= 0.5f && Math.Abs(axesBefore[a]) < 0.5f, -1);
			if (pressed != KeyCode.None) {
				result.key = pressed;
				result.scanFlags = pressed >= KeyCode.JoystickButton0 ? ScanFlags.JoystickButton : ScanFlags.Key;
			} else if (moved >= 0 && (scan.scanFlags & ScanFlags.JoystickAxis) != 0) {
				result.scanFlags = ScanFlags.JoystickAxis;
				result.joystickAxis = moved;
				result.joystickAxisValue = axesNow[moved];
			} else if (scanTime < scan.timeout) {
				return;
			}
			ScanHandler handler = scanHandler;
			if (handler(result) || result.scanFlags == ScanFlags.None) { if (scanHandler == handler) scanHandler = null; }
		}

		public static bool IsScanning { get { return scanHandler != null; } }

		public static void StartScan(ScanSettings settings, ScanHandler handler)
		{
			scan = settings;
			scanHandler = handler;
			scanTime = 0;
		}

		public static AxisConfiguration GetAxisConfiguration(string inputConfig, string axisName)
		{
			// Only the configuration named "Gamepad" exists in this stub, and any other name gives
			// null, whereas the package looks the name up among all the configurations it holds.
			return inputConfig == "Gamepad" ? gamepad.FirstOrDefault(a => a.name == axisName) : null;
		}

		static float Read(string name, HashSet<KeyCode> keys, float[] axes)
		{
			AxisConfiguration a = GetAxisConfiguration("Gamepad", name);
			return a == null ? 0f : a.Value(keys, axes);
		}

		/// <summary>
		/// The player argument is ignored: every player reads the one Gamepad configuration, while
		/// the package reads the configuration assigned to that player.
		/// </summary>
		public static float GetAxis(string name, PlayerID player) { return Read(name, keysNow, axesNow); }
		public static bool GetButton(string name, PlayerID player) { return Read(name, keysNow, axesNow) != 0; }
		public static bool GetButtonDown(string name, PlayerID player) { return GetButton(name, player) && Read(name, keysBefore, axesBefore) == 0; }
		public static bool GetButtonUp(string name, PlayerID player) { return !GetButton(name, player) && Read(name, keysBefore, axesBefore) != 0; }
		public static bool GetKey(KeyCode key) { return keysNow.Contains(key); }

		public static void Save(InputSaverXML saver)
		{
			new XElement("Input", new XElement("InputConfiguration", new XAttribute("name", "Gamepad"),
				gamepad.Select(a => new XElement("AxisConfiguration", new XAttribute("name", a.name),
					new XElement("type", a.type), new XElement("positive", a.positive), new XElement("negative", a.negative),
					new XElement("altPositive", a.altPositive), new XElement("altNegative", a.altNegative),
					new XElement("invert", a.invert), new XElement("axis", a.axis), new XElement("joystick", a.joystick)))))
				.Save(saver.path);
		}

		public static void Load(InputLoaderXML loader)
		{
			gamepad = XElement.Load(loader.path).Element("InputConfiguration").Elements("AxisConfiguration")
				.Select(e => new AxisConfiguration {
					name = (string)e.Attribute("name"),
					type = Enum.Parse<InputType>((string)e.Element("type")),
					positive = Enum.Parse<KeyCode>((string)e.Element("positive")),
					negative = Enum.Parse<KeyCode>((string)e.Element("negative")),
					altPositive = Enum.Parse<KeyCode>((string)e.Element("altPositive")),
					altNegative = Enum.Parse<KeyCode>((string)e.Element("altNegative")),
					invert = (bool)e.Element("invert"), axis = (int)e.Element("axis"), joystick = (int)e.Element("joystick") })
				.ToList();
		}
	}
}
