/*
 * Runs a room where a brush is swapped for a red one at the bucket and used on a white rose. An
 * eight-step trump input opens a curtain that reveals a card. IInit caches the background objects,
 * registers TrumpCheck with the trump input and hooks the curtain effect's callback, then sets the
 * solved trump view from the saved curtain flag. A correct sequence starts ICurtainOpen, which
 * holds the event lock, saves the opened objects and saves the flag last.
 */
using EscapeSystem;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
// 14部屋目　カーテン
public class Room05_03 : Room05_QBase
{
	// バックのオブジェクト
	private SaveDataToObj rosered;      // 赤ばら
	/// <summary>
	/// Each handle is stored with Save after its state changes, so painted or opened objects
	/// persist.
	/// </summary>
	private SaveDataToObj paintred;     // 赤ペンキ
	private SaveDataToObj curtainopen;  // 開いたカーテン
	private SaveDataToObj curtainright01; // 開いたカーテンその２
	private SaveDataToObj basetrump;    // トランプ台
	private SaveDataToObj card03;       // カード3枚目
	private SaveDataToObj rosebase;     // バラベース
	private SaveDataToObj paintleft;    // ペンキレフト
	private SaveDataToObj curtainbase;  // カーテンベース
	private SaveDataToObj rosebbase;    // 大きい時ばら棚

	private IObjEvent bg_trumpafter;      // 開いたトランプの背景絵柄
	private IObjEvent bg_curtaineffect;   // カーテンエフェクト
	private Animator curtaineffect;

	// 回答
	private List<int> answers = new List<int>() { 0, 1, 0, 0, 1, 1, 0, 0 };


	// トランプクリア画面を開く
	private void ReceiveTrump()
	{
		// The lock stays on until ICurtainOpen finishes about 1.5 seconds later.
		room05.EventLock(true);
		StartCoroutine(ICurtainOpen());
	}

	private IEnumerator ICurtainOpen()
	{
		yield return CoroutineCommon.Wait(0.5f);

		// The trump base is stored first, then the view moves to 右側02 so the curtain opening is
		// seen there.
		basetrump.IsRenderer = true;
		basetrump.Save();
		room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room05.GetBgObj.ActiveStage("背景", "右側02");

		yield return CoroutineCommon.Wait(0.5f);
		AudioController.Play("Curtain");

		bg_curtaineffect.IsActive = true;

		// Both curtain objects and the curtain base are stored as shown, so the open curtain stays
		// open on later loads.
		curtainopen.IsRenderer = true;
		curtainopen.Save();
		// 開いたカーテンその２のオン
		curtainright01.IsRenderer = true;
		curtainright01.Save();
		// カーテンベースのオン
		curtainbase.IsRenderer = true;
		curtainbase.Save();
		// トランプクリア画面のオン
		bg_trumpafter.IsActive = true;

		yield return CoroutineCommon.Wait(0.5f);
		// The flag is saved last, after the animation delay; OnCurtain and IInit both read it.
		EscapeSystem.SaveDataUtility.SetBool("カーテン開き", true);

		room05.EventLock(false); //ロック解除
		room05.ItemCheck(); // アイテムチェック
	}


	protected override IEnumerator IInit(Room05 _room05)
	{
		yield return base.IInit(_room05);

		TrumpInput trump = room05.GetBgObj.GetBgObjEventComponent<TrumpInput>("トランプ", "トランプマネージャ");
		trump.Init(TrumpCheck);

		// オブジェクトの取得
		BgObjEvent bg_rosered = room05.GetBgObj.GetBgObjEvent("バラ", "バラ塗った後");
		rosered = bg_rosered.GetSaveData;
		BgObjEvent bg_paintred = room05.GetBgObj.GetBgObjEvent("バラ", "赤色ペンキ");
		paintred = bg_paintred.GetSaveData;
		BgObjEvent bg_curtainopen = room05.GetBgObj.GetBgObjEvent("右側02", "カーテン右側02");
		curtainopen = bg_curtainopen.GetSaveData;
		BgObjEvent bg_curtainright01 = room05.GetBgObj.GetBgObjEvent("右側01", "カーテン右側01");
		curtainright01 = bg_curtainright01.GetSaveData;
		BgObjEvent bg_basetrump = room05.GetBgObj.GetBgObjEvent("右側02", "トランプ右側02後");
		basetrump = bg_basetrump.GetSaveData;
		BgObjEvent bg_rosebase = room05.GetBgObj.GetBgObjEvent("ベース", "バラベース");
		rosebase = bg_rosebase.GetSaveData;
		BgObjEvent bg_paintleft = room05.GetBgObj.GetBgObjEvent("左側01", "ペイント左側01");
		paintleft = bg_paintleft.GetSaveData;
		BgObjEvent bg_curtainbase = room05.GetBgObj.GetBgObjEvent("ベース", "カーテン開ベース");
		curtainbase = bg_curtainbase.GetSaveData;
		BgObjEvent bg_rosebbase = room05.GetBgObj.GetBgObjEvent("大きい時ベース", "大きい時バラベース");
		rosebbase = bg_rosebbase.GetSaveData;
		BgObjEvent bg_card03 = room05.GetBgObj.GetBgObjEvent("カーテン", "カード03取得後");
		card03 = bg_card03.GetSaveData;

		bg_trumpafter = room05.GetBgObj.GetBgObjEvent("トランプ", "トランプ正解後");
		bg_curtaineffect = room05.GetBgObj.GetBgObjEvent("右側02", "カーテンエフェクト");

		// カーテンエフェクト終わった後の処理
		curtaineffect = room05.GetBgObj.GetBgObjEventComponent<Animator>("右側02", "カーテンエフェクト");
		curtaineffect.GetComponent<AddEventDelegate>().AddEvent(CurtainEffectFinished);

		// Both branches set the view explicitly, so its state matches the saved flag on every
		// load.
		if (EscapeSystem.SaveDataUtility.GetBool("カーテン開き", false))
		{
			bg_trumpafter.IsActive = true;
		}
		else
		{
			bg_trumpafter.IsActive = false;
		}

		yield return null;
	}
	// カーテンエフェクト後
	void CurtainEffectFinished()
	{
		bg_curtaineffect.IsActive = false;
	}

	// クリアの検証
	private void TrumpCheck(List<int> pushedkey)
	{
		// The answer has eight entries of 0 and 1, so checking starts at eight inputs and fewer
		// are left to accumulate. A wrong full sequence is cleared in place, so the next input
		// starts over. Example: 0, 1, 0, 0, 1, 1, 0, 0 opens the curtain.
		if (pushedkey.Count == answers.Count) //  解答数とプレイヤーが入力した数が同じ場合
		{
			if (pushedkey.ListEqual(answers)) // 一致していた場合
			{
				// 正解した時の処理を呼ぶ
				ReceiveTrump();
			}
			else
			{
				// リストを空にして開店１回目からやり直し
				pushedkey.Clear();
			}
		}
	}


	//　バケツ
	public void OnBucket()
	{
		room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room05.GetBgObj.ActiveStage("背景", "バケツ");
	}

	//　バラ
	public void OnLeftPlant()
	{
		room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room05.GetBgObj.ActiveStage("背景", "バラ");
	}

	// ペンキ
	public void OnPaint()
	{
		room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room05.GetBgObj.ActiveStage("背景", "ペンキ");
	}

	// トランプ
	public void OnTrump()
	{
		room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room05.GetBgObj.ActiveStage("背景", "トランプ");
	}

	// カーテンを開いた状態
	public void OnCurtain()
	{
		// The curtain close-up opens only after the trump puzzle has been solved.
		if (EscapeSystem.SaveDataUtility.GetBool("カーテン開き", false))
		{
			room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
			room05.GetBgObj.ActiveStage("背景", "カーテン");
		}
	}




	// バケツアイテムを持って筆を使用
	public void OnBucketUp()
	{
		// 筆01を持っているとき
		if (Session.GetBoolean("アイテム筆01", false))
		{
			// Swaps the first brush for the second at the bucket; without the first brush held,
			// nothing happens.
			GetItem.ItemUsed(new string[] { "アイテム筆01" }); // 筆01消失
			GetItem.ItemGet("Item_Brush2", "アイテム筆02", true);
			// アップ画面で表示
			room05.GetUpScreen.Show("アイテム筆02");
			room05.ItemCheck(); // アイテムチェック
		}
	}

	// 赤い筆を持って白いバラをタップ
	public void OnWhiteRose()
	{
		// 赤い筆を持っている場合
		if (Session.GetBoolean("アイテム筆02", false))
		{
			// Consumes the red brush, paints the rose, makes the red paint clickable and shows the
			// rose and paint bases at both view sizes, storing each.
			GetItem.ItemUsed(new string[] { "アイテム筆02" }); // 赤い筆消失

			rosered.IsRenderer = true; // 塗った赤いバラに変更
			rosered.IsColl2D = false;
			rosered.Save();
			paintred.IsColl2D = true;   // 赤ペンキをクリックできるようにする
			paintred.Save();
			// バラベースの表示
			rosebase.IsRenderer = true;
			rosebase.Save();
			// ペンキレフトの表示
			paintleft.IsRenderer = true;
			paintleft.Save();
			// 大きい時バラベースの表示
			rosebbase.IsRenderer = true;
			rosebbase.Save();
			room05.ItemCheck(); // アイテムチェック
		}
	}


	// カードをゲットした状態
	public void OnCard03()
	{
		// Locks input and records the third card as taken; this method does not release the lock.
		room05.EventLock(true);
		// オブジェクトの表示
		card03.IsRenderer = true;
		card03.IsColl2D = false;
		card03.Save();
		room05.CardGet();
		EscapeSystem.SaveDataUtility.SetBool("カード03ゲット", true);

	}

	// 広告ビデオを出してから
	private void GomadareFinished()
	{
		// ここから広告を再生する
		if (AdInterstitial.Instance != null)
		{
			// The interstitial is shown only when an AdInterstitial instance exists.
			AdInterstitial.Instance.InterstitialShow();
		}
	}
}
