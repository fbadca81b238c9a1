/*
 * Works like AddEventDelegate but fires through OnSystemEvent, so one object can answer two
 * separately named animation events.
 */
using System;
using UnityEngine;

/// <summary>
/// アニメーションイベントから登録された処理を呼ぶ (AddEventDelegateとは別のイベント名)
/// </summary>
public class AddEventSystem : MonoBehaviour
{
	private Action callback;

	public void AddEvent(Action _callback)
	{
		callback += _callback;
	}

	// アニメーションイベントで実行
	public void OnSystemEvent()
	{
		if (callback != null)
		{
			callback();
		}
	}
}
