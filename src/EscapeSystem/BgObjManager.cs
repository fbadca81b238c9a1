/*
 * Indexes a three-level hierarchy of stages, backgrounds and touchable objects, and switches which
 * stage and background are shown. Init must finish before the lookups, because it fills all three
 * dictionaries and tags every object with its background name. Lookups key objects as
 * "background/object", the same form as IObjEvent.SearchTag. IsColl merges a plain flag with a
 * lock that resetting the flag cannot clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EscapeSystem
{
	/// <summary>
	/// 背景とそのオブジェクトの管理
	/// Children are stages, their children backgrounds, and below those the objects. One
	/// background is shown at a time.
	/// </summary>
	public class BgObjManager : MonoBehaviour
	{
		/// <summary>
		/// Keyed by GameObject name, so a later child with the same name replaces the earlier one.
		/// </summary>
		private readonly Dictionary<string, GameObject> stages = new Dictionary<string, GameObject>();

		/// <summary>
		/// Keyed by background name alone across all stages, so the same background name under two
		/// stages keeps only the last one.
		/// </summary>
		private readonly Dictionary<string, GameObject> bgs = new Dictionary<string, GameObject>();

		private readonly Dictionary<string, BgObjEvent> objs = new Dictionary<string, BgObjEvent>();

		private bool iscoll;

		public string GetBgName { get; private set; }

		// true: 背景の操作禁止
		public bool IsColl
		{
			// Setting IsColl to false leaves it true while IsCollLock is set.
			get { return iscoll || IsCollLock; }
			set { iscoll = value; }
		}

		// 脱出演出中の解けないロック
		public bool IsCollLock { get; set; }

		public IEnumerator Init()
		{
			foreach (Transform stage in transform.GetAllChildren<Transform>(true))
			{
				stages[stage.name] = stage.gameObject;
				foreach (Transform bg in stage.GetAllChildren<Transform>(true))
				{
					bgs[bg.name] = bg.gameObject;
					// The first background active in the hierarchy during the scan becomes the
					// current one; if none is active, GetBgName stays null until ActiveStage runs.
					if (GetBgName == null && bg.gameObject.activeInHierarchy)
					{
						GetBgName = bg.name;
					}
					// Includes inactive objects, so hidden objects are still registered and get
					// their saved state applied.
					foreach (BgObjEvent obj in bg.GetComponentsInChildren<BgObjEvent>(true))
					{
						obj.GroupTag = bg.name;
						objs[Key(bg.name, obj.name)] = obj;
						if (obj.GetSaveData != null)
						{
							obj.GetSaveData.DataSet();
						}
					}
				}
				// Yields once per stage, which spreads the scan over frames; the caller has to run
				// it as a coroutine to completion.
				yield return null;
			}
		}

		private static string Key(string bgtag, string objtag)
		{
			return PublicMethod.StringBuild(bgtag, "/", objtag);
		}

		public BgObjEvent GetBgObjEvent(string bgtag, string objtag)
		{
			BgObjEvent obj;
			// A missing key logs an error and returns null, so callers must handle null.
			if (!objs.TryGetValue(Key(bgtag, objtag), out obj))
			{
				Debug.LogError(PublicMethod.StringBuild("BgObjEvent not found: ", bgtag, " ", objtag));
			}
			return obj;
		}

		// オブジェクトのコンポーネント (イベントのない名前付きオブジェクトも探す)
		public T GetBgObjEventComponent<T>(string bgtag, string objtag)
		{
			BgObjEvent obj;
			if (objs.TryGetValue(Key(bgtag, objtag), out obj))
			{
				return obj.GetComponent<T>();
			}
			GameObject bg;
			if (bgs.TryGetValue(bgtag, out bg))
			{
				// Fallback for named objects without a BgObjEvent: returns the first Transform of
				// that name under the background, including inactive ones, or the default when the
				// background or name is unknown.
				foreach (Transform child in bg.GetComponentsInChildren<Transform>(true))
				{
					if (child.name == objtag)
					{
						return child.GetComponent<T>();
					}
				}
			}
			return default(T);
		}

		// 背景を切り替える (知らない名前は無視)
		public void ActiveStage(string stagetag, string bgtag)
		{
			GameObject stage, bg;
			// Both names must be registered; otherwise nothing changes and only a log line is
			// written.
			if (!stages.TryGetValue(stagetag, out stage) || !bgs.TryGetValue(bgtag, out bg))
			{
				Debug.Log(PublicMethod.StringBuild("ActiveStage: no background ", stagetag, " ", bgtag));
				return;
			}
			// Every other background and stage is deactivated, so exactly one of each stays
			// active.
			foreach (GameObject other in bgs.Values)
			{
				other.SetActive(other == bg);
			}
			foreach (GameObject other in stages.Values)
			{
				other.SetActive(other == stage);
			}
			GetBgName = bgtag;
		}
	}
}
