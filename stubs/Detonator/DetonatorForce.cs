// Stand-in for the Detonator explosion package: the force part of an explosion effect keeps the
// radius the game gives it.
using UnityEngine;

public class DetonatorForce : MonoBehaviour
{
	public float radius;
}
