/*
 * An armor's trigger collider lets the object named "MainPlayer" enter it, except on layer 13. On
 * entry, it records itself, that player and its parent armor in static fields, then shows the
 * armor HUD wired to both gun selections. On exit, the HUD is hidden again.
 */
using UnityEngine;

public class PlayerArmorManager : MonoBehaviour {
  
  public float armorLife = 1000;
  public static PlayerArmorManager activeArmorManager;
  public static GameObject origPlayer;
  public static GameObject activeArmor;
  
  private HudArmorPlayerScript hudArmorScript;
  
  private void Awake () {
    
    // Needs a scene object named "HUDArmorPlayer" with HudArmorPlayerScript; the armor UI starts
    // hidden.
    hudArmorScript = GameObject.Find("HUDArmorPlayer").GetComponent<HudArmorPlayerScript>();
    
    hudArmorScript.hideArmorUI();
    
  } 

  private void Start () {
  }
  
  private void LateUpdate () {
  }
  
  private void OnTriggerEnter(Collider collision){
    if(collision.gameObject.name.Equals("MainPlayer") && collision.gameObject.layer != 13){
      activeArmorManager = this;
      PlayerArmorManager.origPlayer = collision.gameObject;
      // The armor is the trigger's parent, which must carry a GunSelectionScript.
      activeArmor = gameObject.transform.parent.gameObject;
      hudArmorScript.showArmorUI();
      hudArmorScript.origPlayerGuns = origPlayer.GetComponent<GunSelectionScript>();
      hudArmorScript.activeArmorGuns = activeArmor.GetComponent<GunSelectionScript>();
    }
  }
  
  private void OnTriggerExit(Collider collision){
    if(collision.gameObject.name.Equals("MainPlayer") && collision.gameObject.layer != 13){
      // The static armor references are kept on exit; only the HUD is hidden.
      origPlayer = collision.gameObject;
      hudArmorScript.hideArmorUI();
    }
  }

  public void EnableCollider(bool setting = true){
    collider.enabled = setting;
  }
}
