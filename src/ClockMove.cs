/*
 * Turns two clock hands. The pressed object's name picks the hand, and each press rotates that
 * hand's TweenRotation 30 degrees backward and advances its counter modulo 12. Both counters are
 * then appended to a list that is handed to the callback set by Init. The list grows with every
 * press until PushedKeyClear empties it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClockMove : MonoBehaviour {
	public ClockCheck clockCheck;
	[SerializeField]
	private List<GameObject> pushes= new List<GameObject>();
	[SerializeField]
	private List<Collider2D> cols= new List<Collider2D>();
	[SerializeField]
	private List<TweenRotation> rotas= new List<TweenRotation>();



	private int bluekey=0;
	private int redkey=0;


	private List<int> pushedkey=new List<int>();

	public void Init(ClockCheck check){
		clockCheck=check;
	}

	public void OnBtn00(GameObject obj) {
		KeyPushed(obj.name);
	}

	public void OnBtn01(GameObject obj) {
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
		//ボタンを押してる状態のゲームオブジェクトを表示
		
		pushes[index].SetActive(true);
	    //回しながらスイッチ
        float frompos = rotas[index].transform.localEulerAngles.z;
        // Subtracting 30 degrees per press means twelve presses turn a full circle, which matches
        // the counter wrap below.
        float topos = frompos - 30.0f;
        rotas[index].from = new Vector3(0, 0, frompos);
        rotas[index].to = new Vector3(0, 0, topos);
        rotas[index].ResetToBeginning();
        rotas[index].PlayForward();
		yield return CoroutineCommon.Wait(0.5f);
		pushes[index].SetActive(false);
		if (index==0) {
            bluekey++;
		    // The counter runs from 0 to 11; the twelfth press takes it from 11 to 12 and back to
		    // 0.
		    if (bluekey==12) {
			    bluekey=0;
		    }
        }else if(index==1){
		    redkey++;
		    if (redkey==12) {
			    redkey=0;
		    }
        }
		// A blue-then-red pair is appended after every press, so after two presses the list holds
		// four values.
		pushedkey.Add(bluekey);
		pushedkey.Add(redkey);
		//スイッチを押した状態にして処理を戻す
		cols[index].enabled=true;
		PushedKeyCheck();
	}

	void PushedKeyCheck() {
		if (clockCheck!=null) {
			clockCheck(pushedkey);
		}
	}

	public void PushedKeyClear()
	{
		pushedkey.Clear();
	}


}
