/*
 * Drives a four-button dial lock. Each press hides the dial's current text object, advances that
 * dial's counter with wrap-around, and starts ITenkeyPush. After 0.2 seconds ITenkeyPush restores
 * the button, shows the text at the new counter and calls BtnCheck. BtnCheck reports to the
 * callback set by Init once all four counters reach one fixed combination.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxBInput : MonoBehaviour {
	public BoxBCheck tenkeycheck;
	[SerializeField]
	private List<GameObject> pushs= new List<GameObject>();
	[SerializeField]
	private List<Collider2D> cols= new List<Collider2D>();
	[SerializeField]
	private List<GameObject> btn00text= new List<GameObject>();
	[SerializeField]
	private List<GameObject> btn01text= new List<GameObject>();
	[SerializeField]
	private List<GameObject> btn02text= new List<GameObject>();
	[SerializeField]
	private List<GameObject> btn03text= new List<GameObject>();

	int btn00cnt=0;
	int btn01cnt=0;
	int btn02cnt=0;
	int btn03cnt=0;



	/// <summary>
	/// BtnCheck fills this with the four counter values in button order when the combination
	/// matches, and the same list object is passed to the callback.
	/// </summary>
	private List<int> pushedbtn=new List<int>();

	public void Init(BoxBCheck check){
		tenkeycheck=check;
	}

	public void OnTenkey00() {
		AudioController.Play("TenkeyBtn");
		//ボタンを押してる状態のゲームオブジェクトを表示
		pushs[0].SetActive(true);
		// The collider stays off until ITenkeyPush re-enables it, so the same button cannot be
		// pressed again before the next text is shown.
		cols[0].enabled = false;
		//0のテキストを一つ消して繰り返し
		btn00text [btn00cnt].SetActive (false);
		btn00cnt++;
		// Wraps the counter so it always indexes btn00text; with ten texts, counter 9 becomes 10
		// and resets to 0.
		if(btn00cnt>=btn00text.Count){
			btn00cnt=0;
		}
		//押してる状態は、一瞬に設定
		StartCoroutine(ITenkeyPush(0));
	}
	public void OnTenkey01() {
		AudioController.Play("TenkeyBtn");
		pushs[1].SetActive(true);
		cols[1].enabled = false;
		//0のテキストを一つ消して繰り返し
		btn01text [btn01cnt].SetActive (false);
		btn01cnt++;
		if(btn01cnt>=btn01text.Count){
			btn01cnt=0;
		}
		StartCoroutine(ITenkeyPush(1));
	}
	public void OnTenkey02() {
		AudioController.Play("TenkeyBtn");
		pushs[2].SetActive(true);
		cols[2].enabled = false;
		//0のテキストを一つ消して繰り返し
		btn02text [btn02cnt].SetActive (false);
		btn02cnt++;
		if(btn02cnt>=btn02text.Count){
			btn02cnt=0;
		}
		StartCoroutine(ITenkeyPush(2));
	}
	public void OnTenkey03() {
		AudioController.Play("TenkeyBtn");
		pushs[3].SetActive(true);
		cols[3].enabled = false;
		//0のテキストを一つ消して繰り返し
		btn03text [btn03cnt].SetActive (false);
		btn03cnt++;
		if(btn03cnt>=btn03text.Count){
			btn03cnt=0;
		}
		StartCoroutine(ITenkeyPush(3));
	}

	IEnumerator ITenkeyPush(int btn) {
		yield return CoroutineCommon.Wait(0.2f);
		pushs[btn].SetActive(false);
		cols[btn].enabled = true;
		switch (btn) {
		case 0:
			// Shows the text at the already-advanced counter, so the dial visibly steps by one per
			// press.
			btn00text[btn00cnt].SetActive(true);
			break;
		case 1:
			btn01text[btn01cnt].SetActive(true);
			break;
		case 2:
			btn02text[btn02cnt].SetActive(true);
			break;
		case 3:
			btn03text[btn03cnt].SetActive(true);
			break;
		default:
			break;
		}
		BtnCheck();
	}

	void BtnCheck() {
		// Matches only when buttons 0 to 3 read 4, 1, 7 and 0; any other state does nothing.
		if(btn00cnt==4&&btn01cnt==1&&btn02cnt==7&&btn03cnt==0){

		pushedbtn.Add(btn00cnt);
		pushedbtn.Add(btn01cnt);
		pushedbtn.Add(btn02cnt);
		pushedbtn.Add(btn03cnt);

			if (tenkeycheck != null) {
				tenkeycheck(pushedbtn);
			}
		}
	}

}
