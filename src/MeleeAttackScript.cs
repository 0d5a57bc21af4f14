using UnityEngine;

/// <summary>
/// Handles trigger hits from a melee hand collider. The clone's name decides which damage rules
/// apply.
/// </summary>
public class MeleeAttackScript : MonoBehaviour {

	
	
	public ParticleSystem hitEffect;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider collision) 
	{

		if (collision.gameObject.tag.Equals ("Head") || collision.gameObject.tag.Equals ("Body") ||
		    collision.gameObject.tag.Equals ("DObjects") || collision.gameObject.tag.Equals ("Player")) {
			
			// The player's own collider is tagged "Player" but must never take its own melee
			// damage, so it is filtered out by name.
			if(!collision.name.Equals("MainPlayer"))
			{
				//get angle of enemy to check if player attack it from behind. only attack from behind to limit gameplay difficulty
				Vector3 targetDir = GameDataScript.mainPlayer.transform.position - collision.transform.position;
				Vector3 forwardPlayer =  GameDataScript.mainPlayer.transform.forward;
				float angle = Vector3.Angle(targetDir, forwardPlayer);

				if(angle >= 130f)
				{
					// The effect, the sound and the damage all happen only when the angle test
					// passes, so a swing that misses the angle does nothing.
					Instantiate(hitEffect, transform.position, Quaternion.identity);
					GameDataScript.mainPlayer.GetComponent<PlayerSFXScript>().PlayMeleeHit(0f);
					
					SendCollMessage(collision);
				}
			}

		}

	}

	void OnTriggerExit(Collider collision)
	{
		if (!collision.gameObject.tag.Equals ("Head") && !collision.gameObject.tag.Equals ("Body") 
		    && collision.gameObject.tag.Equals ("DObjects")) {

		}
	}

	void SendCollMessage(Collider collision ){
		
		// Left hand: a fixed 50 damage, or 150 when the player is on layer 13. It sends
		// "MeleeHitStrong", never a sleep hit.
		if (name.Equals ("MeleeLhand(Clone)")) {
			float meleeDamage = 50f;
			if (GameDataScript.mainPlayer.layer == 13) {
				meleeDamage += 100f;
			}
			
			if (collision.tag.Equals ("DObjects")) {
				//for destructible objects like wooden crates
				collision.gameObject.SendMessage ("MeleeHitStrong", meleeDamage);
				// Only objects with a rigidbody get knocked back. The push is along the player's
				// facing with a force of 300.
				if(collision.rigidbody != null)
				{
					collision.rigidbody.AddForce(GameDataScript.mainPlayer.transform.forward * 300.0f);
				}
			} else {
				//for enemies an robots
				collision.gameObject.transform.root.SendMessage("MeleeHitStrong", meleeDamage);
			}
		}
		
		// Right hand: the base damage comes from the selected gun index. Index 1 gives 30, 2 gives
		// 40, 3 gives 60, and any other index gives 25. For example, index 2 on layer 13 gives
		// 140.
		if (name.Equals ("MeleeRhand(Clone)")) {
			GunSelectionScript gunSel = GameDataScript.mainPlayer.GetComponent<GunSelectionScript>();
			float meleeDamage = 25f;
			if(gunSel.selectedGunIndex == 1)
			{
				meleeDamage = 30f;
			}else if(gunSel.selectedGunIndex == 2)
			{
				meleeDamage = 40f;
			}else if(gunSel.selectedGunIndex == 3)
			{
				meleeDamage = 60f;
			}
			
			if (GameDataScript.mainPlayer.layer == 13) {
				meleeDamage += 100f;
			}
			
			
			if (collision.tag.Equals ("DObjects")) {
				//for destructible jobjects like crates and such
				collision.gameObject.SendMessage ("MeleeHit", meleeDamage);
				// Hitting an object leaves a sound marker at the player's position.
				GameDataScript.mainPlayer.GetComponent<SoundSensingFlagsScript>().placetagObjectHit(GameDataScript.mainPlayer.transform.position);
				
			} else {
				//find angle to see if it is from behind the enemy, do sleep hit, otherwise regular kill if detected
				Vector3 targetDir = GameDataScript.mainPlayer.transform.position -  collision.transform.position;
				// Unlike the earlier test, this uses the target's forward vector. An angle of 120
				// degrees or more means the player is behind the target.
				Vector3 forwardPlayer =  collision.transform.forward;
				float angle = Vector3.Angle(targetDir, forwardPlayer);


				// Any target whose object name contains "Robot" is never put to sleep. It always
				// takes a normal "MeleeHit".
				bool isRobot = collision.gameObject.name.Contains("Robot");


				if(angle >= 120f && !isRobot)
				{
					//sleep hit
					collision.gameObject.transform.root.SendMessage("SleepHit", meleeDamage);
					// Only sleep hits are counted here. This static counter is reset in
					// MissionMonitor.Start and is added to saved stats at mission end.
					MissionMonitor.playerMeleeSleepHits ++;
				}else
				{
					collision.gameObject.transform.root.SendMessage("MeleeHit", meleeDamage);
				}
				
			}

			
		}
	}
	
}
