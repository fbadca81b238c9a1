/*
 * A yes/no prompt component. Init must store the callbacks first; OnYes then uses button slot 0
 * with yesevent, and OnNo uses slot 1 with noevent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DrinkCookie : MonoBehaviour
{
	
	[SerializeField]
	private List<Uni2DButton> buttons;
	
	private Action yesevent;
	private Action noevent;
	private BaseGameManager manager;
	
	public void Init (Action _yesevent, Action _noevent)
	{
		yesevent = _yesevent;
		noevent = _noevent;
	}
	
	public void OnYes ()
	{
		PushButton (0, yesevent);
	}
	
	public void OnNo ()
	{
		PushButton (1, noevent);
	}
	
	/// <summary>
	/// Scaling runs only for a non-null slot and the callback only when non-null, so a missing
	/// button or handler does not block the other step.
	/// </summary>
	void PushButton (int index, Action callback)
	{
		if (buttons [index] != null) {
			buttons [index].Scaling ();
		}
		
		if (callback != null)
			callback ();
	}
}
