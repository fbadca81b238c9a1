/*
 * Hands out effect copies from one shared pool under the scene's ObjectPool. A copy is matched by
 * prefab name and reused once it is inactive, and each copy turns itself off again one second
 * after it is handed out.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// タップエフェクトのプール
/// </summary>
public class ObjectPool : MonoBehaviour
{
	private static ObjectPool instance;

	private readonly List<GameObject> pool = new List<GameObject>();

	public static void PoolCheck()
	{
		if (instance == null)
		{
			instance = FindObjectOfType<ObjectPool>();
		}
	}

	// 使っていないものを再利用、なければ作る
	public static GameObject GetGameObject(GameObject prefab)
	{
		PoolCheck();
		// Destroyed entries compare equal to null; dropping them keeps the name check below from
		// touching them.
		instance.pool.RemoveAll(obj => obj == null);
		GameObject found = instance.pool.Find(obj => !obj.activeSelf && obj.name == prefab.name);
		if (found == null)
		{
			found = Instantiate(prefab);
			found.name = prefab.name;
			found.transform.SetParent(instance.transform);
			instance.pool.Add(found);
		}
		found.SetActive(true);
		instance.StartCoroutine(instance.IRelease(found));
		return found;
	}

	// エフェクトが終わったら戻す
	private System.Collections.IEnumerator IRelease(GameObject obj)
	{
		yield return new WaitForSeconds(1f);
		obj.SetActive(false);
	}
}
