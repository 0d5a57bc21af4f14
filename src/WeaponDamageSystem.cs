/*
 * Static lookup of gun damage, which falls by half a point per unit of distance, and of gun range,
 * which is capped per gear.
 */
using UnityEngine;

public class WeaponDamageSystem {
	

	private static readonly int DAMAGE_GUN1 = 50;
	private static readonly int DAMAGE_GUN2 = 90;
	private static readonly int DAMAGE_GUN3 = 35;
	private static readonly int DAMAGE_GUN4 = 60;
	public static float aimingSpeed = 5f;

	public static float getGunDamage(float targetDistance, int gunNumber) {
		float damageCalculated = 0f;
		
		if(gunNumber == GearSetting.GEAR1) {
			damageCalculated = (DAMAGE_GUN1 - (targetDistance/ 2f));
		}
		else if (gunNumber == GearSetting.GEAR2) {
			damageCalculated = (DAMAGE_GUN2 - (targetDistance/ 2f));
		}
		else if (gunNumber == GearSetting.GEAR3) {
			damageCalculated = (DAMAGE_GUN3 - (targetDistance/ 2f));
		}
		else if (gunNumber == GearSetting.GEAR4) {
			damageCalculated = (DAMAGE_GUN4 - (targetDistance/ 2f));
		}
		
		
		// Only non-positive results are raised to 5, so gun 3 at 66 units stays at 2. An unknown
		// gun number also gives 5.
		if(damageCalculated <= 0f) {
			damageCalculated = 5f;
		}
		
		// Mathf.Round sends halves to the even number: gun 1 at 3 units gives 48.5, which is
		// returned as 48.
		damageCalculated = Mathf.Round(damageCalculated);
		
		return damageCalculated;
		
	}
	
	public static float getGunRange(int gunNumber, float visibilityDistance) {
		// Visibility is clamped to a per-gear maximum; an unknown gear gets the visibility back
		// unchanged.
		float calcRange = visibilityDistance;
		if(gunNumber == GearSetting.GEAR4){
			if(calcRange > 14f) {
				calcRange = 14f;
			}
		}
		else if(gunNumber == GearSetting.GEAR3) {
			if(calcRange > 12f) {
				calcRange = 12f;
			}
		}
		else if(gunNumber == GearSetting.GEAR2) {
			if(calcRange > 17f) {
				calcRange = 17f;
			}
		}
		else if(gunNumber == GearSetting.GEAR1) {
			if(calcRange > 14f) {
				calcRange = 14f;
			}
		}
		
		return calcRange;
	}


}
