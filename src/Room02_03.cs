/*
 * Handles the treasure-box-A keypad, the pot and coffee, the cookie, the mini bottle and the third
 * card. Init resolves the save-backed objects and registers TenkeyCheck with the box keypad and an
 * effect-end callback. It then restores the coffee smoke and the card-three close-up from save
 * flags. Pickups share one pattern: grant the item, show the up screen, mark the scene objects as
 * taken and save them, then call Room02.ItemCheck. Taking the pot also notifies Room02_02 about
 * the table footprint, and pouring coffee consumes the pot.
 */
using EscapeSystem;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room02_03 : Room02_QBase
{
	SaveDataToObj pod;
	SaveDataToObj podbase;
	SaveDataToObj podbbase;
	SaveDataToObj coffeefull;
	SaveDataToObj card03;
	SaveDataToObj cookie;
	SaveDataToObj bottle;
	SaveDataToObj bbottle;
	SaveDataToObj card03base;
	SaveDataToObj tablecoffee;
	SaveDataToObj lightcard;

	IObjEvent bg_coffee;
	IObjEvent bg_smoke;
	IObjEvent bg_boxopen;
	IObjEvent bg_boxaeffect;
	Animator boxaeffect;

	/// <summary>
	/// Six entries, checked only when the input reaches this length.
	/// </summary>
	List<int> answers = new List<int>()
	{
		0,2,1,0,0,2,
	};

	Room02_02 q02;

	private void ReceiveTenkey()
	{
		room02.EventLock(true);
		StartCoroutine(IBoxTenkeyAfter());
	}

	/// <summary>
	/// After 0.5 s the solved flag is saved and the view switches to box A. After another 0.8 s the
	/// open box and its effect appear, and after a further 0.8 s events are unlocked.
	/// </summary>
	IEnumerator IBoxTenkeyAfter()
	{
		yield return CoroutineCommon.Wait(0.5f);
		SaveDataUtility.SetBool("宝箱入力完了", true);
		room02.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room02.GetBgObj.ActiveStage("背景", "宝箱A");
		yield return CoroutineCommon.Wait(0.8f);
		bg_boxaeffect.IsActive = true;
		bg_boxopen.IsActive = true;
		yield return CoroutineCommon.Wait(0.8f);                   // 0.8秒待つ
		room02.EventLock(false);
		room02.ItemCheck();
	}

	protected override IEnumerator IInit(Room02 _room02)
	{
		// 基底
		yield return base.IInit(_room02);

		// Fetched from Room02's object so OnPod can call TableFoot02Render.
		q02 = room02.GetComponent<Room02_02>();

		// Eventコンポーネント
		TenkeyFlag tenkey = room02.GetBgObj.GetBgObjEventComponent<TenkeyFlag>("宝Aボタン", "宝箱Aマネージャ");
		tenkey.Init(TenkeyCheck);

		// 取得
		BgObjEvent bg_card03 = room02.GetBgObj.GetBgObjEvent("大きい時シャンデリア", "3枚目カード取った後");
		card03 = bg_card03.GetSaveData;

		//ポッド
		BgObjEvent bg_pod = room02.GetBgObj.GetBgObjEvent("テーブル", "ポッド");
		pod = bg_pod.GetSaveData;
		BgObjEvent bg_podbase = room02.GetBgObj.GetBgObjEvent("ベース", "通常時ポット");
		podbase = bg_podbase.GetSaveData;
		BgObjEvent bg_podbbase = room02.GetBgObj.GetBgObjEvent("大きい時ベース", "ポッド大きい時");
		podbbase = bg_podbbase.GetSaveData;
		BgObjEvent bg_coffeefull = room02.GetBgObj.GetBgObjEvent("カップ", "コーヒー満タン");
		coffeefull = bg_coffeefull.GetSaveData;

		//クッキー(取った後)
		BgObjEvent bg_cookie = room02.GetBgObj.GetBgObjEvent("宝箱A", "クッキー取った後");
		cookie = bg_cookie.GetSaveData;

		//ミニボトル(取った後)
		BgObjEvent bg_bottle = room02.GetBgObj.GetBgObjEvent("大きい時木アップ", "アップボトル取った後");
		bottle = bg_bottle.GetSaveData;
		BgObjEvent bg_bbottle = room02.GetBgObj.GetBgObjEvent("大きい時木", "ボトル取った後");
		bbottle = bg_bbottle.GetSaveData;

		//カード03枚目(ベース後)
		BgObjEvent bg_card03base = room02.GetBgObj.GetBgObjEvent("ベース", "電気カードベース");
		card03base = bg_card03base.GetSaveData;

		//テーブル(コーヒー注がれ版)
		BgObjEvent bg_tablecoffee = room02.GetBgObj.GetBgObjEvent("テーブル", "コーヒー注いだ後");
		tablecoffee = bg_tablecoffee.GetSaveData;

		//シャンデリア(通常時のカード)
		BgObjEvent bg_lightcard = room02.GetBgObj.GetBgObjEvent("シャンデリア", "通常時シャンデリアカード");
		lightcard = bg_lightcard.GetSaveData;

		// コーヒー
		bg_coffee = room02.GetBgObj.GetBgObjEvent("カップ", "コーヒー注ぎ");
		bg_smoke = room02.GetBgObj.GetBgObjEvent("カップ", "コーヒー煙");

		//宝箱A開
		bg_boxopen = room02.GetBgObj.GetBgObjEvent("宝箱A", "宝箱A開");
		//宝箱Aエフェクト
		bg_boxaeffect = room02.GetBgObj.GetBgObjEvent("宝箱A", "宝箱Aエフェクト");
		boxaeffect = room02.GetBgObj.GetBgObjEventComponent<Animator>("宝箱A", "宝箱Aエフェクト");
		boxaeffect.GetComponent<AddEventDelegate>().AddEvent(BoxAEffectFinished);


		// 状態確認
		if (SaveDataUtility.GetBool("ポッド使用", false))
		{
			bg_smoke.IsActive = true;
		}

		// カード03アップ
		if (SaveDataUtility.GetBool("カード03ゲット", false))
		{
			room02.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
			room02.GetBgObj.ActiveStage("背景", "大きい時シャンデリア");
			SaveDataUtility.SetBool("状態変化", true);
			SaveDataUtility.SetBool("カード03ゲット", false);
			room02.ItemCheck();
		}

		yield return null;
	}

	void BoxAEffectFinished()
	{
		bg_boxaeffect.IsActive = false;
	}

	/// <summary>
	/// Boxテンキーの入力を正解と照合する
	/// </summary>
	/// <param name="pushedkey"></param>
	void TenkeyCheck(List<int> pushedkey)
	{
		// Same rule as the cat puzzle: shorter input waits, and a wrong full sequence is cleared
		// in place.
		if (pushedkey.Count == answers.Count)
		{
			if (pushedkey.ListEqual(answers))
			{
				ReceiveTenkey();
			}
			else
			{
				pushedkey.Clear();
			}
		}
	}

	public void OnUpBox()
	{
		// Before the box is solved, tapping opens the keypad view, and afterwards it shows the
		// open box.
		if (!SaveDataUtility.GetBool("宝箱入力完了", false))
		{
			room02.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
			room02.GetBgObj.ActiveStage("背景", "宝Aボタン");
		}
		else
		{
			bg_boxopen.IsActive = true;
		}
	}

	/// <summary>
	/// Room02.OnBaseBox01 calls this when entering box A, hiding the open box until OnUpBox shows
	/// it.
	/// </summary>
	public void OnBoxA()
	{
		bg_boxopen.IsActive = false;
	}

	//----------------------------------
	//	ドリンク ここから下
	//----------------------------------

	public void OnUpWood()
	{
		// 共通処理
		room02.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room02.GetBgObj.ActiveStage("背景", "大きい時木アップ");
	}

	/// <summary>
	/// The pot is marked as taken in the table, base and big-base views. ItemGet passes true, and
	/// the up screen shows the pot.
	/// </summary>
	public void OnPod()
	{

		GetItem.ItemGet("Item_Pot", "アイテムポッド", true);
		room02.GetUpScreen.Show("アイテムポッド");
		pod.IsRenderer = true;
		pod.IsColl2D = false;
		pod.Save();
		podbase.IsRenderer = true;
		podbase.Save();
		podbbase.IsRenderer = true;
		podbbase.Save();
		// If the wall was tapped first, the footprint is revealed now. Otherwise the "ポット取得" flag
		// saved below lets Room02_02 reveal it later.
		if (SaveDataUtility.GetBool("壁タップ"))
		{
			q02.TableFoot02Render();                           // テーブル足跡02
		}
		SaveDataUtility.SetBool("ポット取得", true);
		room02.ItemCheck();
	}

	public void OnUpCup()
	{
		// Runs only while the pot is held in Session. The pot is consumed, the pour and the coffee
		// fade start, and the final state is saved after 1 s in ICoffeeFinished.
		if (Session.GetBoolean("アイテムポッド"))
		{
			AudioController.Play("Tea");
			GetItem.ItemUsed("アイテムポッド");
			bg_coffee.IsActive = true;
			coffeefull.GetComponent<TweenAlpha>().PlayForward();
			room02.ItemCheck();
			StartCoroutine(ICoffeeFinished());
		}
	}

	IEnumerator ICoffeeFinished()
	{
		yield return CoroutineCommon.Wait(1f);
		AudioController.Play("Smoke");
		bg_coffee.IsActive = false;
		// The full-coffee object is saved only after the 1 s wait, once its fade has had time to
		// play.
		coffeefull.Save();
		bg_smoke.IsActive = true;
		tablecoffee.IsRenderer = true;
		tablecoffee.Save();
		SaveDataUtility.SetBool("ポッド使用", true);
	}

	public void OnCookie()
	{
		GetItem.ItemGet("Item_Cookie", "アイテムクッキー", true);
		room02.GetUpScreen.Show("アイテムクッキー");
		cookie.IsRenderer = true;
		cookie.IsColl2D = false;
		cookie.Save();
		room02.ItemCheck();
	}

	public void OnBottle()
	{
		// Besides the usual pickup steps, this marks both bottle views as taken and saves
		// "ボトルゲット".
		GetItem.ItemGet("Item_Botle2", "アイテムボトル02", true);
		room02.GetUpScreen.Show("アイテムボトル02");
		bottle.IsRenderer = true;
		bottle.IsColl2D = false;
		bottle.Save();
		bbottle.IsRenderer = true;
		bbottle.Save();
		SaveDataUtility.SetBool("ボトルゲット", true);
		room02.ItemCheck();
	}

	/// <summary>
	/// Marks card three as taken in three views, then counts it. The flag restores the big
	/// chandelier view on the next Init.
	/// </summary>
	public void OnCard03()
	{
		room02.EventLock(true);
		card03.IsRenderer = true;
		card03.IsColl2D = false;
		card03.Save();
		card03base.IsRenderer = true;
		card03base.Save();
		lightcard.IsRenderer = true;
		lightcard.Save();
		room02.CardGet();
		SaveDataUtility.SetBool("カード03ゲット", true);
		room02.ItemCheck();
	}
	void GomadareFinished()
	{
		if (Singleton<AdInterstitial>.Instance != null) Singleton<AdInterstitial>.Instance.InterstitialShow();
	}
}
