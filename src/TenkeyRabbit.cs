/*
 * Runs a six-key keypad driven by separate press and release handlers. While the save flag for a
 * finished input is false, a press shows the key's pressed and rabbit objects, appends its index
 * and reports the whole list to the callback from Init. A release only hides those objects.
 * RabbitInit empties the list and ArtButtonOff hides every pressed object.
 */
using System.Collections.Generic;
using UnityEngine;
using EscapeSystem;

public class TenkeyRabbit : MonoBehaviour {
	public RabbitCheck tenkeycheck;
	[SerializeField]
	private List<GameObject> pushs= new List<GameObject>();
	[SerializeField]
	private List<Collider2D> cols= new List<Collider2D>();
	[SerializeField]
	private List<GameObject> rabbit= new List<GameObject>();

	private List<int> pushedbtn=new List<int>();

	public void Init(RabbitCheck check){
		tenkeycheck=check;
	}

	public void ArtButtonOff(){
		foreach (var push in pushs) {
			push.SetActive(false);
		}
	}

	public void RabbitInit(){
		pushedbtn.Clear();
	}

	private void OnTenkey(int index,bool isactive) {
		// Once the input is marked complete, presses and releases do nothing, and no sound plays.
		if (!SaveDataUtility.GetBool("うさぎ入力完了", false)) {
			AudioController.Play("TenkeyBtn");
		//スイッチを押した状態にして処理を戻す
			pushs[index].SetActive(isactive);
		//押してる状態にする。

			rabbit[index].SetActive(isactive);
			// Only presses are recorded; releases never add to the list.
			if(isactive){
				TenkeyPush(index);
			}
		}
	}
	public void OnTenkey00() {
		OnTenkey(0,true);
	}
	public void ReleaseTenkey00() {
		OnTenkey(0,false);
	}
	public void OnTenkey01() {
		OnTenkey(1,true);
	}
	public void ReleaseTenkey01() {
		OnTenkey(1,false);
	}
	public void OnTenkey02() {
		OnTenkey(2,true);
	}
	public void ReleaseTenkey02() {
		OnTenkey(2,false);
	}
	public void OnTenkey03() {
		OnTenkey(3,true);
	}
	public void ReleaseTenkey03() {
		OnTenkey(3,false);
	}
	public void OnTenkey04() {
		OnTenkey(4,true);
	}
	public void ReleaseTenkey04() {
		OnTenkey(4,false);
	}
	public void OnTenkey05() {
		OnTenkey(5,true);
	}
	public void ReleaseTenkey05() {
		OnTenkey(5,false);
	}

	private void TenkeyPush(int btn) {
		pushedbtn.Add(btn);
		BtnCheck();
	}

	private void BtnCheck() {
		if (tenkeycheck!=null) {
			tenkeycheck(pushedbtn);
		}
	}

}
