// Stand-in for the Unity engine, not the engine: only the members that the game's scripts call, doing plainly what
// the engine does for them (objects and components, Instantiate and Destroy, the frame loop, math, sphere-collider
// raycasts, rigidbodies, the animator, audio, input, PlayerPrefs, gizmos, UI and scenes). Engine is the host's side.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;
		/// <summary>
		/// Only the conversion to bool treats a destroyed object as false. == is not overloaded
		/// here, so comparing a destroyed object with null gives false, unlike Unity, where it
		/// equals null.
		/// </summary>
		public static implicit operator bool(Object o) => o != null && !o.destroyed;
		public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, Quaternion.identity);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, position, rotation);
		public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add((obj, Time.time + t));
		public override string ToString() => name;
	}

	public sealed class GameObject : Object
	{
		public int layer;
		internal bool live = true; // in the current scene; prefabs are not
		bool active = true;
		internal readonly List<Component> components = new List<Component>();
		public GameObject(string name)
		{
			this.name = name;
			Add(new Transform());
			Engine.objects.Add(this);
		}
		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable is called, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => active = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			Add(component);
			if (component is Transform) // a RectTransform takes the Transform's place
			{
				components.RemoveAt(components.Count - 1);
				components[0] = component;
			}
			return component;
		}
		internal Component Add(Component component)
		{
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		/// <summary>
		/// Inactive objects are searched too, unlike Unity's GetComponentsInParent&lt;T&gt;(),
		/// which skips inactive ones by default.
		/// </summary>
		public T[] GetComponentsInParent<T>()
		{
			var found = new List<T>();
			for (var t = transform; t != null; t = t.parent) found.AddRange(t.gameObject.components.OfType<T>());
			return found.ToArray();
		}
		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time, 0);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Schedule(this, methodName, time, repeatRate);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.behaviour == this && i.method == methodName);
		internal override Component Copy()
		{
			var copy = (MonoBehaviour)base.Copy();
			copy.started = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Transform parent { get; private set; }
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			var (worldPosition, worldRotation) = (position, rotation);
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays) (position, rotation) = (worldPosition, worldRotation);
		}
		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 localEulerAngles => localRotation.eulerAngles;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	public class RectTransform : Transform { }

	/// <summary>The host's side: the current scene, the frame loop, the scenes by name, key presses.</summary>
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour behaviour; public string method; public float at, every; }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<(Object obj, float at)> doomed = new List<(Object, float)>();
		internal static List<Action> nextFrame = new List<Action>();
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static string sceneToLoad;
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static double clock;
		static long fixedSteps;
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static bool quit;

		/// <summary>A new run: no objects, time 0, no saved data, no ads open.</summary>
		public static void Reset()
		{
			CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			Load(null);
			(nextFrame, pressed, clock, fixedSteps, quit, Time.time, Application.isPlaying) = (new List<Action>(), new HashSet<KeyCode>(), 0, 0, false, 0, true);
			PlayerPrefs.values.Clear();
			GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
			(Heyzap.HeyzapAds.GdprConsent, Heyzap.HeyzapAds.PublisherId, Heyzap.HZBannerAd.Position, Heyzap.HZInterstitialAd.Showing) = (false, null, null, false);
		}

		/// <summary>Replaces the live objects with those that the scene's builder makes.</summary>
		public static void Load(string scene)
		{
			foreach (var o in objects.ToList()) Kill(o);
			invokes.Clear();
			doomed.Clear();
			if (scene != null) Scenes[scene]();
		}

		/// <summary>Takes the object and its children out of the scene: an asset to instantiate.</summary>
		public static GameObject Prefab(GameObject go)
		{
			go.live = false;
			objects.Remove(go);
			foreach (var child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		public static void Press(KeyCode key) => pressed.Add(key);

		public static IEnumerable<string> Prefs() => PlayerPrefs.values.Select(p => $"{p.Key} = {p.Value}");

		public static List<T> Live<T>() => objects.Where(o => o.live && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

		public static void Frame(float deltaTime)
		{
			(keysUp, pressed) = (pressed, new HashSet<KeyCode>());
			clock += deltaTime;
			for (; (fixedSteps + 1) * 0.02 <= clock + 1e-6; fixedSteps++)
			{
				(Time.time, Time.deltaTime) = ((float)((fixedSteps + 1) * 0.02), 0.02f);
				StartAll();
				foreach (var b in Live<MonoBehaviour>()) Call(b, "FixedUpdate");
				foreach (var r in Live<Rigidbody>()) r.Step(0.02f);
			}
			(Time.time, Time.deltaTime) = ((float)clock, deltaTime);
			var callbacks = nextFrame;
			nextFrame = new List<Action>();
			callbacks.ForEach(c => c());
			StartAll();
			foreach (var b in Live<MonoBehaviour>()) Call(b, "Update");
			foreach (var a in Live<Animator>()) a.Step(deltaTime);
			invokes.RemoveAll(i => !i.behaviour);
			foreach (var i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
			{
				if (!invokes.Contains(i)) continue; // cancelled by an earlier one
				if (i.every > 0) i.at += i.every;
				else invokes.Remove(i);
				Call(i.behaviour, i.method);
			}
			foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
			{
				doomed.Remove(d);
				Kill(d.obj);
			}
			keysUp.Clear();
			if (sceneToLoad != null) Load(sceneToLoad);
			sceneToLoad = null;
		}

		static void StartAll()
		{
			for (List<MonoBehaviour> todo; (todo = Live<MonoBehaviour>().FindAll(b => !b.started)).Count > 0;)
				foreach (var b in todo)
				{
					b.started = true;
					Call(b, "Start");
				}
		}

		/// <summary>Calls a method by name, private ones too, as the engine calls Start, Update and messages; an exception is logged.</summary>
		internal static void Call(MonoBehaviour b, string method)
		{
			if (!b || !b.gameObject.live || !b.gameObject.activeInHierarchy) return;
			try
			{
				b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(b, null);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
			}
		}

		internal static void Schedule(MonoBehaviour b, string method, float delay, float every) =>
			invokes.Add(new Invocation { behaviour = b, method = method, at = Time.time + delay, every = every });

		static void Kill(Object o)
		{
			o.destroyed = true;
			if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				return;
			}
			var go = (GameObject)o;
			go.components.OfType<MonoBehaviour>().ToList().ForEach(b => Call(b, "OnDestroy"));
			go.live = false;
			objects.Remove(go);
			go.transform.parent?.children.Remove(go.transform);
			go.components.ForEach(k => k.destroyed = true);
			go.transform.children.ToList().ForEach(child => Kill(child.gameObject));
		}

		internal static T Clone<T>(T original, Vector3? position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			var copy = CloneTree(original as GameObject ?? (original as Component).gameObject, null, map);
			if (position != null) (copy.transform.position, copy.transform.rotation) = (position.Value, rotation);
			// references that lead inside the original now lead to the clone's own parts
			foreach (var c in map.Values.OfType<MonoBehaviour>())
				for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out var own)) f.SetValue(c, own);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(from.name) { layer = from.layer };
			go.SetActive(from.activeSelf);
			map[from] = go;
			map[from.transform] = go.transform;
			go.transform.SetParent(parent, false);
			(go.transform.localPosition, go.transform.localRotation) = (from.transform.localPosition, from.transform.localRotation);
			foreach (var c in from.components.Skip(1)) map[c] = go.Add(c.Copy());
			foreach (var child in from.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		internal Numerics.Vector3 AsNumerics => new Numerics.Vector3(x, y, z);
		internal static Vector3 From(Numerics.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float magnitude => AsNumerics.Length();
		public float sqrMagnitude => AsNumerics.LengthSquared();
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.AsNumerics + b.AsNumerics);
		public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.AsNumerics - b.AsNumerics);
		public static Vector3 operator -(Vector3 a) => From(-a.AsNumerics);
		public static Vector3 operator *(Vector3 a, float d) => From(a.AsNumerics * d);
		public static Vector3 operator /(Vector3 a, float d) => From(a.AsNumerics / d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		internal static float Dot(Vector3 a, Vector3 b) => Numerics.Vector3.Dot(a.AsNumerics, b.AsNumerics);
		internal static Vector3 Cross(Vector3 a, Vector3 b) => From(Numerics.Vector3.Cross(a.AsNumerics, b.AsNumerics));
		public static Vector3 RotateTowards(Vector3 current, Vector3 target, float maxRadiansDelta, float maxMagnitudeDelta)
		{
			var angle = MathF.Acos(Math.Clamp(Dot(current.normalized, target.normalized), -1, 1));
			var turn = angle > 0 ? Quaternion.Slerp(Quaternion.identity, Quaternion.FromToRotation(current, target), maxRadiansDelta / angle) : Quaternion.identity;
			var length = current.magnitude + Math.Max(-maxMagnitudeDelta, Math.Min(maxMagnitudeDelta, target.magnitude - current.magnitude));
			return turn * current.normalized * length;
		}
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);
		Numerics.Quaternion AsNumerics => new Numerics.Quaternion(x, y, z, w);
		static Quaternion From(Numerics.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.AsNumerics * b.AsNumerics);
		public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(Numerics.Vector3.Transform(v.AsNumerics, q.AsNumerics));
		internal static Quaternion Inverse(Quaternion q) => From(Numerics.Quaternion.Inverse(q.AsNumerics));
		static Quaternion AngleAxis(float degrees, Vector3 axis) => From(Numerics.Quaternion.CreateFromAxisAngle(axis.AsNumerics, degrees * MathF.PI / 180));
		/// <summary>Z first, then X, then Y, in degrees.</summary>
		public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(Numerics.Quaternion.Slerp(a.AsNumerics, b.AsNumerics, Math.Clamp(t, 0, 1)));
		public static Quaternion LookRotation(Vector3 forward)
		{
			var z = forward.normalized;
			var x = Vector3.Cross(Vector3.up, z).normalized;
			if (x == Vector3.zero) return FromToRotation(Vector3.forward, z);
			var y = Vector3.Cross(z, x);
			return From(Numerics.Quaternion.CreateFromRotationMatrix(new Numerics.Matrix4x4(x.x, x.y, x.z, 0, y.x, y.y, y.z, 0, z.x, z.y, z.z, 0, 0, 0, 0, 1)));
		}
		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			Vector3 a = fromDirection.normalized, b = toDirection.normalized, axis = Vector3.Cross(a, b);
			var dot = Vector3.Dot(a, b);
			if (dot > -0.999999f) return From(Numerics.Quaternion.Normalize(new Numerics.Quaternion(axis.AsNumerics, 1 + dot)));
			axis = Vector3.Cross(Math.Abs(a.x) < 0.9f ? Vector3.right : Vector3.up, a).normalized; // opposite: half a turn about a square axis
			return new Quaternion(axis.x, axis.y, axis.z, 0);
		}
		public Vector3 eulerAngles
		{
			get
			{
				var sinX = Math.Clamp(2 * (w * x - y * z), -1, 1);
				var pitch = MathF.Asin(sinX);
				if (Math.Abs(sinX) > 0.9999f) return Degrees(pitch, MathF.Atan2(2 * (w * y - x * z), 1 - 2 * (y * y + z * z)), 0);
				return Degrees(pitch, MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)), MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)));
			}
			set => this = Euler(value.x, value.y, value.z);
		}
		static Vector3 Degrees(float x, float y, float z) => new Vector3(Degrees(x), Degrees(y), Degrees(z));
		static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public static float LerpAngle(float a, float b, float t)
		{
			var delta = ((b - a) % 360 + 360) % 360;
			return a + (delta > 180 ? delta - 360 : delta) * Math.Clamp(t, 0, 1);
		}
		public static float Round(float f) => MathF.Round(f);
		public static int RoundToInt(float f) => (int)MathF.Round(f);
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();
		/// <summary>0 to 1, both included.</summary>
		public static float value => generator.Next(0x1000001) / (float)0x1000000;
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => max > min ? generator.Next(min, max) : min;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
		public static Color cyan => new Color(0, 1, 1);
		public static Color red => new Color(1, 0, 0);
		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public class Collider : Component { }

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform => collider.transform;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => Raycast(origin, direction, out _, maxDistance, layerMask);

		/// <summary>The nearest sphere on the mask's layers along the ray; one that holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			var ray = direction.normalized;
			// Only SphereColliders are tested, unlike Unity, where colliders of any shape can be
			// hit.
			foreach (var sphere in Engine.Live<SphereCollider>().Where(s => (layerMask & 1 << s.gameObject.layer) != 0))
			{
				var fromCentre = origin - (sphere.transform.position + sphere.transform.rotation * sphere.center);
				float along = Vector3.Dot(fromCentre, ray), outside = fromCentre.sqrMagnitude - sphere.radius * sphere.radius;
				if (outside <= 0 || along * along < outside) continue;
				var distance = -along - MathF.Sqrt(along * along - outside);
				if (distance >= 0 && distance <= maxDistance)
					(maxDistance, hitInfo) = (distance, new RaycastHit { point = origin + ray * distance, collider = sphere });
			}
			return hitInfo.collider != null;
		}
	}

	/// <summary>Mass 1, no gravity: forces change the velocity in the fixed step, and the velocity moves the body.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		Vector3 force;
		public void AddForce(Vector3 f) => force += f;
		/// <summary>
		/// The position is ignored and the force only changes the velocity, unlike Unity, where a
		/// force applied off the centre of mass also adds torque.
		/// </summary>
		public void AddForceAtPosition(Vector3 f, Vector3 position) => force += f;
		public void AddRelativeForce(Vector3 f) => force += transform.rotation * f;
		internal void Step(float deltaTime)
		{
			velocity += force * deltaTime;
			force = Vector3.zero;
			transform.position += velocity * deltaTime;
		}
	}

	/// <summary>What an animator controller asset holds, handed to an Animator by the host.</summary>
	public class AnimatorController
	{
		public string Entry;
		public (string From, string Trigger, string To)[] Transitions = []; // From null: from any state
		public (string State, float Length, string Next)[] Timed = []; // states that go on to Next after Length seconds
		public (string State, float Time, string Method)[] Events = []; // a method called by name on the object's scripts
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) => name == state || name == "Base Layer." + state;
	}

	public class Animator : Behaviour
	{
		public float speed = 1;
		public AnimatorController controller;
		string state;
		float stateTime;
		HashSet<string> triggers = new HashSet<string>();
		public void SetTrigger(string name) => triggers.Add(name);
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state ?? controller.Entry };
		internal override Component Copy()
		{
			var copy = (Animator)base.Copy();
			copy.triggers = new HashSet<string>();
			return copy;
		}
		internal void Step(float deltaTime)
		{
			state ??= controller.Entry;
			var transition = controller.Transitions.FirstOrDefault(t => (t.From == null || t.From == state) && triggers.Remove(t.Trigger));
			if (transition.To != null)
			{
				(state, stateTime) = (transition.To, 0);
				return;
			}
			var before = stateTime;
			stateTime += deltaTime * speed;
			foreach (var e in controller.Events.Where(e => e.State == state && e.Time > before && e.Time <= stateTime).ToList())
				foreach (var b in gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, e.Method);
			foreach (var t in controller.Timed.Where(t => t.State == state && stateTime >= t.Length).ToList()) (state, stateTime) = (t.Next, 0);
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		/// <summary>
		/// Plays no sound: it only prints the source's name and volume.
		/// </summary>
		public void Play() => Console.WriteLine($"Audio: {name} plays at volume {volume}");
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Console.WriteLine($"Audio: {clip.name} at {position}, volume {volume}");
	}

	/// <summary>
	/// Only Escape exists here, with Unity's value of 27, unlike Unity's full key list.
	/// </summary>
	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		/// <summary>
		/// True only in the frame after Engine.Press, since Frame moves the pressed keys into
		/// keysUp at its start and clears them at its end; no key has a down or held state here.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static bool isPlaying = true;
		/// <summary>
		/// Sets the flag that ends the host's read loop, unlike Unity, where Quit is ignored in the
		/// editor.
		/// </summary>
		public static void Quit() => Engine.quit = true;
		/// <summary>
		/// Prints the URL instead of opening it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine($"Open URL: {url}");
	}

	/// <summary>Saved data, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
		public static void Save() { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireCube(Vector3 center, Vector3 size) => Console.WriteLine($"Gizmo: wire cube at {center}, size {size}, {color}");
	}

	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public class SpaceAttribute : Attribute { }
	public class HideInInspector : Attribute { }
	public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}

namespace UnityEngine.UI
{
	public class Button : Behaviour { public bool interactable = true; }
	/// <summary>
	/// value is not clamped to maxValue, unlike Unity's Slider, which keeps it between minValue and
	/// maxValue; there is no minValue here.
	/// </summary>
	public class Slider : Behaviour { public float value, maxValue = 1; }
	public class Text : Behaviour { public string text; }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>At the end of the frame, the live objects are replaced by the scene's.</summary>
		public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
	}
}
