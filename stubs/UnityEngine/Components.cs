// Stand-in for the game engine's built-in components, input, 2D physics and web access.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Touches and the mouse as the host sets them for the next frame.</summary>
	public static class Input
	{
		private static Touch[] current = new Touch[0];
		public static Touch[] touches => current;
		public static int touchCount => current.Length;
		public static Touch GetTouch(int index) => current[index];
		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Always false in this stub, unlike Unity, which reports the real mouse button; input
		/// comes only through SetTouch.
		/// </summary>
		public static bool GetMouseButton(int button) => false;
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetMouseButtonUp(int button) => false;

		public static void SetTouch(Vector2 position, TouchPhase phase)
		{
			current = new[] { new Touch { position = position, phase = phase } };
			mousePosition = position;
		}

		internal static void Clear() => current = new Touch[0];
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Transform transform { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform => collider?.transform;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public class Collider : Behaviour { }

	public class Collider2D : Behaviour
	{
		/// <summary>
		/// In this stub every point misses unless a subclass overrides this; Unity tests the
		/// collider's shape.
		/// </summary>
		public virtual bool OverlapPoint(Vector2 point) => false;
	}

	/// <summary>A box of the given size around its transform's position.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		public Vector2 offset;

		/// <summary>
		/// Ignores the transform's rotation and scale, which Unity applies to the box.
		/// </summary>
		public override bool OverlapPoint(Vector2 point)
		{
			Vector3 p = transform.position;
			return Math.Abs(point.x - p.x - offset.x) <= size.x / 2f && Math.Abs(point.y - p.y - offset.y) <= size.y / 2f;
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Never hits anything here, while Unity casts against 3D colliders.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = default;
			return false;
		}
	}

	public static class Physics2D
	{
		/// <summary>The front-most (lowest z) active, enabled collider at the point.</summary>
		public static Collider2D OverlapPoint(Vector2 point) =>
			World.FindObjectsOfType(typeof(Collider2D)).Cast<Collider2D>()
				.Where(c => c.enabled && c.OverlapPoint(point)).OrderBy(c => c.transform.position.z).FirstOrDefault();

		/// <summary>
		/// Direction is ignored and only the collider at origin is reported, while Unity casts
		/// along the direction.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D { collider = OverlapPoint(origin) };
	}

	/// <summary>Screen and world share one plane, so the mapping is plain.</summary>
	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main => (Camera)Object.FindObjectOfType(typeof(Camera));
		/// <summary>
		/// Returns the point unchanged; Unity converts it through the camera's projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
		public Ray ScreenPointToRay(Vector3 pos) => new Ray(pos, new Vector3(0f, 0f, 1f));
	}

	/// <summary>Clips are art: Play records the state; the host raises the animation events.</summary>
	public class Animator : Behaviour
	{
		public string State { get; private set; }
		/// <summary>
		/// Only records the state name, and nothing is animated as it would be in Unity.
		/// </summary>
		public void Play(string stateName) => State = stateName;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying never turns back to false in this stub.
		/// </summary>
		public void Play() => isPlaying = true;
	}

	/// <summary>A real HTTP GET, run in the background (a file:// address is read at once); isDone
	/// turns true when it ends. A frame that waits for it takes a frame's real time.</summary>
	public sealed class WWW : CustomYieldInstruction, IDisposable
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private readonly System.Threading.Tasks.Task<byte[]> task;
		private string failure;

		public WWW(string url)
		{
			if (url.StartsWith("file://"))
			{
				string path = new Uri(url).LocalPath;
				if (!System.IO.File.Exists(path)) failure = "not found: " + path;
				task = System.Threading.Tasks.Task.FromResult(failure == null ? System.IO.File.ReadAllBytes(path) : new byte[0]);
				return;
			}
			task = System.Threading.Tasks.Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage res = await client.GetAsync(url);
					if (!res.IsSuccessStatusCode) failure = (int)res.StatusCode + " " + res.ReasonPhrase;
					return await res.Content.ReadAsByteArrayAsync();
				}
				catch (Exception e)
				{
					failure = e.Message;
					return new byte[0];
				}
			});
		}

		public bool isDone => task.IsCompleted;
		public override bool keepWaiting => !task.Wait(TimeSpan.FromSeconds(World.FrameTime));
		public string error => isDone ? failure : null;
		public byte[] bytes => isDone ? task.Result : null;
		public string text => isDone ? System.Text.Encoding.UTF8.GetString(task.Result) : null;
		public Texture2D texture => isDone && failure == null ? new Texture2D { data = task.Result } : null;
		public void Dispose() { }
	}

	/// <summary>A key-value store kept in the file that UNITY_PLAYERPREFS names (read again at each
	/// launch; an empty file is an empty store), or in memory.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> values;

		private static string Path => Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (Path != null && System.IO.File.Exists(Path) && new System.IO.FileInfo(Path).Length > 0)
						values = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(Path));
				}
				return values;
			}
		}

		internal static void Launch()
		{
			if (Path != null) values = null;
		}

		private static void Set(string key, string value)
		{
			Values[key] = value;
			// Every change is written to the file at once, while Unity writes on Save or on quit.
			Save();
		}

		public static void Save()
		{
			if (Path != null) System.IO.File.WriteAllText(Path, System.Text.Json.JsonSerializer.Serialize(Values));
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetInt(string key, int value) => Set(key, value.ToString());
		public static void SetFloat(string key, float value) => Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, value);
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) =>
			Values.TryGetValue(key, out string v) && float.TryParse(v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
	}
}
