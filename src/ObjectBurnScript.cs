/*
 * Spawns the burning effect once, yOffset above the object, on the first break hit; later hits and
 * the damage value are ignored.
 */
using UnityEngine;

public class ObjectBurnScript : MonoBehaviour {
	
	public float 			yOffset;
	public GameObject		burningEffectPrefab;
	
	private bool			onlyOnce = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ObjectBreakHit(float damage){
		if(onlyOnce){
			return;
		}
		
		Vector3 effectPos	= new Vector3(transform.position.x,transform.position.y + yOffset,transform.position.z);
		Instantiate(burningEffectPrefab,effectPos,Quaternion.identity);
		onlyOnce			= true;
	}
}
