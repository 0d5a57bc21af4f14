/*
 * Drives a plane along a WhiteCat path and runs its enemy-spotting logic each frame. In a
 * non-passive plane, LateUpdate moves the path driver's location by the current speed and
 * deactivates the object at the end of a non-circular path. In a passive plane, it instead eases
 * its rotation toward the PlaneAI on its parent while that parent is running. Both kinds check
 * three MachineLifeScript parts for attacks and react to sound messages. They also search for the
 * nearest live "Player" object once every 21 frames. An attack, a heard sound or a sighted player
 * activates operator objects at their spawn points and raises an alert mark.
 */
using UnityEngine;

public class PlaneAI : MonoBehaviour {

  public bool isRunning;
  public bool autoRestart;
  public float speed = 10;
  public bool isPassive;

  public AudioClip engineSound;
  public AudioClip hornSound;
  public AudioClip allertSound;

  [HideInInspector]
  public WhiteCat.PathDriver planeDriver;
  /// <summary>
  /// Set only for a passive plane, from the PlaneAI on its parent transform.
  /// </summary>
  private PlaneAI mainAiPlane;
  /// <summary>
  /// Smoothed rotation carried across frames, so a passive plane lags behind its parent's turns
  /// instead of copying them.
  /// </summary>
  private Quaternion rotationLerp;
  /// <summary>
  /// Path distance per second, recomputed from speed on every running frame.
  /// </summary>
  public float lerpSpeed;

  private int resetCounter = 300;
  private Animator anim;

  //AI:
  public float visibilityDistance = 10f;
  public Transform lookPoint;
  private string targetTagName = "Player";
  public bool showDebugTargetTrail = true;
  private LineRenderer targetTrail;
  /// <summary>
  /// Distance of the last raycast hit that struck a "Player" object.
  /// </summary>
  private float targetDistance;

  public bool noLooking;
  public bool increaseSpeedAt;
  public float increaseSpeedAtLocation;
  public float increaseSpeedValue = 10;

  public MachineLifeScript vehicleLife;
  public MachineLifeScript leftProppeler;
  public MachineLifeScript rightProppeler;

  public GameObject enemyOperator1;
  public GameObject enemyOperator2;
  public GameObject enemyOperator3;
  public GameObject enemyOperator4;
  public GameObject enemyOperator5;
  /// <summary>
  /// While this is 0, AllertMark does nothing, so no mark, sound or enemySensed flag.
  /// </summary>
  public int numOperators = 5;

  public Transform spawnPoint1;
  public Transform spawnPoint2;
  public Transform spawnPoint3;
  public Transform spawnPoint4;
  public Transform spawnPoint5;

  public bool enemySensed = false;
  public bool engineDisabled = false;
  public bool speedUpWhenHit;
  public bool isAttacked = false;
  public bool isDead = false;

  private bool isOnPursuit;
  private bool isSoundDetected = false;

  private int fieldOfViewResetCount = 0;
  private readonly int fieldOfViewResetWait = 5;
  /// <summary>
  /// Frames left until the next player search; at 0 a search runs and the count resets to
  /// lookEnemyWait.
  /// </summary>
  private int lookEnemyCount = 0;
  private readonly int lookEnemyWait = 20;

  private GameObject targetPlayer;
  private AI_StateMarksScript ai_State;



  //Code Start   -----------------------------------------------------------------------------

  private void Awake() {
    // A passive plane has no driver or animator of its own and needs a parent carrying PlaneAI.
    if(isPassive){
      mainAiPlane = transform.parent.gameObject.GetComponent<PlaneAI>();
    }
    else{
      planeDriver = GetComponent<WhiteCat.PathDriver>();
      anim = GetComponent<Animator>();
    }
  }

  private void Start () {
    rotationLerp = transform.rotation;

    // Sets the attached AudioSource to loop the engine clip; it is started later, on the first
    // running frame with sound on.
    audio.clip = engineSound;
    audio.loop = true;
    // The propeller animator stays off until the plane starts running, so an idle plane shows no
    // spinning propellers. A passive plane has none of its own.
    if(!isPassive)
      anim.enabled = false;

    ai_State = GetComponent<AI_StateMarksScript>();

    // The debug line starts with both ends at lookPoint and is stretched to the target by each
    // isTargetOnSight call.
    if(showDebugTargetTrail) {
      targetTrail = lookPoint.gameObject.AddComponent<LineRenderer>();
      targetTrail.SetPosition(0, lookPoint.position);
      targetTrail.SetPosition(1, lookPoint.position);
      targetTrail.SetWidth(0.01f,0.01f);
    }
    enemySensed = false;
    isAttacked = false;
    isDead = false;
  }
  
  private void LateUpdate () {
    if(!isPassive){
      if(isRunning){

        // Speed is picked in order: base speed, 1.5x when attacked with speedUpWhenHit (10 becomes
        // 15), then increaseSpeedValue once the driver passes increaseSpeedAtLocation. The last
        // one overrides an attack boost.
        lerpSpeed = speed;
        if(isAttacked) 
          if(speedUpWhenHit) lerpSpeed = speed * 1.5f;

        if(increaseSpeedAt)
          if(planeDriver.location >= increaseSpeedAtLocation)
            lerpSpeed = increaseSpeedValue;

        // A driver set to reverseForward runs the path backwards, so location counts down.
        if(planeDriver.reverseForward)
          planeDriver.location -= lerpSpeed * Time.deltaTime;
        else
          planeDriver.location += lerpSpeed * Time.deltaTime;

        anim.enabled = true;
        anim.Play("PlaneProppeler");
        if(GameDataScript.isSoundOn && !audio.isPlaying)
          audio.Play();

        if(GameDataScript.isGamePaused)
          audio.Pause();
      }
      // Runs even when not running. Reaching exactly the path's total length on a non-circular
      // path stops the plane and deactivates its object.
      if(planeDriver.path.pathTotalLength == planeDriver.location && !planeDriver.path.isCircular){
        isRunning = false;
        lerpSpeed = 0;
        gameObject.SetActive(false);
      }
    }
    else if (isPassive && mainAiPlane.isRunning) {
      // Blend factor is speed * deltaTime / 6. With speed 10 at 60 fps that is about 0.028, so the
      // plane closes roughly 2.8% of the remaining angle each frame.
      rotationLerp = Quaternion.Lerp(rotationLerp, mainAiPlane.transform.rotation, (mainAiPlane.speed * Time.deltaTime)/6);
      transform.rotation = rotationLerp;
    }
    // Runs for passive planes too, so all three life parts must be assigned on every instance.
    isAttackedCheck();
    // A plane that does not speed up when hit instead unloads operators and alerts on every frame
    // it is attacked.
    if(isAttacked && !speedUpWhenHit){
      unloadTankOperators();
      AllertMark();
    }

    if(!noLooking) {

      // One sound message unloads and alerts once.
      if(isSoundDetected){
        isSoundDetected = false;
        unloadTankOperators();
        AllertMark();
      }
        
      // Searching every frame is avoided. A search sets the count to 20, the next 20 frames count
      // it down, and the following frame searches again.
      if(lookEnemyCount == 0)
      {
        targetPlayer = FindClosestTarget();
        // Only a sighted player unloads operators with isAllerted true.
        if(targetPlayer != null && isOnFieldOfView(lookPoint.transform, targetPlayer.transform)){
          GameDataScript.DisableHidingShadows();
          fieldOfViewResetCount = fieldOfViewResetWait;
          unloadTankOperators(true);
          AllertMark();
        }
        lookEnemyCount = lookEnemyWait;
      }
      else 
        lookEnemyCount -= 1;
    }
    // Once set, isDead stays true; only Start clears it.
    if(vehicleLife.isDead)
      isDead = true;
  }

  private void AllertMark(){
    if(numOperators == 0)
      return;
      
    ai_State.showAllertMark(lookPoint.transform);
    if(GameDataScript.isSoundOn) audio.PlayOneShot(allertSound);
    enemySensed = true;
  }

  private void addRigidBody(){
    // Adds at most one Rigidbody; an existing one keeps its own mass and drag.
    if(rigidbody != null) return;
    
    Rigidbody planeRigidbody = gameObject.AddComponent<Rigidbody>();
    
    planeRigidbody.mass = 1000f;
    planeRigidbody.drag = 6f;
  }
  
  private bool isAttackedCheck(){
    // Rebuilt from scratch each call, so isAttacked is true only while one of the three parts
    // reports an attack. enemySensed is never cleared here.
    isAttacked = false;
    if(vehicleLife.isAttacked) isAttacked = true;
    if(leftProppeler.isAttacked) isAttacked = true;
    if(rightProppeler.isAttacked) isAttacked = true;
    if(isAttacked){
      enemySensed = true;
    }
    return isAttacked;
  }

  private void OnCollisionExit (Collision collision) {
  }

  private void OnCollisionEnter (Collision collision) {
    // A collision with an object whose root is on layer 9 pauses the engine sound and plays the
    // horn, but only with sound on.
    if(collision.collider.transform.root.gameObject.layer == 9 && GameDataScript.isSoundOn){
      audio.Pause();
      audio.PlayOneShot(hornSound);
    }
  }

  /// <summary>
  /// Aims lookPoint at a point 1 unit above the target and casts a 40-unit ray along it. It is true
  /// only if the first thing hit has a root tagged "Player". This also leaves lookPoint rotated
  /// toward the target.
  /// </summary>
  private bool isTargetOnSight(Transform target){
    
      lookPoint.LookAt(new Vector3(target.transform.position.x,
                       target.transform.position.y + 1f,
                       target.transform.position.z));
      if(showDebugTargetTrail) {
        targetTrail.SetPosition(0, lookPoint.position);
        targetTrail.SetPosition(1, new Vector3(target.transform.position.x,
                                               target.transform.position.y + 1f,
                                               target.transform.position.z));
      }

      Ray targetRay = new Ray(lookPoint.position, lookPoint.forward);
      RaycastHit hitInfo;

      if(Physics.Raycast(targetRay, out hitInfo, 40)) {
        string hitTag = hitInfo.transform.root.gameObject.tag;
        if(hitTag.Equals(targetTagName)) {
          targetDistance = hitInfo.distance;
          return true;
        }
      }

    return false;
  }

  /// <summary>
  /// Vector3.Angle returns at most 180, so the default 240 range never rejects a target. Visibility
  /// then rests on visibilityDistance and the ray. Forward is read before isTargetOnSight rotates
  /// lookPoint, so the angle uses the facing left by the previous check.
  /// </summary>
  private bool isOnFieldOfView(Transform origin, Transform target, float rangeAngle = 240.0f){
    Vector3 targetDir = target.position - origin.position;
    Vector3 forward = origin.forward;
    float angle = Vector3.Angle(targetDir, forward);
    var distance = Vector3.Distance(target.position, origin.position);
    bool isTargetVisible = isTargetOnSight(target);
    if(angle <= rangeAngle && distance <= visibilityDistance && isTargetVisible){
      return true;
    }
    return false;
  }

  /// <summary>
  /// Returns the nearest target that is not dead, or null if none. Every target within 15 units
  /// loses stealth, even if it is not the nearest. Each tagged object needs a LifeScript.
  /// </summary>
  private GameObject FindClosestTarget(){
    GameObject[] gos;
    gos = GameObject.FindGameObjectsWithTag(targetTagName);
    GameObject closest = null;
    float distance = Mathf.Infinity;
    foreach(GameObject go in gos) {
      float curDistance = Vector3.Distance(go.transform.position, transform.position);
      LifeScript targetLife = go.GetComponent<LifeScript>();
      if(targetLife.isStealth && curDistance <= 15){
        targetLife.isStealth = false;
      }
      
      if(curDistance < distance && !targetLife.isDead) {
        closest = go;
        distance = curDistance;
      }
    }
    return closest;
  }

  private GameObject FindClosestVisibleTarget(){
    GameObject[] gos;
    gos = GameObject.FindGameObjectsWithTag(targetTagName);
    GameObject closest = null;
    float distance = Mathf.Infinity;
    foreach(GameObject go in gos) {
      float curDistance = Vector3.Distance(go.transform.position, transform.position);
      LifeScript targetLife = go.GetComponent<LifeScript>();
      // Each candidate turns lookPoint and moves the debug line. The kept object is the last
      // qualifying one in array order, since distance is stored but not compared.
      if (!targetLife.isDead && isTargetOnSight(go.transform) && !go.name.Equals("DummyPlayer") && !go.name.Equals("DummyBody")) {
        closest = go;
        distance = curDistance;
      }
    }
    return closest;
  }

  protected GameObject FindClosestSoundSenseFlag(){
    GameObject[] gos;
    gos = GameObject.FindGameObjectsWithTag("SoundFlag");
    GameObject closest = null;
    float distance = Mathf.Infinity;
    foreach(GameObject go in gos) {
      // Flags at the exact world origin are skipped.
      if(go.transform.position != Vector3.zero){
        float curDistance = Vector3.Distance(go.transform.position, transform.position);   
        if(curDistance < distance) {
          closest = go;
          distance = curDistance;
        }
      }
    }
    return closest;
  }

  /// <summary>
  /// The alert level is ignored. The flag is consumed on the next LateUpdate, unless noLooking is
  /// set.
  /// </summary>
  public void SoundSenseMsg(int allertLevel){
    isSoundDetected = true;
  }

  /// <summary>
  /// Each slot is used only if an operator is assigned and inactive. It is moved to its matching
  /// spawn point, activated and given isAllerted. Operators already active are untouched, so
  /// repeated calls do not move them.
  /// </summary>
  private void unloadTankOperators(bool isAllerted = false){
    if(enemyOperator1 != null && !enemyOperator1.activeInHierarchy){
      enemyOperator1.transform.position = spawnPoint1.position;
      enemyOperator1.SetActive(true);
      AgentNavMeshScript op1MeshScript = enemyOperator1.GetComponent<AgentNavMeshScript>();
      op1MeshScript.ignoreMajorAllert = isAllerted;
    }
    if(enemyOperator2 != null && !enemyOperator2.activeInHierarchy){
      enemyOperator2.transform.position = spawnPoint2.position;
      enemyOperator2.SetActive(true);
      AgentNavMeshScript op2MeshScript = enemyOperator2.GetComponent<AgentNavMeshScript>();
      op2MeshScript.ignoreMajorAllert = isAllerted;
    }
    if(enemyOperator3 != null && !enemyOperator3.activeInHierarchy){
      enemyOperator3.transform.position = spawnPoint3.position;
      enemyOperator3.SetActive(true);
      AgentNavMeshScript op3MeshScript = enemyOperator3.GetComponent<AgentNavMeshScript>();
      op3MeshScript.ignoreMajorAllert = isAllerted;
    }
    if(enemyOperator4 != null && !enemyOperator4.activeInHierarchy){
      enemyOperator4.transform.position = spawnPoint4.position;
      enemyOperator4.SetActive(true);
      AgentNavMeshScript op4MeshScript = enemyOperator4.GetComponent<AgentNavMeshScript>();
      op4MeshScript.ignoreMajorAllert = isAllerted;
    }
    if(enemyOperator5 != null && !enemyOperator5.activeInHierarchy){
      enemyOperator5.transform.position = spawnPoint5.position;
      enemyOperator5.SetActive(true);
      AgentNavMeshScript op5MeshScript = enemyOperator5.GetComponent<AgentNavMeshScript>();
      op5MeshScript.ignoreMajorAllert = isAllerted;
    }
  }

  public void MeleeAttack1Anim(){
  }
  
  public void MeleeAttack2Anim(){
  }
  
  public void MeleeAttackSound(){
  }
  
  /// <summary>
  /// Every hit handler below only logs through this method.
  /// </summary>
  public void PlayerGotHit(){
    Debug.Log("Plane Hit");
  }
  
  public void BulletHitAnim(){
    PlayerGotHit();
  }
  
  public void BulletHitStrongAnim(){
    PlayerGotHit();
  }
  
  public void CannonHitAnim(){
    PlayerGotHit();
  }
  
  public void MeleeHitAnim(){
    PlayerGotHit();
  }
  
  public void MeleeHitStrongAnim(){
    PlayerGotHit();
  }
  
  public void EMPHitAnim(float speed){
    PlayerGotHit();
  }
  
  public void DeadAnim(float speed){
    PlayerGotHit();
  }

  public void OnDeal(){}
}
