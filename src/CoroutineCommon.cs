using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 共通コルーチン
/// Runs waits and scheduled actions on a hidden runner that survives scene loads.
/// </summary>
public class CoroutineCommon : MonoBehaviour
{
	private static CoroutineCommon runner;

	internal static CoroutineCommon Runner
	{
		get
		{
			if (runner == null)
			{
				GameObject obj = new GameObject("CoroutineCommon");
				DontDestroyOnLoad(obj);
				runner = obj.AddComponent<CoroutineCommon>();
			}
			return runner;
		}
	}

	public static Coroutine Wait(float time)
	{
		return Runner.StartCoroutine(IWait(time, null));
	}

	// 1フレーム後に実行
	public static Coroutine Wait(Action action)
	{
		return Runner.StartCoroutine(IWait(0f, action));
	}

	private static IEnumerator IWait(float time, Action action)
	{
		yield return new WaitForSeconds(time);
		if (action != null)
		{
			action();
		}
	}
}
