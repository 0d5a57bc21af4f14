using UnityEngine;

/// <summary>
/// The truck twin of PlaneAI: it drives along its WhiteCat path as the plane flies, senses the
/// player and sends its crew the same way.
/// </summary>
public class AI_Car : PlaneAI {

	public WhiteCat.PathDriver carDriver {
		get { return planeDriver; }
	}
}
