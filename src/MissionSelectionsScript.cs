/*
 * Builds the mission selection list for the chapter stored in
 * GameDataScript.selectedChapterString. Each createMissionPanel call instantiates a panel under
 * the scroll area's content and reads its chapter and mission back out of the panel name. It then
 * asks GameDataScript for lock state and clear time and fills the panel's missionPanelButton.
 * Panels stack downward, start hidden five units low and slide up one after another with a growing
 * delay. The panel matching the last selected mission gets the selection bubble, the keyboard
 * cursor and a scroll value, which SetScrollView applies a second after Start.
 */
using UnityEngine;
using System.Collections;

public class MissionSelectionsScript : MonoBehaviour {
	public GameObject missionPanelPrefab;
	public tk2dUIScrollableArea scrollArea;
	
	private GameObject contentObj;
	
	private float xPos = 1.28f; // each panel x pos
	/// <summary>
	/// yPos is the next panel's target y and drops by yPanelSpacing after each panel, so once Start
	/// has run it marks the end of the list.
	/// </summary>
	private float yPos = -0.25f; // each panel y pos
	private float yPanelSpacing = 0.7f; // each panel-panel y pos space
	
	/// <summary>
	/// Delay before the next panel slides in; it grows by 0.1 s per panel, so panel 1 starts at 1.0
	/// s and panel 20 at 2.9 s.
	/// </summary>
	private float panelSlideTime = 1.0f;
	/// <summary>
	/// Scroll value for the last selected panel; it stays 0 when no panel matches the saved
	/// selection.
	/// </summary>
	private float scrollYPos = 0f;
	private KeyControls keyCursor;
	
	void Awake() {
		contentObj = GameObject.Find("/Main Camera/HUDCamera/ScrollingList/ScrollableArea/Content");
		// The bubble's starting path must be set before any panel is built, because the first
		// setSelected call finds the bubble through it.
		missionPanelButton.selectionBubbleLocation = "/Main Camera/HUDCamera/ScrollingList/ScrollableArea/Content/selectionBubble";
		// Found once here; createMissionPanel fills its buttonList with the panels as they are
		// built.
		keyCursor = GameObject.Find("KeyCursor").GetComponent<KeyControls>();
	}

	void Start () {
		GoogleAdmobAds.ShowInterstitialAd();

		// Add new panel by calling createMissionPanel(panelName,panelTitle,panelDescription,circleColor);
		if(GameDataScript.selectedChapterString.Equals("Training")) {
			// Training Chap
			createMissionPanel("panel-Training-Training_1", Training_1_Rules.panelString, Training_1_Rules.descriptionString, Color.yellow);
			// Panel names follow panel-Chapter-Mission_N, and createMissionPanel splits them to
			// get the chapter, mission and number N, so any new panel must keep that form.
			createMissionPanel("panel-Training-Training_2", Training_2_Rules.panelString, Training_2_Rules.descriptionString, Color.yellow);
			createMissionPanel("panel-Training-Training_3", Training_3_Rules.panelString, Training_3_Rules.descriptionString, Color.yellow);
			createMissionPanel("panel-Training-Training_4", Training_4_Rules.panelString, Training_4_Rules.descriptionString, Color.yellow);
			createMissionPanel("panel-Training-Training_5", Training_5_Rules.panelString, Training_5_Rules.descriptionString, Color.yellow);
			createMissionPanel("panel-Training-Training_6", Training_6_Rules.panelString, Training_6_Rules.descriptionString, Color.yellow);
			// From Training_7 on, the circle turns cyan instead of yellow.
			createMissionPanel("panel-Training-Training_7", Training_7_Rules.panelString, Training_7_Rules.descriptionString, Color.cyan);
			createMissionPanel("panel-Training-Training_8", Training_8_Rules.panelString, Training_8_Rules.descriptionString, Color.cyan);
			createMissionPanel("panel-Training-Training_9", Training_9_Rules.panelString, Training_9_Rules.descriptionString, Color.cyan);
			createMissionPanel("panel-Training-Training_10", Training_10_Rules.panelString, Training_10_Rules.descriptionString, Color.cyan);
			createMissionPanel("panel-Training-Training_11", Training_11_Rules.panelString, Training_11_Rules.descriptionString, Color.cyan);
			createMissionPanel("panel-Training-Training_12", Training_12_Rules.panelString, Training_12_Rules.descriptionString, Color.cyan);
			createMissionPanel("panel-Training-Training_13", Training_13_Rules.panelString, Training_13_Rules.descriptionString, Color.cyan);
			createMissionPanel("panel-Training-Training_14", Training_14_Rules.panelString, Training_14_Rules.descriptionString, Color.cyan);
			createMissionPanel("panel-Training-Training_15", Training_15_Rules.panelString, Training_15_Rules.descriptionString, Color.cyan);
			createMissionPanel("panel-Training-Training_16", Training_16_Rules.panelString, Training_16_Rules.descriptionString, Color.cyan);
			createMissionPanel("panel-Training-Training_17", Training_17_Rules.panelString, Training_17_Rules.descriptionString, Color.cyan);
			createMissionPanel("panel-Training-Training_18", Training_18_Rules.panelString, Training_18_Rules.descriptionString, Color.cyan);
			createMissionPanel("panel-Training-Training_19", Training_19_Rules.panelString, Training_19_Rules.descriptionString, Color.cyan);
			createMissionPanel("panel-Training-Training_20", Training_20_Rules.panelString, Training_20_Rules.descriptionString, Color.cyan);

		}
		else if (GameDataScript.selectedChapterString.Equals("Chapter1")) {
			// Chapter 1
			createMissionPanel("panel-Chapter1-Mission_1", Mission_1_Rules.panelString, Mission_1_Rules.descriptionString, Color.green);
			// Each branch lists its missions in number order; the order matters because each call
			// takes the next yPos and a later slide-in delay.
			createMissionPanel("panel-Chapter1-Mission_2", Mission_2_Rules.panelString, Mission_2_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_3", Mission_3_Rules.panelString, Mission_3_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_4", Mission_4_Rules.panelString, Mission_4_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_5", Mission_5_Rules.panelString, Mission_5_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_6", Mission_6_Rules.panelString, Mission_6_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_7", Mission_7_Rules.panelString, Mission_7_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_8", Mission_8_Rules.panelString, Mission_8_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_9", Mission_9_Rules.panelString, Mission_9_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_10", Mission_10_Rules.panelString, Mission_10_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_11", Mission_11_Rules.panelString, Mission_11_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_12", Mission_12_Rules.panelString, Mission_12_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_13", Mission_13_Rules.panelString, Mission_13_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_14", Mission_14_Rules.panelString, Mission_14_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_15", Mission_15_Rules.panelString, Mission_15_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_16", Mission_16_Rules.panelString, Mission_16_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_17", Mission_17_Rules.panelString, Mission_17_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_18", Mission_18_Rules.panelString, Mission_18_Rules.descriptionString, Color.green);
			createMissionPanel("panel-Chapter1-Mission_19", Mission_19_Rules.panelString, Mission_19_Rules.descriptionString, Color.green);
			// Mission_20 alone gets a red circle in this chapter.
			createMissionPanel("panel-Chapter1-Mission_20", Mission_20_Rules.panelString, Mission_20_Rules.descriptionString, Color.red);
		}
		else if (GameDataScript.selectedChapterString.Equals("Chapter2")) {
			// Chapter 2	
			createMissionPanel("panel-Chapter2-Mission_1", C2_Mission_1_Rules.panelString, C2_Mission_1_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			// Color(255/255, 165/255, 0) gives an orange circle: full red, about 0.65 green and no
			// blue.
			createMissionPanel("panel-Chapter2-Mission_2", C2_Mission_2_Rules.panelString, C2_Mission_2_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_3", C2_Mission_3_Rules.panelString, C2_Mission_3_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_4", C2_Mission_4_Rules.panelString, C2_Mission_4_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_5", C2_Mission_5_Rules.panelString, C2_Mission_5_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_6", C2_Mission_6_Rules.panelString, C2_Mission_6_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_7", C2_Mission_7_Rules.panelString, C2_Mission_7_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_8", C2_Mission_8_Rules.panelString, C2_Mission_8_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_9", C2_Mission_9_Rules.panelString, C2_Mission_9_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_10", C2_Mission_10_Rules.panelString, C2_Mission_10_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_11", C2_Mission_11_Rules.panelString, C2_Mission_11_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_12", C2_Mission_12_Rules.panelString, C2_Mission_12_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_13", C2_Mission_13_Rules.panelString, C2_Mission_13_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_14", C2_Mission_14_Rules.panelString, C2_Mission_14_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_15", C2_Mission_15_Rules.panelString, C2_Mission_15_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_16", C2_Mission_16_Rules.panelString, C2_Mission_16_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_17", C2_Mission_17_Rules.panelString, C2_Mission_17_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_18", C2_Mission_18_Rules.panelString, C2_Mission_18_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_19", C2_Mission_19_Rules.panelString, C2_Mission_19_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
			createMissionPanel("panel-Chapter2-Mission_20", C2_Mission_20_Rules.panelString, C2_Mission_20_Rules.descriptionString, new Color(255.0f/255, (165.0f/255), 0.0f));
		}
		else if (GameDataScript.selectedChapterString.Equals("Chapter3")) {
			// Chapter 3
			createMissionPanel("panel-Chapter3-Mission_1", C3_Mission_1_Rules.panelString, C3_Mission_1_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_2", C3_Mission_2_Rules.panelString, C3_Mission_2_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_3", C3_Mission_3_Rules.panelString, C3_Mission_3_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_4", C3_Mission_4_Rules.panelString, C3_Mission_4_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_5", C3_Mission_5_Rules.panelString, C3_Mission_5_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_6", C3_Mission_6_Rules.panelString, C3_Mission_6_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_7", C3_Mission_7_Rules.panelString, C3_Mission_7_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_8", C3_Mission_8_Rules.panelString, C3_Mission_8_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_9", C3_Mission_9_Rules.panelString, C3_Mission_9_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_10", C3_Mission_10_Rules.panelString, C3_Mission_10_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_11", C3_Mission_11_Rules.panelString, C3_Mission_11_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_12", C3_Mission_12_Rules.panelString, C3_Mission_12_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_13", C3_Mission_13_Rules.panelString, C3_Mission_13_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_14", C3_Mission_14_Rules.panelString, C3_Mission_14_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_15", C3_Mission_15_Rules.panelString, C3_Mission_15_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_16", C3_Mission_16_Rules.panelString, C3_Mission_16_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_17", C3_Mission_17_Rules.panelString, C3_Mission_17_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_18", C3_Mission_18_Rules.panelString, C3_Mission_18_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_19", C3_Mission_19_Rules.panelString, C3_Mission_19_Rules.descriptionString, Color.red);
			createMissionPanel("panel-Chapter3-Mission_20", C3_Mission_20_Rules.panelString, C3_Mission_20_Rules.descriptionString, Color.red);

		}
		else if (GameDataScript.selectedChapterString.Equals("Chapter4")) {
			// Chapter 4
		}
		else if (GameDataScript.selectedChapterString.Equals("Chapter5")) {
			// Chapter 5
		}
		
		// set clip scroll area content length & fade image range
		float contLength = ((yPos*-1) + 0.32f - yPanelSpacing); // the range of item in the panel	
		// contLength is -yPos + 0.32 - yPanelSpacing, using the yPos left after the last panel.
		// With 20 panels yPos is -0.25 - 20*0.7 = -14.25, which gives 14.25 + 0.32 - 0.7 = 13.87.
		// With no panels, as for Chapter4, Chapter5 or a chapter matching no branch, it comes to
		// -0.13.
		scrollArea.ContentLength = contLength;
		
		
		// set scroll Y
		StartCoroutine( SetScrollView(1.0f));
		
	}
	
	/// <summary>
	/// Waits sec seconds, then writes scrollYPos into the scroll area, replacing whatever value the
	/// area holds at that moment.
	/// </summary>
	IEnumerator SetScrollView(float sec) {
		yield return new WaitForSeconds(sec);
		// overite scroll area position
		scrollArea.Value = this.scrollYPos;
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Builds and wires one panel. bName must be panel-Chapter-Mission_N with N a whole number,
	/// otherwise the Split indexing or int.Parse throws. The title goes to the panel's title text,
	/// the description is extended with the clear time, and panelColor tints the panel's sprite.
	/// </summary>
	void createMissionPanel(string bName, string title, string description, Color panelColor) {
		// instantiate the panel object
		GameObject newPanel = Instantiate(missionPanelPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		newPanel.name = bName;
		// Parenting to Content makes the panel scroll with the list; the local position is set
		// after parenting so it is relative to Content.
		newPanel.transform.parent = contentObj.transform;
		// The panel starts 5 units below its slot, and MovePanelEffect later moves it up to yPos.
		newPanel.transform.localPosition = new Vector3(xPos,(yPos-5.0f),0);
		
		// get panel number int
		string[] bSplit1 = bName.Split(new char[]{'-'});
		string chapterString = bSplit1[1];
		string missionString = bSplit1[2];
		string[] bSplit2 = bSplit1[2].Split(new char[]{'_'});
		// For panel-Chapter2-Mission_10 the splits give chapter Chapter2, mission Mission_10 and
		// panelNum 10.
		int panelNum = int.Parse(bSplit2[1]);
		
		// get the panel lock constant
		bool lockCheck = false;
		// The default mission is never looked up, so it stays unlocked.
		if(missionString != GameDataScript.defaultMissionString)  {
			lockCheck = GameDataScript.getLockedMission(chapterString, missionString);
		}
		
		// Debug Unlock !!!
		if(Debug.isDebugBuild || Application.isEditor) {
			// The editor and development builds show every mission unlocked, overriding the saved
			// lock state.
			lockCheck = false;
		}
		
		// hidden on slidein
		iTween.FadeTo(newPanel, iTween.Hash("a",0, "time",0, "islocal",true, "ignoretimescale",true, "includechildren",false));
		// Move in panel effect
		StartCoroutine(MovePanelEffect(panelSlideTime,newPanel,yPos));
		// Alpha was set to 0 instantly above, so the panel stays invisible until its delayed
		// fade-in; the delay then grows for the next panel.
		panelSlideTime += 0.1f;
		
		// Set Panel button custom script
		missionPanelButton script = newPanel.GetComponent<missionPanelButton>();
		
		// set panel number circle color
		SpriteRenderer panelSpriteRenderer = newPanel.GetComponent<SpriteRenderer>();
		// The sprite on the panel root carries the color passed in.
		panelSpriteRenderer.color = panelColor;
		
		// set panel texts
		script.setLock(lockCheck);
		
		// get panel clear time
		float clearTimeSec = GameDataScript.getMissionClearTime(chapterString, missionString);
		string clearTimeString = "--:--.-";
		// A stored time above 0 counts as cleared, but locked panels show no check or time even
		// when one is stored.
		if(clearTimeSec > 0 && !lockCheck) {
			script.setChecked(true, Color.green);
			clearTimeString = MissionMonitor.getTimerString(clearTimeSec);
		}
		
		// setting game data texts
		script.setTitle(title);
		// The description shown on selection always ends with either the clear time or the dashes.
		description = description + "Time Completed: ( " + clearTimeString + " )";
		script.setDescription(description);
		
		// show selection bubble for default or last selected area
		string lastMissionString = GameDataScript.getLastSelectedMission();
		// The saved last selection is chapter and mission joined with no separator, for example
		// Chapter2Mission_10.
		if(lastMissionString == (chapterString + missionString)) {
			// The initial selection moves the bubble here and shows this description at once;
			// setSelected also writes this panel back as the last selection.
			script.setSelected(true);
			// scrollYPos takes effect only when SetScrollView runs, one second after Start.
			scrollYPos = scrollPosition(panelNum);
			// set keycontrol location
			setKeySelection(newPanel);
		}
		
		// increments
		yPos -= yPanelSpacing;
		
		// set keycontrol button reference
		int keyCursorIndexNum = int.Parse(missionString.Split(new char[]{'_'})[1])-1;
		// The slot is the mission number minus one, so Mission_1 goes to index 0, and buttonList
		// must hold a slot for the highest number in the chapter.
		keyCursor.buttonList[keyCursorIndexNum] = newPanel;

	}
	
	/// <summary>
	/// After sec seconds, fades the panel to full alpha and eases it from its low start to
	/// yPosition over 0.5 s; both tweens ignore timeScale.
	/// </summary>
	IEnumerator MovePanelEffect(float sec, GameObject panelObj, float yPosition) {
		yield return new WaitForSeconds(sec);
		
		// fade in
		iTween.FadeTo(panelObj, iTween.Hash("a",1, "time",0.5f, "islocal",true, "ignoretimescale",true, "includechildren",false));
		// move down
		iTween.MoveTo(panelObj, iTween.Hash("y",yPosition, "easetype","easeOutExpo", "time",0.5f, "islocal",true, "ignoretimescale",true));
	}
	
	/// <summary>
	/// Maps a panel number to a scroll value: panels 1 to 3 give 0 and each further panel adds
	/// 0.068, so panel 10 gives 0.068 * 7 = 0.476.
	/// </summary>
	public float scrollPosition(int panelNum) {
		float posY = 0;		
		if(panelNum > 3) {
			posY = 0.068f * (panelNum-3);
		}
		else {
			posY = 0f;
		}
		
		return posY;
	}
	
	/// <summary>
	/// The keyboard cursor jumps to the given panel only when hardware keys are enabled.
	/// </summary>
	public void setKeySelection(GameObject button) {
		if(KeyControls.isHardwareKeysEnabled) {
			KeyControls s_keyCursor = GameObject.Find("KeyCursor").GetComponent<KeyControls>();
			s_keyCursor.selectedButton = button;
		}
	}

}
