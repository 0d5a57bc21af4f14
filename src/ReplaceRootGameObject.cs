/*
 * Stores a replacement prefab and the name of the object it targets.
 */
using UnityEngine;

[AddComponentMenu("Scripts")]
public class ReplaceRootGameObject : MonoBehaviour {
	
	public GameObject prefabReplacement;
	public string objectToBeReplaced="MainPlayer";
	
}
