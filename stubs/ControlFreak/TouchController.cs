// Stand-in for the Control Freak touch controls (a device): a controller of touch zones whose
// state the host sets (pressed, drag delta this frame). A disabled controller takes no touches.
using System.Collections.Generic;
using UnityEngine;

public class TouchZone
{
	internal TouchController controller;
	public bool Pressed;
	public Vector2 DragDelta;
	public bool UniPressed() { return Pressed && controller.ControllerEnabled; }
	public Vector2 GetUniDragDelta() { return UniPressed() ? DragDelta : Vector2.zero; }
}

public class TouchController : MonoBehaviour
{
	List<TouchZone> zones = new List<TouchZone>();
	/// <summary>Whether the controls take touches.</summary>
	public bool ControllerEnabled = true;

	public TouchZone GetZone(int index)
	{
		while (zones.Count <= index) zones.Add(new TouchZone { controller = this });
		return zones[index];
	}

	public void EnableController() { ControllerEnabled = true; }
	public void DisableController() { ControllerEnabled = false; }
	internal override void Copied() { zones = new List<TouchZone>(); }
}
