// Stand-in for the iTween animation package: moves, scales, fades and turns an object to its target
// over "time" seconds (scaled time unless "ignoretimescale"), then sends "oncomplete" to it. A new
// tween of the same kind on an object replaces the one running, unless it is the same tween asked
// for again. Easing is linear.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeOutExpo, easeInOutExpo, easeInOutSine, easeInQuad, easeInOutBounce }

	string kind;
	Hashtable args;
	float duration, elapsed;
	Vector3 from, to;
	float[] alphaFrom;
	Renderer[] renderers;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, "scalefrom", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, "rotate", args); }

	static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry entry in a)
			if (!b.ContainsKey(entry.Key) || !Equals(b[entry.Key], entry.Value)) return false;
		return true;
	}

	static float Arg(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;
	}

	static Vector3 Target(Hashtable args, Vector3 current)
	{
		return new Vector3(Arg(args, "x", current.x), Arg(args, "y", current.y), Arg(args, "z", current.z));
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween running in target.GetComponents<iTween>()) {
			if (running.kind != kind || !running.enabled) continue;
			// The same tween asked for again goes on as it is.
			if (Same(running.args, args)) return;
			running.enabled = false;
			Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		// Only "time" sets the length (default one second, as in iTween); "delay", "speed" and
		// "easetype" are ignored, so a tween starts at once and runs linearly, where iTween's
		// default ease is easeOutExpo.
		tween.duration = Arg(args, "time", 1f);
		Transform t = target.transform;
		bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
		switch (kind) {
			case "move":
				tween.from = local ? t.localPosition : t.position;
				tween.to = Target(args, tween.from);
				break;
			case "scale":
				tween.from = t.localScale;
				tween.to = Target(args, tween.from);
				break;
			case "scalefrom":
				tween.to = t.localScale;
				tween.from = Target(args, tween.to);
				t.localScale = tween.from;
				break;
			case "rotate":
				tween.from = Vector3.zero;
				tween.to = Target(args, Vector3.zero);
				break;
			case "fade":
				tween.renderers = args.ContainsKey("includechildren") && !(bool)args["includechildren"]
					? target.GetComponents<Renderer>() : target.GetComponentsInChildren<Renderer>();
				tween.alphaFrom = new float[tween.renderers.Length];
				for (int i = 0; i < tween.renderers.Length; i++) tween.alphaFrom[i] = tween.renderers[i].material.color.a;
				break;
		}
	}

	void Update()
	{
		bool unscaled = args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"];
		// The unscaled step is the host's fixed step, where iTween measures real time between
		// frames.
		float step = unscaled ? Engine.FixedStep : Time.deltaTime;
		float before = duration <= 0 ? 1f : Mathf.Clamp(elapsed / duration, 0f, 1f);
		elapsed += step;
		float t = duration <= 0 ? 1f : Mathf.Clamp(elapsed / duration, 0f, 1f);
		Transform tr = transform;
		switch (kind) {
			case "move":
				Vector3 p = Vector3.Lerp(from, to, t);
				if (args.ContainsKey("islocal") && (bool)args["islocal"]) tr.localPosition = p; else tr.position = p;
				break;
			case "scale":
			case "scalefrom":
				tr.localScale = Vector3.Lerp(from, to, t);
				break;
			case "rotate":
				Vector3 d = (to - from) * (t - before);
				tr.localRotation = tr.localRotation * Quaternion.Euler(d.x, d.y, d.z);
				break;
			case "fade":
				for (int i = 0; i < renderers.Length; i++) {
					Color c = renderers[i].material.color;
					c.a = Mathf.Lerp(alphaFrom[i], Arg(args, "a", Arg(args, "alpha", 0f)), t);
					renderers[i].material.color = c;
				}
				break;
		}
		if (t >= 1f) {
			enabled = false;
			Destroy(this);
			// Only "oncomplete" is read, so the message always goes to this object with no
			// argument; iTween's "oncompletetarget" and "oncompleteparams" are ignored.
			if (args.ContainsKey("oncomplete")) gameObject.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
		}
	}
}
