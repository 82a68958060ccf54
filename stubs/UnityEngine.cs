// Stand-in for the Unity engine (namespace UnityEngine), which cannot be had here: only the members
// that src/ calls, and PlayerLoop, the engine's running of scripts, which the host drives. It
// simulates no physics and draws nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 right => new Vector3(1f, 0f, 0f);
	public static Vector3 forward => new Vector3(0f, 0f, 1f);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
}

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###})", x, y);
}

public class GameObject {
	internal static readonly List<GameObject> loaded = new List<GameObject>();
	internal readonly List<Component> components = new List<Component>();
	public string name;
	public string tag = "Untagged";
	public readonly Transform transform;

	/// <summary>Creates the object in the loaded scene, with its Transform.</summary>
	public GameObject(string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		loaded.Add(this);
	}

	public T AddComponent<T>() where T : Component, new() {
		T component = new T();
		component.gameObject = this;
		components.Add(component);
		component.Call("Awake");
		return component;
	}

	public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

	public static GameObject Find(string name) => loaded.Find(o => o.name == name);

	public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();

	public void SendMessage(string methodName, object value) {
		foreach (Component c in components.ToArray()) c.Call(methodName, value);
	}
}

public class Component {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
	public Renderer renderer => gameObject.GetComponent<Renderer>();
	public Animation animation => gameObject.GetComponent<Animation>();
	public Camera camera => gameObject.GetComponent<Camera>();

	/// <summary>Calls a script's message method by name, as Unity does, where the script has one.</summary>
	internal void Call(string method, params object[] args) {
		MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
	}
}

public class MonoBehaviour : Component {
	internal bool started;
}

public class Transform : Component {
	public Vector3 position;
	public Vector3 eulerAngles;

	/// <summary>Moves along the object's own axes; nothing here turns a moving body, so they are the world's.</summary>
	public void Translate(Vector3 translation) => position = position + translation;

	/// <summary>Turns the forward axis toward the target: pitch about x, yaw about y, in degrees 0 to 360.</summary>
	public void LookAt(Transform target) {
		double dx = target.position.x - position.x, dy = target.position.y - position.y, dz = target.position.z - position.z;
		eulerAngles = new Vector3(Degrees(-Math.Atan2(dy, Math.Sqrt(dx * dx + dz * dz))), Degrees(Math.Atan2(dx, dz)), 0f);
	}

	static float Degrees(double radians) => (float)((radians * 180.0 / Math.PI + 360.0) % 360.0);
}

public class Collider : Component { }

public class Camera : Component {
	public bool enabled = true;
}

public enum ForceMode { Impulse }

public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

/// <summary>Keeps what it is told; nothing moves by itself, but impulses wait for the physics step.</summary>
public class Rigidbody : Component {
	public float mass = 1f;
	public Vector3 velocity;
	public RigidbodyConstraints constraints;
	/// <summary>The sum of the torques added.</summary>
	public Vector3 torque;
	/// <summary>The impulses added since the last physics step, which adds them to the velocity.</summary>
	internal Vector3 impulse;

	public void AddForce(float x, float y, float z, ForceMode mode) => impulse = impulse + new Vector3(x, y, z) * (1f / mass);
	public void AddTorque(Vector3 t) => torque = torque + t;
}

public class Material {
	readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
	public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
	public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out Vector2 o) ? o : new Vector2(0f, 0f);
}

public class Renderer : Component {
	public bool enabled = true;
	public Material material = new Material();
}

public class ParticleEmitter : Component {
	public bool emit;
}

public class AnimationState {
	public float speed = 1f;
}

/// <summary>The model's clips are missing art: a state exists for any clip name asked for.</summary>
public class Animation : Component {
	readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
	string playing;

	public AnimationState this[string name] {
		get {
			if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
			return s;
		}
	}

	public void Play(string name) => playing = name;
	public bool IsPlaying(string name) => playing == name;
}

public static class PlayerPrefs {
	static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
	public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
	public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Screen {
	public static int width = 1024;
	public static int height = 768;
}

public static class Time {
	public static int frameCount;
	public static float time;
	/// <summary>One fixed time step for every frame.</summary>
	public static float deltaTime = 0.02f;
}

public enum TouchPhase { Began }

public struct Touch {
	public TouchPhase phase;
}

/// <summary>The host sets the state for the next frame; it is cleared after that frame.</summary>
public static class Input {
	public static bool mouseButton0Down;
	public static Touch[] touches = new Touch[0];
	public static bool GetMouseButtonDown(int button) => button == 0 && mouseButton0Down;
	public static int touchCount => touches.Length;
	public static Touch GetTouch(int index) => touches[index];
}

public static class Application {
	public static void LoadLevel(int index) => PlayerLoop.pendingLevel = index;
}

/// <summary>What Unity does itself to run the scripts: levels, and the frame.</summary>
public static class PlayerLoop {
	static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
	internal static int? pendingLevel;

	public static void RegisterLevel(int index, Action build) => levels[index] = build;

	/// <summary>Destroys the loaded objects and builds the level afresh.</summary>
	public static void LoadLevel(int index) {
		GameObject.loaded.Clear();
		levels[index]();
	}

	/// <summary>Start on new behaviours, then FixedUpdate, Update and LateUpdate on every live one; the
	/// physics step adds the impulses, and a level asked for is loaded at the end of the frame.</summary>
	public static void Frame() {
		Time.frameCount++;
		Time.time += Time.deltaTime;
		List<MonoBehaviour> live = GameObject.loaded.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		foreach (MonoBehaviour b in live.Where(b => !b.started)) {
			b.started = true;
			b.Call("Start");
		}
		foreach (string step in new[] { "FixedUpdate", "Update", "LateUpdate" })
			foreach (MonoBehaviour b in live) b.Call(step);
		foreach (Rigidbody r in GameObject.loaded.SelectMany(o => o.components).OfType<Rigidbody>()) {
			r.velocity = r.velocity + r.impulse;
			r.impulse = new Vector3(0f, 0f, 0f);
		}
		Input.mouseButton0Down = false;
		Input.touches = new Touch[0];
		if (pendingLevel is int level) {
			pendingLevel = null;
			LoadLevel(level);
		}
	}
}
}
