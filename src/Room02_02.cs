/*
 * Runs the cat paw puzzle and the wall animation. Init resolves the save-backed scene objects and
 * registers CatCheck with the paw TenkeyFlag and three animation-end callbacks. It then restores
 * the paws, the card close-up and the footprints from save flags. A correct nine-press sequence
 * unlocks the cat and enables the second card. The first wall tap chains the grass, eye and foot
 * animations, and the last one reveals footprints in several views. The second table footprint
 * needs both "壁タップ" and "ポット取得", and Room02_03 can trigger it when the pot is taken.
 */
using EscapeSystem;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room02_02 : Room02_QBase
{
	SaveDataToObj foot;
	SaveDataToObj footbbase;
	SaveDataToObj catunder;
	SaveDataToObj card02;
	SaveDataToObj tfoot01;
	SaveDataToObj tfoot02;
	SaveDataToObj dfoot01;
	SaveDataToObj dfoot02;

	BgObjEvent bg_face;
	BgObjEvent bg_catleft;
	BgObjEvent bg_catright;
	BgObjEvent bg_cateffect;
	Animator bg_green;
	Animator bg_cateye;
	Animator bg_catfoot;
	Animator cateffect;

	/// <summary>
	/// Nine entries, and CatCheck compares only once the input reaches this length.
	/// </summary>
	List<int> answers = new List<int>()
	{
		0,1,1,0,0,0,1,1,0,
	};

	private void ReceiveTenkey()
	{
		room02.EventLock(true);

		StartCoroutine(ICatOpen());
	}

	/// <summary>
	/// The lock from ReceiveTenkey holds through two 0.8 s waits. The solved flag is saved first,
	/// then the paws are hidden, the pedestal is revealed and the card collider is enabled.
	/// </summary>
	IEnumerator ICatOpen()
	{
		yield return CoroutineCommon.Wait(0.8f);
		SaveDataUtility.SetBool("ねこ入力完了", true);
		bg_cateffect.IsActive = true;
		bg_catleft.IsActive = false;               //左手
		bg_catright.IsActive = false;              //右手
		catunder.IsRenderer = true;                //台座下部
		catunder.Save();
		card02.IsColl2D = true;
		card02.Save();
		yield return CoroutineCommon.Wait(0.8f);
		room02.EventLock(false);
		room02.ItemCheck();
	}

	// Use this for initialization
	protected override IEnumerator IInit(Room02 _room02)
	{
		// 基底
		yield return base.IInit(_room02);

		// Eventコンポーネント
		TenkeyFlag cathand = room02.GetBgObj.GetBgObjEventComponent<TenkeyFlag>("猫", "猫の手マネージャ");
		cathand.Init(CatCheck);

		// 取得
		BgObjEvent bg_card02 = room02.GetBgObj.GetBgObjEvent("猫", "猫台座カード後");
		card02 = bg_card02.GetSaveData;

		//足跡
		BgObjEvent bg_foot = room02.GetBgObj.GetBgObjEvent("壁", "足跡後");
		foot = bg_foot.GetSaveData;

		// 足跡
		BgObjEvent bg_footbbase = room02.GetBgObj.GetBgObjEvent("大きい時ベース", "大きい時足跡");
		footbbase = bg_footbbase.GetSaveData;

		//猫台座下
		BgObjEvent bg_catunder = room02.GetBgObj.GetBgObjEvent("猫", "猫台座下");
		catunder = bg_catunder.GetSaveData;

		//テーブル足跡01
		BgObjEvent bg_tfoot01 = room02.GetBgObj.GetBgObjEvent("テーブル", "テーブル足跡01");
		tfoot01 = bg_tfoot01.GetSaveData;

		//テーブル足跡02
		BgObjEvent bg_tfoot02 = room02.GetBgObj.GetBgObjEvent("テーブル", "テーブル足跡02");
		tfoot02 = bg_tfoot02.GetSaveData;

		//赤色ドア足跡01
		BgObjEvent bg_dfoot01 = room02.GetBgObj.GetBgObjEvent("赤色ドア", "赤色ドア足跡01");
		dfoot01 = bg_dfoot01.GetSaveData;

		//赤色ドア足跡02
		BgObjEvent bg_dfoot02 = room02.GetBgObj.GetBgObjEvent("赤色ドア", "赤色ドア足跡02");
		dfoot02 = bg_dfoot02.GetSaveData;

		// 壁処理を取得
		bg_face = room02.GetBgObj.GetBgObjEvent("壁", "猫の顔");
		bg_catleft = room02.GetBgObj.GetBgObjEvent("猫", "猫左手");
		bg_catright = room02.GetBgObj.GetBgObjEvent("猫", "猫右手");
		bg_green = room02.GetBgObj.GetBgObjEventComponent<Animator>("壁", "壁草");
		bg_cateye = room02.GetBgObj.GetBgObjEventComponent<Animator>("壁", "猫の目");
		bg_cateye.GetComponent<AddEventDelegate>().AddEvent(CatEyeAnimaEnd);
		bg_catfoot = room02.GetBgObj.GetBgObjEventComponent<Animator>("壁", "猫の足");
		bg_catfoot.GetComponent<AddEventDelegate>().AddEvent(CatFootAnimaEnd);
		bg_cateffect = room02.GetBgObj.GetBgObjEvent("猫","猫エフェクト");
		cateffect = room02.GetBgObj.GetBgObjEventComponent<Animator>("猫", "猫エフェクト");
		cateffect.GetComponent<AddEventDelegate>().AddEvent(CatEffectFinished);

		// OPENできてたら非アクティブ
		if (SaveDataUtility.GetBool("ねこ入力完了", false))
		{
			bg_catleft.IsActive = false;
			bg_catright.IsActive = false;
		}
		else
		{
			bg_catleft.IsActive = true;
			bg_catright.IsActive = true;
		}
		// 猫アップの状態なら戻す
		if (SaveDataUtility.GetBool("カード02ゲット", false))
		{
			room02.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
			room02.GetBgObj.ActiveStage("背景", "猫");
			SaveDataUtility.SetBool("状態変化", false);
			SaveDataUtility.SetBool("カード02ゲット", false);
			room02.ItemCheck();
		}
		// Repeats the footprint reveal from CatFootAnimaEnd when the wall was already tapped.
		if (SaveDataUtility.GetBool("壁タップ", false))
		{
			// 足跡
			foot.IsRenderer = true;
			foot.Save();
			footbbase.IsRenderer = true;
			footbbase.Save();
			dfoot01.IsRenderer = true;
			dfoot01.Save();
			dfoot02.IsRenderer = true;
			dfoot02.Save();
			tfoot01.IsRenderer = true;
			tfoot01.Save();
			if (SaveDataUtility.GetBool("ポット取得", false))
			{
				TableFoot02Render();
			}
		}

		yield return null;
	}

	void CatEffectFinished()
	{
		bg_cateffect.IsActive = false;
	}

	/// <summary>
	/// Shorter input is ignored. A wrong full-length sequence clears the caller's list in place, so
	/// entry starts over.
	/// </summary>
	void CatCheck(List<int> pushedkey)
	{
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

	public void OnCat()
	{
		// Resets the paw input each time the cat view opens.
		TenkeyFlag cathand = room02.GetBgObj.GetBgObjEventComponent<TenkeyFlag>("猫", "猫の手マネージャ");
		cathand.flagInit();
	}

	public void OnWall()
	{
		// 共通処理
		room02.GetUIManager.ToolBar.Bottombar.BgUpClose.SetActive(false, true);
		room02.GetBgObj.ActiveStage("背景", "壁");
		// The grass animation plays only until the wall has been tapped.
		if (!SaveDataUtility.GetBool("壁タップ", false))
		{
			bg_green.Play("move");
		}
	}

	public void OnUpWall()
	{
		// The flag is saved and events are locked on the first tap, so later taps do nothing. The
		// eye animation starts after 1 s. Its end event hides the face and plays the foot
		// animation, whose end event unlocks events and reveals the footprints.
		if (!SaveDataUtility.GetBool("壁タップ", false))
		{
			bg_green.Play("wait");
			bg_face.IsActive = true;
			SaveDataUtility.SetBool("壁タップ", true);
			room02.EventLock(true);
			// 猫の目
			StartCoroutine(ICatEyeStart());

		}
	}

	IEnumerator ICatEyeStart()
	{
		yield return CoroutineCommon.Wait(1f);
		bg_cateye.Play("move");
	}
	void CatEyeAnimaEnd()
	{
		bg_face.IsActive = false;
		bg_catfoot.Play("move");
	}

	void CatFootAnimaEnd()
	{
		room02.EventLock(false);
		room02.ItemCheck();
		// 足跡
		foot.IsRenderer = true;
		foot.Save();
		footbbase.IsRenderer = true;
		footbbase.Save();
		dfoot01.IsRenderer = true;
		dfoot01.Save();
		dfoot02.IsRenderer = true;
		dfoot02.Save();
		tfoot01.IsRenderer = true;
		tfoot01.Save();
		if (SaveDataUtility.GetBool("ポット取得", false))
		{
			TableFoot02Render();
		}
	}
	/// <summary>
	/// Shared with Room02_03, which calls it when the pot is taken after the wall.
	/// </summary>
	public void TableFoot02Render()
	{
		tfoot02.IsRenderer = true;
		tfoot02.Save();
	}

	/// <summary>
	/// Same card pattern as card one. CardGet advances the saved count and starts the card effect.
	/// </summary>
	public void OnCard02()
	{
		room02.EventLock(true);
		card02.IsRenderer = true;                // レンダラー
		card02.IsColl2D = false;                 // Collider2D
		card02.Save();
		room02.CardGet();
		SaveDataUtility.SetBool("カード02ゲット", true);
		room02.ItemCheck();
	}
	void GomadareFinished()
	{
		if (Singleton<AdInterstitial>.Instance != null) Singleton<AdInterstitial>.Instance.InterstitialShow();
	}
}
