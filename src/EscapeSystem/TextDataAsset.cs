/*
 * A ScriptableObject that holds dialogue scripts, each chosen by a level tag and a call tag, plus
 * character pictures chosen by character tag. Each script has start and end hooks and an ordered
 * list of lines. Each line has its own hooks, speaker fields, face tag and send speed. A face tag
 * is matched against sprite names in that character's face list. Lookups are linear and return the
 * first match or null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EscapeSystem
{
	/// <summary>
	/// テキストウィンドウの文字データとキャラクターの絵
	/// </summary>
	public class TextDataAsset : ScriptableObject
	{
		/// <summary>
		/// 表示の前後に実行する処理
		/// </summary>
		[Serializable]
		public class EventData
		{
			/// <summary>
			/// The hook can be a plain action, a coroutine, or both.
			/// </summary>
			public Action action;
			public IEnumerator ienumerator;
		}

		/// <summary>
		/// 一行分の文字データ
		/// </summary>
		[Serializable]
		public class DataObj
		{
			public EventData start = new EventData();
			public EventData end = new EventData();
			public string text;
			public string charatag;
			public string charaname;
			public string facetag;
			public string point;
			public float sendspeed;
		}

		/// <summary>
		/// レベルと呼び出しタグで選ぶ文字データの並び
		/// </summary>
		[Serializable]
		public class TextData
		{
			public string leveltag;
			public string calltag;
			public EventData start = new EventData();
			public EventData end = new EventData();
			public List<DataObj> dataobjs = new List<DataObj>();
		}

		/// <summary>
		/// キャラクターの絵と表情
		/// </summary>
		[Serializable]
		public class TextureData
		{
			public string charatag;
			public Sprite chara;
			public List<Sprite> faces = new List<Sprite>();

			// 表情はSpriteの名前で選ぶ
			public Sprite GetFaceSprite(string facetag)
			{
				// Returns the first sprite whose name equals facetag, or null.
				return faces.Find(face => face.name == facetag);
			}
		}

		public List<TextData> texts = new List<TextData>();

		public List<TextureData> charas = new List<TextureData>();

		// なければnull
		public TextData GetTextData(string leveltag, string calltag)
		{
			// Both tags must match; with duplicates the earlier list entry wins.
			return texts.Find(data => data.leveltag == leveltag && data.calltag == calltag);
		}

		public TextureData GetCharaData(string charatag)
		{
			return charas.Find(data => data.charatag == charatag);
		}
	}
}
