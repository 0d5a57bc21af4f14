using UnityEngine;

/// <summary>
/// The on-screen touch controls on _GAME_STATE. Touch zone 0 is the move stick, 1 the aim stick,
/// 2 the fire button and 3 the melee button; a stick reads how far the touch has been dragged since
/// it went down. They drive the main player as HardControllerScript does from the pad, while
/// hardware keys are off. The game camera follows the player at camDist, pulled in to camCloseDist
/// when the view is blocked.
/// </summary>
public class RpgCharacterControlScript : MonoBehaviour {

	public const int MOVE = 0;
	public const int AIM = 1;
	public const int FIRE = 2;
	public const int ATTACK = 3;

	public TouchController ctrl;
	// The on-screen sticks and buttons.
	public GameObject controlsView;

	public Transform gameCamera;
	public float camDist = -7f;
	public float camHeight = 4f;
	[HideInInspector]
	public float camCloseDist = -7f;

	private Vector2 moveStick;
	private Vector2 aimStick;
	private bool isFiring;
	private bool isAttacking;

	void Awake () {
		camCloseDist = camDist;
		// A new mission's controls start on; the controls help turns them off again on a first play.
		GameDataScript.isControlFunctionsOff = false;
	}

	public void hideControls(){
		if(controlsView != null){
			controlsView.SetActive(false);
		}
	}

	public void showControls(){
		if(controlsView != null){
			controlsView.SetActive(true);
		}
	}

	void Update () {
		if(KeyControls.isHardwareKeysEnabled || GameDataScript.mainPlayer == null){
			return;
		}
		RpgCharachterScript player = GameDataScript.mainPlayer.GetComponent<RpgCharachterScript>();

		if(GameDataScript.isControlFunctionsOff){
			moveStick = aimStick = Vector2.zero;
			isFiring = isAttacking = false;
			return;
		}

		moveStick = Stick(MOVE, moveStick);
		aimStick = Stick(AIM, aimStick);
		player.ControlByGamePad(moveStick, aimStick);

		if(ctrl.GetZone(FIRE).UniPressed()){
			isFiring = true;
			player.PerformGunFirePress();
		}else if(isFiring){
			isFiring = false;
			player.PerformGunFireRelease();
		}

		if(ctrl.GetZone(ATTACK).UniPressed()){
			isAttacking = true;
			player.PerformAttackPress();
		}else if(isAttacking){
			isAttacking = false;
			player.PerformAttackRelease();
		}
	}

	// A stick held down adds up its drags, up to a full push; let go, it springs back.
	private Vector2 Stick(int zoneIndex, Vector2 stick){
		TouchZone zone = ctrl.GetZone(zoneIndex);
		if(!zone.UniPressed()){
			return Vector2.zero;
		}
		stick = stick + zone.GetUniDragDelta();
		if(stick.magnitude > 1f){
			stick = stick * (1f / stick.magnitude);
		}
		return stick;
	}

	void LateUpdate () {
		if(gameCamera == null || GameDataScript.mainPlayer == null){
			return;
		}
		Transform player = GameDataScript.mainPlayer.transform;
		gameCamera.position = player.position + new Vector3(0, camHeight, camCloseDist);
		gameCamera.LookAt(player);
		// Eases back out once the view is clear again.
		camCloseDist = Mathf.Lerp(camCloseDist, camDist, Time.deltaTime);
	}
}
