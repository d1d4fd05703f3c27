// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that the components in src/
// call, with the engine's behaviour that they rely on, and Frames.Step for the host's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		// Unity removes the component at the end of the frame; here it leaves its GameObject at once.
		public static void Destroy (Object obj) {
			// Unity also sends OnDisable and then OnDestroy to an enabled behaviour it destroys;
			// none is sent here, and a GameObject passed in is left in place, where Unity would
			// destroy it.
			Component component = obj as Component;
			if (component != null) {
				component.gameObject.components.Remove (component);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
		private bool mEnabled = true;
		private bool awoken;

		public bool enabled {
			get { return mEnabled; }
			set {
				if (mEnabled == value) {
					return;
				}
				mEnabled = value;
				if (gameObject.activeSelf) {
					message (value ? "OnEnable" : "OnDisable");
				}
			}
		}

		internal void awake () {
			if (!awoken) {
				awoken = true;
				message ("Awake");
			}
		}

		// A message goes to the private method of that name on the most derived class that declares one.
		internal void message (string name) {
			if (!gameObject.components.Contains (this)) {
				return;
			}
			for (Type type = GetType (); type != typeof(Behaviour); type = type.BaseType) {
				MethodInfo method = type.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null) {
					method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour {
	}

	public class GameObject : Object {
		public string name;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; } = true;

		public void SetActive (bool value) {
			if (activeSelf == value) {
				return;
			}
			activeSelf = value;
			Behaviour[] behaviours = components.OfType<Behaviour> ().ToArray ();
			foreach (Behaviour behaviour in behaviours) {
				if (value) {
					behaviour.awake ();
				}
			}
			foreach (Behaviour behaviour in behaviours) {
				if (behaviour.enabled && activeSelf == value) {
					behaviour.message (value ? "OnEnable" : "OnDisable");
				}
			}
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null && activeSelf) {
				behaviour.awake ();
				if (behaviour.enabled) {
					behaviour.message ("OnEnable");
				}
			}
			return component;
		}

		public T GetComponent<T> () {
			// The Transform is kept outside components, so GetComponent<Transform>() gives null
			// here, unlike Unity, which returns the object's transform.
			return components.OfType<T> ().FirstOrDefault ();
		}

		public override string ToString () {
			return name;
		}
	}

	// The host's part: one frame, FixedUpdate then Update to each enabled behaviour of the active objects.
	public static class Frames {
		public static void Step (float deltaTime, params GameObject[] objects) {
			Time.deltaTime = deltaTime;
			// Only FixedUpdate and Update are sent. Unity also calls Start once before a
			// behaviour's first Update, which never happens here, and it runs FixedUpdate on its
			// own fixed step, zero or more times a frame, not once per frame with the frame's
			// deltaTime.
			foreach (string name in new[] { "FixedUpdate", "Update" }) {
				foreach (GameObject obj in objects) {
					foreach (Behaviour behaviour in obj.components.OfType<Behaviour> ().ToArray ()) {
						if (obj.activeSelf && behaviour.enabled) {
							behaviour.message (name);
						}
					}
				}
			}
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}

		// No parents here, so world space is local space.
		public Vector3 position {
			get { return localPosition; }
			set { localPosition = value; }
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		internal N.Vector3 numerics { get { return new N.Vector3 (x, y, z); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public Vector3 normalized {
			get {
				float magnitude = Mathf.Sqrt (sqrMagnitude);
				return magnitude > 1e-5f ? this / magnitude : zero;
			}
		}

		public static float Distance (Vector3 a, Vector3 b) {
			return Mathf.Sqrt ((a - b).sqrMagnitude);
		}

		public static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			t = Mathf.Lerp (0, 1, t);
			return a + (b - a) * t;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode () { return numerics.GetHashCode (); }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }

		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Quaternion {
		internal N.Quaternion numerics;

		public static Quaternion identity { get { return new Quaternion { numerics = N.Quaternion.Identity }; } }

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			return new Quaternion { numerics = N.Quaternion.CreateFromAxisAngle (axis.normalized.numerics, angle * Mathf.Deg2Rad) };
		}

		// Unity's order: z, then x, then y.
		internal static Quaternion Euler (Vector3 e) {
			return new Quaternion { numerics = N.Quaternion.CreateFromYawPitchRoll (e.y * Mathf.Deg2Rad, e.x * Mathf.Deg2Rad, e.z * Mathf.Deg2Rad) };
		}

		public Vector3 eulerAngles {
			get {
				N.Quaternion q = numerics;
				float m12 = 2 * (q.Y * q.Z - q.W * q.X);
				float x = MathF.Asin (Math.Clamp (-m12, -1, 1)), y, z = 0;
				if (Mathf.Abs (m12) < 0.99999f) {
					y = MathF.Atan2 (2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
					z = MathF.Atan2 (2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				} else {
					y = MathF.Atan2 (-2 * (q.X * q.Z - q.W * q.Y), 1 - 2 * (q.Y * q.Y + q.Z * q.Z));
				}
				return new Vector3 (degrees (x), degrees (y), degrees (z));
			}
		}

		private static float degrees (float radians) {
			float d = radians * 180 / Mathf.PI % 360;
			return d < 0 ? d + 360 : d;
		}
	}

	public static class Mathf {
		public const float PI = MathF.PI;
		public const float Deg2Rad = PI / 180;
		public static float Abs (float f) { return Math.Abs (f); }
		public static float Sign (float f) { return f >= 0 ? 1 : -1; }
		public static float Max (float a, float b) { return Math.Max (a, b); }
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static float Sqrt (float f) { return MathF.Sqrt (f); }
		public static float Pow (float f, float p) { return MathF.Pow (f, p); }
		public static float Cos (float f) { return MathF.Cos (f); }
		public static float Sin (float f) { return MathF.Sin (f); }

		public static float Lerp (float a, float b, float t) {
			return a + (b - a) * Math.Clamp (t, 0, 1);
		}
	}

	public static class Debug {
		public static void LogError (object message) {
			Console.Error.WriteLine (message);
		}
	}

	public class AddComponentMenuAttribute : Attribute {
		public AddComponentMenuAttribute (string menuName) {
		}
	}
}
