/*
 * Draws the player's life and battery as numbers and eased bars, and regenerates both from values
 * kept in GameDataScript. While the scene runs, FixedUpdate adds one life point per 200-step
 * countdown and one battery point per 350-step countdown, storing the current time of month each
 * time. On Awake and on regaining focus, the seconds since that stored time become whole points,
 * at 4 s per life and 7 s per battery, so time away is credited. setlifeNum and setBattNum set the
 * target scales that Update lerps the bars toward.
 */
using UnityEngine;
using System.Collections;

public class LifeDisplayScript : MonoBehaviour {
	public GameObject lifeLine;
	public GameObject extFrame;
	public GameObject battLine;
	public tk2dTextMesh lifeText;
	public tk2dTextMesh armorText;
	public tk2dTextMesh batteryText;

	float lifeScaleLerpValue = 0;
	float battScaleLerpValue = 0;
	
	float lifeScaleG;	
	float battScaleG;
	
	int regenStartTime = 0;

	int regenPickCount = 200; // 4sec in fixed update
	int regenPickCounter = 200; // 4sec in fixed update
	
	int battRegenStartTime = 0;
	int battRegenPickCount = 350; // 7 sec
	int battRegenPickCounter = 350; // 7 sec

	/// <summary>
	/// Keeps the stand animation from firing again once life has passed 50.
	/// </summary>
	bool isStandingAnimated = false;

	void Awake()
	{
		initLifeRegen ();
		initBattRegen ();
	}

	void initLifeRegen()
	{
		regenPickCounter = regenPickCount; 
		int maxLife = GameDataScript.getMaxLife();
		int remainingLife = GameDataScript.getRemainingLife ();
		
		if(remainingLife < maxLife)
		{
			// A start time of 0 means no catch-up is pending; above 0 it is a seconds-of-month
			// value from getCurrentTimeSec.
			regenStartTime = GameDataScript.getRegenStartTime();
			if(regenStartTime>0)
			{
				int deltaTime = getElapsedTimeSec(regenStartTime);
				// Example: life 40 of 100 with 30 s elapsed gives 40 + 7 = 47, and the start time
				// becomes now minus the 2 left-over seconds.
				int regenLife = remainingLife + deltaTime/4;
				if(regenLife >= maxLife)
				{
					regenLife = maxLife;
					GameDataScript.setRegenStartTime(0);
				}
				else
				{
					// The time counted here is not counted again by the next catch-up.
					GameDataScript.setRegenStartTime(getCurrentTimeSec() - deltaTime%4);
				}
				GameDataScript.setRemainingLife(regenLife); 
				Debug.Log ("regenStartTime " + regenStartTime + " deltaTime " + deltaTime);
			}
		}
		if(remainingLife >= 51 && !isStandingAnimated)
		{
			isStandingAnimated = true;
		}
	}

	void initBattRegen()
	{
		battRegenPickCounter = battRegenPickCount; 
		int maxBattery = GameDataScript.getMaxBattery();
		int remainingBattery = GameDataScript.getRemainingBattery ();
		
		if(remainingBattery < maxBattery)
		{
			battRegenStartTime = GameDataScript.getBattRegenStartTime();
			if(battRegenStartTime>0)
			{
				int deltaTime = getElapsedTimeSec(battRegenStartTime);
				int regenBattery = remainingBattery + deltaTime/7;
				if(regenBattery >= maxBattery)
				{
					regenBattery = maxBattery;
					GameDataScript.setBattRegenStartTime(0);
				}
				else
				{
					GameDataScript.setBattRegenStartTime(getCurrentTimeSec() - deltaTime%7);
				}
				GameDataScript.setRemainingBattery(regenBattery); 
				Debug.Log ("battRegenStartTime " + battRegenStartTime + " deltaTime " + deltaTime);
			}
		}
	}
	
	/// <summary>
	/// Seconds since the start of the month, with day 1 counted as one full day, so values run from
	/// 86,400 up to 2,764,799 and fit in an int.
	/// </summary>
	int getCurrentTimeSec()
	{
		return ((System.DateTime.Now.Day*24*3600)
		        +(System.DateTime.Now.Hour*3600)
		        +(System.DateTime.Now.Minute*60)
		        +(System.DateTime.Now.Second));
	}

	/// <summary>
	/// Seconds since a time of the month that getCurrentTimeSec gave. One later in the month than
	/// now was taken in the month before, so that month's length is added.
	/// </summary>
	int getElapsedTimeSec(int startTime)
	{
		int deltaTime = getCurrentTimeSec() - startTime;
		if(deltaTime < 0)
		{
			System.DateTime lastMonth = System.DateTime.Now.AddMonths(-1);
			// Example: a start at day 31, 23:59:50 of a 31-day month is 2,764,790; now at day 1,
			// 00:00:10 is 86,410; the difference -2,678,380 plus 2,678,400 gives 20 s.
			deltaTime += System.DateTime.DaysInMonth(lastMonth.Year, lastMonth.Month)*24*3600;
		}
		return deltaTime;
	}

	void OnApplicationFocus( bool focusStatus ) {
		Debug.Log ("focusStatus " + focusStatus);
		if(focusStatus)
		{
			initLifeRegen();
			initBattRegen();
			setlifeNum();
			setBattNum();
			
			GameDataScript.SavePlayerPrefsCommit();
		}
	}
	
	// Use this for initialization
	void Start () {
		
	
	}
	
	// Update is called once per frame
	void Update () {
		// Time.deltaTime is 0 while Time.timeScale is 0, so the bars stop easing during a pause.
		lifeScaleLerpValue = Mathf.Lerp (lifeScaleLerpValue, lifeScaleG, Time.deltaTime * 4);
		lifeLine.transform.localScale = new Vector3 (lifeScaleLerpValue, 1, 1);
		if(lifeScaleLerpValue > 1)
		{
			// Runs only when life is above its maximum, the bar scale being the life to max life
			// ratio.
			extFrame.transform.localPosition = new Vector3 (2.72f * (lifeScaleLerpValue-1) , 0, 0);
		}

		battScaleLerpValue = Mathf.Lerp (battScaleLerpValue, battScaleG, Time.deltaTime * 4);
		battLine.transform.localScale = new Vector3 (battScaleLerpValue, 1, 1);
	}

	void FixedUpdate () {
		lifeAutoRegen ();
		battAutoRegen ();
	}

	void lifeAutoRegen()
	{
		// Acts once the counter has counted down from 200 to 0, then sets it back to 200.
		if(regenPickCounter==0)
		{
			int maxLife = GameDataScript.getMaxLife();
			int remainingLife = GameDataScript.getRemainingLife ();
			int startTime =  GameDataScript.getRegenStartTime();

			if(remainingLife < maxLife)
			{
				GameDataScript.setRemainingLife(remainingLife+1); 
				lifeText.transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
				iTween.ScaleTo(lifeText.gameObject,iTween.Hash("x",1,"y",1,"easetype",iTween.EaseType.spring,"time",0.5f,"islocal",true,"ignoretimescale",true));
				// Each new point restarts the stored time, so a later catch-up counts only from
				// the last point given.
				GameDataScript.setRegenStartTime(getCurrentTimeSec());
				// Checks the value from before this increment, so the animation fires on reaching
				// 51 or more.
				if(remainingLife >= 50 && !isStandingAnimated)
				{
					GameDataScript.mainPlayer.BroadcastMessage("StandAngryAnim", 1);
					isStandingAnimated = true;
				}
				setlifeNum();
			}

			if(remainingLife >= maxLife  && startTime != 0)
			{
				GameDataScript.setRegenStartTime(0); 
			}

			regenPickCounter = regenPickCount;
		}else{
			regenPickCounter--;
		}
	}
	
	void battAutoRegen()
	{
		if(battRegenPickCounter==0)
		{
			int maxBattery = GameDataScript.getMaxBattery();
			int remainingBattery = GameDataScript.getRemainingBattery ();
			int startTime =  GameDataScript.getBattRegenStartTime();
			
			if(remainingBattery < maxBattery)
			{
				GameDataScript.setRemainingBattery(remainingBattery+1); 
				batteryText.transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
				iTween.ScaleTo(batteryText.gameObject,iTween.Hash("x",1,"y",1,"easetype",iTween.EaseType.spring,"time",0.5f,"islocal",true,"ignoretimescale",true));
				GameDataScript.setBattRegenStartTime(getCurrentTimeSec());
				setBattNum();
			}

			if(remainingBattery >= maxBattery && startTime != 0)
			{
				GameDataScript.setBattRegenStartTime(0); 
			}
			
			battRegenPickCounter = battRegenPickCount;
		}else{
			battRegenPickCounter--;
		}
	}

	/// <summary>
	/// Pushes the stored life and the selected armor into the player's LifeScript, then redraws all
	/// three numbers; public so HUD broadcasts of InitLifeData can reach it.
	/// </summary>
	public void InitLifeData()
	{
		LifeScript life = GameDataScript.mainPlayer.GetComponent<LifeScript> ();
		life.setLife (GameDataScript.getRemainingLife (), GameDataScript.getTotalArmor (GameDataScript.selectedArmorIndex));
		setArmorNum (GameDataScript.selectedArmorIndex);
		setlifeNum ();
		setBattNum ();
	}

	public void setArmorNum(int armor)
	{
		armorText.text = GameDataScript.getTotalArmor (armor).ToString ();
	}

	public void setBattNum()
	{
		int battery = GameDataScript.getRemainingBattery ();
		batteryText.text = battery.ToString ();
		int maxBattery = GameDataScript.getMaxBattery ();
		
		// The bar is never drawn below 10 points: battery 3 of 100 shows 3 as text but a bar scale
		// of 0.1.
		if(battery<10)
		{
			battery = 10;
		}
		
		float battScale = (float)battery/(float)maxBattery;
		
		if(battScale <= 0)
		{
			battScale = 0;
		}
		
		battScaleG = battScale;
	}

	public void setlifeNum()
	{
		int life = GameDataScript.getRemainingLife ();
		lifeText.text = life.ToString ();
		int maxLife = GameDataScript.getMaxLife ();
		
		// Below 50 life the player gets PlayerSleepHit after 0.3 s of scaled time; with
		// RequireReceiver, Unity logs an error if nothing under the player handles it.
		if(life<50)
		{
			StartCoroutine (delaySleep(0.3f));
		}
		
		if(life<5)
		{
			life = 5;
		}
		
		float lifeScale = (float)life/(float)maxLife;

		if(lifeScale <= 0)
		{
			lifeScale = 0;
		}
		
		lifeScaleG = lifeScale;
	}

	IEnumerator delaySleep(float sec){
		yield return new WaitForSeconds(sec);
		GameDataScript.mainPlayer.BroadcastMessage("PlayerSleepHit",SendMessageOptions.RequireReceiver);
	}
}
