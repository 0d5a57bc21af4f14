using UnityEngine;
using System.Collections;

/// <summary>
/// Places this character's sound flag, a "SoundFlag"-tagged object, where a sound was made, and
/// tells every listener within the sound's reach (SoundSenseMsg: 1 minor, 2 major). The flag is
/// parked back at the origin after flagTime, where agents treat it as silent.
/// </summary>
public class SoundSensingFlagsScript : MonoBehaviour {

	public float flagTime = 3f;

	private GameObject soundFlag;
	private int flagCount;

	public void placetagHGun1(Vector3 worldPos){
		placeFlag(worldPos, 15f, 2);
	}

	public void placetagHGun2(Vector3 worldPos){
		placeFlag(worldPos, 25f, 2);
	}

	public void placetagShotGun(Vector3 worldPos){
		placeFlag(worldPos, 30f, 2);
	}

	public void placetagFootstep(Vector3 worldPos){
		placeFlag(worldPos, 4f, 1);
	}

	public void placetagObjectHit(Vector3 worldPos){
		placeFlag(worldPos, 8f, 1);
	}

	public void placetagSleeping(Vector3 worldPos){
		placeFlag(worldPos, 6f, 1);
	}

	private void placeFlag(Vector3 worldPos, float reach, int allertLevel){
		if(soundFlag == null){
			soundFlag = new GameObject("SoundFlag");
			soundFlag.tag = "SoundFlag";
		}
		soundFlag.transform.position = worldPos;
		flagCount++;
		StartCoroutine(ParkFlag(flagCount, flagTime));

		// Every other character within reach hears it.
		foreach(string listenerTag in new string[]{ "Body", "Player" }){
			foreach(GameObject listener in GameObject.FindGameObjectsWithTag(listenerTag)){
				if(listener.transform.root != transform.root && listener.transform.parent == null
				   && Vector3.Distance(listener.transform.position, worldPos) <= reach){
					listener.SendMessage("SoundSenseMsg", allertLevel, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	// Only the latest sound parks the flag, so a new sound keeps it in place.
	IEnumerator ParkFlag(int count, float delay){
		yield return new WaitForSeconds(delay);
		if(count == flagCount && soundFlag != null){
			soundFlag.transform.position = Vector3.zero;
		}
	}
}
