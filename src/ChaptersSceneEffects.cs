/*
 * Animates the chapters screen. On start, the main panel is made invisible at 5x scale, the scroll
 * list is set to 1.4x, and the four buttons are hidden. Coroutines then zoom both panels to 1,
 * turn the scroll list back on after 0.5 s and pop the buttons in one by one. ActionPressEffect
 * runs the reverse: it zooms the main panel out and fades it, hides the scroll list and shrinks
 * every button to 0.
 */
using UnityEngine;
using System.Collections;

public class ChaptersSceneEffects : MonoBehaviour {
    public GameObject chaptersPanel;
    public GameObject scrollListPanel;
    public GameObject nextButton;
    public GameObject backButton;
    public GameObject achivementsButton;
    public GameObject leaderboardsButton;
    public GameObject circlePlane;

	// Use this for initialization
	void Start () {	    
        // A zero-time fade makes the panel transparent at once, so the later fade to alpha 1
        // starts from invisible.
        iTween.FadeTo(chaptersPanel, iTween.Hash("a", 0, "time", 0, "islocal", true, "ignoretimescale", true));
        chaptersPanel.transform.localScale = new Vector3(5.0f, 5.0f, 1.0f);
        scrollListPanel.transform.localScale = new Vector3(1.4f, 1.4f, 1.0f);

        nextButton.SetActive(false);
        backButton.SetActive(false);
        leaderboardsButton.SetActive(false);
        achivementsButton.SetActive(false);

        StartCoroutine(ZoomInMainPanel(0f, chaptersPanel));
        StartCoroutine(ZoomInMainPanel(0f, scrollListPanel));
        scrollListPanel.SetActive(false);
        StartCoroutine(SetActive(0.5f, scrollListPanel));

        // Staggered delays of 0.5, 0.8, 1.2 and 1.5 s bring the buttons in one after another.
        StartCoroutine(EffectButton(0.5f, leaderboardsButton, 1.0f));
        StartCoroutine(EffectButton(0.8f, achivementsButton, 1.0f));
        StartCoroutine(EffectButton(1.2f, backButton, 1.0f));
        StartCoroutine(EffectButton(1.5f, nextButton, 1.0f));
	}
	
	// Update is called once per frame
	void Update () {	
        
	}

    IEnumerator ZoomInMainPanel(float sec, GameObject obj)
    {
        // WaitForSeconds counts scaled time, so the delay stalls while the time scale is 0, even
        // though the tween after it ignores time scale.
        yield return new WaitForSeconds(sec);
        iTween.ScaleTo(obj, iTween.Hash("x", 1, "y", 1, "easetype", "easeOutExpo", "time", 0.5f, "islocal", true, "ignoretimescale", true));

        // Only the chapters panel fades in; the scroll list only scales.
        if (obj == chaptersPanel)
        {
            iTween.FadeTo(obj, iTween.Hash("a", 1, "time", 0.18f, "islocal", true, "ignoretimescale", true));
        }
    }

    IEnumerator ZoomOutMainPanel(float sec, GameObject obj)
    {
        yield return new WaitForSeconds(sec);
        iTween.ScaleTo(obj, iTween.Hash("x", 5, "y", 5, "easetype", "easeInOutExpo", "time", 0.5f, "islocal", true, "ignoretimescale", true));

        if (obj == chaptersPanel)
        {
            iTween.FadeTo(obj, iTween.Hash("a", 0, "time", 0.5f, "islocal", true, "ignoretimescale", true));
        }
    }

    IEnumerator MovePanel(float sec, float yMoveTo, GameObject obj)
    {
        yield return new WaitForSeconds(sec);
        iTween.MoveTo(obj, iTween.Hash("y", yMoveTo, "easetype", "easeInOutExpo", "time", 0.5f, "islocal", true, "ignoretimescale", true));
    }

    IEnumerator EffectButton(float delay, GameObject obj, float zoomTo)
    {
        yield return new WaitForSeconds(delay);
        obj.SetActive(true);

        // A zoomTo of 1 grows the button from 0 to 1. Any other value starts at full size and
        // shrinks toward zoomTo, e.g. to 0 from ActionPressEffect.
        if (zoomTo == 1.0f)
        {
            obj.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
        }
        else
        {
            obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        iTween.ScaleTo(obj, iTween.Hash("x", zoomTo, "y", zoomTo, "easetype", "easeOutExpo", "time", 0.5f, "islocal", true, "ignoretimescale", true));
    }

    /// <summary>
    /// Waits sec seconds, then turns scrollListPanel back on.
    /// </summary>
    IEnumerator SetActive(float sec, GameObject obj)
    {
        yield return new WaitForSeconds(sec);
        scrollListPanel.SetActive(true);
    }

    public void ActionPressEffect()
    {
        StartCoroutine(ZoomOutMainPanel(0.03f, chaptersPanel));

        // The scroll list is hidden at once, while the other elements animate out after short
        // delays.
        scrollListPanel.SetActive(false);
        StartCoroutine(EffectButton(0.1f, backButton, 0f));
        StartCoroutine(EffectButton(0.1f, nextButton, 0f));

        StartCoroutine(EffectButton(0.1f, leaderboardsButton, 0f));
        StartCoroutine(EffectButton(0.1f, achivementsButton, 0f));
    }
}
