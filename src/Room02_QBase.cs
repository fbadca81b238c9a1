/*
 * Base for room scripts: Init starts IInit, which stores the Room02 that subclasses use after
 * yielding base.IInit; GetItem forwards to it.
 */
using System.Collections;

using UnityEngine;

public class Room02_QBase : MonoBehaviour, IRoom02Extention {

	protected Room02 room02;

	protected EscapeSystem.ItemManager GetItem
	{
		get { return room02.GetItem; }
	}

	public Coroutine Init (Room02 _room02)
	{
		return StartCoroutine(IInit(_room02));
	}
		
	protected virtual IEnumerator IInit (Room02 _room02)
	{
		// ルーム取得
		room02 = _room02;
		yield return null;
	}
}
