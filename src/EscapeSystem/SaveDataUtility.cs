/*
 * Keeps one stage's key/value strings in memory and persists every stage together as JSON in a
 * single PlayerPrefs entry. Load picks the active scene's dictionary, the typed Get and Set
 * methods work only on memory, and Flush merges memory back under the stage name recorded by the
 * last Load. Numbers use the invariant culture, and float lists are comma-joined in round-trip
 * format. Colors take four floats, and a transform key takes nine floats: position, Euler
 * rotation, then scale.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace EscapeSystem
{
	/// <summary>
	/// ステージごとのセーブデータ
	/// Load reads the current stage's data into memory; Flush writes it back to the stage it was
	/// loaded for. Every stage is kept under one PlayerPrefs key, which InitData deletes.
	/// </summary>
	public static class SaveDataUtility
	{
		private const string PREFSKEY = "SaveDataUtility";

		/// <summary>
		/// Null until the first Load; Flush uses it as its target, so data read in one scene is
		/// written back under that scene even after the scene changes.
		/// </summary>
		private static string stage;

		private static Dictionary<string, string> data = new Dictionary<string, string>();

		/// <summary>
		/// 読み込み中のステージの値 (表示用)
		/// </summary>
		public static IReadOnlyDictionary<string, string> Values
		{
			get { return data; }
		}

		private static Dictionary<string, Dictionary<string, string>> AllStages()
		{
			string json = PlayerPrefs.GetString(PREFSKEY, string.Empty);
			// An absent key yields an empty map; malformed JSON makes Deserialize throw.
			return json == string.Empty ? new Dictionary<string, Dictionary<string, string>>()
				: JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(json);
		}

		public static void Load()
		{
			stage = SceneManager.GetActiveScene().name;
			Dictionary<string, string> stored;
			data = AllStages().TryGetValue(stage, out stored) ? stored : new Dictionary<string, string>();
		}

		public static void Flush()
		{
			if (stage == null)
			{
				return;
			}
			Dictionary<string, Dictionary<string, string>> all = AllStages();
			// Stores a copy, so later edits to data do not reach the map being serialized; other
			// stages are kept as they were read.
			all[stage] = new Dictionary<string, string>(data);
			PlayerPrefs.SetString(PREFSKEY, JsonSerializer.Serialize(all));
		}

		// 全ステージのデータを消す
		public static void InitData()
		{
			PlayerPrefs.DeleteKey(PREFSKEY);
			// The remembered stage is kept, so a later Flush writes the now empty data back under
			// it.
			data = new Dictionary<string, string>();
		}

		private static float[] GetFloats(string key)
		{
			string value;
			// A missing key gives null, so callers fall back to their default; a non-numeric part
			// makes float.Parse throw.
			return data.TryGetValue(key, out value) ? value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray() : null;
		}

		private static void SetFloats(string key, params float[] values)
		{
			data[key] = string.Join(",", values.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));
		}

		public static bool GetBool(string key, bool defaultvalue = false)
		{
			// Stored as 0 or 1; any nonzero stored number reads as true, and with no key a default
			// of true gives 1, so the result is true.
			return GetInt(key, defaultvalue ? 1 : 0) != 0;
		}

		public static void SetBool(string key, bool value)
		{
			SetInt(key, value ? 1 : 0);
		}

		public static int GetInt(string key, int defaultvalue = 0)
		{
			string value;
			// A stored value that is not an integer makes int.Parse throw instead of returning the
			// default.
			return data.TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultvalue;
		}

		public static void SetInt(string key, int value)
		{
			data[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultvalue = "")
		{
			string value;
			return data.TryGetValue(key, out value) ? value : defaultvalue;
		}

		public static void SetString(string key, string value)
		{
			data[key] = value;
		}

		public static Color GetColor(string key, Color defaultvalue)
		{
			float[] v = GetFloats(key);
			// Expects at least four floats; a shorter list throws on indexing.
			return v == null ? defaultvalue : new Color(v[0], v[1], v[2], v[3]);
		}

		public static void SetColor(string key, Color color)
		{
			SetFloats(key, color.r, color.g, color.b, color.a);
		}

		// key_transform: 位置、回転、スケールの9つの値
		public static void SetTransform(string key, Transform transform)
		{
			Vector3 p = transform.localPosition, r = transform.localEulerAngles, s = transform.localScale;
			SetFloats(key, p.x, p.y, p.z, r.x, r.y, r.z, s.x, s.y, s.z);
		}

		private static Vector3 GetTransformPart(string key, int part, Vector3 defaultvalue)
		{
			float[] v = GetFloats(key);
			// Part 1 reads v[3], v[4], v[5], the Euler angles, and part 2 reads v[6] to v[8], the
			// scale, so the key must hold all nine values written by SetTransform.
			return v == null ? defaultvalue : new Vector3(v[part * 3], v[part * 3 + 1], v[part * 3 + 2]);
		}

		public static Vector3 GetLocalPos(string key, Vector3 defaultvalue)
		{
			return GetTransformPart(key, 0, defaultvalue);
		}

		public static Quaternion GetLocalRote(string key, Vector3 defaultvalue)
		{
			// The default is Euler angles in degrees, converted like a stored value.
			return Quaternion.Euler(GetTransformPart(key, 1, defaultvalue));
		}

		public static Vector3 GetLocalScale(string key, Vector3 defaultvalue)
		{
			return GetTransformPart(key, 2, defaultvalue);
		}
	}
}
