/*
 * Runs a four-key dial with a separate OK key. Each digit press hides the key's current object,
 * advances its counter with wraparound, and after 0.2 s shows the object at the new index.
 * Pressing OK runs its own 0.2 s press cycle, then appends the four counters to pushedbtn and
 * passes the list to the KeyCheck handler set by Init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KeyInput : MonoBehaviour {
	
	[SerializeField]List<GameObject> pushes = new List<GameObject>();
	[SerializeField]List<Collider2D> cols = new List<Collider2D>();
	[SerializeField]List<GameObject>  btn00 = new List<GameObject>();
	[SerializeField]List<GameObject>  btn01 = new List<GameObject>();
	[SerializeField]List<GameObject>  btn02 = new List<GameObject>();
	[SerializeField]List<GameObject>  btn03 = new List<GameObject>();
	
	/// <summary>
	/// Current face index per key, starting at 0 and wrapping at each list's end.
	/// </summary>
	int btn00cnt, btn01cnt, btn02cnt, btn03cnt;
	List<int> pushedbtn = new List<int>();

	public KeyCheck keycheck;

	public void Init(KeyCheck check)
	{
		keycheck = check;
	}

	public void OnTenkey00()
	{
		AudioController.Play("TenkeyBtn");
		pushes[0].SetActive(true);
		// Off until IKeyBtnPush re-enables it, so the key ignores taps during the press.
		cols[0].enabled = false;
		btn00[btn00cnt].SetActive(false);
		btn00cnt ++;
		if(btn00cnt >= btn00.Count)
			btn00cnt = 0;
		StartCoroutine(IKeyBtnPush(0));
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
		StartCoroutine(IKeyBtnPush(1));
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
		StartCoroutine(IKeyBtnPush(2));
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
		StartCoroutine(IKeyBtnPush(3));
	}

	IEnumerator IKeyBtnPush(int btn)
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
	}

	public void OnOkBtn()
	{
		AudioController.Play("TenkeyBtn");
		// The OK key uses slot 4 in pushes and cols, after the four digit keys in slots 0 to 3.
		pushes[4].SetActive(true);
		cols[4].enabled = false;
		StartCoroutine(IOkBtn());
	}

	IEnumerator IOkBtn()
	{
		yield return CoroutineCommon.Wait(0.2f);
		pushes[4].SetActive(false);
		cols[4].enabled = true;
		// The counters are read only after OK is released, never on digit presses.
		BtnCheck();
	}

	void BtnCheck()
	{
		// Appended in key order, four values per OK press.
		pushedbtn.Add(btn00cnt);
		pushedbtn.Add(btn01cnt);
		pushedbtn.Add(btn02cnt);
		pushedbtn.Add(btn03cnt);
		if(keycheck != null)
			keycheck(pushedbtn);
	}
}
