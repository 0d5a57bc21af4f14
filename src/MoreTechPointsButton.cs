/*
 * Opens and closes the more tech points panel under the HUD camera on each click, with local x 0
 * taken to mean it is open. Opening moves it to the centre at scale 0.3 and springs it to full
 * size. Closing shrinks it back to 0.3 and, 0.2 s later, moves it out of view and resets its scale
 * to 1.
 */
using UnityEngine;
using System.Collections;

public class MoreTechPointsButton : MonoBehaviour {

	GameObject moreTPpanel;
	tk2dUIItem uiButtonItem;

	void Awake()
	{
		moreTPpanel = GameObject.Find ("/Main Camera/HUDCamera/MoreTechPoints");
		uiButtonItem = gameObject.GetComponent<tk2dUIItem> ();
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		uiButtonItem.OnDown += ButtonDown;
		uiButtonItem.OnClickUIItem += Clicked;
	}
	
	private void ButtonDown() {
	}
	
	private void Clicked(tk2dUIItem clickedUIItem)
	{
		
		// An exact comparison works because opening sets x to exactly 0 and the out-of-view
		// position has x -8.47.
		if(moreTPpanel.transform.localPosition.x==0)
		{
			hideDialog();
		}else{
			moreTPpanel.transform.localPosition = new Vector3(0,0,moreTPpanel.transform.localPosition.z);
			
			moreTPpanel.transform.localScale = new Vector3 (0.3f, 0.3f, 0.3f);
			iTween.ScaleTo(moreTPpanel,iTween.Hash("x",1,"y",1,"easetype",iTween.EaseType.spring,"time",0.3f,"islocal",true,"ignoretimescale",true));
		}
		
		tk2dUISoundItem tk2dButtonSound = gameObject.GetComponent<tk2dUISoundItem> ();
		tk2dButtonSound.playSoundUp ();
		
	}

	void hideDialog()
	{
		iTween.ScaleTo(moreTPpanel,iTween.Hash("x",0.3f,"y",0.3f,"easetype",iTween.EaseType.spring,"time",0.3f,"islocal",true,"ignoretimescale",true));
		StartCoroutine (MoveOutsideView (0.2f));
	}

	IEnumerator MoveOutsideView(float sec)
	{
		yield return new WaitForSeconds (sec);
		moreTPpanel.transform.localPosition = new Vector3 (-8.47f, -5.98f, -0.75f);

		moreTPpanel.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
	}
	
	void OnDisable()
	{
		uiButtonItem.OnDown -= ButtonDown;
		uiButtonItem.OnClickUIItem -= Clicked;
	}
}
