/*
 * Holds static panel and description text for a placeholder entry, plus two bomb references set in
 * the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComingSoon_1 : MonoBehaviour {
	public static string panelString = "COMING SOON";
	public static string descriptionStringMain = "New Missions - War Technology\n\n" +
		"     Up coming new missions \n\n";
	
	public static string descriptionString = 
		descriptionStringMain +
			"Difficulty: * * * * \n";
		
	string missionString = "ComingSoon_1";
	
	public C4EBombScript bomb1;
	public C4EBombScript bomb2;
}
