using UnityEngine;

/// <summary>
/// Holds the alarm display object assigned in the Inspector.
/// </summary>
public class GlobalAlarmScript : MonoBehaviour
{
	public GameObject alarmScreenDisplay;
	public GlobalAlarmScript ()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
