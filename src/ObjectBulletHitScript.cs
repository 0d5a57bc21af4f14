using UnityEngine;

public class ObjectBulletHitScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Accepts bullet hits and does nothing with them.
	/// </summary>
	public void BulletHit(int damage){
		
	}
}
