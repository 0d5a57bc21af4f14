using UnityEngine;

/// <summary>
/// Lowers the resolution once per app run; the static flag survives scene reloads, so later Awakes
/// skip it.
/// </summary>
public class ScreenResolutionScript : MonoBehaviour {

	//Setting a screen resolution for lower spec tablets as nexus 7 & kindle fire hd is slower
	static bool runScreenresizeOnce = false;

	// Use this for initialization
	void Awake () {
		if(!runScreenresizeOnce) {
			float widthHeightRatio = (float)Screen.currentResolution.height / (float)Screen.currentResolution.width;

			// At 854 px wide or less, both sides are divided by 1.5, so 800x480 becomes 533x320.
			if(Screen.width <= 854) {	//smaller than the standard setting
				Screen.SetResolution((int)(Screen.width / 1.5f), (int)(Screen.height / 1.5f), true);
			} else {
				// Wider screens get 854 wide with the height following the device ratio, so
				// 1280x800 gives 854x533.
				Screen.SetResolution(854, (int)(854 * widthHeightRatio), true);	//original setting
			}

			runScreenresizeOnce = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
