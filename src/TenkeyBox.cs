/*
 * Handles a nine-key box keypad whose handlers all parse the clicked object's name into a key
 * index. A press disables that key's collider and shows its pressed object. 0.2 seconds later it
 * appends the index to a running list and hands the whole list to the callback set by Init. Keys
 * stay pressed until BoxMiss restores every key, and PushedKeyClear empties the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TenkeyBox : MonoBehaviour {
	public TenkeyBoxCheck OnTenkeyChek;

	[SerializeField]
	private List<GameObject> pushs= new List<GameObject>();
	[SerializeField]
	private List<Collider2D> cols= new List<Collider2D>();

	private List<int> pushedkey=new List<int>();

	public void Init(TenkeyBoxCheck check){
		OnTenkeyChek=check;
	}

	public void BoxMiss() {
		//みんな0回転で戻す
		for (int i = 0; i < pushs.Count; i++) 
		{
			pushs[i].SetActive(false);
			cols[i].enabled=true;
		}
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
		// Indices accumulate in press order, so pressing keys 3 then 1 reports [3, 1].
		pushedkey.Add(index);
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
