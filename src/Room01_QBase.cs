/*
 * Shared base for room extensions. Init starts IInit as a coroutine and returns it so the caller
 * can wait on it; overrides must yield base.IInit first so that room01 is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EscapeSystem;

public class Room01_QBase : MonoBehaviour,IRoom01Extention {
	protected Room01 room01;

	protected EscapeSystem.ItemManager GetItem { get { return room01.GetItem; } }

	public Coroutine Init(Room01 _room01) {
		return StartCoroutine(IInit(_room01));
	}

	protected virtual
	IEnumerator
	IInit(Room01 _room01) {
		room01 = _room01;
		yield return null;
	}
}
