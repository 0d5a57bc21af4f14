// Stand-in for 2D Toolkit (tk2d) UI: buttons with their down/up/click events, text meshes, button
// sounds and scrollable areas. The host touches a button as tk2d's UI manager does on a touch.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnUp;
	public event Action<tk2dUIItem> OnClickUIItem;
	/// <summary>A message sent on click to a target, as set in the Inspector.</summary>
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";

	/// <summary>Whether a touch can reach the button: it is active and its collider is on.</summary>
	public bool Touchable { get { return gameObject.activeInHierarchy && (collider == null || collider.enabled); } }

	/// <summary>A finger goes down on the button.</summary>
	public bool Press()
	{
		if (!Touchable) return false;
		if (OnDown != null) OnDown();
		return true;
	}

	/// <summary>The finger lifts; over the button that is a click.</summary>
	public void Release(bool overButton = true)
	{
		if (OnUp != null) OnUp();
		if (!overButton || !Touchable) return;
		if (OnClickUIItem != null) OnClickUIItem(this);
		if (sendMessageTarget != null && SendMessageOnClickMethodName != "")
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, SendMessageOptions.DontRequireReceiver);
	}

	internal override void Copied() { OnDown = null; OnUp = null; OnClickUIItem = null; }

	/// <summary>A tap: press, then release over the button.</summary>
	public bool Tap()
	{
		if (!Press()) return false;
		Release();
		return true;
	}
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class tk2dUISoundItem : MonoBehaviour
{
	/// <summary>The sounds played, latest last: "up" or "error".</summary>
	public List<string> Played = new List<string>();
	public void playSoundUp() { Played.Add("up"); }
	public void playSoundError() { Played.Add("error"); }
	internal override void Copied() { Played = new List<string>(); }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	float value;
	public float Value { get { return value; } set { this.value = Mathf.Clamp(value, 0f, 1f); } }
	public float ContentLength { get; set; }
}
