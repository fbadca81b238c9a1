// Stand-in for the game engine's value types, attributes and small static services.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public abstract class PropertyAttribute : Attribute { }

	public class ScriptableObject : Object { }
	public sealed class Sprite : Object { }
	public sealed class Texture2D : Object
	{
		public byte[] data;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0f, 0f);
		public static Vector2 up => new Vector2(0f, 1f);
		public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
		public override string ToString() => "(" + x + ", " + y + ")";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0f) { }
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
		public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}

	/// <summary>Kept as its Euler angles: nothing in the game composes rotations.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion();
		/// <summary>
		/// Angles are kept as given, so eulerAngles can read -90 where Unity would report 270.
		/// </summary>
		public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
		public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1f, 1f, 1f);
		public static Color gray => new Color(0.5f, 0.5f, 0.5f);
		public static bool operator ==(Color l, Color r) => l.r == r.r && l.g == r.g && l.b == r.b && l.a == r.a;
		public static bool operator !=(Color l, Color r) => !(l == r);
		public override bool Equals(object o) => o is Color c && this == c;
		public override int GetHashCode() => r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode();
		public override string ToString() => "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
	}

	public struct Mathf
	{
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Clamp01(float f) => f < 0f ? 0f : f > 1f ? 1f : f;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}

	public static class Random
	{
		private static readonly System.Random rnd = new System.Random();
		public static float Range(float min, float max) => min + (float)rnd.NextDouble() * (max - min);
		public static int Range(int min, int max) => max <= min ? min : rnd.Next(min, max);
	}

	public struct LayerMask
	{
		public int value;
		/// <summary>
		/// Only layers 0 and 5 have names here; Unity returns the names set in the project.
		/// </summary>
		public static string LayerToName(int layer) => layer == 5 ? "UI" : layer == 0 ? "Default" : "Layer" + layer;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time => World.Time;
		public static float deltaTime => World.FrameTime * timeScale;
		public static float unscaledDeltaTime => World.FrameTime;
		public static float realtimeSinceStartup => World.Time;
		public static int frameCount => World.FrameCount;
	}

	public static class Debug
	{
		public static readonly List<string> Logs = new List<string>();
		private static void Write(string kind, object message)
		{
			string line = kind + message;
			Logs.Add(line);
			Console.Error.WriteLine(line);
		}
		public static void Log(object message) => Write("", message);
		public static void LogWarning(object message) => Write("warning: ", message);
		public static void LogError(object message) => Write("error: ", message);
		public static void LogException(Exception exception) => Write("exception: ", exception.ToString());
	}

	public static class Application
	{
		/// <summary>Each URL that the game asked the system to open, in order.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		/// <summary>
		/// Records and prints the URL instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Console.WriteLine("open url: " + url);
		}
		/// <summary>
		/// Gives the process's working directory, not the per-app folder that Unity gives.
		/// </summary>
		public static string persistentDataPath => Environment.CurrentDirectory;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes here, while Unity reports the real screen.
		/// </summary>
		public static int width = 640;
		public static int height = 1136;
		public static float dpi = 320f;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>
		/// Does nothing and is finished at once, while Unity frees unreferenced assets.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		internal float until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		private readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal readonly SceneData data;
		internal Scene(SceneData d) { data = d; }
		public string name => data?.name;
		public bool IsValid() => data != null;
		public bool isLoaded => data != null && World.FindScene(data.name) == data;
		public GameObject[] GetRootGameObjects() => data.roots.ToArray();
	}

	public static class SceneManager
	{
		public static int sceneCount => World.SceneCount;
		public static Scene GetSceneAt(int index) => new Scene(World.SceneAt(index));
		public static Scene GetActiveScene() => new Scene(World.Active);
		public static Scene GetSceneByName(string name) => new Scene(World.FindScene(name));
		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(sceneName, mode);

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			var op = new AsyncOperation();
			World.LoadScene(sceneName, mode == LoadSceneMode.Additive, op);
			return op;
		}
	}
}
