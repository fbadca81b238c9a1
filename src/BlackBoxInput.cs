/*
 * Drives a three-key dial input. Each key press hides that key's current digit object, advances
 * its counter with wraparound, and after 0.2 s shows the object at the new index. The OK key runs
 * the same press-and-release cycle, then appends the three counters to pushedbtn and passes that
 * list to the BlackBoxCheck handler stored by Init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BlackBoxInput : MonoBehaviour {
	
	[SerializeField]List<GameObject> pushes = new List<GameObject>();
	[SerializeField]List<Collider2D> cols = new List<Collider2D>();
	[SerializeField]List<GameObject>  btn00 = new List<GameObject>();
	[SerializeField]List<GameObject>  btn01 = new List<GameObject>();
	[SerializeField]List<GameObject>  btn02 = new List<GameObject>();
	
	/// <summary>
	/// Index of the face now shown for each key in btn00, btn01 and btn02; each counter starts at
	/// 0.
	/// </summary>
	int btn00cnt, btn01cnt, btn02cnt;
	List<int> pushedbtn = new List<int>();
	
	public BlackBoxCheck blackcheck;
	
	public void Init(BlackBoxCheck check)
	{
		blackcheck = check;
	}
	
	public void OnTenkey00()
	{
		AudioController.Play("TenkeyBtn");
		pushes[0].SetActive(true);
		// Disabling the collider for the 0.2 s press keeps the key from being hit again until
		// IBlackPush turns it back on.
		cols[0].enabled = false;
		btn00[btn00cnt].SetActive(false);
		btn00cnt ++;
		// Wraps after the last face, so with ten objects the counter runs 0 to 9 and then back to
		// 0.
		if(btn00cnt >= btn00.Count)
			btn00cnt = 0;
		StartCoroutine(IBlackPush(0));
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
		StartCoroutine(IBlackPush(1));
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
		StartCoroutine(IBlackPush(2));
	}
	
	IEnumerator IBlackPush(int btn)
	{
		yield return CoroutineCommon.Wait(0.2f);
		pushes[btn].SetActive(false);
		cols[btn].enabled = true;
		switch(btn)
		{
		case 0:
			// The counter is read after the wait, so this shows the face the press advanced to.
			btn00[btn00cnt].SetActive(true);
			break;
		case 1:
			btn01[btn01cnt].SetActive(true);
			break;
		case 2:
			btn02[btn02cnt].SetActive(true);
			break;
		}
	}
	
	public void OnOkBtn()
	{
		AudioController.Play("TenkeyBtn");
		pushes[3].SetActive(true);
		cols[3].enabled = false;
		StartCoroutine(IOkBtn());
	}
	
	IEnumerator IOkBtn()
	{
		yield return CoroutineCommon.Wait(0.2f);
		pushes[3].SetActive(false);
		cols[3].enabled = true;
		BtnCheck();
	}
	
	void BtnCheck()
	{
		// The values are appended in key order, giving one entry per key for each OK press.
		pushedbtn.Add(btn00cnt);
		pushedbtn.Add(btn01cnt);
		pushedbtn.Add(btn02cnt);
		if(blackcheck != null)
			blackcheck(pushedbtn);
	}
}
