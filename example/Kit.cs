using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a scene file would hold: objects by path, their components and Inspector values. Art and
/// sounds are blank placeholders.
/// </summary>
public static class Kit
{
	static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

	/// <summary>The object at a path such as "/Main Camera/HUDCamera", made with its parents if new.</summary>
	public static GameObject Obj(string path)
	{
		path = "/" + path.Trim('/');
		GameObject go;
		if (made.TryGetValue(path, out go) && go != null) return go;
		int cut = path.LastIndexOf('/');
		go = new GameObject(path.Substring(cut + 1));
		if (cut > 0) {
			go.transform.parent = Obj(path.Substring(0, cut)).transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}
		made[path] = go;
		return go;
	}

	public static T Add<T>(this GameObject go) where T : Component { return go.AddComponent<T>(); }

	public static GameObject At(this GameObject go, float x, float y, float z = 0)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Off(this GameObject go) { go.SetActive(false); return go; }

	public static GameObject Tag(this GameObject go, string tag) { go.tag = tag; return go; }

	/// <summary>A tk2d button: a box collider to touch, a sprite, the UI item and its sound.</summary>
	public static GameObject Button(string path)
	{
		GameObject go = Obj(path);
		go.Add<Collider>().size = new Vector3(1f, 0.5f, 0.2f);
		go.Add<SpriteRenderer>();
		go.Add<tk2dUIItem>();
		go.Add<tk2dUISoundItem>();
		return go;
	}

	public static tk2dTextMesh Text(string path, string text = "")
	{
		GameObject go = Obj(path);
		go.Add<Renderer>();
		tk2dTextMesh mesh = go.Add<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	/// <summary>A HUD camera: orthographic, 2.4 units to the top and bottom edges (4.27 to the sides at 854x480).</summary>
	public static Camera HudCamera(GameObject go)
	{
		Camera camera = go.Add<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 2.4f;
		return camera;
	}

	public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	public static Sprite Sprite(string name) { return new Sprite { name = name }; }

	/// <summary>Forgets the paths of the scene before; objects of the new scene are made anew.</summary>
	public static void NewScene() { made.Clear(); }

	/// <summary>Finds an object by path even when it or a parent is inactive.</summary>
	public static GameObject Get(string path)
	{
		GameObject go;
		return made.TryGetValue("/" + path.Trim('/'), out go) && go != null ? go : GameObject.Find(path);
	}

	/// <summary>Makes a child of an object (a prefab's part, say) before its components are added.</summary>
	public static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		return child;
	}

	public static void Tap(string path) { Get(path).GetComponent<tk2dUIItem>().Tap(); }

	public static string TextOf(string path) { return Get(path).GetComponent<tk2dTextMesh>().text; }
}
