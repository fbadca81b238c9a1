/*
 * Collects callbacks and runs all of them each time an animation event calls OnEvent on this
 * component.
 */
using System;
using UnityEngine;

/// <summary>
/// アニメーションイベントから登録された処理を呼ぶ
/// </summary>
public class AddEventDelegate : MonoBehaviour
{
	private Action callback;

	public void AddEvent(Action _callback)
	{
		// Adds to a multicast delegate with no removal, so registering the same callback twice
		// runs it twice.
		callback += _callback;
	}

	// アニメーションイベントで実行
	public void OnEvent()
	{
		if (callback != null)
		{
			callback();
		}
	}
}
