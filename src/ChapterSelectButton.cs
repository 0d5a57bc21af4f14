/*
 * Makes one panel of the chapter list selectable. The object's name, ChapterPanel0 to
 * ChapterPanel4, decides its chapter, its lock state and its scroll position. Clicking an unlocked
 * panel writes its chapter to GameDataScript.selectedChapterString, and each panel's Update paints
 * itself green when that string matches. With hardware keys enabled, ScrollContainer stores the
 * panel's scroll position in the shared static scrollValueLerp. ChapterPanel0 alone eases the
 * scroll area toward that value each frame.
 */
using UnityEngine;

public class ChapterSelectButton : MonoBehaviour {
	
	public GameObject lockImage;
	
	/// <summary>
	/// Locked panels ignore clicks and are not recoloured by Update.
	/// </summary>
	private bool isLocked = false;
	
	private tk2dUIItem uiButtonItem;
	public SpriteRenderer bgRenderer;
	
	private tk2dUIScrollableArea scrollArea;
	
	private float scrollValue = 0f;
	/// <summary>
	/// Shared by all panels and reset to 0 by every panel's Start.
	/// </summary>
	public static float scrollValueLerp = 0;
	
	void Awake(){
		uiButtonItem = gameObject.GetComponent<tk2dUIItem>();
	}
			
	// Use this for initialization
	void Start (){
		if(name.Equals("ChapterPanel0")){
			setLock(false);
			scrollValue = 0f;
		}else if(name.Equals("ChapterPanel1")){
			setLock(false);
			// Scroll positions are fractions of the area's range; ChapterPanel2 sits in the middle
			// at 0.5.
			scrollValue = 0.14f;
		}else if(name.Equals("ChapterPanel2")){
			setLock(false);
			scrollValue = 0.5f;
		}else if(name.Equals("ChapterPanel3")){
			setLock(false);
			scrollValue = 0.86f;
		}else if(name.Equals("ChapterPanel4")){
			// ChapterPanel4 is locked on every start.
			setLock(true);
			scrollValue = 1f;
		}
		
		// The scrollable area must sit on the panel's grandparent.
		scrollArea = gameObject.transform.parent.transform.parent.GetComponent<tk2dUIScrollableArea>();
		scrollValueLerp = 0f;
	}
	
	// Update is called once per frame
	void Update(){
		if(name.Equals("ChapterPanel0")  &&  !isLocked){
			if(GameDataScript.selectedChapterString.Equals("Training")){
				bgRenderer.color = Color.green;
			}else{
				bgRenderer.color = new Color(0.1764f,0.4941f,0.43921f);
			}
		}
		
		if(name.Equals("ChapterPanel1")  &&  !isLocked){
			if(GameDataScript.selectedChapterString.Equals("Chapter1")){
				bgRenderer.color = Color.green;
			}else{
				bgRenderer.color = new Color(0.1764f,0.4941f,0.43921f);
			}
		}
		
		if(name.Equals("ChapterPanel2")  &&  !isLocked){
			if(GameDataScript.selectedChapterString.Equals("Chapter2")){
				bgRenderer.color = Color.green;
			}else{
				bgRenderer.color = new Color(0.1764f,0.4941f,0.43921f);
			}
		}
		
		if(name.Equals("ChapterPanel3")  &&  !isLocked){
			if(GameDataScript.selectedChapterString.Equals("Chapter3")){
				bgRenderer.color = Color.green;
			}else{
				bgRenderer.color = new Color(0.1764f,0.4941f,0.43921f);
			}
		}
		
		if(name.Equals("ChapterPanel4")  &&  !isLocked){
			if(GameDataScript.selectedChapterString.Equals("Chapter4")){
				bgRenderer.color = Color.green;
			}else{
				bgRenderer.color = new Color(0.1764f,0.4941f,0.43921f);
			}
		}
		
		//KeyControl enabled
		if(KeyControls.isHardwareKeysEnabled){
			// Only one panel drives the scroll, so the easing runs once per frame, not once per
			// panel. A factor of deltaTime*8 closes about 13% of the gap per frame at 60 fps.
			if(name.Equals("ChapterPanel0")){
				scrollArea.Value = Mathf.Lerp (scrollArea.Value, scrollValueLerp, Time.deltaTime*8);
			}
		}
	}
	
	public void ScrollContainer(){
		if(KeyControls.isHardwareKeysEnabled){
			KeyControls keyControl = gameObject.GetComponentInChildren<KeyControls>();
	
			// Only a panel with a KeyControls component among its children sets the target.
			if(keyControl != null){				
				scrollValueLerp = scrollValue;
			}
		}
	}
	
	void OnEnable(){
		// uiButtonItem is fetched in Awake, which runs before OnEnable. OnDisable removes these
		// handlers, so re-enabling does not subscribe them twice.
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
	}
	
	void ButtonDown(){
	}
	
	void Clicked(tk2dUIItem clickedUIItem){
		if(isLocked){
			return;
		}
		
		if(name.Equals("ChapterPanel0")){
			GameDataScript.selectedChapterString = "Training";
		}else if(name.Equals("ChapterPanel1")){
			GameDataScript.selectedChapterString = "Chapter1";
		}else if(name.Equals("ChapterPanel2")){
			GameDataScript.selectedChapterString = "Chapter2";
		}else if(name.Equals("ChapterPanel3")){
			GameDataScript.selectedChapterString = "Chapter3";
		}else if(name.Equals("ChapterPanel4")){
			GameDataScript.selectedChapterString = "Chapter4";
		}
		
		// Resets to the unselected colour; the next Update turns it green because the selected
		// chapter now matches.
		bgRenderer.color = new Color(0.1764f,0.4941f,0.43921f);
		
		tk2dUISoundItem uiSoundItem = gameObject.GetComponent<tk2dUISoundItem>();
		uiSoundItem.playSoundUp();
	}
	
	void OnDisable(){
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
	
	public void setLock(bool slock){
		isLocked = slock;
	}
}
