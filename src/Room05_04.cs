/*
 * Runs a curtain box that opens when four inputs match 1, 9, 10, 8, and then lets the fourth card
 * be taken. IInit registers CurtainBoxCheck with the box's input component, hooks the effect
 * callback and restores the tappable box from the saved flag. A correct answer starts IBoxOpen,
 * which saves the flag, plays the effect and enables the box under the event lock.
 */
using EscapeSystem;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

// 20部屋目　カーテン箱
public class Room05_04 : Room05_QBase
{
	// バックのオブジェクト
	private SaveDataToObj card04; // カード4枚目

	private IObjEvent bg_curtainbox;        // カーテン箱開ける
	private IObjEvent bg_curtainboxcol;     // カーテン箱タップ
	private IObjEvent bg_curtainboxeffect;  // カーテン箱開けるときのエフェクト
	private Animator curtainboxeffect;

	// 回答
	private List<int> answers = new List<int> { 1, 9, 10, 8 };


	// カーテンからフラグを受け取る
	private void ReceiveCurtain()
	{
		// The lock is held until IBoxOpen ends about 1 second later.
		room05.EventLock(true);
		StartCoroutine(IBoxOpen());
	}

	private IEnumerator IBoxOpen()
	{
		yield return CoroutineCommon.Wait(0.5f);
		// Saved before the animation, so IInit can re-enable the tap object on the next load.
		EscapeSystem.SaveDataUtility.SetBool("カーテン箱入力完了", true); // カーテン箱完了フラグを保存
																  // カーテン箱開くアニメーションのオン
		bg_curtainboxeffect.IsActive = true;
		// アニメーション後のオブジェクトのオン
		bg_curtainbox.IsActive = true;
		bg_curtainboxcol.IsActive = true; // 当たり判定をオン

		yield return CoroutineCommon.Wait(0.5f); // アニメの終わりを待つ
		room05.EventLock(false); //ロック解除
		room05.ItemCheck(); // アイテムチェック
	}



	protected override IEnumerator IInit(Room05 _room05)
	{
		yield return base.IInit(_room05);

		CurtainBoxInput curtain = room05.GetBgObj.GetBgObjEventComponent<CurtainBoxInput>("箱04", "カーテン箱マネージャ");
		curtain.Init(CurtainBoxCheck);

		// オブジェクトの取得
		BgObjEvent bg_card04 = room05.GetBgObj.GetBgObjEvent("箱04", "カード4枚目取った後");
		card04 = bg_card04.GetSaveData;

		bg_curtainbox = room05.GetBgObj.GetBgObjEvent("箱04", "カーテン箱開け");
		bg_curtainboxcol = room05.GetBgObj.GetBgObjEvent("箱04", "カーテン箱タップ");
		bg_curtainboxeffect = room05.GetBgObj.GetBgObjEvent("箱04", "カーテン箱エフェクト");

		// エフェクト終わった後の処理
		curtainboxeffect = room05.GetBgObj.GetBgObjEventComponent<Animator>("箱04", "カーテン箱エフェクト");
		curtainboxeffect.GetComponent<AddEventDelegate>().AddEvent(CurtainEffectFinished);

		// 入力が終わっていたらくりっくできるようにする
		if (EscapeSystem.SaveDataUtility.GetBool("カーテン箱入力完了", false))
		{
			// Restores the tappable box on a later load, since IBoxOpen sets it only after a
			// correct answer.
			bg_curtainboxcol.IsActive = true;
		}

		yield return null;
	}

	// カーテン箱エフェクト終了後
	void CurtainEffectFinished()
	{
		bg_curtainboxeffect.IsActive = false;
	}

	// カーテン箱回答
	private void CurtainBoxCheck(List<int> pushedkey)
	{
		// Checking starts once four inputs are in; a wrong full input is cleared in place so entry
		// restarts.
		if (pushedkey.Count == answers.Count) //  解答数とプレイヤーが入力した数が同じ場合
		{
			if (pushedkey.ListEqual(answers)) // 一致していた場合
			{
				// 正解した時の処理を呼ぶ
				ReceiveCurtain();
			}
			else
			{
				// リストを空にして開店１回目からやり直し
				pushedkey.Clear();
			}
		}
	}

	//　カーテンの箱
	public void OnCurtainBox()
	{
		room05.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room05.GetBgObj.ActiveStage("背景", "箱04");
	}

	//　カーテン箱オープン後
	public void OnCurtainBoxOpen()
	{
		//　入力が正解した後
		if (EscapeSystem.SaveDataUtility.GetBool("カーテン箱入力完了", false))
		{
			// Before the answer has been entered, this tap does nothing.
			bg_curtainbox.IsActive = true; // 開いた箱背景の表示
		}
	}

	// カードをゲットした状態
	public void OnCard04()
	{
		// Locks input and records the fourth card as taken; this method does not release the lock.
		room05.EventLock(true);
		// オブジェクトの表示
		card04.IsRenderer = true;
		card04.IsColl2D = false;
		card04.Save();
		room05.CardGet();
		EscapeSystem.SaveDataUtility.SetBool("カード04ゲット", true);

	}

	// 広告ビデオを出してから
	private void GomadareFinished()
	{
		// ここから広告を再生する
		if (AdInterstitial.Instance != null)
		{
			AdInterstitial.Instance.InterstitialShow();
		}
	}
}
