// Stand-in for the Unity engine (not the real thing): animation, audio, light, renderer and art placeholders, camera, screen and input.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[System.Serializable]
	public class AnimationState
	{
		public string name;
		public bool enabled;
		public float speed = 1;
		public float length;
	}

	public class Animation : Behaviour
	{
		public AnimationState[] states = new AnimationState[0];
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = states.FirstOrDefault(x => x.name == name);
				// In Unity an unknown name gives null, but this stub adds a new state and returns
				// it.
				if (s == null) states = states.Append(s = new AnimationState { name = name }).ToArray();
				return s;
			}
		}
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			foreach (AnimationState x in states) x.enabled = x == s;
			// This stub always returns true; Unity returns false when the animation cannot be
			// played.
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		/// <summary>
		/// This stub plays nothing, unlike Unity's AudioSource.Play.
		/// </summary>
		public void Play() { }
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows = LightShadows.Soft;
		public float range = 10;
		public float intensity = 1;
	}

	public class Texture : Object { public Texture(string name) { this.name = name; } }
	public class Sprite : Object { public Sprite(string name) { this.name = name; } }
	public class Material : Object { public Texture mainTexture; }

	public class Renderer : Component
	{
		public Material sharedMaterial = new Material();
		bool ownMaterial;
		public Material material
		{
			get
			{
				if (!ownMaterial) sharedMaterial = new Material { name = sharedMaterial.name + " (Instance)", mainTexture = sharedMaterial.mainTexture };
				ownMaterial = true;
				return sharedMaterial;
			}
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720 here, while Unity reports the real screen or window
		/// size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float aspect = (float)Screen.width / Screen.height;

		public static Camera main
		{
			get { return Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled); }
		}

		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }

		float Tan { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			var direction = new Vector3((position.x / Screen.width * 2 - 1) * Tan * aspect, (position.y / Screen.height * 2 - 1) * Tan, 1);
			return new Ray(transform.position, transform.rotation * direction);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((p.x / (p.z * Tan * aspect) + 1) / 2 * Screen.width, (p.y / (p.z * Tan) + 1) / 2 * Screen.height, p.z);
		}
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
	}

	public static class Input
	{
		static List<Touch> touches = new List<Touch>();
		static HashSet<int> buttonsDown = new HashSet<int>();
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }

		public static void PressMouseButton(int button) { buttonsDown.Add(button); }
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void AddTouch(Touch touch)
		{
			touches.Add(touch);
			mousePosition = touch.position;
		}
		internal static void Clear() { touches.Clear(); buttonsDown.Clear(); keysDown.Clear(); }
	}
}
