using UnityEngine;
 
[AddComponentMenu("Scripts")]
public class ChangeObjectPrefab : MonoBehaviour
{
	/// <summary>
	/// Name of the GameObject user wants to replaced
	/// </summary>
    public string objectToBeReplaced = "Crate5";
	
	/// <summary>
	/// The object to replaced the specified object
	/// </summary>
    public GameObject prefabReplacement;
}
