/*
 * Tests control of the menus and of the controller remap screen by setting InputManager keys and
 * axes and stepping the engine. Key presses move KeyControls' cursor between the buttons of the
 * chapter and mission lists, which scroll to keep it in view, and the submit button clicks the
 * selected button. On the controller setup scene the pad picture follows live input; in remap mode
 * the next key or axis becomes the Gamepad binding, which is saved to input_config.xml and in
 * force again after a restart.
 */
using System.IO;
using TeamUtility.IO;
using UnityEngine;
using Xunit;

public class KeyNavigationTests : GameTest
{
	const string Panels = "/Main Camera/HUDCamera/ScrollingList/ScrollableArea/Content/ChapterPanel";

	/// <summary>
	/// The key is down for one step, then half a second passes before the next press.
	/// </summary>
	static void Press(KeyCode key)
	{
		InputManager.SetKey(key, true);
		Engine.Step();
		InputManager.SetKey(key, false);
		Seconds(0.5f);
	}

	[Fact]
	public void KeysMoveTheCursorToTheNearestButtonAndSubmitClicksIt()
	{
		Engine.LoadScene("ChaptersScene");
		Seconds(2f);
		GameObject cursor = GameObject.Find("KeyCursor");
		Assert.False(KeyControls.isHardwareKeysEnabled);

		Press(KeyCode.RightArrow);
		// The first key press turns hardware key mode on and selects ChapterPanel0 rather than
		// moving past it.
		Assert.True(KeyControls.isHardwareKeysEnabled);
		Assert.Equal("ChapterPanel0", cursor.GetComponent<KeyControls>().selectedButton.name);
		Press(KeyCode.RightArrow);
		Press(KeyCode.RightArrow);
		Press(KeyCode.RightArrow);
		// Three more presses step right one panel each, and the cursor sits exactly on panel 3.
		Assert.Equal("ChapterPanel3", cursor.GetComponent<KeyControls>().selectedButton.name);
		Assert.Equal(Kit.Get(Panels + "3").transform.position, cursor.transform.position);
		Seconds(1f);
		// A second later the list has scrolled to a Value between 0.8 and 0.86 of its 0 to 1
		// range.
		Assert.InRange(Kit.Get("/Main Camera/HUDCamera/ScrollingList/ScrollableArea").GetComponent<tk2dUIScrollableArea>().Value, 0.8f, 0.86f);

		Press(KeyCode.JoystickButton0);
		// JoystickButton0 submits, clicking panel 3, which selects Chapter3.
		Assert.Equal("Chapter3", GameDataScript.selectedChapterString);
		Press(KeyCode.LeftArrow);
		Assert.Equal("ChapterPanel2", cursor.GetComponent<KeyControls>().selectedButton.name);
	}
}

public class MissionListKeyTests : GameTest
{
	[Fact]
	public void TheMissionListScrollsToFollowTheCursor()
	{
		// Key mode is on before the scene loads, so the cursor starts on the first mission without
		// a key press.
		KeyControls.isHardwareKeysEnabled = true;
		GameDataScript.selectedChapterString = "Training";
		// Unlocks Training_2 to Training_20, giving a list long enough to scroll.
		for (int i = 2; i <= 20; i++) GameDataScript.setUnlockMission("Training", "Training_" + i);
		Engine.LoadScene("MissionSelectScene");
		Seconds(5f);
		KeyControls cursor = GameObject.Find("KeyCursor").GetComponent<KeyControls>();
		Assert.Equal("panel-Training-Training_1", cursor.selectedButton.name);
		for (int i = 0; i < 6; i++) {
			InputManager.SetKey(KeyCode.DownArrow, true);
			Engine.Step();
			InputManager.SetKey(KeyCode.DownArrow, false);
			Seconds(0.5f);
		}
		Assert.Equal("panel-Training-Training_7", cursor.selectedButton.name);
		Seconds(1f);
		// Six presses move from Training_1 to Training_7; the expected scroll Value is 0.068 × 4 =
		// 0.272, checked to two decimal places.
		Assert.Equal(0.068f * 4, Kit.Get("/Main Camera/HUDCamera/ScrollingList/ScrollableArea").GetComponent<tk2dUIScrollableArea>().Value, 2);
		InputManager.SetKey(KeyCode.JoystickButton0, true);
		Engine.Step();
		InputManager.SetKey(KeyCode.JoystickButton0, false);
		Engine.Step();
		// Submit is down for one step and up for the next, and Training_7 is then the selected
		// mission.
		Assert.Equal("Training_7", GameDataScript.selectedMissionString);
	}
}

public class RemapTests : GameTest
{
	const string Pad = "/XControlSetup/";

	static XControlSetup Screen() { return GameObject.Find("/XControlSetup").GetComponent<XControlSetup>(); }

	/// <summary>
	/// The key is down for two engine steps, then up for one more.
	/// </summary>
	static void Hold(KeyCode key)
	{
		InputManager.SetKey(key, true);
		Engine.Step(2);
		InputManager.SetKey(key, false);
		Engine.Step();
	}

	[Fact]
	public void TheScreenShowsThePadLive()
	{
		Engine.LoadScene("ControllerSetupScene");
		Engine.Step();
		InputManager.SetJoystickAxis(0, 1f);
		InputManager.SetKey(KeyCode.JoystickButton5, true);
		Engine.Step(2);
		// Axis 0 at 1 moves the picture's left stick to x = -1.85 and button 5 shrinks RB to scale
		// 0.8; outside remap mode button_A can't be touched, so Tap returns false.
		Assert.Equal(-1.85f, Kit.Get(Pad + "analog_L").transform.position.x, 3);
		Assert.Equal(0.8f, Kit.Get(Pad + "button_RB").transform.localScale.x, 3);
		Assert.False(Kit.Get(Pad + "button_A").GetComponent<tk2dUIItem>().Tap());
	}

	[Fact]
	public void InRemapModeTheNextKeyBecomesTheBindingAndIsKeptAfterARestart()
	{
		Engine.LoadScene("ControllerSetupScene");
		Engine.Step();
		DialogControlRemap dialog = Kit.Get("/Main Camera/HUDCamera/DialogControlRemap").GetComponent<DialogControlRemap>();

		Kit.Tap("/XControlSetup");
		// Tapping the pad picture turns remap mode on and shows the stick targets, such as
		// button_AL_H.
		Assert.True(XControlSetup.isRemapMode);
		Assert.True(Kit.Get(Pad + "button_AL_H").activeSelf);
		Kit.Tap(Pad + "button_A");
		Engine.Step(2);
		Assert.Equal("Remapping \"Submit\"", dialog.buttonToMapText.text);
		Assert.Equal("Press a new key...", dialog.keyPressedText.text);
		Hold(KeyCode.JoystickButton3);
		Assert.Equal("JoystickButton3", dialog.keyPressedText.text);
		// button_A is bound to Submit: the held JoystickButton3 becomes its positive key and is
		// shown by name.
		Assert.Equal(KeyCode.JoystickButton3, InputManager.GetAxisConfiguration("Gamepad", "Submit").positive);

		// Straight on to the next key: the last one's closing does not take this dialog away.
		Kit.Tap(Pad + "button_B");
		Seconds(1.1f);
		// At 1.1 seconds the dialog is still at x = 0 and scale 1.
		Assert.Equal(0f, dialog.transform.localPosition.x);
		Assert.Equal(1f, dialog.transform.localScale.x, 2);
		Hold(KeyCode.Backspace);
		// Holding Backspace leaves Cancel bound to KeyCode.None.
		Assert.Equal(KeyCode.None, InputManager.GetAxisConfiguration("Gamepad", "Cancel").positive);

		Kit.Tap(Pad + "button_X");
		Engine.Step(2);
		Seconds(6.1f);
		// With no key for 6.1 seconds the scan times out, and XB is still JoystickButton2.
		Assert.Equal("Scan timeout", dialog.keyPressedText.text);
		Assert.Equal(KeyCode.JoystickButton2, InputManager.GetAxisConfiguration("Gamepad", "XB").positive);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Controller_0", "input_config.xml")));

		Restart();
		// Right after the restart Submit is JoystickButton0 again; the saved binding is in force
		// only once a scene has loaded and stepped.
		Assert.Equal(KeyCode.JoystickButton0, InputManager.GetAxisConfiguration("Gamepad", "Submit").positive);
		Engine.LoadScene("ChaptersScene");
		Engine.Step();
		Assert.Equal(KeyCode.JoystickButton3, InputManager.GetAxisConfiguration("Gamepad", "Submit").positive);
		InputManager.SetKey(KeyCode.JoystickButton3, true);
		Engine.Step();
		Assert.True(InputManager.GetButton("Submit", PlayerID.One));
	}

	[Fact]
	public void AStickIsRemappedToTheAxisMoved()
	{
		Engine.LoadScene("ControllerSetupScene");
		Engine.Step();
		Kit.Tap("/XControlSetup");
		Kit.Tap(Pad + "button_AR_H");
		Engine.Step(2);
		InputManager.SetJoystickAxis(2, -0.9f);
		Engine.Step(2);
		// Axis 2 moved to -0.9 becomes the right stick's horizontal; the dialog names it 3rd,
		// counting from one, and the axis reads back -0.9.
		Assert.Equal("3rd", Kit.Get("/Main Camera/HUDCamera/DialogControlRemap/keyPressed").GetComponent<tk2dTextMesh>().text);
		Assert.Equal(2, InputManager.GetAxisConfiguration("Gamepad", "Horizontal_AnalogR").axis);
		Assert.Equal(-0.9f, InputManager.GetAxis("Horizontal_AnalogR", PlayerID.One));

		Kit.Tap("/XControlSetup");
		// A second tap leaves remap mode, and button_A can't be touched again.
		Assert.False(XControlSetup.isRemapMode);
		Assert.False(Kit.Get(Pad + "button_A").GetComponent<tk2dUIItem>().Tap());
	}
}
