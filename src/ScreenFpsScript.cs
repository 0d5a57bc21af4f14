using UnityEngine;

public class ScreenFpsScript : MonoBehaviour {
	
	private float updateInterval = 0.5f;
	private float accum   = 0; // FPS accumulated over the interval
	private float frames  = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval

	public tk2dTextMesh fpsTextMesh;

	private static bool runScreenresizeOnce = false;
	public bool lowResolutionMode;
	
	void Awake () 
	{
		// vSyncCount must be 0, otherwise Unity ignores targetFrameRate.
		Application.targetFrameRate = 30;
		QualitySettings.vSyncCount = 0;
	}

    // Use this for initialization
    void Start () {


		GameDataScript.InitPlayStats();
		byte[] allData = GameDataScript.GetAllPrefsData();
        GameDataScript.ParseCloudData(allData);
		GameDataScript.GetMusic();
		GameDataScript.GetSound();

		// The first launch signs in to Play Games once; later ones leave it to the player.
		if(!GameDataScript.getGplayAutoLoginOnceFlag()){
			GameManager.Instance.Authenticate();
			GameDataScript.setGplayAutoLoginOnceFlag();
		}

		if ( fpsTextMesh != null) fpsTextMesh.text = string.Empty ; 	
		timeleft = updateInterval;
    }

    void  Update ()
	{
		// FPS is shown only in development builds on a device, not in the editor.
		if ( Debug.isDebugBuild && !Application.isEditor ) 
		{
			if (fpsTextMesh != null) {
				timeleft -= Time.deltaTime;
				// Sums per-frame rates. E.g. 15 frames of 1/30 s at timeScale 1 give 450/15 = 30.
				accum += Time.timeScale/Time.deltaTime;
				++frames;
				
				// Interval ended - update GUI text and start new interval
				if( timeleft <= 0.0 )
				{
					fpsTextMesh.text = "FPS: " + (int)(accum/frames);
					timeleft = updateInterval;
					accum = 0.0F;
					frames = 0;
				}
			}
		}
	}
}
