/*
 * Exponentially smooths samples with alpha = dt/(dt+RC). lowPassFilterInit must run first, or the
 * output stays at lastValue.
 */
using UnityEngine;

public class LowPassFilter {
	private float filterConstant;
	public float lastValue;	
	
	public void lowPassFilterInit(float rate, float cutOffFreq){
		float dt = 1.0f/rate;
		float RC = 1.0f/cutOffFreq;
		filterConstant = dt/(dt+RC);
	}
	
	public float getLowPassFilterValue(float rawValue){
		float alpha = filterConstant;
		float currentValue = rawValue*alpha+lastValue*(1.0f-alpha);
		lastValue = currentValue;		
		
		return currentValue;
	}
}
