/*
 * Runs one puzzle stage of the room. IInit looks up the scene objects and save-data holders it
 * needs, hooks ArtKeyCheck into the rabbit keypad, and restores the opened painting when the save
 * flag shows the keypad was already solved. Public handlers pick up the hammer and memo, use the
 * hammer on the sugar, press the painting button that lowers the cage, and take the cage card.
 * Each state change sets render or collider flags on a SaveDataToObj, calls Save, then calls
 * room01.ItemCheck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EscapeSystem;

public class Room01_05 : Room01_QBase {
	/// <summary>
	/// Expected keypad sequence. ArtKeyCheck compares the pressed list against it once the list
	/// holds the same number of entries, five here.
	/// </summary>
	System.Collections.Generic.List<int> answers=new System.Collections.Generic.List<int> { 2,4,5,3,0 };

	/// <summary>
	/// Save-data holders filled in IInit from each object's GetSaveData; handlers change their
	/// flags and call Save so the state persists.
	/// </summary>
	private SaveDataToObj hammer;
	private SaveDataToObj basesugar;
	private SaveDataToObj nsugar;
	private SaveDataToObj ssugar;
	private SaveDataToObj sugarmemo;
	private SaveDataToObj card05;
	private SaveDataToObj cagecard5;
	private SaveDataToObj cagedown;
	private SaveDataToObj cageupcol;
	private SaveDataToObj cagedowncol;
	private SaveDataToObj artbutton;
	private SaveDataToObj bart;
	private SaveDataToObj sart;
	private SaveDataToObj cupart;
	private SaveDataToObj pinkart;
	private SaveDataToObj scage01;
	private SaveDataToObj scage02;
	private SaveDataToObj sofasugar;
	private SaveDataToObj scupart;

	/// <summary>
	/// Event objects whose active state or colliders are toggled directly rather than through save
	/// data.
	/// </summary>
	private IObjEvent bg_artopen;
	private IObjEvent bg_cage;
	private IObjEvent bg_cageup;
	private IObjEvent bg_rabbit01;
	private IObjEvent bg_rabbit02;
	private IObjEvent bg_rabbit03;
	private IObjEvent bg_rabbit04;
	private IObjEvent bg_rabbit05;
	private IObjEvent bg_rabbit06;


	//入力されたら呼び出される
	void ReceiveTenkey() {
		// The lock stays on through the reveal sequence and is released at the end of IArtTenkey.
		room01.EventLock(true);
		StartCoroutine(IArtTenkey());
	}

	IEnumerator IArtTenkey() {
		yield return CoroutineCommon.Wait(0.3f);
		// Set before the reveal, so TenkeyRabbit ignores further presses and IInit restores the
		// opened painting on a later load.
		SaveDataUtility.SetBool("うさぎ入力完了", true);
		var art = room01.GetBgObj.GetBgObjEventComponent<TenkeyRabbit>("絵画", "絵画マネージャ");
		art.ArtButtonOff();
		room01.OnArt();
		yield return CoroutineCommon.Wait(0.5f);
		bg_artopen.IsActive = true;

		bart.IsRenderer = true;
		sart.IsRenderer = true;
		cupart.IsRenderer = true;
		pinkart.IsRenderer = true;
		scupart.IsRenderer = true;
		bart.Save();
		sart.Save();
		cupart.Save();
		pinkart.Save();
		scupart.Save();


		room01.EventLock(false);
		room01.ItemCheck();
	}

	//分離したスクリプトに除外オブジェクトの登録
	protected override
	System.Collections.IEnumerator
	IInit(Room01 _room01) {
		// The base call runs first because it assigns room01, and every lookup below depends on
		// it.
		yield return base.IInit(_room01);
		//入力回答の照合イベント登録
		var art = room01.GetBgObj.GetBgObjEventComponent<TenkeyRabbit>("絵画", "絵画マネージャ");
		// TenkeyRabbit calls ArtKeyCheck with its pressed list after each key press.
		art.Init(ArtKeyCheck);

		bg_rabbit01 = room01.GetBgObj.GetBgObjEvent("絵画", "絵画テンキー00");
		bg_rabbit02 = room01.GetBgObj.GetBgObjEvent("絵画", "絵画テンキー01");
		bg_rabbit03 = room01.GetBgObj.GetBgObjEvent("絵画", "絵画テンキー02");
		bg_rabbit04 = room01.GetBgObj.GetBgObjEvent("絵画", "絵画テンキー03");
		bg_rabbit05 = room01.GetBgObj.GetBgObjEvent("絵画", "絵画テンキー04");
		bg_rabbit06 = room01.GetBgObj.GetBgObjEvent("絵画", "絵画テンキー05");

		bg_artopen = room01.GetBgObj.GetBgObjEvent("絵画", "絵画上げ");

		bg_cage = room01.GetBgObj.GetBgObjEvent("ベース", "ベースケージ01");
		var bg_cagetap = room01.GetBgObj.GetBgObjEvent("ベース", "ベースケージタップ02");
		cagedowncol = bg_cagetap.GetSaveData;

		var bg_cageup = room01.GetBgObj.GetBgObjEvent("ベース", "ベースケージタップ");
		cageupcol = bg_cageup.GetSaveData;

		var bg_hammer = room01.GetBgObj.GetBgObjEvent("青色ドア", "青色ドアハンマー取った後");
		hammer = bg_hammer.GetSaveData;

		var bg_basesugar = room01.GetBgObj.GetBgObjEvent("ベース", "ベース砂糖");
		basesugar = bg_basesugar.GetSaveData;

		var bg_nsugar = room01.GetBgObj.GetBgObjEvent("砂糖", "砂糖開け");
		nsugar = bg_nsugar.GetSaveData;

		var bg_ssugar = room01.GetBgObj.GetBgObjEvent("小さい時ベース", "小さい背景砂糖");
		ssugar = bg_ssugar.GetSaveData;

		var bg_sugarmemo = room01.GetBgObj.GetBgObjEvent("砂糖", "砂糖メモ取った後");
		sugarmemo = bg_sugarmemo.GetSaveData;

		var bg_cagedown = room01.GetBgObj.GetBgObjEvent("ベース", "ベースケージ02");
		cagedown = bg_cagedown.GetSaveData;

		var bg_cagecard = room01.GetBgObj.GetBgObjEvent("ベース", "ベースケージカードなし");
		cagecard5 = bg_cagecard.GetSaveData;

		var bg_card05 = room01.GetBgObj.GetBgObjEvent("ケージ02", "ケージカード取った後");
		card05 = bg_card05.GetSaveData;

		var bg_artbutton = room01.GetBgObj.GetBgObjEvent("絵画", "絵画ボタン押");
		artbutton = bg_artbutton.GetSaveData;

		var bg_bart = room01.GetBgObj.GetBgObjEvent("ベース", "ベース絵画");
		bart = bg_bart.GetSaveData;

		var bg_sart = room01.GetBgObj.GetBgObjEvent("小さい時ベース", "絵画小さい背景上げ");
		sart = bg_sart.GetSaveData;

		var bg_cupart = room01.GetBgObj.GetBgObjEvent("ソファ", "カップアート開いた後");
		cupart = bg_cupart.GetSaveData;

		var bg_pinkart = room01.GetBgObj.GetBgObjEvent("桃色ドア", "桃色ドアアート開いた後");
		pinkart = bg_pinkart.GetSaveData;

		var bg_scage01 = room01.GetBgObj.GetBgObjEvent("小さい時ベース", "小さい背景ケージ01");
		scage01 = bg_scage01.GetSaveData;
		var bg_scage02 = room01.GetBgObj.GetBgObjEvent("小さい時ベース", "小さい背景ケージ02");
		scage02 = bg_scage02.GetSaveData;

		var bg_sofasugar = room01.GetBgObj.GetBgObjEvent("ソファ", "ソファ砂糖");
		sofasugar = bg_sofasugar.GetSaveData;

		var bg_scupart = room01.GetBgObj.GetBgObjEvent("小さい時カップ01", "小さい時カップ絵画あげ");
		scupart = bg_scupart.GetSaveData;

		// The card flag is cleared on every init, so it holds true only between OnCard05 and the
		// next initialisation.
		if (SaveDataUtility.GetBool("カード05ゲット", false)) {
			SaveDataUtility.SetBool("カード05ゲット", false);
		}
		// On load, a solved keypad is shown with the painting already opened.
		if (SaveDataUtility.GetBool("うさぎ入力完了", false)) {
			bg_artopen.IsActive = true;
			//入力物を当たり判定を切って触れないようにする
			bg_rabbit01.IsColl = false;
			bg_rabbit02.IsColl = false;
			bg_rabbit03.IsColl = false;
			bg_rabbit04.IsColl = false;
			bg_rabbit05.IsColl = false;
			bg_rabbit06.IsColl = false;
		}
		yield return null;

	}

	//テンキー答えチェック用
	private void ArtKeyCheck(List<int> pushedkey) {
		// Shorter lists are left to grow; with five answers, the check waits until the fifth
		// press.
		if (pushedkey.Count == answers.Count) {
			if (MyExtention.ListEqual(pushedkey, answers)) {
				ReceiveTenkey();
			}else{
				// A wrong full-length attempt empties the keypad's own list, since it is passed by
				// reference, so the next press starts a new sequence.
				pushedkey.Clear();
			}
		}
	}

	//アートのテンキーをOnクリックしたらうさぎテンキーを初期化
	public void OnArtQ05() {
		// Clearing the pressed list here lets the keypad start from an empty sequence.
		var art = room01.GetBgObj.GetBgObjEventComponent<TenkeyRabbit>("絵画", "絵画マネージャ");
		art.RabbitInit();
	}

	//ハンマーを拾う
	public void OnHammer() {
		GetItem.ItemGet("Item_Hammer","アイテムハンマー",true);
		room01.GetUpScreen.Show("アイテムハンマー");
		hammer.IsRenderer = true;
		hammer.IsColl2D=false;
		hammer.Save();
		room01.ItemCheck();
	}

	//砂糖をシャッフル
	public void OnSugar() {
		// Nothing happens without the hammer in the session. With it, the hammer is used up and
		// four sugar objects are switched on and saved.
		if (Session.GetBoolean("アイテムハンマー", false)) {
			AudioController.Play("Sugar");
			GetItem.ItemUsed("アイテムハンマー");
			basesugar.IsRenderer = true;
			basesugar.Save();
			nsugar.IsRenderer = true;
			nsugar.IsColl2D=false;
			nsugar.Save();
			ssugar.IsRenderer = true;
			ssugar.Save();
			sofasugar.IsRenderer = true;
			sofasugar.Save();

			room01.ItemCheck();

		}
	}

	//メモを拾う
	public void OnMemo() {
		GetItem.ItemGet("Item_memo02","アイテムメモ02",true);
		room01.GetUpScreen.Show("アイテムメモ02");
		sugarmemo.IsRenderer= true;
		sugarmemo.IsColl2D=false;
		sugarmemo.Save();
		room01.ItemCheck();
	}

	//絵画のスイッチを押す
	public void OnArtButon() {
		// A save flag guards this, so the button and the cage sequence run only once per save.
		if (!SaveDataUtility.GetBool("ボタン押した", false)) {
			artbutton.IsRenderer = true;
			artbutton.Save();
			room01.EventLock(true);
			room01.ItemCheck();
			SaveDataUtility.SetBool("ボタン押した", true);
			StartCoroutine(ICageDown());
		}
	}

	/// <summary>
	/// Switches to the base stage and plays the cage event for half a second. It then swaps the
	/// raised-cage collider for the lowered one and returns to the painting after 1.2 seconds.
	/// </summary>
	IEnumerator ICageDown() {
		yield return CoroutineCommon.Wait(0.3f);
		room01.EventLock(true);
		room01.GetBgObj.ActiveStage("ベース", "ベース");
		yield return CoroutineCommon.Wait(0.5f);
		cageupcol.IsColl2D = false;
		cageupcol.Save();
		bg_cage.IsActive = true;
		yield return CoroutineCommon.Wait(0.5f);
		bg_cage.IsActive = false;
		scage01.IsRenderer = true;
		scage01.Save();
		cagedown.IsRenderer = true;
		cagedown.Save();
		cagedowncol.IsColl2D = true;
		cagedowncol.Save();
		yield return CoroutineCommon.Wait(1.2f);
		room01.OnArt();
		room01.EventLock(false);
		room01.ItemCheck();
	}

	//ケージ02に
	public void OnCage02() {
		room01.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room01.GetBgObj.ActiveStage("ケージ", "ケージ02");
	}

	public void OnCard05() {
		room01.EventLock(true);
		// The small-view cage switches from its first image to its second, and the card objects
		// are saved in their taken state.
		scage01.IsRenderer = false;
		scage01.Save();
		scage02.IsRenderer = true;
		scage02.Save();
		cagecard5.IsRenderer = true;
		cagecard5.Save();
		card05.IsRenderer = true;
		card05.IsColl2D = false;
		card05.Save();
		room01.CardGet();
		SaveDataUtility.SetBool("カード05ゲット", true);
		room01.ItemCheck();
	}

	void GomadareFinished() {
		//5面終了で広告表示
		if (Singleton<AdInterstitial>.Instance != null)
		{
			Singleton<AdInterstitial>.Instance.InterstitialShow();
		}
	}


}
