/*
 * A ScriptableObject asset that maps sprite names to asset bundle tags through a serialized list
 * of pairs, searched on demand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ABData
{
	/// <summary>
	/// スプライト名からアセットバンドルのタグを引くデータ
	/// </summary>
	public class AssetBundleData : ScriptableObject
	{
		[Serializable]
		public class Entry
		{
			public string spritename;
			public string tag;
		}

		public List<Entry> entries = new List<Entry>();

		// なければnull
		public string GetAssetBundleTag(string spritename)
		{
			// Linear search in list order, so with duplicate sprite names the first entry wins; no
			// match returns null.
			Entry entry = entries.Find(e => e.spritename == spritename);
			return entry != null ? entry.tag : null;
		}
	}
}
