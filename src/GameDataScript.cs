/*
 * Keeps the game's shared state in static fields and stores player progress, settings, counters
 * and inventory in PlayerPrefs under fixed string keys. Most keys are read through getters that
 * supply a default, and written through setters or add methods that first read the current value.
 * Mission and chapter keys are made by joining the chapter and mission names, and the timing,
 * unlock and cloud routines all read these same keys. GetAllPrefsData packs the stored values into
 * 45 ';'-separated fields encoded as UTF-8, and ParseCloudData reads that same layout back field
 * by field, so the two must change together. InitPlayStats must run before totalPlayingTime or
 * SavePlayerPrefsCommit, and initGearSettings must run before setBaseWeapon.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

public static class GameDataScript
{		
		
		// Weapons Setting
		public static GearSetting gunSetting;
		/// <summary>
		/// initGearSettings creates these six settings objects together, and setBaseWeapon then
		/// sets their states from the saved item list of the selected armor.
		/// </summary>
		public static GearSetting gun1bulletSetting;
		public static GearSetting gun2bulletSetting;
		public static GearSetting gun3bulletSetting;
		
		//Gear and Amor Settings
		public static GearSetting armorSetting;
		public static GearSetting gearSetting;
		
		public static int selectedAvailableSlot = 0;
		public static GameObject mainPlayer;
		/// <summary>
		/// Set by setSavedTimeStamp each time a commit happens; it is not read back from
		/// PlayerPrefs at startup.
		/// </summary>
		public static DateTime saveTime;
		public static TimeSpan savedTotalPlayTime;
		/// <summary>
		/// Start of the current session, set by InitPlayStats; totalPlayingTime measures the
		/// session length from this moment.
		/// </summary>
		public static DateTime gameLoadedTime;
	
		public static bool isBuildForSlideMeStore= false;
		
	
		public static bool isSplashDone=false;
		/// <summary>
		/// Changed only together with Time.timeScale, by gamePause and gamePlay, so the flag and
		/// the frozen clock stay in step.
		/// </summary>
		public static bool isGamePaused=false;
		
		public static string selectedChapterString="Training";
		/// <summary>
		/// loadMission builds the scene name from these two strings, and the clear-time methods
		/// build their keys from them; the defaults select "Training_1" in "Training".
		/// </summary>
		public static string selectedMissionString="Training_1";
		public static string defaultMissionString="Training_1";
		
		public static int lastPlayableLevel =5;
		
		/// <summary>
		/// Once this is true, DisableHidingShadows returns at once and no longer searches the
		/// scene.
		/// </summary>
		public static bool isPlayerDiscovered = false;
		public static bool isEndGame = false;
		
		public static bool isControlFunctionsOff = false;
		
		public static int gearRemainingBomb = 0;
		
		/// <summary>
		/// Mirrors the "BaseArmor" preference; it is refreshed each time getSelectedBaseArmor or
		/// setSelectedBaseArmor runs.
		/// </summary>
		public static int selectedArmorIndex = 0;
		//Base Armor: zero-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty
		public static List<string> selected_SlotItemsList = new List<string>(new string[] { 
			"zero", "empty", "empty", "empty",
			"empty", "empty", "empty", "empty",
			"empty", "empty", "empty", "empty",
			"empty", "empty", "empty", "empty"
		});
		
		
		
		/// <summary>
		/// Used as the fallback loadout by getArmorItems and by the cloud export. Splitting it on
		/// '-' gives 16 items, the same count as the slot list above.
		/// </summary>
		public static string defaultArmorItems = "zero-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty-empty";
		public static bool isSoundOn =true;
		public static bool isMusicOn =true;
		
		/// <summary>
		/// Default for "TimeSaved" when no save exists, so getSavedTimeStamp parses this string to
		/// the earliest DateTime instead of failing on a missing value.
		/// </summary>
		public static string zeroDateTime = "01/01/0001 00:00:00";

		/// <summary>
		/// File name handed to the cloud write at the end of SavePlayerPrefsCommit.
		/// </summary>
		public static string cloudDataFileName = "EnemyGates.sav";

		// Played time
		public static string zeroPlayTime = "00:00:00";
	
		/// <summary>
		/// Must run once per session before any commit. Without it, gameLoadedTime keeps its
		/// default value, and totalPlayingTime would add the whole span since that default date.
		/// </summary>
		public static void InitPlayStats() {
			gameLoadedTime = DateTime.Now;
			// The total saved at load time is captured once here; later commits add the elapsed
			// session time to this value and never to a value that was already updated.
			savedTotalPlayTime = getSavedTotalPlaytime();
			Debug.Log("InitPlayStats "+gameLoadedTime);
		}
		
		public static void SavePlayerPrefs(){
			Debug.Log("SavePlayerPrefs Unnecessary Call");
			
		} 
		
		/// <summary>
		/// The save timestamp and the summed playtime are written first, then PlayerPrefs.Save
		/// flushes them, so the local store already holds the fresh values when the cloud write
		/// begins.
		/// </summary>
		public static void SavePlayerPrefsCommit(){ 
		
			setSavedTimeStamp(DateTime.Now);
			setTotalPlaytime(totalPlayingTime());
			PlayerPrefs.Save();
			Debug.Log("SavePlayerPrefs Commit");

			// SAVE TO CLOUD
			GameManager.Instance.OpenSavedGameForWriting(cloudDataFileName);
		}
		
		public static void setSavedTimeStamp(System.DateTime timeStamp){
			saveTime = timeStamp;
			PlayerPrefs.SetString("TimeSaved",saveTime.ToString());
		}
		
		/// <summary>
		/// Parses whatever setSavedTimeStamp wrote with DateTime.ToString; when the key is missing,
		/// zeroDateTime is parsed instead.
		/// </summary>
		public static System.DateTime getSavedTimeStamp(){
			string savedString = PlayerPrefs.GetString("TimeSaved",zeroDateTime);
			return System.DateTime.Parse(savedString);
		}

		public static void setTotalPlaytime(TimeSpan playtime){
			PlayerPrefs.SetString("TotalPlaytime",playtime.ToString());
		}
		
		/// <summary>
		/// Falls back to zeroPlayTime, so a new player starts with a zero TimeSpan.
		/// </summary>
		public static TimeSpan getSavedTotalPlaytime(){
			string savedString = PlayerPrefs.GetString("TotalPlaytime",zeroPlayTime);
			return TimeSpan.Parse(savedString);
		}
		
		/// <summary>
		/// For example, if 01:00:00 was saved at load and a commit happens 10 minutes into the
		/// session, 01:10:00 is stored. A second commit 5 minutes later stores 01:15:00 and not
		/// 01:25:00, because the base value never moves.
		/// </summary>
		public static TimeSpan totalPlayingTime(){
			TimeSpan currentSessionTime = System.DateTime.Now.Subtract(gameLoadedTime);

			return savedTotalPlayTime.Add(currentSessionTime);
		}
		
		// Independent Settings Save, and Call
		public static void SetMusic(bool setting){
			isMusicOn = setting;
			
			// Stored as 1 for on and 0 for off, because PlayerPrefs keeps ints and not bools.
			int tempSet=0;
			if(setting){
				tempSet=1;
			}else{
				tempSet=0;
			}	
		
			PlayerPrefs.SetInt("MusicSet",tempSet);
		}
		public static bool GetMusic(){
			// The default is 1, so music plays when no preference has been stored. Any stored
			// value other than 1 counts as off, and the static flag is refreshed as a side effect.
			int loadedPrefs = PlayerPrefs.GetInt("MusicSet",1);
			if(loadedPrefs==1){
				isMusicOn = true;
			}else{
				isMusicOn = false;
			}
			
			return isMusicOn;
		}
		
		public static void SetSound(bool setting){
			isSoundOn = setting;
			int tempSet=0;
			if(setting){
				tempSet=1;
			}else{
				tempSet=0;
			}	
			
			PlayerPrefs.SetInt("SoundSet",tempSet);
		}
		public static bool GetSound(){
			// Same rule as GetMusic: a missing key means on, only 1 means on, and the call also
			// refreshes isSoundOn.
			int loadedPrefs = PlayerPrefs.GetInt("SoundSet",1);
			if(loadedPrefs==1){
				isSoundOn = true;
			}else{
				isSoundOn = false;
			}
			
			return isSoundOn;
		}
		
		public static bool getNoAdsFlag()
		{
			// Only the stored value 1 disables ads; a missing key or any other value leaves ads
			// enabled.
			int loadedPrefs = PlayerPrefs.GetInt("AdsDisabled_",0);
			
			if(loadedPrefs==1){
				return true;
			}
			return false;
		}
		
		public static void setNoAdsFlag(){
			PlayerPrefs.SetInt("AdsDisabled_", 1);
		}
		
		public static void resetNoAdsFlag(){
			PlayerPrefs.SetInt("AdsDisabled_", 0);
		}

		// Whether Auto Login was done the first time running the game
		public static bool getGplayAutoLoginOnceFlag(){
			// The flag is 1 once setGplayAutoLoginOnceFlag has run; nothing in this class sets it
			// back to 0.
			int loadedPrefs = PlayerPrefs.GetInt("playAutoLoginOnce_", 0);
			
			if(loadedPrefs==1){
				return true;
			}
			return false;
		}
		
		public static void setGplayAutoLoginOnceFlag(){
			PlayerPrefs.SetInt("playAutoLoginOnce_", 1);
		}
		
		public static void setRunSwipeDisplay(){
			PlayerPrefs.SetInt("RunSwipeDisplay_", 1);
		}
		
		public static bool getRunSwipeDisplay(){
			int loadedPrefs = PlayerPrefs.GetInt("RunSwipeDisplay_",0);
			
			if(loadedPrefs==1){
				return true;
			}
			return false;
		}
		
		public static void initGearSettings(){
			// The null check on gunSetting makes repeated calls harmless, and objects that already
			// exist keep their states.
			if(gunSetting!=null)
				return;
			gunSetting = new GearSetting();
			gun1bulletSetting = new GearSetting();
			gun2bulletSetting = new GearSetting();
			gun3bulletSetting = new GearSetting();
			armorSetting = new GearSetting();
			gearSetting = new GearSetting();
		}
	

		public static void loadMission(){
			
			// The scene name has two forms: Chapter1 and Training scenes are named by the mission
			// string alone, for example "Training_3", while other chapters join both names, so
			// Chapter2 with Mission_4 loads "Chapter2-Mission_4".
			string missionName = (selectedChapterString+"-"+selectedMissionString);
			
			if(GameDataScript.selectedChapterString.Equals("Chapter1")||GameDataScript.selectedChapterString.Equals("Training")){
				missionName=selectedMissionString;	
			}else{
				missionName = (selectedChapterString+"-"+selectedMissionString);
			}
			
	
			// gamePause sets the time scale to 0. Resetting it here, along with the audio pause,
			// keeps a level that is loaded from a paused menu from starting frozen and silent.
			Time.timeScale = 1.0f; 
			AudioListener.pause = false;
			Application.LoadLevel(missionName);
		}
		
		public static void loadMission(int missionNum){
			
			// For example, missionNum 7 loads the scene "Mission_7".
			string missionName = "Mission_"+missionNum;
			
			Time.timeScale = 1.0f; 
			AudioListener.pause = false;
			Application.LoadLevel(missionName);
		}
		
		public static void setUnlockMission(string chapterName, string missionName){
			// The key joins the chapter and mission with no separator, for example
			// "MissionUnlocked_Chapter1Mission_2". The cloud routines build the same key from the
			// chapter name and the mission prefix.
			PlayerPrefs.SetInt( "MissionUnlocked_"+(chapterName+missionName), 1);
							
		}
		/// <summary>
		/// Returns the inverse of the unlock flag: true means locked. A mission that has never been
		/// unlocked reads as 0 and so counts as locked.
		/// </summary>
		public static bool getLockedMission( string chapterName, string missionName){
			
			int loadedPrefs = PlayerPrefs.GetInt("MissionUnlocked_"+(chapterName+missionName), 0);
			
			if(loadedPrefs==0){
				return true;
			}
			
			return false;
		}
		
		public static void setLastSelectedMission(string chapterName, string missionName){
			PlayerPrefs.SetString("LastSelectedMission", (chapterName+missionName));
		}
		public static string getLastSelectedMission(){
			// Stored as chapter and mission joined, as setLastSelectedMission writes it.
			return (PlayerPrefs.GetString("LastSelectedMission", "Training" + defaultMissionString));
		}
		
		public static string getMissionString(){
			// Splits the mission on '_', upper-cases the first part and pads the number to two
			// digits, so "Training_3" gives "TRAINING 03". The mission must contain '_' followed
			// by an integer, or the index or the parse throws.
			string tmpMissionString = (selectedMissionString.Split(new char[] { '_' })[0].ToUpper()+" "+
				int.Parse(selectedMissionString.Split(new char[] { '_' })[1]).ToString("00"));
			return tmpMissionString;
		}
	
		public static float getMissionClearTime(string chapterString, string missionString){
			// A result of 0 means no clear time has been recorded, because 0 is the default for a
			// missing key.
			return (PlayerPrefs.GetFloat("MissionClearTime_"+(chapterString+missionString), 0));
		}
		
		/// <summary>
		/// Uses the currently selected chapter and mission. For example, with a stored time of
		/// 45.2, a new time of 40 is saved and the method returns true, while 50 returns false and
		/// leaves 45.2. When no time is stored, the stored 0 lets any first time through.
		/// </summary>
		public static bool setMissionClearTime(float newTime){
			
				float tempTime = getMissionClearTime(selectedChapterString, selectedMissionString);
				
				Debug.Log("setMissionClearTime "+selectedChapterString+selectedMissionString+" "+ newTime+ " prevTime: "+tempTime);
				
				//Register if latest clear time is fastest or none is set
				if (newTime < tempTime|| tempTime == 0){
					PlayerPrefs.SetFloat("MissionClearTime_"+(selectedChapterString+selectedMissionString), newTime);
					return true;
				}
				
				return false;
			
			
		}
		
		/// <summary>
		/// Overwrites the stored time without comparing it to the current best.
		/// </summary>
		public static void setMissionClearTimeDebug(float newTime){
				float tempTime = getMissionClearTime(selectedChapterString, selectedMissionString);
				PlayerPrefs.SetFloat("MissionClearTime_"+(selectedChapterString+selectedMissionString), newTime);
		}
		// Chapter Save Data ----Start
		public static void setChapterCompleted(string chapterName){
			
			PlayerPrefs.SetInt("ChapterCompleted_"+chapterName, 1);
		}
		
		/// <summary>
		/// Sums the clear times of missions 1 to totalMissions. The key prefix follows the chapter
		/// name: "Mission_" by default, "Training_" or "Chalenge_" when the name contains those
		/// words. Missions without a record add 0.
		/// </summary>
		public static float getChapterTotalTime(string chapterString, int totalMissions){
			
			float totalTime = 0;
			
			string missionString = "Mission_";
			if(chapterString.Contains("Training")){
				missionString = "Training_";	
			}
			
			if( chapterString.Contains("Chalenge")){
				missionString = "Chalenge_";
			}
				
			for(int i = 1; i<=totalMissions;++i){
				string missionStr = missionString+i;
				float missionTime = getMissionClearTime(chapterString, missionStr);
				
				// Training_13 is left out of the total even though its time was read.
				if(missionStr.Equals("Training_13")){
					continue;
				}
				totalTime = totalTime+missionTime;
				
			}
			
			return totalTime;
		}
		
		/// <summary>
		/// A chapter counts as finished when its last mission has a nonzero clear time. Mission
		/// keys are built with the same prefix rule as getChapterTotalTime.
		/// </summary>
		public static bool IsLastMissionCompleted(string chapterString, int lastMissionNum){
			
			float totalTime = 0;
			
			string missionString = "Mission_";
			if(chapterString.Contains("Training")){
				missionString = "Training_";	
			}
			
			if( chapterString.Contains("Chalenge")){
				missionString = "Chalenge_";
			}
				
			
				string missionStr = missionString+lastMissionNum.ToString();
				float missionTime = getMissionClearTime(chapterString, missionStr);
				
				if(missionTime>0)
					return true;

			return false;
		}
		// Chapter Save Data ----End
		
		// Stealth Tracking Data---Start
		
		public static void addEnemyAgentSleep(int value){
			// Each add method in this group reads the stored total and writes back the total plus
			// the given value; a negative value lowers the total.
			int dataValue = getEnemyAgentSleep();
			PlayerPrefs.SetInt("EnemyAgentSleep", (value+dataValue));
		}
		
		public static int getEnemyAgentSleep(){
			
			return (PlayerPrefs.GetInt("EnemyAgentSleep", 0));
			
		}
		
		public static void addEnemyAgentKills(int value){
			int dataValue = getEnemyAgentKills();
			PlayerPrefs.SetInt("EnemyAgentKills", (value+dataValue));
		}
		
		public static int getEnemyAgentKills(){
			
			return (PlayerPrefs.GetInt("EnemyAgentKills", 0));
			
		}
		
		
		public static void addMonsterKills(int value){
			int dataValue = getMonsterKills();
			PlayerPrefs.SetInt("MonsterKills", (value+dataValue));
		}
		
		public static int getMonsterKills(){
			
			return (PlayerPrefs.GetInt("MonsterKills", 0));
			
		}
		
		public static void addExplosivesBlown(int value){
			int dataValue = getExplosivesBlown();
			PlayerPrefs.SetInt("ExplosivesBlown", (value+dataValue));
		}
		
		public static int getExplosivesBlown(){
			
			return (PlayerPrefs.GetInt("ExplosivesBlown", 0));
			
		}
		
		//Stealth Tracking Data ----End
		
		public static float getScaleForGreenLevel( float percentX){
			// Scales linearly and ignores the sign of the input, so -50 and 50 both give 14, and
			// 100 gives 28.
			return (28f * (Mathf.Abs(percentX)/100f) );
		}
		
		/// <summary>
		/// Time.timeScale 0 stops time-scaled updates and physics; gamePlay restores it to 1.
		/// </summary>
		public static void gamePause(){
				
				GameDataScript.isGamePaused = true;
				Time.timeScale = 0f;
		}
		public static void gamePlay(){
			GameDataScript.isGamePaused = false;
			Time.timeScale = 1f;
			
		}
		
		public static void gamerestart(){
			
			}
		
		/// <summary>
		/// Deactivates the "Shadows" object once per session. The flag is set only when the object
		/// is found, so if no object has that name, the search runs again on the next call.
		/// </summary>
		public static void DisableHidingShadows(){
			
			if(isPlayerDiscovered)
				return;
				
			GameObject shadowGameObject = GameObject.Find("Shadows");
			
			if(shadowGameObject!=null){
				shadowGameObject.SetActive(false);
				isPlayerDiscovered = true;
			}
			
		}
		//--------------------------  Player Stats ---------- START ------
		
		// Armor and Armor Items
		
		public static int getSelectedBaseArmor(){
			// Also refreshes selectedArmorIndex, so other code that reads that field sees the
			// stored choice after this call.
			selectedArmorIndex = PlayerPrefs.GetInt("BaseArmor", 0);
			return selectedArmorIndex;
		}
		
		public static void setSelectedBaseArmor(int value){
			selectedArmorIndex = value;
			PlayerPrefs.SetInt("BaseArmor",value);
		}
		
		/// <summary>
		/// initGearSettings must have run first, or the setState calls hit null fields.
		/// </summary>
		public static int setBaseWeapon(){
			
			int armorValue = getSelectedBaseArmor();
			string armorItems = getArmorItems( armorValue );
			// The saved string ends with '-' when setArmorItems wrote it, so the split yields a
			// trailing empty item; this does not affect the Contains checks.
			List<string> attachedItems = new List<string>(armorItems.Split(new char[] { '-' }));
			
			// Stays 0 when no gun item is attached, and in that case gunSetting is not changed.
			int selectedGun = 0;
			
			// Gun
			if(attachedItems.Contains("buttons_Gun3")){
				gunSetting.setState(GearSetting.GEAR3);
				selectedGun = 3;
			}
			if(attachedItems.Contains("buttons_Gun2")){
				gunSetting.setState(GearSetting.GEAR2);
				selectedGun = 2;
			}
			if(attachedItems.Contains("buttons_Gun1")){
				gunSetting.setState(GearSetting.GEAR1);
				selectedGun = 1;
			}
			
			if(attachedItems.Contains("buttons_Gun1_Bullet3")){
				gun1bulletSetting.setState(GearSetting.GEAR3);
			}
			if(attachedItems.Contains("buttons_Gun1_Bullet2")){
				gun1bulletSetting.setState(GearSetting.GEAR2);
			}
			if(attachedItems.Contains("buttons_Gun1_Bullet1")){
				gun1bulletSetting.setState(GearSetting.GEAR1);
			}
			
			
			if(attachedItems.Contains("buttons_Gun2_Bullet3")){
				gun2bulletSetting.setState(GearSetting.GEAR3);
			}
			if(attachedItems.Contains("buttons_Gun2_Bullet2")){
				gun2bulletSetting.setState(GearSetting.GEAR2);
			}
			if(attachedItems.Contains("buttons_Gun2_Bullet1")){
				gun2bulletSetting.setState(GearSetting.GEAR1);
			}
			
			
			if(attachedItems.Contains("buttons_Gun3_Bullet3")){
				gun3bulletSetting.setState(GearSetting.GEAR3);
			}
			if(attachedItems.Contains("buttons_Gun3_Bullet2")){
				gun3bulletSetting.setState(GearSetting.GEAR2);
			}
			if(attachedItems.Contains("buttons_Gun3_Bullet1")){
				gun3bulletSetting.setState(GearSetting.GEAR1);
			}
			
			// Special Gear
			if(attachedItems.Contains("buttons_Gear3")){
				gearSetting.setState(GearSetting.GEAR3);
			}
			if(attachedItems.Contains("buttons_Gear2")){
				gearSetting.setState(GearSetting.GEAR2);
			}
			if(attachedItems.Contains("buttons_Gear1")){
				gearSetting.setState(GearSetting.GEAR1);
			}			
			
			return selectedGun;
		}
		
		/// <summary>
		/// Joins the items with '-' after each one, so ["zero","empty"] is stored as "zero-empty-".
		/// The format matches what setBaseWeapon splits, and the cloud export copies it as it
		/// stands.
		/// </summary>
		public static void setArmorItems(int indexArmor, List<string> itemsList){
			string itemString = string.Empty; 
			int count=0;
			foreach (var item in itemsList) {
				itemString = itemString+item+"-";
				count++;
			}
			PlayerPrefs.SetString("ArmorItems_"+indexArmor, itemString ); 
		}
		
		public static string getArmorItems (int indexArmor){
			// During the first three training missions the saved loadout is ignored and every
			// armor index returns the default items.
			if(selectedMissionString == "Training_1"|| selectedMissionString == "Training_2" || selectedMissionString == "Training_3"){ 
				return GameDataScript.defaultArmorItems;	
			}
			
			return (PlayerPrefs.GetString("ArmorItems_"+indexArmor, defaultArmorItems));
		}
		
		/// <summary>
		/// Indices 0 to 3 have their own names; any other index returns "Base".
		/// </summary>
		public static string getArmorName(int index){
			string name = "Base";
			
			if(index==0){
				name = "Base Armor";
			}else if(index==1){
				name = "Heavy Armor";
			}else if(index==2){
				name = "Battle Armor";
			}else if(index==3){
				name = "Stealth Camo";
			}
			
			return name;
		}
		
		public static string getTimerString(float timerSec){
			
			// Whole minutes and the remaining seconds. For example, 125.5 gives "02:05.5". Rounded to
			// the tenth shown first, so 119.96 gives "02:00.0".
			timerSec = Mathf.Round(timerSec * 10f) / 10f;
			int minute = (int)timerSec/60;
			float second = (((timerSec/60f) - minute) *60);
			return minute.ToString("00")+":"+second.ToString("00.0");
	
		}
		
		public static int getOverallTechPoints(){
			// Running total of every credit ever received, kept separately from the spendable
			// balance under "TotalTechPoints"; both start at 3000.
			return (PlayerPrefs.GetInt("OverallTechPoints", 3000 ));
		}
		public static void addOverallTechPoints(int value){
			int currentTP = getOverallTechPoints();
			currentTP+=value;
			PlayerPrefs.SetInt("OverallTechPoints",currentTP);
		}
				
		public static int getRemainingTechPoints(){
			return (PlayerPrefs.GetInt("TotalTechPoints", 3000 ));
		}
		
		/// <summary>
		/// Fails and leaves the balance untouched when the debit would go below zero. For example,
		/// 3000 minus 3500 returns false, while debiting exactly 3000 stores 0 and returns true.
		/// </summary>
		public static bool debitTechPoints(int value){
				
			int currentTP = PlayerPrefs.GetInt("TotalTechPoints",3000 ); // Default 3000
			currentTP-=value;
			
			if(currentTP<0){
				return false;
			}
			PlayerPrefs.SetInt("TotalTechPoints", currentTP);
			return true;
		}
		
		/// <summary>
		/// Adds to the lifetime total first, with no cap, and then to the spendable balance, which
		/// is capped at 999999999. The method returns true in every case.
		/// </summary>
		public static bool creditTechPoints(int value){
			
			
			addOverallTechPoints(value);
			

			int currentTP = PlayerPrefs.GetInt("TotalTechPoints", 3000 ); //Default 3000
			
			currentTP+=value;
			
			if(currentTP>999999999){
				currentTP=999999999;
			}
			PlayerPrefs.SetInt("TotalTechPoints", currentTP);
			return true;
		}
		
		public static void setLastFreeCreditTime(int timeSec)
		{
			PlayerPrefs.SetInt("LastFreeCreditTime", timeSec);
		}
		public static int getLastFreeCreditTime()
		{
			return PlayerPrefs.GetInt("LastFreeCreditTime", 0);
			
		}
		
		public static int getRemainingLife(){
			return PlayerPrefs.GetInt("PlayerRemainingLife", 500 );
		}	
		
		/// <summary>
		/// Values below 1 are stored as 1, so this setter never stores zero or a negative life.
		/// </summary>
		public static void setRemainingLife(int value){
			
			if(value<1){
				value = 1;
			}
			
			PlayerPrefs.SetInt("PlayerRemainingLife",value);
		}
		
		public static void addRemainingLife(int value){
			
			int currentLife = PlayerPrefs.GetInt("PlayerRemainingLife",500);
			
			int maxLife = getMaxLife();
			if(value>=maxLife){
				value = maxLife;
			}
			
			currentLife+=value;
			
			PlayerPrefs.SetInt("PlayerRemainingLife",currentLife);
		}
			
		public static int getMaxLife(){
			return PlayerPrefs.GetInt("PlayerMaxLife", 500 );
		}
		
		public static void setMaxLife(int value){
			PlayerPrefs.SetInt("PlayerMaxLife", value);
		}
		
		public static void setRegenStartTime(int timeSec){
			PlayerPrefs.SetInt("RegenStartTime", timeSec);
		}
		
		public static int getRegenStartTime(){
			return PlayerPrefs.GetInt("RegenStartTime", 0);
		}
		
		/// <summary>
		/// For example, day 2 at 01:00:05 gives 2*86400 + 3600 + 5 = 176405.
		/// </summary>
		public static int getCurrentTimeSec(){
			// Real seconds within the month, counted as LifeDisplayScript counts them, since the
			// regen stamps saved here are compared there.
			return   (DateTime.Now.Day*24*3600) + (DateTime.Now.Hour * 3600) + (DateTime.Now.Minute*60) + DateTime.Now.Second ;
		}

		/// <summary>
		/// Maps armor indices 0 to 3 to 7, 15, 25 and 12; any other value is returned unchanged.
		/// </summary>
		public static int getTotalArmor(int armor){
			if(armor==0){
					armor = 7;
				}else if(armor==1){
					armor = 15;
				}else if(armor==2){
					armor = 25;
				}else if(armor==3){
					armor = 12;
				}		
			return armor;
		}

		
		public static int getRemainingBattery(){
			return PlayerPrefs.GetInt("PlayerRemainingBattery", 500); 
		}
		
		/// <summary>
		/// As with setRemainingLife, values below 1 are stored as 1.
		/// </summary>
		public static void setRemainingBattery(int value){
			
			if(value<1){
				value = 1;
			}
			
			PlayerPrefs.SetInt("PlayerRemainingBattery",value);
		}
		
		public static int getMaxBattery(){
			return PlayerPrefs.GetInt("PlayerMaxBattery", 500 ); 
		}
		
		public static void setMaxBattery(int value){
			
			int maxBattery = getMaxBattery();
			if(value>=maxBattery){
				value = maxBattery;
			}
			
			PlayerPrefs.SetInt("PlayerMaxBattery", value);
		}
		
		public static void setBattRegenStartTime(int timeSec){
			PlayerPrefs.SetInt("BattRegenStartTime", timeSec);
		}
		
		public static int getBattRegenStartTime(){
			return PlayerPrefs.GetInt("BattRegenStartTime", 0);
		}
		
		
		public static int getTotalBombs(){
			
			return PlayerPrefs.GetInt("TotalBombs", 0 );
		}
		
		public static void setTotalBombs(int value)
		{
			PlayerPrefs.SetInt("TotalBombs", value);
		}
		
		/// <summary>
		/// Read-modify-write on "TotalBombs" with a default of 0; the ammo add methods below work
		/// the same way on their own keys.
		/// </summary>
		public static void addTotalBombs(int value)
		{
			int totalBombs = PlayerPrefs.GetInt("TotalBombs", 0 );
			totalBombs+=value;
			
			PlayerPrefs.SetInt("TotalBombs", totalBombs);
		}
				
		public static int getGUN1_TotalAmmo(){
			return PlayerPrefs.GetInt("GUN1_TotalAmmo",0 );
		}
		
		public static void setGUN1_TotalAmmo(int value){
			PlayerPrefs.SetInt("GUN1_TotalAmmo",value );
		}
		
		public static void addGUN1_TotalAmmo(int value){
			int tmpValue = PlayerPrefs.GetInt("GUN1_TotalAmmo",0 );
			tmpValue+=value;
			PlayerPrefs.SetInt("GUN1_TotalAmmo",tmpValue );
		}
		
		
		public static int getGUN1_Tranq_TotalAmmo(){
			return PlayerPrefs.GetInt("GUN1_Tranq_TotalAmmo",0 );
		}
		
		public static void setGUN1_Tranq_TotalAmmo(int value){
			PlayerPrefs.SetInt("GUN1_Tranq_TotalAmmo",value );
		}
		
		public static void addGUN1_Tranq_TotalAmmo(int value){
			int tmpValue = PlayerPrefs.GetInt("GUN1_Tranq_TotalAmmo",0 );
			tmpValue+=value;
			PlayerPrefs.SetInt("GUN1_Tranq_TotalAmmo",tmpValue );
		}
		
		
		

		
		
	public static int getGUN2_TotalAmmo(){
			return PlayerPrefs.GetInt("GUN2_TotalAmmo",0 );
		}
		
		public static void setGUN2_TotalAmmo(int value){
			PlayerPrefs.SetInt("GUN2_TotalAmmo",value );
		}
		
		public static void addGUN2_TotalAmmo(int value){
			int tmpValue = PlayerPrefs.GetInt("GUN2_TotalAmmo",0 );
			tmpValue+=value;
			PlayerPrefs.SetInt("GUN2_TotalAmmo",tmpValue );
		}
		
		
	public static int getGUN3_TotalAmmo(){
			return PlayerPrefs.GetInt("GUN3_TotalAmmo",0 );
		}
		
		public static void setGUN3_TotalAmmo(int value){
			PlayerPrefs.SetInt("GUN3_TotalAmmo",value );
		}
		
		public static void addGUN3_TotalAmmo(int value){
			int tmpValue = PlayerPrefs.GetInt("GUN3_TotalAmmo",0 );
			tmpValue+=value;
			PlayerPrefs.SetInt("GUN3_TotalAmmo",tmpValue );
		}
		
		
		//---------------
		public static bool getUnlockedGun1Addons(int index){
			// Any nonzero stored value counts as unlocked, and a missing key counts as locked; the
			// other unlock getters in this group follow the same rule.
			int unlocked = PlayerPrefs.GetInt("UnlockedGun1Addons_"+index,0 );
			if(unlocked==0){
				return false;
			}
			return true;
		}
		
		public static void setUnlockedGun1Addons(int index){
			PlayerPrefs.SetInt("UnlockedGun1Addons_"+index,1 );
		}
		
		public static bool getUnlockedGun2Addons(int index){
			int unlocked = PlayerPrefs.GetInt("UnlockedGun2Addons_"+index,0 );
			if(unlocked==0){
				return false;
			}
			return true;
		}
		
		public static void setUnlockedGun2Addons(int index){
			PlayerPrefs.SetInt("UnlockedGun2Addons_"+index,1 );
		}
		
		public static bool getUnlockedGun3Addons(int index){
			int unlocked = PlayerPrefs.GetInt("UnlockedGun3Addons_"+index,0 );
			if(unlocked==0){
				return false;
			}
			return true;
		}
		
		public static void setUnlockedGun3Addons(int index){
			PlayerPrefs.SetInt("UnlockedGun3Addons_"+index,1 );
		}
		
		public static bool getUnlockedBomb(int index){
			int unlocked = PlayerPrefs.GetInt("UnlockedBomb_"+index,0 );
			if(unlocked==0){
				return false;
			}
			return true;
		}
		
		public static void setUnlockedBomb(int index){
			PlayerPrefs.SetInt("UnlockedBomb_"+index,1 );
		}
		
		public static bool getUnlockedArmor(int armorIndex){
			int unlocked = PlayerPrefs.GetInt("UnlockedArmor_"+armorIndex,0 );
			if(unlocked==0){
				return false;
			}
			return true;
		}
		
		public static void setUnlockArmor(int armorIndex){
			PlayerPrefs.SetInt("UnlockedArmor_"+armorIndex,1 );
		}
		
		public static bool getUnlockedSpecialGear(int index){
			int unlocked = PlayerPrefs.GetInt("UnlockedSpecialGear_"+index,0 );
			if(unlocked==0){
				return false;
			}
			return true;
		}
		
		public static void setUnlockedSpecialGear(int index){
			PlayerPrefs.SetInt("UnlockedSpecialGear_"+index,1 );
		}
		

		public static string getCurrentCodeName(){
			string currentCode = 
				"ASSASSIN";
				
				return currentCode;
		}

		
		//------ ACHIEVEMENTS AND FREE VC
		//**** Tranq/MeleeStun/TotalKills***
		
		public static void addNumOfMeleeStuns(int num){
			// Each counter here is read through its getter and rewritten with the increment;
			// GetAllPrefsData exports these same keys as fields 36 to 42.
			int currentVal = getNumOfMeleeStuns();
			currentVal+=num;
			PlayerPrefs.SetInt("NumOfMeleeStuns", currentVal);
		}
		
		public static int getNumOfMeleeStuns(){
			return PlayerPrefs.GetInt("NumOfMeleeStuns", 0);
		}
		
		public static void addNumOfTranqShots(int num){
			int currentVal = getNumOfTranqShots();
			currentVal+=num;
			PlayerPrefs.SetInt("NumOfTranqShots", currentVal);
		}
		
		public static int getNumOfTranqShots(){
			return PlayerPrefs.GetInt("NumOfTranqShots", 0);
		}
		
		
		public static void addNumOfEnemyKills(int num){
			int currentVal = getNumOfEnemyKills();
			currentVal+=num;
			PlayerPrefs.SetInt("NumOfEnemyKills",currentVal);
		}
		
		public static int getNumOfEnemyKills(){
			return PlayerPrefs.GetInt("NumOfEnemyKills", 0);
		}
		
		
		public static void addNumOfZombieKills(int num){
			int currentVal = getNumOfZombieKills();
			currentVal+=num;
			PlayerPrefs.SetInt("NumOfZombieKills", currentVal);
		}
		
		public static int getNumOfZombieKills(){
			return PlayerPrefs.GetInt("NumOfZombieKills", 0);
		}

		public static void addNumOfBombsPlanted(int num){
			int currentVal = getNumOfBombsPlanted();
			currentVal+=num;
			PlayerPrefs.SetInt("NumOfBombsPlanted", currentVal);
		}
		
		public static int getNumOfBombsPlanted(){
			return PlayerPrefs.GetInt("NumOfBombsPlanted", 0);
		}
		
		public static void addNumOfEMPHits(int num){
			int currentVal = getNumOfEMPHits();
			currentVal+=num;
			PlayerPrefs.SetInt("TotalEMPHits", currentVal);
		}
		
		public static int getNumOfEMPHits(){
			return PlayerPrefs.GetInt("TotalEMPHits", 0);
		}
		
		/// <summary>
		/// Always adds exactly one death; it takes no amount.
		/// </summary>
		public static void addNumOfPlayerDeaths()
		{
			int currentVal = getNumOfPlayerDeaths();
			
			currentVal++;
			
			PlayerPrefs.SetInt("NumOfPlayerDeaths", currentVal);
		}
		public static int getNumOfPlayerDeaths()
		{
			return PlayerPrefs.GetInt("NumOfPlayerDeaths", 0);
		}
		
		public static void setAchievementUnlocked(string achivementName){
			
			PlayerPrefs.SetInt("SetAchievementUnlocked_"+achivementName, 1);
		}
		
		public static bool getAchievementUnlocked(string achivementName){
			// Unlocked when the stored value is nonzero. The cloud export saves these flags for
			// each name in GameIds.Achievements.ListAll, in that list's order.
			int unlocked = PlayerPrefs.GetInt("SetAchievementUnlocked_"+achivementName,0 );
			if(unlocked==0){
				return false;
			}
			return true;
		}
		
		public static void setFreeTPAcquired(string name)
		{
			PlayerPrefs.SetInt("FreeTPAcquired_"+ name,1);
		}
		
		/// <summary>
		/// Lets a caller store any value, for example 0 to clear the flag, where the one-argument
		/// version always stores 1.
		/// </summary>
		public static void setFreeTPAcquired(string name, int setting)
		{
			PlayerPrefs.SetInt("FreeTPAcquired_"+ name, setting);
		}
		
		public static bool getFreeTPAcquired(string name)
		{
			int acquired = PlayerPrefs.GetInt("FreeTPAcquired_"+name,0 );
			if(acquired==0){
				return false;
			}
			return true;
		}
		
		//////-----------------------  SAVE PREFERENCES / DATA
		public static byte[] GetAllPrefsData()
		{
			// Field layout, each entry a string: 0 save time, 1 playtime, 2 to 6 settings and
			// one-time flags, 7 mission unlocks, 8 last mission, 9 clear times, 10 to 15 stealth
			// counters and armor, 16 to 29 points, life, battery, bombs and ammo, 30 to 35 unlock
			// lists, 36 to 42 counters, 43 achievements, 44 free points. ParseCloudData reads each
			// index at the same position.
			string[] cloudDataVars =new string[45];
			cloudDataVars[0] = PlayerPrefs.GetString("TimeSaved",zeroDateTime);
			
			cloudDataVars[1] = PlayerPrefs.GetString("TotalPlaytime",zeroPlayTime);
				
				//Settings
				cloudDataVars[2]=PlayerPrefs.GetInt("MusicSet",1).ToString();
				cloudDataVars[3]=PlayerPrefs.GetInt("SoundSet",1).ToString();
			cloudDataVars[4]=PlayerPrefs.GetInt("AdsDisabled_",0).ToString();
			
			//RunOnce
			cloudDataVars[5]=PlayerPrefs.GetInt("playAutoLoginOnce_",0).ToString();
			//Swipe
			cloudDataVars[6]=PlayerPrefs.GetInt("RunSwipeDisplay_",0).ToString();
			
			//Missions
			
			string chapterUnlocks = string.Empty;
			string chapterClearTimes = string.Empty;

			// Each entry pairs a chapter name with its mission key prefix. ParseCloudData holds an
			// identical list, and the two must keep the same entries in the same order.
			string[] chapters = new string[]{ 
				"Training-Training_",
				"Chapter1-Mission_",
				"Chapter2-Mission_",
				"Chapter3-Mission_",
				"Chapter4-Mission_"
			};

			foreach (string chapter in chapters) {
				
				string chapterName =  chapter.Split(new char[] { '-' })[0];
				string missionKeyPrefix = chapter.Split(new char[] { '-' })[1];
				
				string missionUnlocks = string.Empty;
				string missionClearTimes = string.Empty;
				
				// Always exports 20 missions for each chapter, writing 0 for missions that have no
				// keys, so every chapter group has the same length.
				for(int i=1; i<=20; ++i)
				{
					string missionNumString = missionKeyPrefix+i;
					missionUnlocks += PlayerPrefs.GetInt("MissionUnlocked_"+chapterName+missionNumString, 0).ToString()+",";
					// Written with a '.' whatever the device's culture, as the list is split on ','.
					missionClearTimes+= PlayerPrefs.GetFloat("MissionClearTime_"+(chapterName)+(missionNumString), 0).ToString(System.Globalization.CultureInfo.InvariantCulture)+",";
				}
				
				// Missions are separated by ',' and chapters by '-'. With five chapters, field 7
				// becomes five groups of 20 values, for example "1,1,0,...-1,0,...".
				chapterUnlocks += missionUnlocks.TrimEnd(new char[] { ',' }) +"-";
				chapterClearTimes += missionClearTimes.TrimEnd(new char[] { ',' })+"-";
				
			}
			cloudDataVars[7] = chapterUnlocks.TrimEnd(new char[] { '-' });

			// The last-selected mission is stored as chapter and mission joined, and is copied
			// back as it stands.
			cloudDataVars[8]= getLastSelectedMission();
			cloudDataVars[9]= chapterClearTimes.TrimEnd(new char[] { '-' });
			cloudDataVars[10]=PlayerPrefs.GetInt("EnemyAgentSleep", 0).ToString();
			cloudDataVars[11]=PlayerPrefs.GetInt("EnemyAgentKills", 0).ToString();
			cloudDataVars[12]=PlayerPrefs.GetInt("MonsterKills", 0).ToString();
			cloudDataVars[13]=PlayerPrefs.GetInt("ExplosivesBlown", 0).ToString();
			cloudDataVars[14]=PlayerPrefs.GetInt("BaseArmor", 0).ToString();
			string finalItemsString = string.Empty;
			// Covers armor indices 0 to 3. Each item string already uses '-' inside, so the four
			// strings are joined with ','.
			for(int i =0; i<=3; ++i){
				finalItemsString+=PlayerPrefs.GetString("ArmorItems_"+i, defaultArmorItems)+",";
			 
			}
			cloudDataVars[15]= finalItemsString.TrimEnd(new char[] { ',' });
			
			
			
			// Assets data
			
			cloudDataVars[16]=PlayerPrefs.GetInt("OverallTechPoints", 3000).ToString();
			cloudDataVars[17]=PlayerPrefs.GetInt("TotalTechPoints",3000).ToString();
			cloudDataVars[18]=PlayerPrefs.GetInt("LastFreeCreditTime", 0).ToString();
		
			cloudDataVars[19]=PlayerPrefs.GetInt("PlayerRemainingLife", 500).ToString();
			cloudDataVars[20]=PlayerPrefs.GetInt("PlayerMaxLife", 500).ToString();
			cloudDataVars[21]=PlayerPrefs.GetInt("RegenStartTime", 0).ToString();
			
			cloudDataVars[22]=PlayerPrefs.GetInt("PlayerRemainingBattery", 500).ToString();
			cloudDataVars[23]=PlayerPrefs.GetInt("PlayerMaxBattery",500).ToString();
			cloudDataVars[24]=PlayerPrefs.GetInt("BattRegenStartTime", 0).ToString();
			
			cloudDataVars[25]=PlayerPrefs.GetInt("TotalBombs",0).ToString();
			
			// These reads give no default, so missing keys are exported as 0.
			cloudDataVars[26]=PlayerPrefs.GetInt("GUN1_TotalAmmo").ToString();
			cloudDataVars[27]=PlayerPrefs.GetInt("GUN1_Tranq_TotalAmmo").ToString();
			cloudDataVars[28]=PlayerPrefs.GetInt("GUN2_TotalAmmo").ToString();
			cloudDataVars[29]=PlayerPrefs.GetInt("GUN3_TotalAmmo").ToString();
			
			
			string unlockAddonsGun1 = string.Empty;
			string unlockAddonsGun2 = string.Empty;
			string unlockAddonsGun3 = string.Empty;
			// Addon flags 1 to 7 for each gun, each list joined with ','.
			for(int i=1; i<=7; i++){
				unlockAddonsGun1+=PlayerPrefs.GetInt("UnlockedGun1Addons_"+i,0 ).ToString()+",";
				unlockAddonsGun2+=PlayerPrefs.GetInt("UnlockedGun2Addons_"+i,0).ToString()+",";
				unlockAddonsGun3+=PlayerPrefs.GetInt("UnlockedGun3Addons_"+i,0).ToString()+",";
			}

			cloudDataVars[30]=unlockAddonsGun1.TrimEnd(new char[] { ',' });
			cloudDataVars[31]=unlockAddonsGun2.TrimEnd(new char[] { ',' });
			cloudDataVars[32]=unlockAddonsGun3.TrimEnd(new char[] { ',' });
			
			string unlockBomb = string.Empty;
			string unlockArmor = string.Empty;
			string unlockSpecialGear = string.Empty;
			
			// Only indices 1 to 3 are exported here, so any flag stored at index 0 for bombs,
			// armor or special gear is not carried over.
			for(int i=1; i<=3; i++){
				unlockBomb+=PlayerPrefs.GetInt("UnlockedBomb_"+i,0).ToString()+",";
				unlockArmor+=PlayerPrefs.GetInt("UnlockedArmor_"+i,0).ToString()+",";
				unlockSpecialGear+=PlayerPrefs.GetInt("UnlockedSpecialGear_"+i,0).ToString()+",";
	
			}
			
			cloudDataVars[33]=unlockBomb.TrimEnd(new char[] { ',' });
			cloudDataVars[34]=unlockArmor.TrimEnd(new char[] { ',' });
			cloudDataVars[35]=unlockSpecialGear.TrimEnd(new char[] { ',' });
			
			
			// Free VC Data
			cloudDataVars[36]=PlayerPrefs.GetInt("NumOfMeleeStuns", 0).ToString();
			cloudDataVars[37]=PlayerPrefs.GetInt("NumOfTranqShots",0).ToString();
			cloudDataVars[38]=PlayerPrefs.GetInt("NumOfEnemyKills", 0).ToString();
			cloudDataVars[39]=PlayerPrefs.GetInt("NumOfZombieKills",0).ToString();
			cloudDataVars[40]=PlayerPrefs.GetInt("NumOfBombsPlanted",0).ToString();
			cloudDataVars[41]=PlayerPrefs.GetInt("TotalEMPHits", 0).ToString();
			cloudDataVars[42]=PlayerPrefs.GetInt("NumOfPlayerDeaths",0).ToString();
			
			string achievementUnlock = string.Empty;
			
			// Writes one value per achievement in the list's order; positions in field 43 have
			// meaning only against that same order.
			foreach (string achievement in  GameIds.Achievements.ListAll ) {
				achievementUnlock +=PlayerPrefs.GetInt("SetAchievementUnlocked_"+achievement,0 ).ToString()+",";
			}
			
			cloudDataVars[43]=achievementUnlock.TrimEnd(new char[] { ',' });
			
			string acquired = string.Empty;
			
			// These three names must match the list in ParseCloudData in both content and order.
			string[] freeAwardedKeys = new string[]{"FacebookLike", "NewGameRating", "TwitterFollow"};
			foreach (string key in freeAwardedKeys) {
				acquired+=PlayerPrefs.GetInt("FreeTPAcquired_"+key,0 ).ToString()+",";
			}
			cloudDataVars[44]=acquired.TrimEnd(new char[] { ',' });
			
			
			return getByteArray(cloudDataVars, ';');
		}
		

		// Load Game
		public static void ParseCloudData(byte[] byteData){
			
			// Expects exactly the layout GetAllPrefsData writes. A missing field raises an index
			// error, and a non-numeric value makes int.Parse throw partway through, after some
			// keys have already been overwritten.
			string[] cloudData = getStringArray(byteData, ';');
			
			PlayerPrefs.SetString("TimeSaved",cloudData[0]);
			
			PlayerPrefs.SetString("TotalPlaytime",cloudData[1]);

			PlayerPrefs.SetInt("MusicSet", int.Parse(cloudData[2]));
			PlayerPrefs.SetInt("SoundSet", int.Parse(cloudData[3]));
			
			PlayerPrefs.SetInt("AdsDisabled_",int.Parse(cloudData[4]));
			
			PlayerPrefs.SetInt("playAutoLoginOnce_", int.Parse(cloudData[5]));
			
			PlayerPrefs.SetInt("RunSwipeDisplay_", int.Parse(cloudData[6]));
			
			// Fields 7 and 9 hold one '-'-separated group per chapter, in the order of the
			// chapters list below.
			string[] chapterUnlocks = cloudData[7].Split(new char[] { '-' });
			string[] chapterClearTimes = cloudData[9].Split(new char[] { '-' });

			
			string[] chapters = new string[]{ 
				"Training-Training_",
				"Chapter1-Mission_",
				"Chapter2-Mission_",
				"Chapter3-Mission_",
				"Chapter4-Mission_"
			};
			int j =0;
			foreach (var chapter in chapters) {
				
				
				string chapterName =  chapter.Split(new char[] { '-' })[0];
				string missionKeyPrefix = chapter.Split(new char[] { '-' })[1];
				
				string[] missionUnlocks = chapterUnlocks[j].Split(new char[] { ',' });
				string[] missionClearTimes =chapterClearTimes[j].Split(new char[] { ',' });
			
				// A chapter whose unlock list has fewer than 18 entries is skipped, and its stored
				// mission values are left as they are.
				if(missionUnlocks.Length >= 18){
					for(int i=1; i<=20; ++i){
					string missionNumString = missionKeyPrefix+i;
					
					PlayerPrefs.SetInt( "MissionUnlocked_"+(chapterName)+missionNumString, int.Parse(missionUnlocks[i-1]));
					// A clear time is read with a '.' as written, so a record round-trips between
					// devices whatever their culture.
					PlayerPrefs.SetFloat("MissionClearTime_"+(chapterName)+(missionNumString), float.Parse(missionClearTimes[i-1], System.Globalization.CultureInfo.InvariantCulture));
					}
				}
				j++;
				
			}
			
			PlayerPrefs.SetString("LastSelectedMission", cloudData[8]);
	
			PlayerPrefs.SetInt("EnemyAgentSleep", int.Parse(cloudData[10]));
			PlayerPrefs.SetInt("EnemyAgentKills", int.Parse(cloudData[11]));
			PlayerPrefs.SetInt("MonsterKills", int.Parse(cloudData[12]));
			PlayerPrefs.SetInt("ExplosivesBlown", int.Parse(cloudData[13]));
			PlayerPrefs.SetInt("BaseArmor", int.Parse(cloudData[14]));	
			// Field 15 holds four '-'-formatted loadout strings separated by ','; each one is
			// stored back under its armor index.
			string[] armorItems = cloudData[15].Split(new char[] { ',' });
			
			for(int i=0; i<=3; ++i){
				PlayerPrefs.SetString("ArmorItems_"+i, armorItems[i]);
			}
			
			PlayerPrefs.SetInt("OverallTechPoints", int.Parse(cloudData[16]));
			PlayerPrefs.SetInt("TotalTechPoints", int.Parse(cloudData[17]));
		    PlayerPrefs.SetInt("LastFreeCreditTime", int.Parse(cloudData[18]));
		    
		    PlayerPrefs.SetInt("PlayerRemainingLife", int.Parse(cloudData[19]));
		    PlayerPrefs.SetInt("PlayerMaxLife", int.Parse(cloudData[20]));	
		    PlayerPrefs.SetInt("RegenStartTime", int.Parse(cloudData[21]));
		    
		    PlayerPrefs.SetInt("PlayerRemainingBattery", int.Parse(cloudData[22]));
		    PlayerPrefs.SetInt("PlayerMaxBattery", int.Parse(cloudData[23]));
		    PlayerPrefs.SetInt("BattRegenStartTime", int.Parse(cloudData[24]));
		    
		    PlayerPrefs.SetInt("TotalBombs", int.Parse(cloudData[25]));	
		    
		    PlayerPrefs.SetInt("GUN1_TotalAmmo", int.Parse(cloudData[26]));
		    PlayerPrefs.SetInt("GUN1_Tranq_TotalAmmo", int.Parse(cloudData[27]));
		    PlayerPrefs.SetInt("GUN2_TotalAmmo", int.Parse(cloudData[28]));
		    PlayerPrefs.SetInt("GUN3_TotalAmmo", int.Parse(cloudData[29]));
			
			// Each addon list must hold at least seven values, one per index from 1 to 7.
			string[] unlockAddonsGun1 = cloudData[30].Split(new char[] { ',' });
			
			
			string[] unlockAddonsGun2 = cloudData[31].Split(new char[] { ',' });
			string[] unlockAddonsGun3 = cloudData[32].Split(new char[] { ',' });
			for(int i=1; i<=7; i++){
				PlayerPrefs.SetInt("UnlockedGun1Addons_"+i, int.Parse(unlockAddonsGun1[i-1] ));
				PlayerPrefs.SetInt("UnlockedGun2Addons_"+i,int.Parse(unlockAddonsGun2[i-1]) );
				PlayerPrefs.SetInt("UnlockedGun3Addons_"+i,int.Parse(unlockAddonsGun3[i-1]) );
			}
			
			string[] unlockBomb = cloudData[33].Split(new char[] { ',' });
			string[] unlockArmor = cloudData[34].Split(new char[] { ',' });
			string[] unlockSpecialGear = cloudData[35].Split(new char[] { ',' });
			
			for(int i=1; i<=3; i++){
				PlayerPrefs.SetInt("UnlockedBomb_"+i,int.Parse(unlockBomb[i-1]) );
				PlayerPrefs.SetInt("UnlockedArmor_"+i,int.Parse( unlockArmor[i-1]));
				PlayerPrefs.SetInt("UnlockedSpecialGear_"+i,int.Parse(unlockSpecialGear[i-1]) );
			}
			
			PlayerPrefs.SetInt("NumOfMeleeStuns", int.Parse(cloudData[36]));
			PlayerPrefs.SetInt("NumOfTranqShots", int.Parse(cloudData[37]));
			PlayerPrefs.SetInt("NumOfEnemyKills", int.Parse(cloudData[38]));
			PlayerPrefs.SetInt("NumOfZombieKills", int.Parse(cloudData[39]));
			PlayerPrefs.SetInt("NumOfBombsPlanted", int.Parse(cloudData[40]));
			PlayerPrefs.SetInt("TotalEMPHits", int.Parse(cloudData[41]));
			PlayerPrefs.SetInt("NumOfPlayerDeaths", int.Parse(cloudData[42]));
			
			string[] achievementUnlock = cloudData[43].Split(new char[] {','} );
			int k = 0;
			// The achievement list must have the same entries, in the same order, as when the data
			// was exported, or values land on the wrong names.
			foreach (var achievement in GameIds.Achievements.ListAll) {
				PlayerPrefs.SetInt("SetAchievementUnlocked_"+achievement, int.Parse(achievementUnlock[k]));
				k++;	
			}
			
			string[] freePointsAcquired = cloudData[44].Split(new char[] {','} );
			string[] freeAwardedKeys = new string[]{"FacebookLike", "NewGameRating", "TwitterFollow"};
			k=0;
			foreach (var key in freeAwardedKeys) {
				PlayerPrefs.SetInt("FreeTPAcquired_"+key, int.Parse(freePointsAcquired[k]));
				k++;
			}
			// Values are written straight to PlayerPrefs; static fields such as isMusicOn or
			// selectedArmorIndex keep their old values until their getters run again.
			PlayerPrefs.Save();

		}
		

		/// <summary>
		/// Appends the separator after each item and then trims it from the end. TrimEnd removes
		/// every trailing separator, so trailing empty items are dropped as well.
		/// </summary>
		public static byte[] getByteArray(string[] stringList, char separator){
			string finalString = string.Empty;
		
			foreach (var item in stringList) {
				finalString += item+separator;
			}
			
			finalString = finalString.TrimEnd(new char[] { separator });
			 
			
			return Encoding.UTF8.GetBytes(finalString);
		}
		
		/// <summary>
		/// Decodes the bytes as UTF-8 and splits them on the separator, reversing getByteArray.
		/// Empty items between separators are kept as empty strings.
		/// </summary>
		public static string[] getStringArray(byte[] bArray, char separator){
		
			string convertedString = Encoding.UTF8.GetString(bArray);	
			return convertedString.Split( new char[] {separator});
		}
}
