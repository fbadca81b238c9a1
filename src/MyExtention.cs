/*
 * Extension helpers used across the game: collecting components from a transform's direct
 * children, bit and list comparisons, and switching objects or sprites on and off.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 拡張メソッド
/// </summary>
public static class MyExtention
{
	// 直下の子のコンポーネントを並び順で返す
	public static List<T> GetAllChildren<T>(this Transform self, bool includeInactive = false)
	{
		List<T> list = new List<T>();
		// Grandchildren are not visited; without includeInactive, a child under an inactive parent
		// is skipped even if its own flag is on.
		for (int i = 0; i < self.childCount; ++i)
		{
			Transform child = self.GetChild(i);
			T component = child.GetComponent<T>();
			if ((includeInactive || child.gameObject.activeInHierarchy) && component != null)
			{
				list.Add(component);
			}
		}
		return list;
	}

	public static bool HasFlag(this int value, int flag)
	{
		// True if any bit of flag is set, so 6.HasFlag(4) and 4.HasFlag(6) are both true.
		return (value & flag) != 0;
	}

	// 順番と数が同じかどうか
	public static bool ListEqual<T>(this List<T> a, List<T> b)
	{
		if (a.Count != b.Count)
		{
			return false;
		}
		for (int i = 0; i < a.Count; ++i)
		{
			if (!EqualityComparer<T>.Default.Equals(a[i], b[i]))
			{
				return false;
			}
		}
		return true;
	}

	public static void SetActive(this Component self, bool value)
	{
		self.gameObject.SetActive(value);
	}

	// iscolor: 表示したまま、灰色にして押せなくする
	public static void SetActive(this UIBasicSprite self, bool iscolor, bool value)
	{
		if (!iscolor)
		{
			self.gameObject.SetActive(value);
			return;
		}
		self.color = value ? Color.white : Color.gray;
		Collider2D coll = self.GetComponent<Collider2D>();
		if (coll != null)
		{
			coll.enabled = value;
		}
	}

	// アルファ値を設定
	public static void SetColor(this SpriteRenderer self, float value)
	{
		// Color is a struct, so it is copied, changed and assigned back.
		Color color = self.color;
		color.a = value;
		self.color = color;
	}
}
