using UnityEngine;
using System.Collections.Generic;
using EscapeSystem;

/// <summary>
/// <para>ケーキのチェンジ</para>
/// </summary>
public class CakeChange : MonoBehaviour
{
	#region プロパティ

	[SerializeField]
	List<GameObject>
		top01 = new List<GameObject> ();
	[SerializeField]
	List<GameObject>
		top02 = new List<GameObject> ();
	[SerializeField]
	List<GameObject>
		middle01 = new List<GameObject> ();
	[SerializeField]
	List<GameObject>
		middle02 = new List<GameObject> ();
	[SerializeField]
	List<GameObject>
		middle03 = new List<GameObject> ();
	[SerializeField]
	List<GameObject>
		bottom01 = new List<GameObject> ();
	[SerializeField]
	List<GameObject>
		bottom02 = new List<GameObject> ();
	[SerializeField]
	List<GameObject>
		bottom03 = new List<GameObject> ();
	[SerializeField]
	List<GameObject>
		bottom04 = new List<GameObject> ();

	/// <summary>
	/// ケーキチェック用
	/// </summary>
	public CakeCheck cakecheck;

	int top01cnt = 0;
	int top02cnt = 1;
	int middle01cnt = 1;
	int middle02cnt = 1;
	int middle03cnt = 0;
	int bottom01cnt = 2;
	int bottom02cnt = 1;
	int bottom03cnt = 0;
	int bottom04cnt = 2;

	int backcnt = 99;

	bool isselect;

	int selectcnt = 99;

	#endregion

	public void Init (CakeCheck check)
	{
		cakecheck = check;
	}

	public void OnCake01 ()
	{
		if (!SaveDataUtility.GetBool ("ケーキ移動完了", false)) {
			if (!isselect) {
				top01 [top01cnt].GetComponent <TweenPosition> ().PlayForward ();
				selectcnt = 0;
				isselect = true;
			} else {
				switch (selectcnt) {
				case 1:
					top01 [top01cnt].SetActive (false);
					top01 [top02cnt].SetActive (true);
					top02 [top02cnt].SetActive (false);
					top02 [top01cnt].SetActive (true);
					backcnt = top01cnt;
					top01cnt = top02cnt;
					top02cnt = backcnt;
					break;
				case 2:
					top01 [top01cnt].SetActive (false);
					top01 [middle01cnt].SetActive (true);
					middle01 [middle01cnt].SetActive (false);
					middle01 [top01cnt].SetActive (true);
					backcnt = top01cnt;
					top01cnt = middle01cnt;
					middle01cnt = backcnt;
					break;
				case 3:
					top01 [top01cnt].SetActive (false);
					top01 [middle02cnt].SetActive (true);
					middle02 [middle02cnt].SetActive (false);
					middle02 [top01cnt].SetActive (true);
					backcnt = top01cnt;
					top01cnt = middle02cnt;
					middle02cnt = backcnt;
					break;
				case 4:
					top01 [top01cnt].SetActive (false);
					top01 [middle03cnt].SetActive (true);
					middle03 [middle03cnt].SetActive (false);
					middle03 [top01cnt].SetActive (true);
					backcnt = top01cnt;
					top01cnt = middle03cnt;
					middle03cnt = backcnt;
					break;
				case 5:
					top01 [top01cnt].SetActive (false);
					top01 [bottom01cnt].SetActive (true);
					bottom01 [bottom01cnt].SetActive (false);
					bottom01 [top01cnt].SetActive (true);
					backcnt = top01cnt;
					top01cnt = bottom01cnt;
					bottom01cnt = backcnt;
					break;
				case 6:
					top01 [top01cnt].SetActive (false);
					top01 [bottom02cnt].SetActive (true);
					bottom02 [bottom02cnt].SetActive (false);
					bottom02 [top01cnt].SetActive (true);
					backcnt = top01cnt;
					top01cnt = bottom02cnt;
					bottom02cnt = backcnt;
					break;
				case 7:
					top01 [top01cnt].SetActive (false);
					top01 [bottom03cnt].SetActive (true);
					bottom03 [bottom03cnt].SetActive (false);
					bottom03 [top01cnt].SetActive (true);
					backcnt = top01cnt;
					top01cnt = bottom03cnt;
					bottom03cnt = backcnt;
					break;
				case 8:
					top01 [top01cnt].SetActive (false);
					top01 [bottom04cnt].SetActive (true);
					bottom04 [bottom04cnt].SetActive (false);
					bottom04 [top01cnt].SetActive (true);
					backcnt = top01cnt;
					top01cnt = bottom04cnt;
					bottom04cnt = backcnt;
					break;
				}

				isselect = false;

				ChangeCheck ();
			}
		}
	}

	public void OnCake02 ()
	{
		if (!SaveDataUtility.GetBool ("ケーキ移動完了", false)) {
			if (!isselect) {
				top02 [top02cnt].GetComponent <TweenPosition> ().PlayForward ();
				selectcnt = 1;
				isselect = true;
			} else {
				switch (selectcnt) {
				case 0:
					top02 [top02cnt].SetActive (false);
					top02 [top01cnt].SetActive (true);
					top01 [top01cnt].SetActive (false);
					top01 [top02cnt].SetActive (true);
					backcnt = top02cnt;
					top02cnt = top01cnt;
					top01cnt = backcnt;
					break;
				case 2:
					top02 [top02cnt].SetActive (false);
					top02 [middle01cnt].SetActive (true);
					middle01 [middle01cnt].SetActive (false);
					middle01 [top02cnt].SetActive (true);
					backcnt = top02cnt;
					top02cnt = middle01cnt;
					middle01cnt = backcnt;
					break;
				case 3:
					top02 [top02cnt].SetActive (false);
					top02 [middle02cnt].SetActive (true);
					middle02 [middle02cnt].SetActive (false);
					middle02 [top02cnt].SetActive (true);
					backcnt = top02cnt;
					top02cnt = middle02cnt;
					middle02cnt = backcnt;
					break;
				case 4:
					top02 [top02cnt].SetActive (false);
					top02 [middle03cnt].SetActive (true);
					middle03 [middle03cnt].SetActive (false);
					middle03 [top02cnt].SetActive (true);
					backcnt = top02cnt;
					top02cnt = middle03cnt;
					middle03cnt = backcnt;
					break;
				case 5:
					top02 [top02cnt].SetActive (false);
					top02 [bottom01cnt].SetActive (true);
					bottom01 [bottom01cnt].SetActive (false);
					bottom01 [top02cnt].SetActive (true);
					backcnt = top02cnt;
					top02cnt = bottom01cnt;
					bottom01cnt = backcnt;
					break;
				case 6:
					top02 [top02cnt].SetActive (false);
					top02 [bottom02cnt].SetActive (true);
					bottom02 [bottom02cnt].SetActive (false);
					bottom02 [top02cnt].SetActive (true);
					backcnt = top02cnt;
					top02cnt = bottom02cnt;
					bottom02cnt = backcnt;
					break;
				case 7:
					top02 [top02cnt].SetActive (false);
					top02 [bottom03cnt].SetActive (true);
					bottom03 [bottom03cnt].SetActive (false);
					bottom03 [top02cnt].SetActive (true);
					backcnt = top02cnt;
					top02cnt = bottom03cnt;
					bottom03cnt = backcnt;
					break;
				case 8:
					top02 [top02cnt].SetActive (false);
					top02 [bottom04cnt].SetActive (true);
					bottom04 [bottom04cnt].SetActive (false);
					bottom04 [top02cnt].SetActive (true);
					backcnt = top02cnt;
					top02cnt = bottom04cnt;
					bottom04cnt = backcnt;
					break;
				}

				isselect = false;

				ChangeCheck ();
			}
		}
	}

	public void OnCake03 ()
	{
		if (!SaveDataUtility.GetBool ("ケーキ移動完了", false)) {
			if (!isselect) {
				middle01 [middle01cnt].GetComponent <TweenPosition> ().PlayForward ();
				selectcnt = 2;
				isselect = true;
			} else {
				switch (selectcnt) {
				case 0:
					middle01 [middle01cnt].SetActive (false);
					middle01 [top01cnt].SetActive (true);
					top01 [top01cnt].SetActive (false);
					top01 [middle01cnt].SetActive (true);
					backcnt = middle01cnt;
					middle01cnt = top01cnt;
					top01cnt = backcnt;
					break;
				case 1:
					middle01 [middle01cnt].SetActive (false);
					middle01 [top02cnt].SetActive (true);
					top02 [top02cnt].SetActive (false);
					top02 [middle01cnt].SetActive (true);
					backcnt = middle01cnt;
					middle01cnt = top02cnt;
					top02cnt = backcnt;
					break;
				case 3:
					middle01 [middle01cnt].SetActive (false);
					middle01 [middle02cnt].SetActive (true);
					middle02 [middle02cnt].SetActive (false);
					middle02 [middle01cnt].SetActive (true);
					backcnt = middle01cnt;
					middle01cnt = middle02cnt;
					middle02cnt = backcnt;
					break;
				case 4:
					middle01 [middle01cnt].SetActive (false);
					middle01 [middle03cnt].SetActive (true);
					middle03 [middle03cnt].SetActive (false);
					middle03 [middle01cnt].SetActive (true);
					backcnt = middle01cnt;
					middle01cnt = middle03cnt;
					middle03cnt = backcnt;
					break;
				case 5:
					middle01 [middle01cnt].SetActive (false);
					middle01 [bottom01cnt].SetActive (true);
					bottom01 [bottom01cnt].SetActive (false);
					bottom01 [middle01cnt].SetActive (true);
					backcnt = middle01cnt;
					middle01cnt = bottom01cnt;
					bottom01cnt = backcnt;
					break;
				case 6:
					middle01 [middle01cnt].SetActive (false);
					middle01 [bottom02cnt].SetActive (true);
					bottom02 [bottom02cnt].SetActive (false);
					bottom02 [middle01cnt].SetActive (true);
					backcnt = middle01cnt;
					middle01cnt = bottom02cnt;
					bottom02cnt = backcnt;
					break;
				case 7:
					middle01 [middle01cnt].SetActive (false);
					middle01 [bottom03cnt].SetActive (true);
					bottom03 [bottom03cnt].SetActive (false);
					bottom03 [middle01cnt].SetActive (true);
					backcnt = middle01cnt;
					middle01cnt = bottom03cnt;
					bottom03cnt = backcnt;
					break;
				case 8:
					middle01 [middle01cnt].SetActive (false);
					middle01 [bottom04cnt].SetActive (true);
					bottom04 [bottom04cnt].SetActive (false);
					bottom04 [middle01cnt].SetActive (true);
					backcnt = middle01cnt;
					middle01cnt = bottom04cnt;
					bottom04cnt = backcnt;
					break;
				}

				isselect = false;

				ChangeCheck ();
			}
		}
	}

	public void OnCake04 ()
	{
		if (!SaveDataUtility.GetBool ("ケーキ移動完了", false)) {
			if (!isselect) {
				middle02 [middle02cnt].GetComponent <TweenPosition> ().PlayForward ();
				selectcnt = 3;
				isselect = true;
			} else {
				switch (selectcnt) {
				case 0:
					middle02 [middle02cnt].SetActive (false);
					middle02 [top01cnt].SetActive (true);
					top01 [top01cnt].SetActive (false);
					top01 [middle02cnt].SetActive (true);
					backcnt = middle02cnt;
					middle02cnt = top01cnt;
					top01cnt = backcnt;
					break;
				case 1:
					middle02 [middle02cnt].SetActive (false);
					middle02 [top02cnt].SetActive (true);
					top02 [top02cnt].SetActive (false);
					top02 [middle02cnt].SetActive (true);
					backcnt = middle02cnt;
					middle02cnt = top02cnt;
					top02cnt = backcnt;
					break;
				case 2:
					middle02 [middle02cnt].SetActive (false);
					middle02 [middle01cnt].SetActive (true);
					middle01 [middle01cnt].SetActive (false);
					middle01 [middle02cnt].SetActive (true);
					backcnt = middle02cnt;
					middle02cnt = middle01cnt;
					middle01cnt = backcnt;
					break;
				case 4:
					middle02 [middle02cnt].SetActive (false);
					middle02 [middle03cnt].SetActive (true);
					middle03 [middle03cnt].SetActive (false);
					middle03 [middle02cnt].SetActive (true);
					backcnt = middle02cnt;
					middle02cnt = middle03cnt;
					middle03cnt = backcnt;
					break;
				case 5:
					middle02 [middle02cnt].SetActive (false);
					middle02 [bottom01cnt].SetActive (true);
					bottom01 [bottom01cnt].SetActive (false);
					bottom01 [middle02cnt].SetActive (true);
					backcnt = middle02cnt;
					middle02cnt = bottom01cnt;
					bottom01cnt = backcnt;
					break;
				case 6:
					middle02 [middle02cnt].SetActive (false);
					middle02 [bottom02cnt].SetActive (true);
					bottom02 [bottom02cnt].SetActive (false);
					bottom02 [middle02cnt].SetActive (true);
					backcnt = middle02cnt;
					middle02cnt = bottom02cnt;
					bottom02cnt = backcnt;
					break;
				case 7:
					middle02 [middle02cnt].SetActive (false);
					middle02 [bottom03cnt].SetActive (true);
					bottom03 [bottom03cnt].SetActive (false);
					bottom03 [middle02cnt].SetActive (true);
					backcnt = middle02cnt;
					middle02cnt = bottom03cnt;
					bottom03cnt = backcnt;
					break;
				case 8:
					middle02 [middle02cnt].SetActive (false);
					middle02 [bottom04cnt].SetActive (true);
					bottom04 [bottom04cnt].SetActive (false);
					bottom04 [middle02cnt].SetActive (true);
					backcnt = middle02cnt;
					middle02cnt = bottom04cnt;
					bottom04cnt = backcnt;
					break;
				}

				isselect = false;

				ChangeCheck ();
			}
		}
	}

	public void OnCake05 ()
	{
		if (!SaveDataUtility.GetBool ("ケーキ移動完了", false)) {
			if (!isselect) {
				middle03 [middle03cnt].GetComponent <TweenPosition> ().PlayForward ();
				selectcnt = 4;
				isselect = true;
			} else {
				switch (selectcnt) {
				case 0:
					middle03 [middle03cnt].SetActive (false);
					middle03 [top01cnt].SetActive (true);
					top01 [top01cnt].SetActive (false);
					top01 [middle03cnt].SetActive (true);
					backcnt = middle03cnt;
					middle03cnt = top01cnt;
					top01cnt = backcnt;
					break;
				case 1:
					middle03 [middle03cnt].SetActive (false);
					middle03 [top02cnt].SetActive (true);
					top02 [top02cnt].SetActive (false);
					top02 [middle03cnt].SetActive (true);
					backcnt = middle03cnt;
					middle03cnt = top02cnt;
					top02cnt = backcnt;
					break;
				case 2:
					middle03 [middle03cnt].SetActive (false);
					middle03 [middle01cnt].SetActive (true);
					middle01 [middle01cnt].SetActive (false);
					middle01 [middle03cnt].SetActive (true);
					backcnt = middle03cnt;
					middle03cnt = middle01cnt;
					middle01cnt = backcnt;
					break;
				case 3:
					middle03 [middle03cnt].SetActive (false);
					middle03 [middle02cnt].SetActive (true);
					middle02 [middle02cnt].SetActive (false);
					middle02 [middle03cnt].SetActive (true);
					backcnt = middle03cnt;
					middle03cnt = middle02cnt;
					middle02cnt = backcnt;
					break;
				case 5:
					middle03 [middle03cnt].SetActive (false);
					middle03 [bottom01cnt].SetActive (true);
					bottom01 [bottom01cnt].SetActive (false);
					bottom01 [middle03cnt].SetActive (true);
					backcnt = middle03cnt;
					middle03cnt = bottom01cnt;
					bottom01cnt = backcnt;
					break;
				case 6:
					middle03 [middle03cnt].SetActive (false);
					middle03 [bottom02cnt].SetActive (true);
					bottom02 [bottom02cnt].SetActive (false);
					bottom02 [middle03cnt].SetActive (true);
					backcnt = middle03cnt;
					middle03cnt = bottom02cnt;
					bottom02cnt = backcnt;
					break;
				case 7:
					middle03 [middle03cnt].SetActive (false);
					middle03 [bottom03cnt].SetActive (true);
					bottom03 [bottom03cnt].SetActive (false);
					bottom03 [middle03cnt].SetActive (true);
					backcnt = middle03cnt;
					middle03cnt = bottom03cnt;
					bottom03cnt = backcnt;
					break;
				case 8:
					middle03 [middle03cnt].SetActive (false);
					middle03 [bottom04cnt].SetActive (true);
					bottom04 [bottom04cnt].SetActive (false);
					bottom04 [middle03cnt].SetActive (true);
					backcnt = middle03cnt;
					middle03cnt = bottom04cnt;
					bottom04cnt = backcnt;
					break;
				}

				isselect = false;

				ChangeCheck ();
			}
		}
	}

	public void OnCake06 ()
	{
		if (!SaveDataUtility.GetBool ("ケーキ移動完了", false)) {
			if (!isselect) {
				bottom01 [bottom01cnt].GetComponent <TweenPosition> ().PlayForward ();
				selectcnt = 5;
				isselect = true;
			} else {
				switch (selectcnt) {
				case 0:
					bottom01 [bottom01cnt].SetActive (false);
					bottom01 [top01cnt].SetActive (true);
					top01 [top01cnt].SetActive (false);
					top01 [bottom01cnt].SetActive (true);
					backcnt = bottom01cnt;
					bottom01cnt = top01cnt;
					top01cnt = backcnt;
					break;
				case 1:
					bottom01 [bottom01cnt].SetActive (false);
					bottom01 [top02cnt].SetActive (true);
					top02 [top02cnt].SetActive (false);
					top02 [bottom01cnt].SetActive (true);
					backcnt = bottom01cnt;
					bottom01cnt = top02cnt;
					top02cnt = backcnt;
					break;
				case 2:
					bottom01 [bottom01cnt].SetActive (false);
					bottom01 [middle01cnt].SetActive (true);
					middle01 [middle01cnt].SetActive (false);
					middle01 [bottom01cnt].SetActive (true);
					backcnt = bottom01cnt;
					bottom01cnt = middle01cnt;
					middle01cnt = backcnt;
					break;
				case 3:
					bottom01 [bottom01cnt].SetActive (false);
					bottom01 [middle02cnt].SetActive (true);
					middle02 [middle02cnt].SetActive (false);
					middle02 [bottom01cnt].SetActive (true);
					backcnt = bottom01cnt;
					bottom01cnt = middle02cnt;
					middle02cnt = backcnt;
					break;
				case 4:
					bottom01 [bottom01cnt].SetActive (false);
					bottom01 [middle03cnt].SetActive (true);
					middle03 [middle03cnt].SetActive (false);
					middle03 [bottom01cnt].SetActive (true);
					backcnt = bottom01cnt;
					bottom01cnt = middle03cnt;
					middle03cnt = backcnt;
					break;
				case 6:
					bottom01 [bottom01cnt].SetActive (false);
					bottom01 [bottom02cnt].SetActive (true);
					bottom02 [bottom02cnt].SetActive (false);
					bottom02 [bottom01cnt].SetActive (true);
					backcnt = bottom01cnt;
					bottom01cnt = bottom02cnt;
					bottom02cnt = backcnt;
					break;
				case 7:
					bottom01 [bottom01cnt].SetActive (false);
					bottom01 [bottom03cnt].SetActive (true);
					bottom03 [bottom03cnt].SetActive (false);
					bottom03 [bottom01cnt].SetActive (true);
					backcnt = bottom01cnt;
					bottom01cnt = bottom03cnt;
					bottom03cnt = backcnt;
					break;
				case 8:
					bottom01 [bottom01cnt].SetActive (false);
					bottom01 [bottom04cnt].SetActive (true);
					bottom04 [bottom04cnt].SetActive (false);
					bottom04 [bottom01cnt].SetActive (true);
					backcnt = bottom01cnt;
					bottom01cnt = bottom04cnt;
					bottom04cnt = backcnt;
					break;
				}

				isselect = false;

				ChangeCheck ();
			}
		}
	}

	public void OnCake07 ()
	{
		if (!SaveDataUtility.GetBool ("ケーキ移動完了", false)) {
			if (!isselect) {
				bottom02 [bottom02cnt].GetComponent <TweenPosition> ().PlayForward ();
				selectcnt = 6;
				isselect = true;
			} else {
				switch (selectcnt) {
				case 0:
					bottom02 [bottom02cnt].SetActive (false);
					bottom02 [top01cnt].SetActive (true);
					top01 [top01cnt].SetActive (false);
					top01 [bottom02cnt].SetActive (true);
					backcnt = bottom02cnt;
					bottom02cnt = top01cnt;
					top01cnt = backcnt;
					break;
				case 1:
					bottom02 [bottom02cnt].SetActive (false);
					bottom02 [top02cnt].SetActive (true);
					top02 [top02cnt].SetActive (false);
					top02 [bottom02cnt].SetActive (true);
					backcnt = bottom02cnt;
					bottom02cnt = top02cnt;
					top02cnt = backcnt;
					break;
				case 2:
					bottom02 [bottom02cnt].SetActive (false);
					bottom02 [middle01cnt].SetActive (true);
					middle01 [middle01cnt].SetActive (false);
					middle01 [bottom02cnt].SetActive (true);
					backcnt = bottom02cnt;
					bottom02cnt = middle01cnt;
					middle01cnt = backcnt;
					break;
				case 3:
					bottom02 [bottom02cnt].SetActive (false);
					bottom02 [middle02cnt].SetActive (true);
					middle02 [middle02cnt].SetActive (false);
					middle02 [bottom02cnt].SetActive (true);
					backcnt = bottom02cnt;
					bottom02cnt = middle02cnt;
					middle02cnt = backcnt;
					break;
				case 4:
					bottom02 [bottom02cnt].SetActive (false);
					bottom02 [middle03cnt].SetActive (true);
					middle03 [middle03cnt].SetActive (false);
					middle03 [bottom02cnt].SetActive (true);
					backcnt = bottom02cnt;
					bottom02cnt = middle03cnt;
					middle03cnt = backcnt;
					break;
				case 5:
					bottom02 [bottom02cnt].SetActive (false);
					bottom02 [bottom01cnt].SetActive (true);
					bottom01 [bottom01cnt].SetActive (false);
					bottom01 [bottom02cnt].SetActive (true);
					backcnt = bottom02cnt;
					bottom02cnt = bottom01cnt;
					bottom01cnt = backcnt;
					break;
				case 7:
					bottom02 [bottom02cnt].SetActive (false);
					bottom02 [bottom03cnt].SetActive (true);
					bottom03 [bottom03cnt].SetActive (false);
					bottom03 [bottom02cnt].SetActive (true);
					backcnt = bottom02cnt;
					bottom02cnt = bottom03cnt;
					bottom03cnt = backcnt;
					break;
				case 8:
					bottom02 [bottom02cnt].SetActive (false);
					bottom02 [bottom04cnt].SetActive (true);
					bottom04 [bottom04cnt].SetActive (false);
					bottom04 [bottom02cnt].SetActive (true);
					backcnt = bottom02cnt;
					bottom02cnt = bottom04cnt;
					bottom04cnt = backcnt;
					break;
				}

				isselect = false;

				ChangeCheck ();
			}
		}
	}

	public void OnCake08 ()
	{
		if (!SaveDataUtility.GetBool ("ケーキ移動完了", false)) {
			if (!isselect) {
				bottom03 [bottom03cnt].GetComponent <TweenPosition> ().PlayForward ();
				selectcnt = 7;
				isselect = true;
			} else {
				switch (selectcnt) {
				case 0:
					bottom03 [bottom03cnt].SetActive (false);
					bottom03 [top01cnt].SetActive (true);
					top01 [top01cnt].SetActive (false);
					top01 [bottom03cnt].SetActive (true);
					backcnt = bottom03cnt;
					bottom03cnt = top01cnt;
					top01cnt = backcnt;
					break;
				case 1:
					bottom03 [bottom03cnt].SetActive (false);
					bottom03 [top02cnt].SetActive (true);
					top02 [top02cnt].SetActive (false);
					top02 [bottom03cnt].SetActive (true);
					backcnt = bottom03cnt;
					bottom03cnt = top02cnt;
					top02cnt = backcnt;
					break;
				case 2:
					bottom03 [bottom03cnt].SetActive (false);
					bottom03 [middle01cnt].SetActive (true);
					middle01 [middle01cnt].SetActive (false);
					middle01 [bottom03cnt].SetActive (true);
					backcnt = bottom03cnt;
					bottom03cnt = middle01cnt;
					middle01cnt = backcnt;
					break;
				case 3:
					bottom03 [bottom03cnt].SetActive (false);
					bottom03 [middle02cnt].SetActive (true);
					middle02 [middle02cnt].SetActive (false);
					middle02 [bottom03cnt].SetActive (true);
					backcnt = bottom03cnt;
					bottom03cnt = middle02cnt;
					middle02cnt = backcnt;
					break;
				case 4:
					bottom03 [bottom03cnt].SetActive (false);
					bottom03 [middle03cnt].SetActive (true);
					middle03 [middle03cnt].SetActive (false);
					middle03 [bottom03cnt].SetActive (true);
					backcnt = bottom03cnt;
					bottom03cnt = middle03cnt;
					middle03cnt = backcnt;
					break;
				case 5:
					bottom03 [bottom03cnt].SetActive (false);
					bottom03 [bottom01cnt].SetActive (true);
					bottom01 [bottom01cnt].SetActive (false);
					bottom01 [bottom03cnt].SetActive (true);
					backcnt = bottom03cnt;
					bottom03cnt = bottom01cnt;
					bottom01cnt = backcnt;
					break;
				case 6:
					bottom03 [bottom03cnt].SetActive (false);
					bottom03 [bottom02cnt].SetActive (true);
					bottom02 [bottom02cnt].SetActive (false);
					bottom02 [bottom03cnt].SetActive (true);
					backcnt = bottom03cnt;
					bottom03cnt = bottom02cnt;
					bottom02cnt = backcnt;
					break;
				case 8:
					bottom03 [bottom03cnt].SetActive (false);
					bottom03 [bottom04cnt].SetActive (true);
					bottom04 [bottom04cnt].SetActive (false);
					bottom04 [bottom03cnt].SetActive (true);
					backcnt = bottom03cnt;
					bottom03cnt = bottom04cnt;
					bottom04cnt = backcnt;
					break;
				}

				isselect = false;

				ChangeCheck ();
			}
		}
	}

	public void OnCake09 ()
	{
		if (!SaveDataUtility.GetBool ("ケーキ移動完了", false)) {
			if (!isselect) {
				bottom04 [bottom04cnt].GetComponent <TweenPosition> ().PlayForward ();
				selectcnt = 8;
				isselect = true;
			} else {
				switch (selectcnt) {
				case 0:
					bottom04 [bottom04cnt].SetActive (false);
					bottom04 [top01cnt].SetActive (true);
					top01 [top01cnt].SetActive (false);
					top01 [bottom04cnt].SetActive (true);
					backcnt = bottom04cnt;
					bottom04cnt = top01cnt;
					top01cnt = backcnt;
					break;
				case 1:
					bottom04 [bottom04cnt].SetActive (false);
					bottom04 [top02cnt].SetActive (true);
					top02 [top02cnt].SetActive (false);
					top02 [bottom04cnt].SetActive (true);
					backcnt = bottom04cnt;
					bottom04cnt = top02cnt;
					top02cnt = backcnt;
					break;
				case 2:
					bottom04 [bottom04cnt].SetActive (false);
					bottom04 [middle01cnt].SetActive (true);
					middle01 [middle01cnt].SetActive (false);
					middle01 [bottom04cnt].SetActive (true);
					backcnt = bottom04cnt;
					bottom04cnt = middle01cnt;
					middle01cnt = backcnt;
					break;
				case 3:
					bottom04 [bottom04cnt].SetActive (false);
					bottom04 [middle02cnt].SetActive (true);
					middle02 [middle02cnt].SetActive (false);
					middle02 [bottom04cnt].SetActive (true);
					backcnt = bottom04cnt;
					bottom04cnt = middle02cnt;
					middle02cnt = backcnt;
					break;
				case 4:
					bottom04 [bottom04cnt].SetActive (false);
					bottom04 [middle03cnt].SetActive (true);
					middle03 [middle03cnt].SetActive (false);
					middle03 [bottom04cnt].SetActive (true);
					backcnt = bottom04cnt;
					bottom04cnt = middle03cnt;
					middle03cnt = backcnt;
					break;
				case 5:
					bottom04 [bottom04cnt].SetActive (false);
					bottom04 [bottom01cnt].SetActive (true);
					bottom01 [bottom01cnt].SetActive (false);
					bottom01 [bottom04cnt].SetActive (true);
					backcnt = bottom04cnt;
					bottom04cnt = bottom01cnt;
					bottom01cnt = backcnt;
					break;
				case 6:
					bottom04 [bottom04cnt].SetActive (false);
					bottom04 [bottom02cnt].SetActive (true);
					bottom02 [bottom02cnt].SetActive (false);
					bottom02 [bottom04cnt].SetActive (true);
					backcnt = bottom04cnt;
					bottom04cnt = bottom02cnt;
					bottom02cnt = backcnt;
					break;
				case 7:
					bottom04 [bottom04cnt].SetActive (false);
					bottom04 [bottom03cnt].SetActive (true);
					bottom03 [bottom03cnt].SetActive (false);
					bottom03 [bottom04cnt].SetActive (true);
					backcnt = bottom04cnt;
					bottom04cnt = bottom03cnt;
					bottom03cnt = backcnt;
					break;
				}

				isselect = false;

				ChangeCheck ();
			}
		}
	}

	void ChangeCheck ()
	{
		if (top01cnt == 2 && top02cnt == 2 && middle01cnt == 0 && middle02cnt == 0 && middle03cnt == 0 && bottom01cnt == 1 && bottom02cnt == 1 && bottom03cnt == 1 && bottom04cnt == 1) {
			if (cakecheck != null)
				cakecheck (true);
		} else {
			for (int a = 0; a < top01.Count; a ++) {
				top01 [a].GetComponent<TweenPosition> ().ResetToBeginning ();
				top02 [a].GetComponent<TweenPosition> ().ResetToBeginning ();
				middle01 [a].GetComponent<TweenPosition> ().ResetToBeginning ();
				middle02 [a].GetComponent<TweenPosition> ().ResetToBeginning ();
				middle03 [a].GetComponent<TweenPosition> ().ResetToBeginning ();
				bottom01 [a].GetComponent<TweenPosition> ().ResetToBeginning ();
				bottom02 [a].GetComponent<TweenPosition> ().ResetToBeginning ();
				bottom03 [a].GetComponent<TweenPosition> ().ResetToBeginning ();
				bottom04 [a].GetComponent<TweenPosition> ().ResetToBeginning ();
			}
		}
	}
}
