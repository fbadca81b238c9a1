/*
 * Handles a ten-key keypad. Each handler parses the clicked object's name into an index. IPush
 * then shows the key pressed for 0.2 seconds with its collider off, appends the index and passes
 * the accumulated list to the callback from Init. flagInit and PushedKeyClear both empty the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TenkeyFlag : MonoBehaviour {
	public TenkeyCheck OnTenkeyChek;

	[SerializeField]
	private List<GameObject> pushs= new List<GameObject>();
	[SerializeField]
	private List<Collider2D> cols= new List<Collider2D>();

	/// <summary>
	/// Grows by one index per completed press and is passed by reference, so the callback sees the
	/// same list and may clear it.
	/// </summary>
	private List<int> pushedkey=new List<int>();

	public void Init(TenkeyCheck check){
		OnTenkeyChek=check;
	}

	public void flagInit() {
		pushedkey.Clear();
	}

	public void OnTenkey00(GameObject obj) {
		KeyPushed(obj.name);
	}
	public void OnTenkey01(GameObject obj) {
		KeyPushed(obj.name);
	}
	public void OnTenkey02(GameObject obj) {
		KeyPushed(obj.name);
	}
	public void OnTenkey03(GameObject obj) {
		KeyPushed(obj.name);
	}
	public void OnTenkey04(GameObject obj) {
		KeyPushed(obj.name);
	}
	public void OnTenkey05(GameObject obj) {
		KeyPushed(obj.name);
	}
	public void OnTenkey06(GameObject obj) {
		KeyPushed(obj.name);
	}
	public void OnTenkey07(GameObject obj) {
		KeyPushed(obj.name);
	}
	public void OnTenkey08(GameObject obj) {
		KeyPushed(obj.name);
	}
	public void OnTenkey09(GameObject obj) {
		KeyPushed(obj.name);
	}

	//結局あとでわかりやすくするために、string属性でNameを持たせなかったから切り替わったついでにやっておく
	private void KeyPushed(string objname){
		AudioController.Play("TenkeyBtn");
		int index = -1;
		int.TryParse(objname, out index);
		if (index == -1) {
			return;
		}

		//スイッチを押した状態にして処理を戻す
		cols[index].enabled=false;

		//押してる状態は、一瞬に設定
		StartCoroutine(IPush(index));
	}

	IEnumerator IPush(int index) {
		//テンキースイッチを押す
		pushs[index].SetActive(true);
		yield return CoroutineCommon.Wait(0.2f);
		// The key is released and can be pressed again after 0.2 seconds, so the same key can
		// repeat, for example 4, 4, 4.
		pushs[index].SetActive(false);
		pushedkey.Add(index);
		//スイッチを押した状態にして処理を戻す
		cols[index].enabled=true;
		PushedKeyCheck();
	}


	void PushedKeyCheck() {
		if (OnTenkeyChek!=null) {
			OnTenkeyChek(pushedkey);
		}
	}

	public void PushedKeyClear()
	{
		pushedkey.Clear();
	}


}
