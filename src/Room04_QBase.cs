/*
 * Shared base for room add-ons: Init runs the overridable IInit as a coroutine and returns the
 * Coroutine so callers can wait until the stored room04 is ready.
 */
using UnityEngine;
using System.Collections;

public class Room04_QBase : MonoBehaviour, IRoom04Extention {

	protected Room04 room04;

	protected EscapeSystem.ItemManager GetItem{get{return room04.GetItem;}}

	public Coroutine Init(Room04 _room04)
	{
		return StartCoroutine(IInit(_room04));
	}

	protected virtual IEnumerator IInit(Room04 _room04)
	{
		// Derived overrides call this first, since GetItem and all room access depend on room04.
		room04 = _room04;
		yield return null;
	}
}
