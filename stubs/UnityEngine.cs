// A plain stand-in for the game engine, which is not on these machines and is not rebuilt. It holds
// only the members that the scripts in src/ and the example call: a scene of named objects with
// components, a parent for each transform, rotations kept as Euler angles in 0..360 (a child's own,
// not composed with its parent's), and Engine.Step, which runs one step of 0.02 s as the engine's
// frame loop would. Sounds, the on-screen keyboard and quitting are printed, not performed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public enum KeyCode { A, Escape }

	public enum TouchScreenKeyboardType { URL }

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float length = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			if (length <= maxDistanceDelta) return target;
			float s = maxDistanceDelta / length;
			return new Vector3(current.x + d.x * s, current.y + d.y * s, current.z + d.z * s);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color Lerp(Color a, Color b, float t) {
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Quaternion {
		/// <summary>
		/// Keeps Euler angles wrapped to 0..360 instead of a real rotation as Unity does, so
		/// eulerAngles reads back exactly what was set; for example, 360 reads back as 0.
		/// </summary>
		Vector3 angles;
		public Vector3 eulerAngles => angles;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { angles = new Vector3(Mathf.Wrap(x), Mathf.Wrap(y), Mathf.Wrap(z)) };
		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
		/// <summary>Moves each angle at most maxDegreesDelta toward the target, the short way round.</summary>
		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) {
			Vector3 f = from.angles, t = to.angles;
			// Clamps each axis on its own, whereas Unity's RotateTowards limits the single angle
			// between the two rotations.
			float Turn(float a, float b) => a + Math.Clamp(Mathf.DeltaAngle(a, b), -maxDegreesDelta, maxDegreesDelta);
			return Euler(Turn(f.x, t.x), Turn(f.y, t.y), Turn(f.z, t.z));
		}
	}

	public static class Mathf {
		public static float MoveTowards(float current, float target, float maxDelta) =>
			Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		/// <summary>The shortest difference between two angles, in -180..180.</summary>
		public static float DeltaAngle(float current, float target) {
			float d = Wrap(target - current);
			return d > 180 ? d - 360 : d;
		}
		internal static float Wrap(float angle) => (angle % 360 + 360) % 360;
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02 s for every step, unlike Unity, where it is the measured time of the last
		/// frame.
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	public static class Input {
		public static bool GetKey(KeyCode key) => Engine.Keys.Contains(key);
		/// <summary>
		/// Behaves the same as GetKey here, whereas Unity's GetKeyDown is true only in the frame
		/// the key went down; since keys are cleared after each step, a key lasts one step.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => GetKey(key);
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public override string ToString() => $"{x} {y} {width} {height}";
	}

	public static class GUI {
		public static bool Button(Rect position, string text) {
			Engine.Drawn.Add($"button {position} {text}");
			return Engine.Click is (float x, float y) && x >= position.x && x < position.x + position.width
				&& y >= position.y && y < position.y + position.height;
		}
		public static void Label(Rect position, string text) => Engine.Drawn.Add($"label {position} {text}");
	}

	public class TouchScreenKeyboard {
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) {
			Console.WriteLine($"keyboard {text} {keyboardType}");
			return new TouchScreenKeyboard();
		}
	}

	public static class Application {
		public static void Quit() {
			Console.WriteLine("quit");
			Engine.Quit = true;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Object {
		public string name;
		/// <summary>Copies a GameObject with its components, each renderer with a material of its own.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// The copy keeps the source's name, where Unity adds (Clone), and children are not
			// copied, where Unity copies the whole hierarchy.
			GameObject source = (GameObject) original, copy = new GameObject(source.name);
			foreach (Component component in source.components.Where(c => !(c is Transform)))
				copy.components.Add(component.CopyTo(copy));
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		public static void Destroy(Object obj) {
			// Anything but a GameObject is ignored, where Unity would also destroy a component;
			// the object leaves the scene at once rather than at the end of the frame, and its
			// children stay in the scene.
			if (!(obj is GameObject gameObject)) return;
			Engine.Scene.Remove(gameObject);
			gameObject.transform.parent?.children.Remove(gameObject.transform);
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.Scene.Add(this);
		}
		public Transform transform => GetComponent<Transform>();
		public Renderer renderer => GetComponent<Renderer>();
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component => (T) GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
		public static GameObject Find(string name) => Engine.Scene.Find(o => o.name == name);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
		internal virtual Component CopyTo(GameObject owner) {
			Component copy = (Component) MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation;
		public Quaternion rotation { get => localRotation; set => localRotation = value; }
		public Vector3 eulerAngles => localRotation.eulerAngles;
		public Vector3 position {
			// A parent only offsets the position, whereas Unity also applies the parent's rotation
			// and scale.
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}
		/// <summary>Setting a parent keeps the world position.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}
		public Transform GetChild(int index) => children[index];
	}

	public class Material {
		public Color color;
	}

	public class Renderer : Component {
		public Material material = new Material();
		public bool enabled = true;
		internal override Component CopyTo(GameObject owner) {
			Renderer copy = (Renderer) base.CopyTo(owner);
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class TextMesh : Component {
		public string text;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		/// <summary>Prints the clip's name; a clip left unassigned plays nothing.</summary>
		public void PlayOneShot(AudioClip clip) {
			if (clip != null) Console.WriteLine("sound " + clip.name);
		}
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
	}

	/// <summary>The frame loop: the scene, the input held for the next step, and what OnGUI drew.</summary>
	public static class Engine {
		public static readonly List<GameObject> Scene = new List<GameObject>();
		public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		public static (float x, float y)? Click;
		public static readonly List<string> Drawn = new List<string>();
		public static bool Quit;
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double wake)> waiting = new List<(MonoBehaviour, IEnumerator, double)>();
		static int steps;
		static double Now => steps * (double) Time.deltaTime;

		public static void Clear() {
			Scene.Clear(); Keys.Clear(); Drawn.Clear(); started.Clear(); waiting.Clear();
			Click = null; Quit = false; steps = 0;
		}

		/// <summary>Start where not yet run, then FixedUpdate, Update, coroutines and OnGUI.</summary>
		public static void Step() {
			foreach (MonoBehaviour behaviour in Behaviours().Where(started.Add).ToList()) Call(behaviour, "Start");
			foreach (MonoBehaviour behaviour in Behaviours()) Call(behaviour, "FixedUpdate");
			foreach (MonoBehaviour behaviour in Behaviours()) Call(behaviour, "Update");
			var due = waiting.FindAll(w => Now + 1e-6 >= w.wake);
			waiting.RemoveAll(due.Contains);
			foreach (var w in due.Where(w => Scene.Contains(w.owner.gameObject))) Resume(w.owner, w.routine);
			Drawn.Clear();
			foreach (MonoBehaviour behaviour in Behaviours()) Call(behaviour, "OnGUI");
			Keys.Clear();
			Click = null;
			steps++;
		}

		/// <summary>Runs a coroutine to its next yield; WaitForSeconds counts game time, anything else waits one step.</summary>
		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext())
				waiting.Add((owner, routine, Now + Math.Max((routine.Current as WaitForSeconds)?.seconds ?? 0, Time.deltaTime)));
		}

		static List<MonoBehaviour> Behaviours() => Scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static void Call(MonoBehaviour behaviour, string method) {
			if (Scene.Contains(behaviour.gameObject))
				behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
