// Stand-in for Unity's engine (UnityEngine): animation timing, sound, textures, the immediate-mode GUI
// and input. Nothing is drawn or heard: GUI.drawn and AudioSource.started record it for the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float speed = 1;
		public int layer;
		internal AnimationClip clip;
		internal bool playing;
		internal float start;

		/// <summary>Plays until clip length ÷ speed seconds of game time have passed.</summary>
		internal bool running => playing && (Time.time - start) * speed < clip.length;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;
		public bool isPlaying => states.Values.Any(s => s.running);

		public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip };

		public bool IsPlaying(string name) => this[name]?.running == true;

		/// <summary>Starts the clip unless it is running and stops the others on its layer.</summary>
		public bool Play(string animation)
		{
			var state = this[animation];
			if (state == null)
				return false;
			foreach (var other in states.Values.Where(s => s != state && s.layer == state.layer))
				other.playing = false;
			if (!state.running)
			{
				state.playing = true;
				state.start = Time.time;
			}
			return true;
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>The name of each clip started, in order, for the host to show.</summary>
		public static readonly List<string> started = new List<string>();
		public AudioClip clip;
		public float volume = 1;
		public float minDistance = 1;

		public void Play()
		{
			if (clip != null)
				started.Add(clip.name);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale) => started.Add(clip.name);

		/// <summary>Plays the clip from a "One shot audio" object that lives as long as the clip.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			var go = new GameObject("One shot audio");
			go.transform.position = position;
			var source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.Play();
			Destroy(go, clip.length);
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public float fixedWidth, fixedHeight;
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUIStyle horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle();
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public static class GUI
	{
		/// <summary>One thing the frame drew: a texture's name or a text, the style's name, the rect.</summary>
		public sealed class Drawn
		{
			public string what, style;
			public Rect rect;
			public override string ToString() => style == null ? what : $"{what}[{style}]";
		}

		/// <summary>What the last frame's OnGUI drew, in order.</summary>
		public static readonly List<Drawn> drawn = new List<Drawn>();
		public static GUISkin skin;

		public static void DrawTexture(Rect position, Texture image) => drawn.Add(new Drawn { what = image?.name, rect = position });
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) => DrawTexture(position, image);
		public static void Label(Rect position, string text, GUIStyle style) => drawn.Add(new Drawn { what = text, style = style.name, rect = position });
		public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, image?.name, style);

		/// <summary>True when a touch began this frame inside the rect, in GUI coordinates (y from the top).</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add(new Drawn { what = text, style = style.name, rect = position });
			return Input.began.Any(t => position.Contains(new Vector2(t.x, Screen.height - t.y)));
		}
	}

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>The host sets the touches held (screen pixels, origin bottom-left), the keys pressed in
	/// the next frame and the axes.</summary>
	public static class Input
	{
		static List<Vector2> touches = new List<Vector2>(), previous = new List<Vector2>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>The touches stay held until the next call; one not held before begins in the next
		/// frame. The keys count for the next frame only.</summary>
		public static void Set(IEnumerable<Vector2> held, params KeyCode[] pressed)
		{
			touches = held.ToList();
			previous = previous.Where(touches.Contains).ToList();
			keys.UnionWith(pressed);
		}

		internal static IEnumerable<Vector2> began => touches.Where(t => !previous.Contains(t));

		internal static void EndFrame()
		{
			previous = touches.ToList();
			keys.Clear();
		}

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => new Touch { position = touches[index] };
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
	}
}
