/*
 * Holds one gear option's on flag, its selected state, and its bullet and Tranq counts.
 */
using UnityEngine;

// This is use to hold settings regarding gear options to be used by objects
public class GearSetting
{
	public static readonly int GEAR1 = 1;
	public static readonly int GEAR2 = 2;
	public static readonly int GEAR3 = 3;
	public static readonly int GEAR4 = 4;
	
	public bool isOn;
	
	public int remainingBullets;
	public int remainingTranq;
	
	private int selectedState;
	public static readonly int GEAR;
	
	public GearSetting ()
	{
		isOn = false;
		// A new setting starts off with GEAR1 selected. setState accepts any int without checking
		// it against GEAR1 to GEAR4.
		selectedState = GEAR1;
	}
	
	public void setOff ()
	{
		this.isOn = false;
	}
	
	public void setState (int state)
	{
		selectedState = state;
	}
	
	public int getState ()
	{
		return selectedState;
	}
	
	/// <summary>
	/// Spends bullets only when enough remain: with 3 left, useBullets(5) returns false and leaves
	/// 3. Asking for zero always succeeds.
	/// </summary>
	public bool useBullets (int num)
	{
		if (remainingBullets >= num) {
			remainingBullets -= num;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Applies the same spend-only-if-enough rule to the Tranq count.
	/// </summary>
	public bool useTranq (int num)
	{
		if (remainingTranq >= num) {
			remainingTranq -= num;
			return true;
		}
		return false;
	}
}
