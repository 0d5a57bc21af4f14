/*
 * Holds a target object name and per-axis minimum and maximum scale vectors, with no behaviour.
 */
using UnityEngine;

[AddComponentMenu("Scripts")]
public class RandomizeObjScale : MonoBehaviour {
	
	public string objectToBeRescaled="Pine_dObject";
	public Vector3 MinScale=new Vector3(10.0f,10.0f,16.0f);
	public Vector3 MaxScale=new Vector3(15.0f,15.0f,25.0f);
	
}
