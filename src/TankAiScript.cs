using UnityEngine;

public class TankAiScript : MonoBehaviour {
	
	//tank parameters
	public float tankSpeed=3f;
	public float tankAcceleration = 2f;
	public float tankCannonRange= 9f;
	public float tankMachineGunRange= 6f;
	public int aimingPanSpeed=4;
	float targetDistance;
	bool isSoundDetected;
	int soundAllertLevel;
	
	//visibility parameters
	public float visibilityDistance=10;
	
	//debug parameters
	public bool showDebugTargetTrail=true;
	
	//tank track parameters
	public GameObject leftTrack;
	public GameObject rightTrack;
	
	//turret parameters
	public GameObject turretHead;
	public Transform lookPoint;
	
	//private tower parameters
	private float tankLerpSpeed;
	
	public bool isRunning;
	
	private LineRenderer targetTrail;
	
	private Animator leftTrackanimator;
	private Animator rightTrackanimator;

	// Use this for initialization
	void Start () {
		//initial setup of tank class child objects
		leftTrack.renderer.material.mainTextureScale = new Vector2(2, 1);
		
		leftTrackanimator = leftTrack.GetComponent<Animator>();
		rightTrackanimator = rightTrack.GetComponent<Animator>();
		
		if(showDebugTargetTrail){
			targetTrail = lookPoint.gameObject.AddComponent<LineRenderer >();
			targetTrail.SetPosition(0,lookPoint.position);
			targetTrail.SetPosition(1, lookPoint.position);
			targetTrail.SetWidth(0.01f, 0.01f);	
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isRunning){
			// The lerp factor is frame time over 20, times acceleration: at 60 fps with
			// acceleration 2 each frame closes about 0.17% of the gap, so top speed is approached
			// and never quite reached.
			tankLerpSpeed= Mathf.Lerp(tankLerpSpeed, tankSpeed, (Time.deltaTime/20)*tankAcceleration); // acceleration
		}else{
			// Stopping drops speed to zero at once; only speeding up is smoothed.
			tankLerpSpeed=0;
		}
		
		// animation parameters
		
		leftTrackanimator.SetFloat("speed", tankLerpSpeed);
		rightTrackanimator.SetFloat("speed", tankLerpSpeed);
		
		// Playback rate is the current speed as a fraction of top speed, so the tracks sit still
		// when stopped and run at normal rate at full speed. A tankSpeed of 0 makes this divide by
		// zero.
		leftTrackanimator.speed=(tankLerpSpeed/tankSpeed);
		rightTrackanimator.speed=(tankLerpSpeed/tankSpeed);
		

	
	}
	
	void FixedUpdate(){
		
	}
	
	//find the closest player
	GameObject FindClosestTarget() {
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag("Player");
		GameObject closest = null;
		float distance = Mathf.Infinity;
		foreach (GameObject go in gos) {
			float curDistance = Vector3.Distance(go.transform.position, transform.position);
			LifeScript lifeScript=go.GetComponent<LifeScript>();
			// Any stealthed player within 15 units is revealed, even a dead one and even when
			// another player turns out closer.
			if(lifeScript.isStealth && curDistance<=15){ //baseline to reveal targets
				lifeScript.isStealth=false;
			}
			// Dead players still get revealed above but are never picked as the target.
			if (curDistance < distance && !lifeScript.isDead) {
				closest = go;
				distance = curDistance;
			}
		}
		return closest;
	}
	
	//find the closest visible player
	GameObject FindClosestVisibleTarget() {
		
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag("Player");
		GameObject closest = null;
		float distance = Mathf.Infinity;
		foreach (GameObject go in gos) {
			float curDistance = Vector3.Distance(go.transform.position, transform.position);
			LifeScript lifeScript=go.GetComponent<LifeScript>();
			
			//checks is not dead and is on sight, is not a dummy, and is closer
			if (!lifeScript.isDead && isTargetOnSight(go.transform) && !go.name.Equals("DummyPlayer") && curDistance < distance) {
				closest = go;
				distance = curDistance;
			}
		}
		return closest;
	}
	
	bool isTargetOnSight(Transform target){
		
		// Aims one unit above the target's pivot, so the ray points at the body rather than the
		// feet.
		lookPoint.LookAt(new Vector3(target.transform.position.x, target.transform.position.y+1, target.transform.position.z));
		if(showDebugTargetTrail){
			targetTrail.SetPosition(0,lookPoint.transform.position);
			targetTrail.SetPosition(1,new Vector3(target.transform.position.x, target.transform.position.y+1, target.transform.position.z));
			
		}
		
		
		float tankSightLength=40;
		Ray ray = new Ray(lookPoint.position,lookPoint.forward); 
		RaycastHit hit;
		// Only the first collider within 40 units counts; anything in between blocks sight.
		if (Physics.Raycast (ray,out hit,tankSightLength)){ 
			// Compares the tag of the hit's root object, so a hit on any child collider of a
			// player still counts.
			var hitRoot = hit.transform.root; 
			var hitRootTag = hitRoot.gameObject.tag;
			if(hitRootTag.Equals("Player")){
				// Stored only on a successful hit; a miss leaves the previous value.
				targetDistance=hit.distance;
				return true;
			}
		}
		
		return false;
	}
	
	
	//check if is on fiel of view
	bool isOnFieldOfView(Transform target){
		//target position minus this.transform position
		Vector3 direction=target.position-transform.position; 
		Vector3 forward=transform.forward; 
		float angle=Vector3.Angle(direction,forward); // this is to evaluate the angle between the enemie's foward vector and our direction
		
		float distance=Vector3.Distance(target.position,transform.position); //evaluate target distance
		
		bool targetOnSight=isTargetOnSight(target);
		
		
		//check is target is just chilling behind walls
		if(angle<=140 && distance<=visibilityDistance && targetOnSight){
			return true;
		}
		
		return false;
	}
	
	public void SoundSenseMsg(int allertLevel){
		//taking care of sounds made by the player.
		isSoundDetected=true;
		
		// Level 1 leaves the stored level unchanged; only level 2 is recorded.
		if(allertLevel==1 && soundAllertLevel<=1){
			//one level allert detected for the first time, someting was detected, someone is running or walking for example, investigate
		}else if(allertLevel==2){
			soundAllertLevel=allertLevel;
			//runing sound made by the target, investigate as soon as posible
		}
		
		
	}
}
