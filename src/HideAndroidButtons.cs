/**
 * Hude system button of the android model.  We use Android OS from 4.4.2 or above
 * http://developer.android.com/training/system-ui/immersive.html#Code
 **/
using UnityEngine;

/// <summary>
/// Hides Android navigation and status bars using View.setSystemUiVisibility flags from the Android
/// SDK; runs only on Android because it calls into Java.
/// </summary>
public class HideAndroidButtons : MonoBehaviour {
	
	private const int SYSTEM_UI_FLAG_IMMERSIVE = 0x00000800;
	private const int SYSTEM_UI_FLAG_IMMERSIVE_STICKY = 0x00001000;
	private const int SYSTEM_UI_FLAG_HIDE_NAVIGATION = 2; // hide nav bar
	private const int SYSTEM_UI_FLAG_FULLSCREEN = 4; // hide status bar

	private const int SYSTEM_UI_FLAG_LAYOUT_STABLE = 256;
	private const int SYSTEM_UI_FLAG_LAYOUT_HIDE_NAVIGATION = 512;
	private const int SYSTEM_UI_FLAG_LAYOUT_FULLSCREEN = 1024;

	AndroidJavaObject decorView;
	
	public void Start()
	{
		AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject window = currentActivity.Call<AndroidJavaObject>("getWindow");
		decorView = window.Call<AndroidJavaObject>("getDecorView");
		
		// Android takes view changes only on its UI thread.
		currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(TurnImmersiveModeOn));
	}

	public void TurnImmersiveModeOn() 
	{
		// IMMERSIVE_STICKY lets a swipe show the bars briefly, after which they hide again without
		// this call being repeated.
		decorView.Call("setSystemUiVisibility", SYSTEM_UI_FLAG_HIDE_NAVIGATION |SYSTEM_UI_FLAG_FULLSCREEN|SYSTEM_UI_FLAG_IMMERSIVE_STICKY); 							//// 	a lot of different flags can go here, check the link at the top!
	}
	
	void TurnImmersiveModeOff() 
	{
		decorView.Call("setSystemUiVisibility",SYSTEM_UI_FLAG_LAYOUT_HIDE_NAVIGATION|SYSTEM_UI_FLAG_LAYOUT_FULLSCREEN|SYSTEM_UI_FLAG_LAYOUT_STABLE); 
	//// 	back to normal
	}

void OnDestroy()
	{
		// Releases the Java reference taken in Start.
		decorView.Dispose();
	}
	
void Awake()
	{
		// Kept across scene loads so the bars stay hidden and Start runs only once.
		DontDestroyOnLoad(this.gameObject); 	//// VERY important! don't forget! :)
	}
}
