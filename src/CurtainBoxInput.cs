/*
 * Runs a four-key dial with no OK key: every release coroutine calls BtnCheck, which fires the
 * CurtainBoxCheck handler when the four counters read 1, 9, 10 and 8. Each press plays the key
 * sound, hides the key's current object and advances its counter with wraparound. After 0.2 s it
 * shows the object at the new index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CurtainBoxInput : MonoBehaviour {

	[SerializeField]List<GameObject> pushes = new List<GameObject>();
	[SerializeField]List<Collider2D> cols = new List<Collider2D>();
	[SerializeField]List<GameObject>  btn00 = new List<GameObject>();
	[SerializeField]List<GameObject>  btn01 = new List<GameObject>();
	[SerializeField]List<GameObject>  btn02 = new List<GameObject>();
	[SerializeField]List<GameObject>  btn03 = new List<GameObject>();

	/// <summary>
	/// Index of the current face for each key, wrapping to 0 at the end of that key's list.
	/// </summary>
	int btn00cnt,btn01cnt,btn02cnt,btn03cnt;
	List<int> pushedbtn = new List<int>();

	public CurtainBoxCheck curtaincheck;

	public void Init(CurtainBoxCheck check)
	{
		curtaincheck = check;
	}

	public void OnTenkey00()
	{
		AudioController.Play("TenkeyBtn");
		pushes[0].SetActive(true);
		// The collider stays off until ICurtainPush re-enables it 0.2 s later, which blocks a
		// repeat press mid-animation.
		cols[0].enabled = false;
		btn00[btn00cnt].SetActive(false);
		btn00cnt ++;
		if(btn00cnt >= btn00.Count)
			btn00cnt = 0;
		StartCoroutine(ICurtainPush(0));
	}
	
	public void OnTenkey01()
	{
		AudioController.Play("TenkeyBtn");
		pushes[1].SetActive(true);
		cols[1].enabled = false;
		btn01[btn01cnt].SetActive(false);
		btn01cnt ++;
		if(btn01cnt >= btn01.Count)
			btn01cnt = 0;
		StartCoroutine(ICurtainPush(1));
	}

	public void OnTenkey02()
	{
		AudioController.Play("TenkeyBtn");
		pushes[2].SetActive(true);
		cols[2].enabled = false;
		btn02[btn02cnt].SetActive(false);
		btn02cnt ++;
		if(btn02cnt >= btn02.Count)
			btn02cnt = 0;
		StartCoroutine(ICurtainPush(2));
	}

	public void OnTenkey03()
	{
		AudioController.Play("TenkeyBtn");
		pushes[3].SetActive(true);
		cols[3].enabled = false;
		btn03[btn03cnt].SetActive(false);
		btn03cnt ++;
		if(btn03cnt >= btn03.Count)
			btn03cnt = 0;
		StartCoroutine(ICurtainPush(3));
	}

	IEnumerator ICurtainPush(int btn)
	{
		yield return CoroutineCommon.Wait(0.2f);
		pushes[btn].SetActive(false);
		cols[btn].enabled = true;
		switch(btn)
		{
		case 0:
			btn00[btn00cnt].SetActive(true);
			break;
		case 1:
			btn01[btn01cnt].SetActive(true);
			break;
		case 2:
			btn02[btn02cnt].SetActive(true);
			break;
		case 3:
			btn03[btn03cnt].SetActive(true);
			break;
		}

		// Checking after every release means the handler fires as soon as the last required digit
		// comes up.
		BtnCheck();
	}

	void BtnCheck()
	{
		// btn02cnt can reach 10 only if btn02 holds at least 11 objects; with fewer it wraps first
		// and this branch never runs.
		if(btn00cnt == 1 && btn01cnt == 9 && btn02cnt == 10 && btn03cnt == 8)
		{
			// Counters are appended only on a match, in key order.
			pushedbtn.Add(btn00cnt);
			pushedbtn.Add(btn01cnt);
			pushedbtn.Add(btn02cnt);
			pushedbtn.Add(btn03cnt);
			if(curtaincheck != null)
				curtaincheck(pushedbtn);
		}
	}
}
