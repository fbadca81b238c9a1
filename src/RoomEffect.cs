/*
 * Drives a room reward effect. CardEventStart shows one card with a flush, waits through
 * CoroutineCommon.Wait(3), then calls animafinished. KeyEventStart plays a card-to-key animation
 * whose end handler shows the key, and the glory end handler calls keyfinished only while the key
 * is visible. OnEventEnd hides the glory and whichever card or key is shown, then runs the
 * caller's callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class RoomEffect : MonoBehaviour
{
	
	[SerializeField]
	private GameObject self;
	[SerializeField]
	private GameObject cardobj;
	[SerializeField]
	private Transform cardsobj;
	[SerializeField]
	private GameObject keyobj;
	[SerializeField]
	private GameObject cardtokeyobj;
	[SerializeField]
	private GameObject glory;
	[SerializeField]
	private GameObject flush;

	private List<GameObject> cards = new List<GameObject> ();

	private Action animafinished;
	private Action keyfinished;

	public bool IsActive {
		get { return self.activeSelf; }
		set { self.SetActive (value); }
	}

	int activeindex;

	public void Init (Action _animafinished, Action _keyfinished)
	{
		animafinished = _animafinished;
		keyfinished = _keyfinished;

		// Fills cards in the order GetAllChildren returns them, so the index given to
		// CardEventStart selects a child by that position. Init must run before any card event.
		List<Transform> childrens = cardsobj.GetAllChildren<Transform> (true);
		childrens.ForEach (delegate(Transform child) {
			cards.Add(child.gameObject);
		});


	}

	public void GloryAnimaFinished ()
	{
		flush.SetActive (false);
		glory.SetActive (true);

		if (keyobj.activeSelf) {
			if (keyfinished != null)
				keyfinished ();
		}
	}

	public Coroutine CardEventStart (int index)
	{
		return StartCoroutine (ICardEventStart (index));
	}

	IEnumerator ICardEventStart (int index)
	{
		
		//플러쉬 재생
		activeindex = index;
		flush.SetActive (true);
		CardActive (index, true);
		yield return CoroutineCommon.Wait (3);
		if (animafinished != null)
			animafinished ();
	}

	public void CardToKeyAnimaFinished ()
	{
		cardtokeyobj.SetActive (false);
		flush.SetActive (true);
		keyobj.SetActive (true);
	}

	public void KeyEventStart ()
	{
		IsActive = true;
		cardtokeyobj.SetActive (true);
	}

	IEnumerator IKeyEventStart ()
	{

		KeyActive (true);
		yield return CoroutineCommon.Wait (3);
		if (animafinished != null)
			animafinished ();
	}

	public void OnEventEnd (Action finishedevent)
	{
		StartCoroutine (IEventEnd (finishedevent));
	}

	IEnumerator IEventEnd (Action finishedevent)
	{
		//이펙트 꺼준다
		glory.SetActive (false);
		// The card takes priority: when cardobj is active, only the card is turned off and the key
		// is left as it is.
		if (cardobj.activeSelf) {
			CardActive (activeindex, false);
		} else if (keyobj.activeSelf) {
			KeyActive (false);
		}
		// One frame passes between hiding the effect and running finishedevent.
		yield return null;

		if (finishedevent != null)
			finishedevent ();

	}

	void CardActive (int index, bool isactive)
	{

		IsActive = isactive;
		cardobj.SetActive (isactive);
		cards [index].SetActive (isactive);
	}

	void KeyActive (bool isactive)
	{
		IsActive = isactive;
		keyobj.SetActive (isactive);
	}

}
