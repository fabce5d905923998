// Stand-in for the Unity engine's small types: vectors, time, input, PlayerPrefs, Application,
// Debug, audio, animation and the 2D body and colliders (a body moves only when a script or the host
// moves it; contacts come from the host through GameObject.SendMessage).
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			var d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion();
		/// <summary>
		/// Angles are kept exactly as given, so Euler(0, 0, -90).eulerAngles.z reads -90 here,
		/// where Unity reads back 270.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
		public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion { eulerAngles = axis * angle };
	}

	public static class Mathf
	{
		public const float Rad2Deg = 180f / MathF.PI;
		public static float Abs(float f) => MathF.Abs(f);
		public static float Atan2(float y, float x) => MathF.Atan2(y, x);
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	/// <summary>
	/// Only these five keys exist, so Enum.Parse fails on any other name; Unity's KeyCode covers
	/// the full keyboard.
	/// </summary>
	public enum KeyCode { Escape, LeftArrow, RightArrow, UpArrow, DownArrow }

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);

		/// <summary>
		/// Values jump straight to -1, 0 or 1, and any name other than Horizontal reads the up and
		/// down arrows; Unity smooths keyboard axes and throws on an axis it doesn't know.
		/// </summary>
		public static float GetAxis(string axisName) => axisName == "Horizontal"
			? Axis(KeyCode.RightArrow, KeyCode.LeftArrow) : Axis(KeyCode.UpArrow, KeyCode.DownArrow);

		static float Axis(KeyCode plus, KeyCode minus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
	}

	/// <summary>An in-memory store for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static bool HasKey(string key) => ints.ContainsKey(key);
		public static void Save() { }
	}

	public static class Application
	{
		public static void Quit()
		{
			Debug.Log("quit");
			Engine.quit = true;
		}

		public static void LoadLevel(string name) => SceneManager.LoadScene(name);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true once Play is called, whereas Unity clears it when the clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetBool(string name, bool value) => values[name] = value;
		public void SetFloat(string name, float value) => values[name] = value;
	}

	public enum ForceMode2D { Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public float mass = 1f;
		public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force / mass;
	}

	public class Collider2D : Behaviour { }

	public class CapsuleCollider2D : Collider2D { }

	public class SpriteRenderer : Component
	{
		public Vector2 size;
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	public class Collision2D
	{
		public readonly GameObject gameObject;
		public readonly ContactPoint2D[] contacts;
		public Transform transform => gameObject.transform;

		public Collision2D(GameObject other, Vector2 point)
		{
			gameObject = other;
			contacts = new[] { new ContactPoint2D { point = point } };
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	/// <summary>A load takes effect at the end of the frame.</summary>
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex)
		{
			if (sceneBuildIndex >= 0 && sceneBuildIndex < Engine.scenes.Count)
				Engine.pending = sceneBuildIndex;
			else
				Debug.Log("no scene " + sceneBuildIndex);
		}

		public static void LoadScene(string sceneName)
		{
			int i = Engine.scenes.FindIndex(s => s.name == sceneName);
			if (i < 0)
				Debug.Log("no scene " + sceneName);
			else
				LoadScene(i);
		}

		public static Scene GetActiveScene() => new Scene { buildIndex = Engine.active, name = Engine.scenes[Engine.active].name };
	}
}

namespace UnityEngine.UI
{
	public class Slider : Component
	{
		/// <summary>
		/// value is never clamped here, whereas Unity's Slider keeps it between its minimum and
		/// maxValue.
		/// </summary>
		public float maxValue = 1f, value;
	}

	public class Text : Component
	{
		public string text;
	}

	public class Image : Component { }

	public class Button : Component
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent
		{
			readonly List<Action> calls = new List<Action>();
			public void AddListener(Action call) => calls.Add(call);

			public void Invoke()
			{
				foreach (var c in calls.ToArray())
					c();
			}
		}
	}
}
