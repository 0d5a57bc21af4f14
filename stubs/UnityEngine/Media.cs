// Stand-in for the Unity 4 engine: sound, animation and rendering components. They render and play
// nothing; they keep the state the game sets (clip playing, parameters, colours) for the host to read.
// A clip lasts `length` seconds (1 by default) unless it loops.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object { public float length = 1f; }

	public class AudioListener : Behaviour { public static bool pause { get; set; } }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1f;
		public float volume = 1f;
		bool playing;
		float playedFor;
		/// <summary>The clips played with PlayOneShot, latest last.</summary>
		public List<AudioClip> OneShots = new List<AudioClip>();

		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; playedFor = 0; }
		public void PlayDelayed(float delay) { Play(); playedFor = -delay; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; playedFor = 0; }
		public void PlayOneShot(AudioClip clip) { OneShots.Add(clip); }

		internal override void Copied() { OneShots = new List<AudioClip>(); }

		/// <summary>
		/// Advances by the fixed step whatever the pitch, unlike Unity, where a higher pitch plays
		/// the clip faster and ends it sooner.
		/// </summary>
		internal static void Tick()
		{
			if (AudioListener.pause) return;
			foreach (AudioSource source in Engine.All<AudioSource>().Where(s => s.playing)) {
				source.playedFor += Engine.FixedStep;
				if (!source.loop && source.clip != null && source.playedFor >= source.clip.length) source.Stop();
			}
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

	public class AnimationState
	{
		public float speed = 1f;
		public WrapMode wrapMode;
		public float length = 1f;
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		Queue<string> queued = new Queue<string>();
		float playedFor;
		/// <summary>The clip playing now, or null.</summary>
		public string Current { get; private set; }

		public AnimationState this[string name] {
			get {
				AnimationState state;
				// An unknown name gets a new default state here, where Unity returns null.
				if (!states.TryGetValue(name, out state)) states[name] = state = new AnimationState();
				return state;
			}
		}

		/// <summary>
		/// Accepts any name and returns true, unlike Unity, which returns false when there is no
		/// clip of that name to play.
		/// </summary>
		public bool Play(string name) { queued.Clear(); Current = name; playedFor = 0; return true; }
		public void CrossFade(string name) { Play(name); }
		/// <summary>
		/// Switches at once and ignores fadeLength, where Unity blends the two clips over that
		/// time.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public AnimationState PlayQueued(string name)
		{
			if (Current == null) Play(name); else queued.Enqueue(name);
			return this[name];
		}
		public bool IsPlaying(string name) { return Current == name; }
		public void Stop() { Current = null; queued.Clear(); }

		internal override void Copied()
		{
			states = new Dictionary<string, AnimationState>();
			queued = new Queue<string>();
		}

		internal static void Tick()
		{
			foreach (Animation a in Engine.All<Animation>().Where(x => x.Current != null && x.enabled)) {
				AnimationState state = a[a.Current];
				a.playedFor += Time.deltaTime * state.speed;
				WrapMode mode = state.wrapMode != WrapMode.Default ? state.wrapMode : a.wrapMode;
				if (mode != WrapMode.Loop && a.playedFor >= state.length) {
					if (a.queued.Count > 0) { a.Current = a.queued.Dequeue(); a.playedFor = 0; }
					else if (mode == WrapMode.Once) a.Current = null;
				}
			}
		}
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		/// <summary>Parameters and triggers as the game set them; the state it asked to play.</summary>
		public Dictionary<string, object> Parameters = new Dictionary<string, object>();
		public string PlayedState { get; private set; }
		public void Play(string stateName) { PlayedState = stateName; }
		public void SetBool(string name, bool value) { Parameters[name] = value; }
		public void SetFloat(string name, float value) { Parameters[name] = value; }
		public void SetTrigger(string name) { Parameters[name] = true; }
		public void StopPlayback() { PlayedState = null; }
		internal override void Copied() { Parameters = new Dictionary<string, object>(); }
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
		/// <summary>
		/// The constructor ignores its size, and ReadPixels and Apply do nothing, so no pixels are
		/// ever read, unlike Unity, which copies the screen area into the texture.
		/// </summary>
		public Texture2D(int width, int height) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}
	public class Sprite : Object { }

	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		Material materialValue;
		public Material material {
			get { return materialValue ?? (materialValue = new Material()); }
			set { materialValue = value; }
		}
		// Seen when an enabled camera has its object's position in view.
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy && Engine.All<Camera>().Any(c => c.enabled && c.Sees(transform.position)); } }
		internal override void Copied()
		{
			if (materialValue != null) materialValue = new Material { color = materialValue.color, mainTexture = materialValue.mainTexture, mainTextureScale = materialValue.mainTextureScale };
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public Dictionary<int, Vector3> Positions = new Dictionary<int, Vector3>();
		public float StartWidth, EndWidth;
		public void SetPosition(int index, Vector3 position) { Positions[index] = position; }
		public void SetWidth(float start, float end) { StartWidth = start; EndWidth = end; }
		internal override void Copied() { base.Copied(); Positions = new Dictionary<int, Vector3>(); }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public float emissionRate = 10f;
		public bool Played { get; private set; }
		public void Play() { Played = true; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;

		/// <summary>A point in front of the camera, within orthographicSize (half the height) or the field of view, at the screen's aspect.</summary>
		internal bool Sees(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			float halfHeight = orthographic ? orthographicSize : p.z * (float)System.Math.Tan(fieldOfView * System.Math.PI / 360);
			return p.z >= 0 && Mathf.Abs(p.y) <= halfHeight && Mathf.Abs(p.x) <= halfHeight * Screen.width / Screen.height;
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight { get; set; }
		public static bool fog { get; set; }
		public static float fogDensity { get; set; }
	}
}
