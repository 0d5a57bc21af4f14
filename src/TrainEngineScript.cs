/*
 * Moves a four-car train along paths by advancing the engine's and the three back cars' PathDriver
 * locations by the same amount, so the cars keep their spacing. FixedUpdate holds the state
 * machine: a start countdown that sets isStart, an optional station stop and restart that eases
 * speed and switches the looping audio, and a derailment. The derailment is latched when a short
 * forward ray from trackLookPoint meets something not tagged DObjects. Update moves the cars only
 * while isStart and isRunning hold, and it zeroes speed at stopLocation.
 */
using UnityEngine;
using WhiteCat;
[RequireComponent(typeof(PathDriver))]
public class TrainEngineScript : MonoBehaviour {

	public PathDriver engineDriver;
	public PathDriver backTrainDriver1;
	public PathDriver backTrainDriver2;
	public PathDriver backTrainDriver3;
	public Transform trackLookPoint;
	public AudioClip hornSound;
	public AudioClip crashSound;
	public Transform soundTagCrash;
	public float startTimer;
	public float stationStopLocation;
	public float stopLocation;
	public float speed = -10f;
	public bool isRunning = true;
	public int stationStopDelay = 5000;
	public float hornLocation = 190f;

	private bool isCollisionExit;
	private bool readyForDerailment;
	public bool isStart;
	public bool isDerailed;
	private int derailmentSlowdownCount = 15;
	private float savedSpeed;
	private int hornCheckLocation;



	void Start () {
		// startTimer is given in seconds but decremented once per FixedUpdate, so at the default
		// 0.02 s step a value of 3 becomes 150 ticks.
		startTimer = startTimer * 50f;
		// Cruise speed that the station restart eases back toward.
		savedSpeed = speed;
	}
	

	void Update () {
		if(!isStart) {
			return;
		}

		float previousLocation = engineDriver.location;
		if(isRunning) {
			engineDriver.location += ( speed * Time.deltaTime);
			backTrainDriver1.location += ( speed * Time.deltaTime);
			backTrainDriver2.location += ( speed * Time.deltaTime);
			backTrainDriver3.location += ( speed * Time.deltaTime);
		}

		int currentLocation = (int)engineDriver.location;
		// The location is truncated to an int before comparing; the horn fires on the frame the
		// train enters that whole unit.
		if(currentLocation == hornLocation && currentLocation != hornCheckLocation) {
			audio.PlayOneShot(hornSound);
		}
		// Remembering the last whole unit stops the horn from repeating. With hornLocation 190, a
		// location of 190.7 fires once, and 190.2 on the next frame is skipped.
		hornCheckLocation = currentLocation;

		// The train stops on the frame it reaches or passes stopLocation.
		if(engineDriver.location == stopLocation || (previousLocation - stopLocation) * (engineDriver.location - stopLocation) < 0f) {
			// A sign change between the two offsets means stopLocation lay between the last and
			// current positions. For example, moving from 101 to 99 with a stop at 100 gives 1 ×
			// -1 < 0.
			audio.Stop();
			backTrainDriver1.audio.Stop();
			backTrainDriver2.audio.Stop();
			backTrainDriver3.audio.Stop();
			speed = 0;
		}

	}

	void FixedUpdate() {
	
		// Station logic is skipped once a derailment is pending.
		if(stationStopLocation > 0f && !readyForDerailment) {
			// Slows down by easing toward zero once the station is reached in the direction of
			// travel; because Lerp never quite reaches 0, the stop is detected at the 0.5
			// threshold below.
			if((engineDriver.location - stationStopLocation) * speed >= 0f && isRunning && stationStopDelay > 0) {
				// Inside FixedUpdate, deltaTime is the fixed step, so at 0.02 s each tick keeps
				// 99.5% of speed. At that rate, -10 falls to 0.5 in about 600 ticks, roughly 12 s.
				speed = Mathf.Lerp(speed, 0f, Time.deltaTime / 4f);
			}
			
			// After the delay runs out, speed eases back until it is within 0.5 of savedSpeed,
			// which is enough to trip the restart branch below.
			if(stationStopDelay == 0 && Mathf.Abs(speed) < (Mathf.Abs(savedSpeed) - 0.5f)) {
				speed = Mathf.Lerp(speed, savedSpeed, Time.deltaTime / 4f);
			}
			
			// The audio.isPlaying and isRunning checks make the stop branch and the go branch each
			// run once per transition.
			if(Mathf.Abs(speed) <= 0.5f && audio.isPlaying && isRunning) {
				audio.Stop();
				backTrainDriver1.audio.Stop();
				backTrainDriver2.audio.Stop();
				backTrainDriver3.audio.Stop();
				audio.PlayOneShot(hornSound);
				isRunning = false;
				Debug.Log("Station Stop");
			}
			else if(Mathf.Abs(speed) >= 0.5f && !audio.isPlaying && !isRunning) {
				isRunning = true;
				audio.Play();
				backTrainDriver1.audio.Play();
				backTrainDriver2.audio.Play();
				backTrainDriver3.audio.Play();
				audio.PlayOneShot(hornSound);
				Debug.Log("Station Go");
			}
			
			if(stationStopLocation > 0f && !isRunning && stationStopDelay > 0){
				// Counts stationary ticks; 5000 ticks is 100 s at a 0.02 s step, and at zero the
				// train can restart.
				stationStopDelay--;
			}
			
		}

		if(derailmentSlowdownCount == 0) {

			// The impulse is applied once, because clearing isRunning here makes this check fail
			// on later ticks.
			if(isRunning && audio.isPlaying) {

				float forceColliding = 9000f;
				float upwardForce = 2000f;
				
				// Pushes each car along its own forward axis plus a fixed upward force.
				rigidbody.AddForce( transform.forward * forceColliding  + new Vector3(0f, upwardForce, 0f));
				
				backTrainDriver1.rigidbody.AddForce( backTrainDriver1.transform.forward * forceColliding + new Vector3(0f, upwardForce, 0f));
				backTrainDriver2.rigidbody.AddForce( backTrainDriver2.transform.forward * forceColliding + new Vector3(0f, upwardForce, 0f));
				backTrainDriver3.rigidbody.AddForce( backTrainDriver3.transform.forward * forceColliding + new Vector3(0f, upwardForce, 0f));
				
				audio.Stop();
				backTrainDriver1.audio.Stop();
				backTrainDriver2.audio.Stop();
				backTrainDriver3.audio.Stop();
				audio.PlayOneShot(crashSound);
				backTrainDriver1.audio.PlayOneShot(crashSound);
				backTrainDriver2.audio.PlayOneShot(crashSound);
				backTrainDriver3.audio.PlayOneShot(crashSound);
				Instantiate(soundTagCrash, transform.position, Quaternion.identity);
				isRunning = false;
				isDerailed = true;

				Debug.Log("Train Derrailement");
			}
			
		}

		// readyForDerailment latches, so later track checks are skipped.
		if(!readyForDerailment && !checkTrack(trackLookPoint)) {
			readyForDerailment = true;
		}

		if(derailmentSlowdownCount != 0 && readyForDerailment) {
			derailmentSlowdownCount--;
			// Over the 15 ticks, speed rises by 0.75, so -10 becomes -9.25. The crash runs on the
			// tick after the count reaches zero, because the zero check comes first.
			speed += 0.05f;
		}

		if(startTimer <= 0) {
			// isStart lets Update begin moving the cars, and it is set together with the looping
			// audio only once.
			if(!isStart) {
				audio.Play();
				backTrainDriver1.audio.Play();
				backTrainDriver2.audio.Play();
				backTrainDriver3.audio.Play();
				isStart = true;
			}
		}
		else {
			startTimer--;
		}
	}

	/// <summary>
	/// Returns false only when a ray within 5 units hits something not tagged DObjects; a miss
	/// counts as track present.
	/// </summary>
	private bool checkTrack(Transform origin) {
		Ray detectionRay = new Ray( origin.position, origin.forward);
		RaycastHit hit;
		
		if(Physics.Raycast(detectionRay, out hit, 5f)) { 
			string hitName = hit.transform.gameObject.tag;
			Debug.DrawLine(origin.position, hit.point, Color.green, 200.0f);

			if(hitName.Equals( "DObjects" )) { //rail
				return true;
			}
			else {
				Debug.Log("Track Others " + hitName);
			}

			return false;
		}


		return true;
	}





}
