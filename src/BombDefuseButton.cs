using UnityEngine;

public class BombDefuseButton : MonoBehaviour {
	
	private tk2dUIItem uiButtonItem;
	private MenuMusicScript menuMusic;
	
	// Use this for initialization
	void Awake () {
		uiButtonItem = gameObject.GetComponent<tk2dUIItem>();
		menuMusic = GameObject.Find("/MenuMusic").GetComponent<MenuMusicScript>();
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
    void OnEnable() {
        uiButtonItem.OnDown += ButtonDown;
        uiButtonItem.OnUp += ButtonUp;
    }
 
    void ButtonDown() {
		Debug.Log("Defuse Button Down");
		// Defusing lasts only while the button is held; letting go, on the button or off it,
		// clears the flag.
		BombDefusalScript.isDefusing = true;
	}

    void ButtonUp() {
		Clicked(uiButtonItem);
	}

    void Clicked( tk2dUIItem clickedUIItem ) {
		Debug.Log("Defuse Button Up");
		BombDefusalScript.isDefusing = false;
	}

    void OnDisable() {
        uiButtonItem.OnDown -= ButtonDown;
        uiButtonItem.OnUp -= ButtonUp;
    }
}
